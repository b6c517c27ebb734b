// Stand-in for what GameFramework's EntityLogic and UIFormLogic (UnityGameFramework.Runtime) have in common: the name, availability, visibility, cached transform and the OnInit/OnRecycle/OnUpdate calls.
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// Not in the real framework, where each logic class repeats these members; only EntityLogic and UIFormLogic
    /// derive from it (its constructor is internal).
    /// </summary>
    public abstract class LogicBase : MonoBehaviour
    {
        private readonly string m_LogicKind;
        private bool m_Available = false;
        private bool m_Visible = false;
        private Transform m_CachedTransform = null;

        /// <summary>
        /// logicKind ("Entity", "UI form") names the logic in the not-available warning.
        /// </summary>
        internal LogicBase(string logicKind)
        {
            m_LogicKind = logicKind;
        }

        public string Name
        {
            get
            {
                return gameObject.name;
            }
        }

        public bool Available
        {
            get
            {
                return m_Available;
            }
        }

        public bool Visible
        {
            get
            {
                return m_Available && m_Visible;
            }
            set
            {
                if (!m_Available)
                {
                    Log.Warning(m_LogicKind + " '{0}' is not available.", Name);
                    return;
                }

                if (m_Visible == value)
                {
                    return;
                }

                m_Visible = value;
                InternalSetVisible(value);
            }
        }

        public Transform CachedTransform
        {
            get
            {
                if (m_CachedTransform == null)
                {
                    m_CachedTransform = transform;
                }

                return m_CachedTransform;
            }
        }

        protected internal virtual void OnInit(object userData)
        {
            m_CachedTransform = transform;
        }

        protected internal virtual void OnRecycle()
        {
        }

        protected internal virtual void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
        }

        /// <summary>
        /// What OnShow / OnOpen do.
        /// </summary>
        internal void MakeAvailable()
        {
            m_Available = true;
            Visible = true;
        }

        /// <summary>
        /// What OnHide / OnClose do.
        /// </summary>
        internal void MakeUnavailable()
        {
            Visible = false;
            m_Available = false;
        }

        protected virtual void InternalSetVisible(bool visible)
        {
            gameObject.SetActive(visible);
        }
    }
}
