/*
 * One-shot or looping timer that reads Unity's frame time itself. Each AddTimer call adds the
 * scaled or unscaled delta, passes the running total to UpdateActive, and calls Complete once the
 * total reaches duration. A looping timer subtracts duration to keep the overshoot; a one-shot
 * sets isComplete, after which AddTimer does nothing.
 */
using System;
using UnityEngine;

namespace NORROTIX
{
    /// <summary>
    /// Unity计时器
    /// </summary>
    internal class UnityTimerDate
    {
        /// <summary>
        /// 计时器ID
        /// </summary>
        public int id;
        /// <summary>
        /// 总时间
        /// </summary>
        private float duration;
        /// <summary>
        /// 当前计时
        /// </summary>
        private float Timer;
        /// <summary>
        /// 是否受时间倍率影响
        /// </summary>
        private bool UseTimeScale;
        /// <summary>
        /// 是否循环
        /// </summary>
        private bool isLoop;
        /// <summary>
        /// 是否计时完成
        /// </summary>
        public bool isComplete;
        /// <summary>
        /// 完成回调
        /// </summary>
        private Action CompleteActive;
        private Action<float> UpdateActive;

        public UnityTimerDate(int id, float duration, bool UseTimeScale, bool isLoop, Action CompleteActive, Action<float> UpdateActive = null)
        {
            this.id = id;
            this.duration = duration;
            this.UseTimeScale = UseTimeScale;
            this.isLoop = isLoop;
            this.CompleteActive = CompleteActive;
            this.UpdateActive = UpdateActive;
        }

        /// <summary>
        /// 增加计时器
        /// </summary>
        public void AddTimer()
        {

            if (isComplete)
            {
                return;
            }
            if (UseTimeScale)
            {
                // 受时间倍率影响
                Timer += Time.deltaTime;
            }
            else
            {
                Timer += Time.unscaledDeltaTime;
            }
            // UpdateActive runs before the completion check, so it can receive a value above
            // duration.
            UpdateActive?.Invoke(Timer);
            if (Timer >= duration)
            {
                Complete();
            }
        }
        /// <summary>
        /// 结束时
        /// </summary>
        private void Complete()
        {
            CompleteActive?.Invoke();
            if (isLoop)
            {
                // Example: duration 1 and Timer 1.03 leave 0.03 carried into the next cycle. A
                // frame longer than several durations completes only once per call, and the rest
                // completes on the following calls. A duration of 0 fires on every call.
                Timer -= duration;
            }
            else
            {
                isComplete = true;
            }
        }

    }
}
