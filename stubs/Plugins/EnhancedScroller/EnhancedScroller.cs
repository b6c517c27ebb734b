// Stand-in for EnhancedUI.EnhancedScroller.EnhancedScroller (EnhancedScroller plug-in): builds a cell view for every data cell from its Delegate (no viewport: all are shown) under its Container, recycles views on reload, and keeps a scroll position that JumpToDataIndex moves (at once or linearly over time).
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public delegate void CellViewInstantiated(EnhancedScroller scroller, EnhancedScrollerCellView cellView);

    public delegate void CellViewReused(EnhancedScroller scroller, EnhancedScrollerCellView cellView);

    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType
        {
            immediate,
            linear
        }

        public IEnhancedScrollerDelegate Delegate;
        public CellViewInstantiated cellViewInstantiated;
        public CellViewReused cellViewReused;

        RectTransform m_Container;
        readonly List<EnhancedScrollerCellView> m_Active = new List<EnhancedScrollerCellView>();
        readonly List<EnhancedScrollerCellView> m_Recycled = new List<EnhancedScrollerCellView>();
        // Offset of each cell's start along the scroll axis; one more entry for the end.
        readonly List<float> m_Offsets = new List<float>();
        float m_ScrollPosition;
        float m_TweenFrom, m_TweenTo, m_TweenTime, m_TweenElapsed;
        bool m_Tweening;

        /// <summary>Parent of the cell views: the child named "Container", made when missing.</summary>
        public RectTransform Container
        {
            get
            {
                if (m_Container == null)
                {
                    var found = transform.Find("Container");
                    if (found == null)
                    {
                        var go = new GameObject("Container", typeof(RectTransform));
                        go.transform.SetParent(transform, false);
                        found = go.transform;
                    }
                    m_Container = found as RectTransform;
                }
                return m_Container;
            }
        }

        /// <summary>Data index of the cell at the scroll position.</summary>
        public int CurrentPageIndex
        {
            get
            {
                for (int i = m_Offsets.Count - 2; i >= 0; i--)
                {
                    if (m_ScrollPosition >= m_Offsets[i] - 0.5f)
                    {
                        return i;
                    }
                }
                return 0;
            }
        }

        /// <summary>Recycles the shown views, then asks the Delegate for every cell again; the scroll position goes back to the start.</summary>
        public void ReloadData()
        {
            foreach (var view in m_Active)
            {
                view.active = false;
                view.gameObject.SetActive(false);
                m_Recycled.Add(view);
            }
            m_Active.Clear();
            m_Offsets.Clear();
            m_Tweening = false;
            m_ScrollPosition = 0f;
            if (Delegate == null)
            {
                return;
            }
            int count = Delegate.GetNumberOfCells(this);
            float offset = 0f;
            for (int i = 0; i < count; i++)
            {
                m_Offsets.Add(offset);
                offset += Delegate.GetCellViewSize(this, i);
                var view = Delegate.GetCellView(this, i, i);
                view.dataIndex = i;
                view.cellIndex = i;
                view.active = true;
                view.transform.SetAsLastSibling();
                m_Active.Add(view);
            }
            m_Offsets.Add(offset);
        }

        /// <summary>Back to the first page.</summary>
        public void ResetPage()
        {
            m_Tweening = false;
            m_ScrollPosition = 0f;
        }

        /// <summary>A recycled view made from the same prefab (same cellIdentifier), or a new copy of the prefab under the Container.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            EnhancedScrollerCellView view = null;
            for (int i = 0; i < m_Recycled.Count; i++)
            {
                if (m_Recycled[i] != null && m_Recycled[i].cellIdentifier == cellPrefab.cellIdentifier)
                {
                    view = m_Recycled[i];
                    m_Recycled.RemoveAt(i);
                    break;
                }
            }
            if (view != null)
            {
                view.gameObject.SetActive(true);
                cellViewReused?.Invoke(this, view);
                return view;
            }
            var go = Instantiate(cellPrefab.gameObject);
            go.transform.SetParent(Container, false);
            go.SetActive(true);
            view = go.GetComponent<EnhancedScrollerCellView>();
            cellViewInstantiated?.Invoke(this, view);
            return view;
        }

        public EnhancedScrollerCellView GetCellViewAtDataIndex(int dataIndex)
        {
            foreach (var view in m_Active)
            {
                if (view != null && view.dataIndex == dataIndex)
                {
                    return view;
                }
            }
            return null;
        }

        /// <summary>Moves the scroll position to the cell of dataIndex (plus scrollerOffset in pixels), at once or linearly over tweenTime.</summary>
        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0f, float cellOffset = 0f, bool useSpacing = true, TweenType tweenType = TweenType.immediate, float tweenTime = 0f)
        {
            if (m_Offsets.Count < 2)
            {
                return;
            }
            dataIndex = System.Math.Clamp(dataIndex, 0, m_Offsets.Count - 2);
            float cellSize = m_Offsets[dataIndex + 1] - m_Offsets[dataIndex];
            float target = m_Offsets[dataIndex] + cellSize * cellOffset - scrollerOffset;
            if (tweenType == TweenType.immediate || tweenTime <= 0f)
            {
                m_Tweening = false;
                m_ScrollPosition = target;
                return;
            }
            m_TweenFrom = m_ScrollPosition;
            m_TweenTo = target;
            m_TweenTime = tweenTime;
            m_TweenElapsed = 0f;
            m_Tweening = true;
        }

        void Update()
        {
            if (!m_Tweening)
            {
                return;
            }
            m_TweenElapsed += Time.deltaTime;
            float t = Mathf.Clamp01(m_TweenElapsed / m_TweenTime);
            m_ScrollPosition = Mathf.Lerp(m_TweenFrom, m_TweenTo, t);
            m_Tweening = t < 1f;
        }
    }
}
