namespace EvdeRia
{
    /// <summary>
    /// 有名字的声音编号。其余声音直接以编号播放（如 1018 按钮声）。
    /// </summary>
    public enum SoundId
    {
        /// <summary>
        /// 过关界面领取钻石。
        /// </summary>
        UI_FruitAppear = 1019,
    }
}
