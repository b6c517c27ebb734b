/*
 * At startup, builds a radio button group over this object's transform and wraps the first three
 * children as items, in child order. Whenever the selection changes, it logs the index the group
 * reports.
 */
using UnityEngine;

namespace EvdeRia
{
    public class RadioButtonGroupTest : MonoBehaviour
    {
        public MLRadioButtonGroup mLRadioButtonGroup;
        // Start is called before the first frame update
        void Start()
        {
            mLRadioButtonGroup = new MLRadioButtonGroup(transform);
            // GetChild needs at least three children under this transform, or startup throws.
            var item1 = new MLRadioButtonItem(transform.GetChild(0));
            var item2 = new MLRadioButtonItem(transform.GetChild(1));
            var item3 = new MLRadioButtonItem(transform.GetChild(2));
            mLRadioButtonGroup.AddItem(item1);
            mLRadioButtonGroup.AddItem(item2);
            mLRadioButtonGroup.AddItem(item3);
            mLRadioButtonGroup.OnSelectedItemChanged = (index => {
                Debug.Log(string.Format("选中：{0}", index));
            });
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
