namespace NORROTIX
{
    /// <summary>
    /// 计时相关的共享状态
    /// </summary>
    public static class TimeModule
    {
        /// <summary>
        /// 正在看视频广告：不用时间缩放的计时器（LoopTimerData）此时不计时
        /// </summary>
        public static bool IsLookVideo;

        /// <summary>
        /// 每隔一段时间回调（EveryHandleData）
        /// </summary>
        public delegate void EveryHandle(int id, int time);
    }
}
