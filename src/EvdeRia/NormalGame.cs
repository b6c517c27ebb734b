/*
 * Runs one level of the normal game mode through its states. Initialize opens the game and home
 * views, requests the level scene and reads its level data, moving from Preload to Loading. The
 * scene-load event sets Loaded, and the first touch not over UI calls Start, which sets Running
 * and closes the home view. Fail or Success closes the game view, opens the matching result form
 * and clears Player, and Complete unloads the scene.
 */
using DG.Tweening;
using GameFramework;
using GameFramework.Event;
using GameFramework.Resource;
using Lean.Touch;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace EvdeRia
{
    [System.Serializable]
    public class NormalGame : GameBase
    {
        [SerializeField] private int homeviewId = -1;
        private int gameviewId;

        public override GameMode GameMode => GameMode.Normal;

        public override void Initialize(GameArgs args)
        {
            base.Initialize(args);

            gameviewId = GameEntry.UI.OpenUIForm(UIFormId.GameView, this).Value;
            State = GameState.Preload;
            // Both branches open the home view and take the level index from args; only the scene
            // name differs. For example, level 5 gives "Level5" when ReadConfigLevel is false and
            // the data table's name otherwise.
            if (!args.ReadConfigLevel)
            {
                homeviewId = GameEntry.UI.OpenUIForm(UIFormId.HomeView, this).Value;
                currentLevelIndex = args.currentLevel;
                LoadScene($"Level{currentLevelIndex}", this);
            }
            else
            {
                homeviewId = GameEntry.UI.OpenUIForm(UIFormId.HomeView, this).Value;
                currentLevelIndex = args.currentLevel;
                var name = DataTableHelper.GetLevelSceneNameById(currentLevelIndex);
                LoadScene(name, this);
            }

            // Level data is fetched after the scene load is requested, and only then does State
            // become Loading.
            levelData = DataTableHelper.GetLevelSceneData(currentLevelIndex);

            State = GameState.Loading;
            IsSuccess = false;
        }


        public override void Shutdown(GameArgs args)
        {
            base.Shutdown(args);
        }


        public override void Start(GameArgs args)
        {
            State = GameState.Running;

            // The home view is closed only while the UI still holds it, so the close is skipped
            // once the form is gone.
            if (GameEntry.UI.HasUIForm(homeviewId))
            {
                GameEntry.UI.CloseUIForm(homeviewId);
            }
        }

        public override void Update(float elapseSeconds, float realElapseSeconds)
        {
            base.Update(elapseSeconds, realElapseSeconds);
        }

        public override void Fail(GameArgs args)
        {
            base.Fail(args);
            if (GameEntry.UI.HasUIForm(gameviewId))
            {
                GameEntry.UI.CloseUIForm(gameviewId);
            }

            OpenFailForm();
            Player = null;
        }

        public void OpenFailForm()
        {
            // The game singleton replays the scene load before the fail form opens. The form gets
            // currentLevelIndex and currentLevelIndex + 1 as its current and next level.
            Game.GetInstance().ReplayLoadScene();
            
            GameEntry.UI.OpenUIForm(UIFormId.FailForm, new GameResultArgs(false)
                {currentLevel = currentLevelIndex, nextLevel = currentLevelIndex + 1});
        }


        public override void Success(GameArgs args)
        {
            base.Success(args);
            if (GameEntry.UI.HasUIForm(gameviewId))
            {
                GameEntry.UI.CloseUIForm(gameviewId);
            }

            // OpenSuccessForm runs while Player is still set, so the success form's args carry the
            // player reference before it is cleared.
            OpenSuccessForm();
            Player = null;
        }

        public void OpenSuccessForm()
        {
            // LoadNextLevel runs first, so the args below read currentLevelIndex after it,
            // including any change the base call makes.
            LoadNextLevel();

            GameEntry.UI.OpenUIForm(UIFormId.SuccessForm,
                new GameResultArgs(true)
                {
                    currentLevel = currentLevelIndex, nextLevel = currentLevelIndex + 1,
                    player = Player
                });
        }

        public override void LoadNextLevel()
        {
            base.LoadNextLevel();
            // Adds one level to the user's progress, then preloads using currentLevelIndex as it
            // stands after the base call.
            GameEntry.User.AddLevel(1);
            Game.GetInstance().PreloadScene(currentLevelIndex);
        }

        public override void Complete(GameArgs args)
        {
            base.Complete(args);
            // args must be a GameResultArgs, or this cast throws.
            var resultArgs = (GameResultArgs) args;

            UnloadScene(currentLevelName);
        }


        protected override void LeanTouch_OnFingerDown(LeanFinger finger)
        {
            base.LeanTouch_OnFingerDown(finger);
            // Only a touch in the Loaded state starts play. Touches while loading or running are
            // ignored, and so are touches that began over UI or are now over it.
            if (State != GameState.Loaded)
                return;
            if (finger.StartedOverGui)
                return;

            if (finger.IsOverGui)
                return;

            Start(null);
        }


        protected override void OnLoadSceneSuccess(object sender, GameEventArgs e)
        {
            base.OnLoadSceneSuccess(sender, e);
            var ne = (LoadSceneSuccessEventArgs) e;
            // Marks the scene ready so the next qualifying touch can start the level.
            State = GameState.Loaded;
        }

        protected override void OnUnLoadSceneSuccess(object sender, GameEventArgs e)
        {
            base.OnUnLoadSceneSuccess(sender, e);
            var ne = (UnloadSceneSuccessEventArgs) e;
        }

        protected override void OnShowEntitySuccess(object sender, GameEventArgs e)
        {
            var ne = (ShowEntitySuccessEventArgs) e;
            // Only the player entity is tracked; its logic and id are kept for ShowPlayer and the
            // result forms.
            if(ne.EntityLogicType == typeof(MyPlayerEntity))
            {
                Player = (MyPlayerEntity) ne.Entity.Logic;
                PlayerEntityId = ne.Entity.Id;
            }
        }
        
        public override void ShowPlayerRoot()
        {
            var id = GameEntry.User.GetPlayerIdSelectedOrDefault();
            GameEntry.Entity.ShowPlayerRoot(EntityDataFactory.PlayerRootData(4000, id));
            PlayBackGroundMusic();
        }

        public override void ShowPlayer(int TargetId, PlayerRootEntity root)
        {
            var id = root.m_Data.DRPlayer.Id;
            if (Player != null)
            {
                // An existing player is hidden only if its entity still exists. Otherwise the old
                // reference stays until the next show-success event replaces it.
                if (GameEntry.Entity.HasEntity(Player.Entity.Id))
                {
                    GameEntry.Entity.HideEntity(Player);
                    Player = null;
                }
            }

            // The new player uses the root's player id at the origin, with TargetId and the root
            // passed through. Player is set later, when OnShowEntitySuccess handles the show
            // event.
            var data = EntityDataFactory
                .PlayerEntityData(id, Vector3.zero, TargetId, root);
            GameEntry.Entity.ShowPlayer(data);
        }

        void PlayBackGroundMusic()
        {
        }
    }
}
