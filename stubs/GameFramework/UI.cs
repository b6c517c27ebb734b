// Stand-in for GameFramework's UI (GameFramework.UI.IUIGroup/IUIForm, UnityGameFramework.Runtime.UIComponent, UIForm, UIFormLogic, UIGroupHelperBase): groups with depth, forms opened from view assets with serial ids, the form lifecycle and the UI events.
using System;
using System.Collections.Generic;
using GameFramework;
using GameFramework.Resource;
using GameFramework.UI;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace GameFramework.UI
{
    /// <summary>
    /// Empty in this stub, while GameFramework's IUIForm declares the serial id, asset name, group,
    /// depth and the form lifecycle methods.
    /// </summary>
    public interface IUIForm
    {
    }

    /// <summary>
    /// Only two lookups by asset name are declared here, while GameFramework's IUIGroup also
    /// exposes name, depth, pause state, form count, current form, helper and lookups by serial id.
    /// </summary>
    public interface IUIGroup
    {
        bool HasUIForm(string uiFormAssetName);

        IUIForm GetUIForm(string uiFormAssetName);
    }
}

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// Put by the UI component on each group's object; SetDepth is called with the group depth.
    /// </summary>
    public abstract class UIGroupHelperBase : MonoBehaviour
    {
        public abstract void SetDepth(int depth);
    }

    /// <summary>
    /// A group of open forms; the last opened is on top.
    /// </summary>
    internal sealed class UIGroup : IUIGroup
    {
        private readonly string m_Name;
        private readonly int m_Depth;
        private readonly Transform m_Root;
        private readonly List<UIForm> m_UIForms = new List<UIForm>(); // bottom first

        public UIGroup(string name, int depth, Transform root)
        {
            m_Name = name;
            m_Depth = depth;
            m_Root = root;
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
        }

        public Transform Root
        {
            get
            {
                return m_Root;
            }
        }

        public List<UIForm> UIForms
        {
            get
            {
                return m_UIForms;
            }
        }

        public bool HasUIForm(string uiFormAssetName)
        {
            return GetUIForm(uiFormAssetName) != null;
        }

        public IUIForm GetUIForm(string uiFormAssetName)
        {
            return m_UIForms.Find(f => f.UIFormAssetName == uiFormAssetName);
        }

        /// <summary>
        /// Depths from the top (count) down to 1; forms under one that pauses covered forms are paused;
        /// all but the top form are covered.
        /// </summary>
        public void Refresh()
        {
            bool pause = false;
            bool cover = false;
            int depth = m_UIForms.Count;
            for (int i = m_UIForms.Count - 1; i >= 0; i--)
            {
                UIForm uiForm = m_UIForms[i];
                uiForm.SetDepth(m_Depth, depth--);
                if (pause)
                {
                    uiForm.SetCovered(true);
                    uiForm.SetPaused(true);
                    continue;
                }

                uiForm.SetPaused(false);
                if (uiForm.PauseCoveredUIForm)
                {
                    pause = true;
                }

                uiForm.SetCovered(cover);
                cover = true;
            }
        }
    }

    /// <summary>
    /// The framework's handle on an open form instance; the game's code is its Logic.
    /// </summary>
    public sealed class UIForm : MonoBehaviour, IUIForm
    {
        private int m_SerialId;
        private string m_UIFormAssetName;
        private IUIGroup m_UIGroup;
        private int m_DepthInUIGroup;
        private bool m_PauseCoveredUIForm;
        private UIFormLogic m_UIFormLogic;
        private bool m_Paused;
        private bool m_Covered;
        private int m_GroupDepth = -1;

        public int SerialId
        {
            get
            {
                return m_SerialId;
            }
        }

        public string UIFormAssetName
        {
            get
            {
                return m_UIFormAssetName;
            }
        }

        public IUIGroup UIGroup
        {
            get
            {
                return m_UIGroup;
            }
        }

        public bool PauseCoveredUIForm
        {
            get
            {
                return m_PauseCoveredUIForm;
            }
        }

        public UIFormLogic Logic
        {
            get
            {
                return m_UIFormLogic;
            }
        }

        internal void OnInit(int serialId, string uiFormAssetName, IUIGroup uiGroup, bool pauseCoveredUIForm, bool isNewInstance, UIFormLogic uiFormLogic, object userData)
        {
            m_SerialId = serialId;
            m_UIFormAssetName = uiFormAssetName;
            m_UIGroup = uiGroup;
            m_PauseCoveredUIForm = pauseCoveredUIForm;
            m_DepthInUIGroup = 0;
            m_GroupDepth = -1;
            m_Paused = false;
            m_Covered = false;
            if (isNewInstance)
            {
                m_UIFormLogic = uiFormLogic;
                m_UIFormLogic.UIForm = this;
                m_UIFormLogic.OnInit(userData);
            }
        }

        internal void OnOpen(object userData)
        {
            // Exceptions from the logic pass straight out of this and the other lifecycle calls
            // here, while GameFramework's UIForm catches and logs those thrown by the logic.
            m_UIFormLogic.OnOpen(userData);
        }

        internal void OnClose(bool isShutdown, object userData)
        {
            m_UIFormLogic.OnClose(isShutdown, userData);
        }

        internal void OnRecycle()
        {
            m_UIFormLogic.OnRecycle();
            m_SerialId = 0;
            m_DepthInUIGroup = 0;
        }

        internal void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            m_UIFormLogic.OnUpdate(elapseSeconds, realElapseSeconds);
        }

        internal void SetDepth(int uiGroupDepth, int depthInUIGroup)
        {
            // Unchanged depths skip the logic call here, while GameFramework's UIForm passes every
            // refresh on to OnDepthChanged.
            if (m_GroupDepth == uiGroupDepth && m_DepthInUIGroup == depthInUIGroup)
            {
                return;
            }

            m_GroupDepth = uiGroupDepth;
            m_DepthInUIGroup = depthInUIGroup;
            m_UIFormLogic.OnDepthChanged(uiGroupDepth, depthInUIGroup);
        }

        internal void SetPaused(bool paused)
        {
            if (m_Paused == paused)
            {
                return;
            }

            m_Paused = paused;
            if (paused)
            {
                m_UIFormLogic.OnPause();
            }
            else
            {
                m_UIFormLogic.OnResume();
            }
        }

        internal void SetCovered(bool covered)
        {
            if (m_Covered == covered)
            {
                return;
            }

            m_Covered = covered;
            if (covered)
            {
                m_UIFormLogic.OnCover();
            }
            else
            {
                m_UIFormLogic.OnReveal();
            }
        }
    }

    /// <summary>
    /// Base of the game's form scripts (on the root of the form's view).
    /// </summary>
    public abstract class UIFormLogic : LogicBase
    {
        public UIForm UIForm
        {
            get;
            internal set;
        }

        protected UIFormLogic() : base("UI form")
        {
        }

        protected internal virtual void OnOpen(object userData)
        {
            MakeAvailable();
        }

        protected internal virtual void OnClose(bool isShutdown, object userData)
        {
            MakeUnavailable();
        }

        protected internal virtual void OnPause()
        {
            Visible = false;
        }

        protected internal virtual void OnResume()
        {
            Visible = true;
        }

        protected internal virtual void OnCover()
        {
        }

        protected internal virtual void OnReveal()
        {
        }

        protected internal virtual void OnDepthChanged(int uiGroupDepth, int depthInUIGroup)
        {
        }
    }

    public sealed class UIComponent : GameFrameworkComponent
    {
        private sealed class OpenTask
        {
            public int SerialId;
            public string UIFormAssetName;
            public UIGroup UIGroup;
            public bool PauseCoveredUIForm;
            public object UserData;
        }

        private readonly List<UIGroup> m_UIGroups = new List<UIGroup>();
        private readonly Dictionary<int, OpenTask> m_Loading = new Dictionary<int, OpenTask>();
        private readonly Dictionary<string, List<UIForm>> m_FreeInstances = new Dictionary<string, List<UIForm>>();
        private Transform m_InstanceRoot = null;
        private int m_Serial = 0;

        /// <summary>
        /// Stand-in setter for the inspector's UI group helper type (full type name of a UIGroupHelperBase,
        /// e.g. "EvdeRia.UGuiGroupHelper"); without one the group objects get no helper.
        /// </summary>
        public string UIGroupHelperTypeName
        {
            get;
            set;
        }

        private Transform InstanceRoot
        {
            get
            {
                if (m_InstanceRoot == null)
                {
                    m_InstanceRoot = new GameObject("UI Form Instances", typeof(RectTransform)).transform;
                    m_InstanceRoot.SetParent(transform);
                }

                return m_InstanceRoot;
            }
        }

        public bool AddUIGroup(string uiGroupName, int depth)
        {
            if (GetGroup(uiGroupName) != null)
            {
                return false;
            }

            GameObject groupObject = new GameObject(Utility.Text.Format("UI Group - {0}", uiGroupName), typeof(RectTransform));
            groupObject.transform.SetParent(InstanceRoot);
            if (!string.IsNullOrEmpty(UIGroupHelperTypeName))
            {
                Type helperType = FindType(UIGroupHelperTypeName);
                if (helperType == null)
                {
                    Log.Error("Can not find UI group helper type '{0}'.", UIGroupHelperTypeName);
                }
                else
                {
                    ((UIGroupHelperBase)groupObject.AddComponent(helperType)).SetDepth(depth);
                }
            }

            m_UIGroups.Add(new UIGroup(uiGroupName, depth, groupObject.transform));
            return true;
        }

        public IUIGroup GetUIGroup(string uiGroupName)
        {
            return GetGroup(uiGroupName);
        }

        public int OpenUIForm(string uiFormAssetName, string uiGroupName, int priority, bool pauseCoveredUIForm, object userData)
        {
            // A null or empty asset name is not checked here, while GameFramework throws for one.
            UIGroup uiGroup = GetGroup(uiGroupName);
            if (uiGroup == null)
            {
                throw new GameFrameworkException(Utility.Text.Format("UI group '{0}' is not exist.", uiGroupName));
            }

            int serialId = ++m_Serial;
            OpenTask task = new OpenTask { SerialId = serialId, UIFormAssetName = uiFormAssetName, UIGroup = uiGroup, PauseCoveredUIForm = pauseCoveredUIForm, UserData = userData };
            m_Loading.Add(serialId, task);
            List<UIForm> free;
            if (m_FreeInstances.TryGetValue(uiFormAssetName, out free) && free.Count > 0)
            {
                UIForm uiForm = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
                m_Loading.Remove(serialId);
                OpenInstance(task, uiForm, false);
                return serialId;
            }

            // Neither success nor failure of the open fires an event here, while GameFramework's
            // UI component can fire open success and failure events through the event component.
            GameEntry.GetComponent<ResourceComponent>().LoadAsset(uiFormAssetName, priority, new LoadAssetCallbacks(OnLoadAssetSuccess, OnLoadAssetFailure), task);
            return serialId;
        }

        public void CloseUIForm(int serialId)
        {
            CloseUIForm(serialId, null);
        }

        private void CloseUIForm(int serialId, object userData)
        {
            if (m_Loading.Remove(serialId))
            {
                return;
            }

            UIForm uiForm = GetUIForm(serialId);
            if (uiForm == null)
            {
                throw new GameFrameworkException(Utility.Text.Format("Can not find UI form '{0}'.", serialId));
            }

            CloseUIForm(uiForm, userData);
        }

        public void CloseUIForm(UIForm uiForm)
        {
            CloseUIForm(uiForm, null);
        }

        private void CloseUIForm(UIForm uiForm, object userData)
        {
            if (uiForm == null)
            {
                throw new GameFrameworkException("UI form is invalid.");
            }

            UIGroup uiGroup = (UIGroup)uiForm.UIGroup;
            if (uiGroup == null || !uiGroup.UIForms.Remove(uiForm))
            {
                throw new GameFrameworkException(Utility.Text.Format("UI group does not have UI form '{0}'.", uiForm.SerialId));
            }

            string uiFormAssetName = uiForm.UIFormAssetName;
            uiForm.OnClose(false, userData);
            uiGroup.Refresh();
            // Fired on every close here, while GameFramework's UI component fires it only when the
            // close-complete event is enabled in its settings.
            GameEntry.GetComponent<EventComponent>().Fire(this, new CloseUIFormCompleteEventArgs());
            // The form is recycled and put back in the free list at once, while GameFramework
            // queues closed forms and recycles them on its next update.
            uiForm.OnRecycle();
            if (uiForm != null)
            {
                uiForm.gameObject.SetActive(false);
                List<UIForm> free;
                if (!m_FreeInstances.TryGetValue(uiFormAssetName, out free))
                {
                    free = new List<UIForm>();
                    m_FreeInstances.Add(uiFormAssetName, free);
                }

                free.Add(uiForm);
            }
        }

        public void CloseAllLoadedUIForms()
        {
            foreach (UIForm uiForm in GetAllLoadedUIForms())
            {
                if (HasUIForm(uiForm.SerialId))
                {
                    CloseUIForm(uiForm, null);
                }
            }
        }

        public bool HasUIForm(int serialId)
        {
            return GetUIForm(serialId) != null;
        }

        public bool HasUIForm(string uiFormAssetName)
        {
            return GetUIForm(uiFormAssetName) != null;
        }

        public UIForm GetUIForm(int serialId)
        {
            foreach (UIGroup uiGroup in m_UIGroups)
            {
                UIForm uiForm = uiGroup.UIForms.Find(f => f.SerialId == serialId);
                if (uiForm != null)
                {
                    return uiForm;
                }
            }

            return null;
        }

        public UIForm GetUIForm(string uiFormAssetName)
        {
            foreach (UIGroup uiGroup in m_UIGroups)
            {
                UIForm uiForm = (UIForm)uiGroup.GetUIForm(uiFormAssetName);
                if (uiForm != null)
                {
                    return uiForm;
                }
            }

            return null;
        }

        public bool IsLoadingUIForm(string uiFormAssetName)
        {
            foreach (OpenTask task in m_Loading.Values)
            {
                if (task.UIFormAssetName == uiFormAssetName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Every open form, group by group (groups in the order added, forms bottom first).
        /// </summary>
        public UIForm[] GetAllLoadedUIForms()
        {
            List<UIForm> uiForms = new List<UIForm>();
            foreach (UIGroup uiGroup in m_UIGroups)
            {
                uiForms.AddRange(uiGroup.UIForms);
            }

            return uiForms.ToArray();
        }

        private void Update()
        {
            foreach (UIForm uiForm in GetAllLoadedUIForms())
            {
                if (uiForm != null && uiForm.SerialId != 0 && HasUIForm(uiForm.SerialId))
                {
                    uiForm.OnUpdate(Time.deltaTime, Time.unscaledDeltaTime);
                }
            }
        }

        private UIGroup GetGroup(string uiGroupName)
        {
            return m_UIGroups.Find(g => g.Name == uiGroupName);
        }

        private void OnLoadAssetSuccess(string assetName, object asset, float duration, object userData)
        {
            OpenTask task = (OpenTask)userData;
            if (!m_Loading.Remove(task.SerialId))
            {
                return; // closed while loading
            }

            GameObject instance = (GameObject)UnityEngine.Object.Instantiate((GameObject)asset);
            UIFormLogic uiFormLogic = instance.GetComponent<UIFormLogic>();
            if (uiFormLogic == null)
            {
                UnityEngine.Object.Destroy(instance);
                LogOpenFailure(task, Utility.Text.Format("UI form '{0}' has no UI form logic.", assetName));
                return;
            }

            UIForm uiForm = instance.GetComponent<UIForm>();
            if (uiForm == null)
            {
                uiForm = instance.AddComponent<UIForm>();
            }

            uiForm.OnInit(task.SerialId, task.UIFormAssetName, task.UIGroup, task.PauseCoveredUIForm, true, uiFormLogic, task.UserData);
            OpenInstance(task, uiForm, true);
        }

        private void OpenInstance(OpenTask task, UIForm uiForm, bool initialized)
        {
            if (!initialized)
            {
                uiForm.OnInit(task.SerialId, task.UIFormAssetName, task.UIGroup, task.PauseCoveredUIForm, false, null, task.UserData);
            }

            Transform instanceTransform = uiForm.transform;
            instanceTransform.SetParent(task.UIGroup.Root, false);
            instanceTransform.localScale = Vector3.one;
            task.UIGroup.UIForms.Add(uiForm);
            uiForm.OnOpen(task.UserData);
            task.UIGroup.Refresh();
        }

        private void OnLoadAssetFailure(string assetName, LoadResourceStatus status, string errorMessage, object userData)
        {
            OpenTask task = (OpenTask)userData;
            if (m_Loading.Remove(task.SerialId))
            {
                LogOpenFailure(task, errorMessage);
            }
        }

        private void LogOpenFailure(OpenTask task, string errorMessage)
        {
            Log.Warning("Open UI form failure, asset name '{0}', error message '{1}'.", task.UIFormAssetName, errorMessage);
        }

        internal static Type FindType(string typeName)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName);
                if (type != null)
                {
                    return type;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Carries no data here, while GameFramework's version gives the serial id, asset name, group
    /// and user data of the closed form.
    /// </summary>
    public sealed class CloseUIFormCompleteEventArgs : GameFramework.Event.GameEventArgs
    {
        public static readonly int EventId = typeof(CloseUIFormCompleteEventArgs).GetHashCode();

        public override int Id
        {
            get
            {
                return EventId;
            }
        }

        public override void Clear()
        {
        }
    }
}
