/*
 * Startup procedure that loads the default config, the default dictionary and one data table per
 * listed row type. Each success event raises the loaded count and advances the splash progress.
 * OnUpdate waits until the count reaches the total, then removes the splash and switches to
 * ProcedureMain. Failures are only logged and add nothing to the count, so one failed load keeps
 * this procedure waiting. The six subscriptions made on entry are removed on leave.
 */
using System;
using GameFramework.Event;
using UnityGameFramework.Runtime;
using ProcedureOwner = GameFramework.Fsm.IFsm<GameFramework.Procedure.IProcedureManager>;

namespace EvdeRia
{
    /// <summary>
    /// 启动流程：闪屏显示进度的同时加载配置、字典和数据表，全部加载完成后进入主流程。
    /// </summary>
    public class ProcedurePreload : ProcedureBase
    {
        /// <summary>
        /// Each type name minus its two-letter prefix names its table asset; for example, DRLevel
        /// loads the table asset Level.
        /// </summary>
        private static readonly Type[] DataRowTypes = new Type[]
        {
            typeof(DRUIForm), typeof(DREntity), typeof(DRLevel), typeof(DRSceneTheme), typeof(DRFashionLevel),
            typeof(DRPlayer), typeof(DRPlayerPart), typeof(DRCharator), typeof(DRShopSkin), typeof(DRShopBag), typeof(DRNickname)
        };

        private int m_LoadCount;
        private int m_LoadedCount;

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

            GameEntry.Event.Subscribe(LoadConfigSuccessEventArgs.EventId, OnLoadSuccess);
            GameEntry.Event.Subscribe(LoadConfigFailureEventArgs.EventId, OnLoadFailure);
            GameEntry.Event.Subscribe(LoadDictionarySuccessEventArgs.EventId, OnLoadSuccess);
            GameEntry.Event.Subscribe(LoadDictionaryFailureEventArgs.EventId, OnLoadFailure);
            GameEntry.Event.Subscribe(LoadDataTableSuccessEventArgs.EventId, OnLoadSuccess);
            GameEntry.Event.Subscribe(LoadDataTableFailureEventArgs.EventId, OnLoadFailure);

            SplashView.instance.StartSimulate();

            // One for the config and one for the dictionary, plus one per table: 2 + 11 = 13
            // expected success events.
            m_LoadCount = 2 + DataRowTypes.Length;
            m_LoadedCount = 0;
            // Loads start only after the handlers are subscribed and the counters are set. This
            // way no success event is missed or counted against an old total.
            GameEntry.Config.ReadData(AssetUtility.GetConfigAsset("DefaultConfig", false), this);
            GameEntry.Localization.ReadData(AssetUtility.GetDictionaryAsset("Default", false), this);
            foreach (Type dataRowType in DataRowTypes)
            {
                GameEntry.DataTable.CreateDataTable(dataRowType).ReadData(AssetUtility.GetDataTableAsset(dataRowType.Name.Substring(2), false), this);
            }
        }

        protected override void OnLeave(ProcedureOwner procedureOwner, bool isShutdown)
        {
            GameEntry.Event.Unsubscribe(LoadConfigSuccessEventArgs.EventId, OnLoadSuccess);
            GameEntry.Event.Unsubscribe(LoadConfigFailureEventArgs.EventId, OnLoadFailure);
            GameEntry.Event.Unsubscribe(LoadDictionarySuccessEventArgs.EventId, OnLoadSuccess);
            GameEntry.Event.Unsubscribe(LoadDictionaryFailureEventArgs.EventId, OnLoadFailure);
            GameEntry.Event.Unsubscribe(LoadDataTableSuccessEventArgs.EventId, OnLoadSuccess);
            GameEntry.Event.Unsubscribe(LoadDataTableFailureEventArgs.EventId, OnLoadFailure);

            base.OnLeave(procedureOwner, isShutdown);
        }

        protected override void OnUpdate(ProcedureOwner procedureOwner, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(procedureOwner, elapseSeconds, realElapseSeconds);

            // Nothing happens until every expected success has arrived; with 12 of 13 loaded it
            // keeps waiting.
            if (m_LoadedCount < m_LoadCount)
            {
                return;
            }

            SplashView.instance.DestroySelfByAnim();
            ChangeState<ProcedureMain>(procedureOwner);
        }

        private void OnLoadSuccess(object sender, GameEventArgs e)
        {
            m_LoadedCount++;
            // Every call passes the same share, 1/m_LoadCount (1/13 with the current list), not
            // the running total.
            SplashView.instance.SetRealProgress(1f / m_LoadCount);
        }

        private void OnLoadFailure(object sender, GameEventArgs e)
        {
            // Only the three failure events are subscribed here, so the last branch can treat
            // anything else as a data-table failure.
            Log.Error("Preload failure: {0}", e is LoadConfigFailureEventArgs ? ((LoadConfigFailureEventArgs)e).ErrorMessage
                : e is LoadDictionaryFailureEventArgs ? ((LoadDictionaryFailureEventArgs)e).ErrorMessage : ((LoadDataTableFailureEventArgs)e).ErrorMessage);
        }
    }
}
