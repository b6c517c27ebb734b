/*
 * Wraps one UI transform as a radio option. The constructor makes sure a CommonButton is present
 * and sends its clicks to the owning group's SelectIndex with this item's index. OnSelected and
 * OnUnSelected record the state and can be overridden to change visuals.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace EvdeRia
{
    public class MLRadioButtonItem {
        public enum RadioButtonItemState
        {
            None = 0,
            Selected = 1,
            UnSelect = 2,
        }

        public MLRadioButtonGroup Group;
        public Transform transform;
        public RadioButtonItemState State;
        public int index = -1;
        public MLRadioButtonItem(Transform transform){
            this.transform=transform;
            var btn = transform.gameObject.GetOrAddComponent<CommonButton>();
            btn.Fade = false;
            btn.OnClick.AddListener(OnClick);
        }

        void OnClick(){
            // Group and index are set by MLRadioButtonGroup.AddItem, which must run before the
            // button is clicked.
            Group.SelectIndex(index);
        }

        public virtual void OnSelected(){
            State = RadioButtonItemState.Selected;
        }

        public virtual void OnUnSelected(){
            State = RadioButtonItemState.UnSelect;
        }
    }
}
