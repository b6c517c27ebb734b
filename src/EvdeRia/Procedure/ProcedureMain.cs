/*
 * Main procedure. On entry it sets up user data and the login date, and clears the daily counters
 * when this login falls on a new day. It then sets up ads and game data and starts the game. Each
 * frame it forwards the elapsed times to Game.UpdateGame.
 */
using ProcedureOwner = GameFramework.Fsm.IFsm<GameFramework.Procedure.IProcedureManager>;

namespace EvdeRia
{
    /// <summary>
    /// 主流程：初始化玩家数据、广告和登录日期，启动游戏，并把每一帧交给 Game.UpdateGame。
    /// </summary>
    public class ProcedureMain : ProcedureBase
    {
        public override bool UseNativeDialog
        {
            get
            {
                return true;
            }
        }

        protected override void OnEnter(ProcedureOwner procedureOwner)
        {
            base.OnEnter(procedureOwner);

            GameEntry.User.Init();
            GameEntry.Date.Login();
            // 当天第一次登录，清空当天的计数
            if (!GameEntry.Date.IsSameDay())
            {
                GameEntry.User.ClearGameCountToday();
                GameEntry.User.ClearEvaluateToday();
            }

            // Ads are initialised before the splash ad and the interstitial interval calls that
            // depend on them.
            GameEntry.AD.Init();
            GameEntry.AD.ShowSplash();
            GameEntry.AD.SetIntervalOfInterstitial(GameEntry.GameData.IntervalOfInterstitial());
            GameEntry.GameData.Prepare();

            Game.GetInstance().InitGame();
        }

        protected override void OnUpdate(ProcedureOwner procedureOwner, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(procedureOwner, elapseSeconds, realElapseSeconds);

            Game.GetInstance().UpdateGame(elapseSeconds, realElapseSeconds);
        }
    }
}
