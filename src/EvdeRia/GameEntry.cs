/*
 * Exposes the framework's built-in components and the game's own components as static properties,
 * so any script can reach them as GameEntry.X. Start fills every property by asking
 * UnityGameFramework's GameEntry registry for each type, built-in ones first. Until then each
 * property is null, and a type not registered with the framework stays null afterwards. Only this
 * class can assign them, through the private setters.
 */
using UnityEngine;

using UnityGameFramework.Runtime;

namespace EvdeRia
{
    /// <summary>
    /// 游戏入口。
    /// </summary>
    public class GameEntry : MonoBehaviour
    {
        #region Builtin Component

        /// <summary>
        /// Because these are static, they keep their values across scene loads until Start runs
        /// again on another GameEntry and overwrites them.
        /// </summary>
        public static BaseComponent Base
        {
            get;
            private set;
        }

        public static ConfigComponent Config
        {
            get;
            private set;
        }

        public static DataNodeComponent DataNode
        {
            get;
            private set;
        }

        public static DataTableComponent DataTable
        {
            get;
            private set;
        }

        public static DebuggerComponent Debugger
        {
            get;
            private set;
        }

        public static DownloadComponent Download
        {
            get;
            private set;
        }

        public static EntityComponent Entity
        {
            get;
            private set;
        }

        public static EventComponent Event
        {
            get;
            private set;
        }

        public static FileSystemComponent FileSystem
        {
            get;
            private set;
        }

        public static FsmComponent Fsm
        {
            get;
            private set;
        }

        public static LocalizationComponent Localization
        {
            get;
            private set;
        }

        public static NetworkComponent Network
        {
            get;
            private set;
        }

        public static ObjectPoolComponent ObjectPool
        {
            get;
            private set;
        }

        public static ProcedureComponent Procedure
        {
            get;
            private set;
        }

        public static ResourceComponent Resource
        {
            get;
            private set;
        }

        public static SceneComponent Scene
        {
            get;
            private set;
        }

        public static SettingComponent Setting
        {
            get;
            private set;
        }

        public static SoundComponent Sound
        {
            get;
            private set;
        }

        public static UIComponent UI
        {
            get;
            private set;
        }

        public static WebRequestComponent WebRequest
        {
            get;
            private set;
        }

        /// <summary>
        /// Inside this namespace the bare name GameEntry means this class, so the framework's
        /// registry is named in full; each call looks up one exact type and returns null if nothing
        /// of that type is registered.
        /// </summary>
        private static void InitBuiltinComponents()
        {
            Base = UnityGameFramework.Runtime.GameEntry.GetComponent<BaseComponent>();
            Config = UnityGameFramework.Runtime.GameEntry.GetComponent<ConfigComponent>();
            DataNode = UnityGameFramework.Runtime.GameEntry.GetComponent<DataNodeComponent>();
            DataTable = UnityGameFramework.Runtime.GameEntry.GetComponent<DataTableComponent>();
            Debugger = UnityGameFramework.Runtime.GameEntry.GetComponent<DebuggerComponent>();
            Download = UnityGameFramework.Runtime.GameEntry.GetComponent<DownloadComponent>();
            Entity = UnityGameFramework.Runtime.GameEntry.GetComponent<EntityComponent>();
            Event = UnityGameFramework.Runtime.GameEntry.GetComponent<EventComponent>();
            FileSystem = UnityGameFramework.Runtime.GameEntry.GetComponent<FileSystemComponent>();
            Fsm = UnityGameFramework.Runtime.GameEntry.GetComponent<FsmComponent>();
            Localization = UnityGameFramework.Runtime.GameEntry.GetComponent<LocalizationComponent>();
            Network = UnityGameFramework.Runtime.GameEntry.GetComponent<NetworkComponent>();
            ObjectPool = UnityGameFramework.Runtime.GameEntry.GetComponent<ObjectPoolComponent>();
            Procedure = UnityGameFramework.Runtime.GameEntry.GetComponent<ProcedureComponent>();
            Resource = UnityGameFramework.Runtime.GameEntry.GetComponent<ResourceComponent>();
            Scene = UnityGameFramework.Runtime.GameEntry.GetComponent<SceneComponent>();
            Setting = UnityGameFramework.Runtime.GameEntry.GetComponent<SettingComponent>();
            Sound = UnityGameFramework.Runtime.GameEntry.GetComponent<SoundComponent>();
            UI = UnityGameFramework.Runtime.GameEntry.GetComponent<UIComponent>();
            WebRequest = UnityGameFramework.Runtime.GameEntry.GetComponent<WebRequestComponent>();
        }
        #endregion



        #region Custom Component


        /// <summary>
        /// Game-specific components, filled by InitCustomComponents after the built-in ones.
        /// </summary>
        public static BuiltinDataComponent BuiltinData
        {
            get;
            private set;
        }
        public static HUDComponent HUD
        {
            get;
            private set;
        }
        public static PlayerPartComponent PlayerPart
        {
            get;
            private set;
        }
        public static UserComponent User
        {
            get;
            private set;
        }
        public static NativeComponent Native
        {
            get;
            private set;
        }
        /// <summary>
        /// MLADEvent's constructor reads AD.Helper.Alias, so ad events can only be built after
        /// Start has set this.
        /// </summary>
        public static ADComponent AD
        {
            get;
            private set;
        }
        public static GameDataNodeComponent GameData
        {
            get;
            private set;
        }
        public static DimondHUDComponent DiamondHud
        {
            get;
            private set;
        }

        public static SceneManagerComponent SceneManager
        {
            get;
            private set;
        }

        /// <summary>
        /// Comes from the Prisaza namespace rather than EvdeRia but is found the same way, so it
        /// too must be registered with the framework.
        /// </summary>
        public static Prisaza.MLGameAnalytics Analytics
        {
            get;
            private set;
        }


        public static GameDateComponent Date
        {
            get;
            private set;
        }
        /// <summary>
        /// Same lookup pattern as the built-in set; adding a custom component means adding both a
        /// property here and its line below.
        /// </summary>
        private static void InitCustomComponents()
        {
            BuiltinData = UnityGameFramework.Runtime.GameEntry.GetComponent<BuiltinDataComponent>();
            HUD = UnityGameFramework.Runtime.GameEntry.GetComponent<HUDComponent>();
            PlayerPart = UnityGameFramework.Runtime.GameEntry.GetComponent<PlayerPartComponent>();
            User = UnityGameFramework.Runtime.GameEntry.GetComponent<UserComponent>();
            Native = UnityGameFramework.Runtime.GameEntry.GetComponent<NativeComponent>();
            AD = UnityGameFramework.Runtime.GameEntry.GetComponent<ADComponent>();
            GameData = UnityGameFramework.Runtime.GameEntry.GetComponent<GameDataNodeComponent>();
            DiamondHud = UnityGameFramework.Runtime.GameEntry.GetComponent<DimondHUDComponent>();
            SceneManager = UnityGameFramework.Runtime.GameEntry.GetComponent<SceneManagerComponent>();

            Analytics = UnityGameFramework.Runtime.GameEntry.GetComponent<Prisaza.MLGameAnalytics>();

            Date = UnityGameFramework.Runtime.GameEntry.GetComponent<GameDateComponent>();
        }
        #endregion
        /// <summary>
        /// Runs after every object loaded with the scene has finished Awake, so components
        /// registered during Awake are found; scripts reading these properties in their own Awake
        /// still see null.
        /// </summary>
        private void Start()
        {
            // Neither step uses the other's results, so the order only affects which properties
            // are set first.
            InitBuiltinComponents();
            InitCustomComponents();
        }
    }
}
