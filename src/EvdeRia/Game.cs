/*
 * Singleton MonoBehaviour that runs one level's lifecycle through the framework's GameEntry
 * services. InitGame builds the game and loads the launch scene. LoadGame creates a fresh
 * NormalGame from GameArgs, StartGame runs it once a player exists, and UpdateGame forwards frame
 * ticks until the game reports GameOver. FailGame, SuccessGame, CompleteGame and ShutdownGame
 * close it out. GetGameArgs supplies the level used for loading, launching and preloading, and
 * analytics events are named "Level{n}" from the UI level number.
 */
using DG.Tweening;
using GameFramework;
using GameFramework.Event;
using Lean.Touch;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    public class Game : MonoBehaviour
    {
        [InspectorRename("指定要运行的关卡")]
        public int levelIndex = -1;

        public int SpeciallevelId = -1;
        public static Game instance;

        [HideInInspector]
        public bool GameStart;

        public GameBase CurrentGame
        {
            get
            {
                return m_currentGame;
            }
        }

        #region 注入

        [SerializeField]
        GameBase m_currentGame;

        [InspectorRename("开启购物袋合成")]
        public bool OpenBagMerge;

        [InspectorRename("开启包数量最大限制")]
        public bool OpenBagLimit;

        public bool IsMusicOn;
        public bool IsSoundOn;
        #endregion

        /// <summary>
        /// Creates a GameObject named "Game" only when no instance exists yet; AddComponent runs
        /// Awake on the new component, which also assigns instance.
        /// </summary>
        public static Game GetInstance()
        {
            if (instance == null)
            {
                var go = new GameObject("Game");
                instance = go.AddComponent<Game>();
            }
            return instance;
        }

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// LoadGame builds the game model before the launch scene loads with the same saved-level
        /// arguments; the banner coroutine is only scheduled here and fires later.
        /// </summary>
        public void InitGame()
        {
            StartCoroutine(DelayBanner());
            LoadGame();
            GameEntry.SceneManager.LoadLaunchScene(GetGameArgs());
            IsMusicOn = true;
            IsSoundOn = true;
        }

        /// <summary>
        /// 因为如果当前关是第 N 关，然后购物袋转场的时候需要生成下一关 第 N+1 关
        /// 如果 N+1 引导用户的关卡 是第 2 关，那么生成的就会是重玩关卡，相当于用户只能玩两次
        /// 所以这边要给加载下一关的逻辑，如果要加载的关卡和当前关卡是一样的，那么就不用重新加载直接跳到重玩关 RelayScene
        /// </summary>
        /// <param name="levelIndex"></param>
        public void PreloadScene(int levelIndex)
        {
            // With ReadConfigLevel false, the two formatted names match exactly when the integers
            // match, so current 3 and requested 3 go to the replay scene. Otherwise the level
            // table's scene names are compared, so two different ids that map to one scene also
            // replay.
            var gameArgs = GetGameArgs();
            // 如果不是读配置的level 那么本次加载的level是否是程序存储的level
            if (gameArgs.ReadConfigLevel == false)
            {
                if (string.Format("Level{0}", gameArgs.currentLevel) == string.Format("Level{0}", levelIndex))
                {
                    ReplayLoadScene();
                    return;
                }
            }
            else
            {
                if (DataTableHelper.GetLevelSceneNameById(gameArgs.currentLevel) == DataTableHelper.GetLevelSceneNameById(levelIndex))
                {
                    ReplayLoadScene();
                    return;
                }
            }
            // The success scene gets the args built above from stored progress, not the levelIndex
            // parameter.
            GameEntry.SceneManager.LoadSuccessScene(gameArgs);
        }

        public void ReplayLoadScene()
        {
            GameEntry.SceneManager.LoadRelaySecene();
        }

        /// <summary>
        /// Shows the bottom banner 7 seconds after InitGame; the coroutine stops if this GameObject
        /// is deactivated or destroyed first.
        /// </summary>
        IEnumerator DelayBanner()
        {
            yield return new WaitForSeconds(7);
            GameEntry.AD.ShowBanner(ADBannerPlace.Bottom);
        }

        public void LoadGame()
        {
            // The previous game is replaced without a Shutdown call, so ShutdownGame must run
            // first or its event and touch subscriptions stay live.
            GameStart = false;
            m_currentGame = new NormalGame();
            m_currentGame.Initialize(GetGameArgs());
            TinySauceOnGameStarted(GameEntry.User.GetLevelIndexForUI());
        }

        public void StartGame()
        {
            // Does nothing until both a game and its Player exist, so an early call is silently
            // dropped.
            if (m_currentGame == null) return;
            if (CurrentGame.Player == null) return;

            GameEntry.SceneManager.ResetAll();
            GameStart = true;
            m_currentGame.Start();
        }

        public void UpdateGame(float elapseSeconds, float realElapseSeconds)
        {
            if (Input.GetKeyDown(KeyCode.R))
            {
                instance.FailGame();
            }

            if (Input.GetKeyDown(KeyCode.N))
            {
                instance.SuccessGame();
            }

            // Once the game sets GameOver, frame updates stop reaching it, while the R and N keys
            // are still polled.
            if (m_currentGame != null && !m_currentGame.GameOver)
            {
                m_currentGame.Update(elapseSeconds, realElapseSeconds);
            }
        }

        public void FailGame(GameResultArgs args = null)
        {
            if (m_currentGame == null) return;
            TinySauceOnFinishGame(false, GameEntry.User.GetLevelIndexForUI(), 0.0f);
            m_currentGame.Fail(args);
        }

        public void SuccessGame(GameResultArgs args = null)
        {
            if (m_currentGame == null) return;
            TinySauceOnFinishGame(true, GameEntry.User.GetLevelIndexForUI());
            m_currentGame.Success(args);
        }

        public void CompleteGame(GameResultArgs args)
        {
            if (m_currentGame == null)
                return;

            // Counts the game, kills every DOTween tween without jumping it to its end values,
            // lets the game hide entities, UI and sounds, then saves user data.
            GameEntry.User.AddGameCount();
            DOTween.KillAll(false);
            m_currentGame.Complete(args);
            GameEntry.User.Save(true);
        }

        public void ShutdownGame()
        {
            if (m_currentGame == null) return;
            // Clears the dynamic glyph data of the main TextMeshPro font and each fallback before
            // the game unsubscribes and shared game data is cleared.
            UGuiForm.tmp_MainFont.ClearFontAssetData();
            UGuiForm.tmp_MainFont.fallbackFontAssetTable.ForEach(e => { e.ClearFontAssetData(); });
            m_currentGame.Shutdown();
            GameEntry.GameData.Clear();
        }

        GameArgs GetGameArgs()
        {
            // A levelIndex of 5 gives level 5 with ReadConfigLevel false. The default of -1 gives
            // the saved level with ReadConfigLevel true, and 0 gives the saved level with
            // ReadConfigLevel false.
            var savedLevelIndex = GameEntry.User.GetLevelIndexForGame();
            return new GameArgs()
            {
                currentLevel = this.levelIndex > 0 ? this.levelIndex : savedLevelIndex,
                ReadConfigLevel = this.levelIndex < 0
            };
        }

        /// <summary>
        /// Needs both a game and its levelData; the theme row for ThemeId supplies the ground
        /// entity and the colours and fog applied next.
        /// </summary>
        public void LoadGameBackGround()
        {
            if (m_currentGame == null)
                return;

            if (m_currentGame.levelData == null)
                return;

            var dRSceneTheme = DataTableHelper.GetSceneTheme(m_currentGame.levelData.ThemeId);
            GameEntry.Entity.ShowSceneGround(new DefaultEntityData(dRSceneTheme.EntityId));

            RefreshBackGroundColorAndFogColor(dRSceneTheme);

        }

        private void RefreshBackGroundColorAndFogColor(DRSceneTheme dRSceneTheme)
        {
            // One Color is reused: it is first parsed from CameraColor for the camera, then
            // overwritten by FogColor for exponential fog using the theme's density.
            Color color = new Color();
            ColorUtility.TryParseHtmlString(dRSceneTheme.CameraColor, out color);
            LevelReader.instance.CameraFollower.SetCameraColor(color);
            ColorUtility.TryParseHtmlString(dRSceneTheme.FogColor, out color);
            RenderSettings.fog = true;
            RenderSettings.fogColor = color;
            RenderSettings.fogMode = FogMode.Exponential;
            RenderSettings.fogDensity = dRSceneTheme.FogDensity;
        }

        private void TinySauceOnFinishGame(bool isSuccess, int levelNumber, float userScore = 0.0f)
        {
            var name = string.Format("Level{0}", levelNumber);
            if (isSuccess)
            {
                GameEntry.Analytics.LevelSuccess(name);
            }
            else
            {
                GameEntry.Analytics.LevelFail(name);
            }
        }

        private void TinySauceOnGameStarted(int levelNumber)
        {
            var name = string.Format("Level{0}", levelNumber);
            GameEntry.Analytics.LevelStart(name);
        }
        

    }
}
