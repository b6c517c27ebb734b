// Stand-in for TextMesh Pro (TMPro): TMP_Text, TextMeshProUGUI, TextMeshPro, TMP_InputField (with the stand-in
// SimulateType), TMP_FontAsset. They hold their text values.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public abstract partial class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; } = string.Empty;

        public float fontSize { get; set; } = 36f;
    }

    public partial class TextMeshProUGUI : TMP_Text
    {
    }

    public partial class TextMeshPro : TMP_Text
    {
    }

    public partial class TMP_InputField : Selectable
    {
        private string m_Text = string.Empty;

        public partial class SubmitEvent : UnityEvent<string>
        {
        }

        public partial class OnChangeEvent : UnityEvent<string>
        {
        }

        public partial class SelectionEvent : UnityEvent<string>
        {
        }

        public SubmitEvent onEndEdit { get; } = new SubmitEvent();

        public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();

        public SelectionEvent onSelect { get; } = new SelectionEvent();

        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? string.Empty;
                if (v == m_Text)
                {
                    return;
                }
                m_Text = v;
                onValueChanged.Invoke(m_Text);
            }
        }

        /// <summary>Stand-in helper: the player selects the field, types text and ends the edit.</summary>
        public void SimulateType(string text)
        {
            onSelect.Invoke(m_Text);
            this.text = text;
            onEndEdit.Invoke(m_Text);
        }
    }

    public partial class TMP_FontAsset : ScriptableObject
    {
        public List<TMP_FontAsset> fallbackFontAssetTable { get; } = new List<TMP_FontAsset>();

        /// <summary>
        /// Empty here; in TextMesh Pro this call clears the font asset's character and glyph data.
        /// </summary>
        public void ClearFontAssetData()
        {
        }
    }
}
