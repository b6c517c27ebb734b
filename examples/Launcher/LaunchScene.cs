// The launch scene of the game in src/, built as the engine would load it: cameras, event system, the
// framework components with the game's entry and custom components, the SDK bridge objects and the splash.
using System;
using System.Reflection;
using EvdeRia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityGameFramework.Runtime;

namespace Launcher
{
    public static class LaunchScene
    {
        /// <summary>
        /// The splash object while it is shown (Unity null once the game has dismissed it).
        /// </summary>
        public static GameObject Splash;

        /// <summary>
        /// Sets the data folder for saved progress and creates the launch scene's objects; the first
        /// tick then starts them.
        /// </summary>
        public static void Build(string dataFolder)
        {
            System.IO.Directory.CreateDirectory(dataFolder);
            Application.SetPersistentDataPath(dataFolder);
            new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
            new GameObject("UICamera", typeof(Camera)).tag = "UICamera";
            new GameObject("EventSystem", typeof(EventSystem));

            GameObject root = new GameObject("GameFramework", typeof(EvdeRia.GameEntry));
            foreach (Type type in new[] { typeof(BaseComponent), typeof(ConfigComponent), typeof(DataNodeComponent), typeof(DataTableComponent),
                typeof(DebuggerComponent), typeof(DownloadComponent), typeof(EntityComponent), typeof(EventComponent), typeof(FileSystemComponent),
                typeof(FsmComponent), typeof(LocalizationComponent), typeof(NetworkComponent), typeof(ObjectPoolComponent), typeof(ProcedureComponent),
                typeof(ResourceComponent), typeof(SceneComponent), typeof(SettingComponent), typeof(SoundComponent), typeof(UIComponent),
                typeof(WebRequestComponent) })
            {
                new GameObject(type.Name.Replace("Component", ""), type).transform.SetParent(root.transform);
            }

            ProcedureComponent procedure = root.GetComponentInChildren<ProcedureComponent>();
            procedure.AvailableProcedureTypeNames = new[] { typeof(ProcedurePreload).FullName, typeof(ProcedureMain).FullName };
            procedure.EntranceProcedureTypeName = typeof(ProcedurePreload).FullName;
            UIComponent ui = root.GetComponentInChildren<UIComponent>();
            ui.UIGroupHelperTypeName = typeof(UGuiGroupHelper).FullName;
            ui.AddUIGroup("Default", 0);
            foreach (string group in new[] { "Default", "PlayerPart", "Bag", "BackGround", "UIShop" })
            {
                root.GetComponentInChildren<EntityComponent>().AddEntityGroup(group, 60f, 64, 60f, 0);
            }

            // The HUD layer the HUD components spawn their labels into.
            GameObject hudRoot = new GameObject("HUD", typeof(Canvas), typeof(RectTransform));

            GameObject customs = new GameObject("Customs");
            customs.transform.SetParent(root.transform);
            customs.AddComponent<BuiltinDataComponent>();
            SetHud(customs.AddComponent<HUDComponent>(), ViewAsset.Load("Assets/GameMain/UI/UIItems/BagHudItem.prefab").GetComponent<BagHudItem>(), hudRoot.transform);
            customs.AddComponent<PlayerPartComponent>();
            customs.AddComponent<UserComponent>();
            customs.AddComponent<NativeComponent>();
            customs.AddComponent<ADComponent>().Open = true;
            customs.AddComponent<GameDataNodeComponent>();
            SetHud(customs.AddComponent<DimondHUDComponent>(), ViewAsset.Load("Assets/GameMain/UI/UIItems/DiamondHudItem.prefab").GetComponent<DiamondHudItem>(), hudRoot.transform);
            customs.AddComponent<SceneManagerComponent>();
            customs.AddComponent<Prisaza.MLGameAnalytics>();
            customs.AddComponent<GameDateComponent>();

            new GameObject("AdsManager", typeof(NORROTIX.AdsManager));
            new GameObject("AppUserManager", typeof(NORROTIX.AppUserManager));

            Splash = UnityEngine.Object.Instantiate(ViewAsset.Load("Assets/GameMain/UI/Splash.prefab"));
        }

        /// <summary>
        /// The HUD components' serialized template and instance root, as the inspector sets them.
        /// </summary>
        private static void SetHud(Component component, Component template, Transform instanceRoot)
        {
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            component.GetType().GetField("m_HPBarItemTemplate", flags).SetValue(component, template);
            component.GetType().GetField("m_HPBarInstanceRoot", flags).SetValue(component, instanceRoot);
        }
    }
}
