/*
 * Repeating timer whose owner feeds it frame deltas through AddTimes and then calls Check, which
 * fires the callback with LoopSteepTime whenever Timer reaches it. With UseTimeScale set, scaled
 * time is counted; otherwise unscaled time is counted except while TimeModule.IsLookVideo is true.
 * Pause stops accumulation. GamePause sends the partial time to the callback when UseGamePause is
 * set, and Destroy drops the callback.
 */
using System;
using UnityEngine;

namespace NORROTIX
{
    /// <summary>
    /// 循环消息的源数据
    /// </summary>
    internal class LoopTimerData
    {
        /// <summary>
        /// 当前对象ID
        /// </summary>
        public int id;

        /// <summary>
        /// 当前回调每个几秒，颗粒度为整数秒
        /// </summary>
        public int LoopSteepTime;

        /// <summary>
        /// 是否在游戏暂停回调
        /// </summary>
        public bool UseGamePause;

        /// <summary>
        /// 是否受计时倍率调整影响
        /// </summary>
        public bool UseTimeScale;

        /// <summary>
        /// 回调函数
        /// </summary>
        private Action<int> CompleteActive;

        /// <summary>
        /// 当前计时器
        /// </summary>
        internal float Timer;

        /// <summary>
        /// 暂停
        /// </summary>
        private bool IsPause;

        /// <summary>
        /// 当前总计时器
        /// </summary>
        public float TotalTime;

        /// <summary>
        /// 构造啦
        /// </summary>
        public LoopTimerData(Action<int> LoopTimeCompleteCallBack)
        {
            // Using += on the null field simply stores the argument; if the argument is null, the
            // later Check and GamePause invocations do nothing.
            this.CompleteActive += LoopTimeCompleteCallBack;
        }

        /// <summary>
        /// 为计时器增加指定时间
        /// </summary>
        public void AddTimes(float elapseSeconds, float realElapseSeconds)
        {
            if (IsPause)
            {
                return;
            }
            if (UseTimeScale)
            {
                Timer += elapseSeconds;
                TotalTime += elapseSeconds;
            }
            else
            {
                // 看视频时忽略
                if (TimeModule.IsLookVideo)
                {
                    // Both Timer and TotalTime are skipped, so time spent watching a video is not
                    // counted at all; scaled mode ignores the flag.
                    return;
                }
                Timer += realElapseSeconds;
                TotalTime += realElapseSeconds;
            }
        }
        /// <summary>
        /// 暂停计时器
        /// </summary>
        public void Pause(bool pause)
        {
            this.IsPause = pause;
        }
        /// <summary>
        /// 检查是否更新
        /// </summary>
        public void Check()
        {
            // Example: with LoopSteepTime 60 and Timer 60.02, Timer resets to 0 and the callback
            // gets 60, so the 0.02 is lost. If LoopSteepTime is 0, every Check fires.
            if (Timer >= LoopSteepTime)
            {
                InitTimer();
                CompleteActive?.Invoke(LoopSteepTime);
            }
        }
        /// <summary>
        /// 重置计时器-时间由调用者控制
        /// </summary>
        private void InitTimer()
        {
            Timer = 0;
        }
        /// <summary>
        /// 重置计时器，包含计时器时间
        /// </summary>
        public void ResetTimer()
        {
            Timer = 0;
            TotalTime = 0;
        }
        /// <summary>
        /// 游戏被暂停命令
        /// </summary>
        public void GamePause()
        {
            if (!UseGamePause)
            {
                return;
            }
            // The partial time is truncated to whole seconds (12.7 becomes 12) and the timer
            // restarts from zero. IsPause is not checked here.
            CompleteActive?.Invoke((int)Timer);
            InitTimer();
        }
        /// <summary>
        /// 销毁
        /// </summary>
        public void Destroy()
        {
            CompleteActive = null;
        }
    }
}
