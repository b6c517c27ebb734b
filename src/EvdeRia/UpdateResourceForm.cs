/*
 * Shows resource-update progress on a slider together with a description text, both assigned in
 * the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvdeRia
{
    public class UpdateResourceForm : MonoBehaviour
    {

        [SerializeField]
        private Text m_DescriptionText = null;
        [SerializeField]
        private Slider m_ProgressSlider = null;

        void Start()
        {

        }

        void Update()
        {

        }

        public void SetProgress(float progress, string description)
        {
            // The value is handed to the slider unchanged, so its configured range applies.
            m_ProgressSlider.value = progress;
            m_DescriptionText.text = description;
        }
    }

}
