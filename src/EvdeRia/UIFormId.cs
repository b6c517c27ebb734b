namespace EvdeRia
{
    /// <summary>
    /// 界面编号。值为界面配置表（UIForm）中行的编号。
    /// </summary>
    public enum UIFormId
    {
        /// <summary>
        /// 弹出框。
        /// </summary>
        DialogForm = 1,

        /// <summary>
        /// 游戏中界面（GameForm）。
        /// </summary>
        GameView = 100,

        /// <summary>
        /// 主界面（HomeForm）。
        /// </summary>
        HomeView = 101,

        /// <summary>
        /// 过关后的加载界面。
        /// </summary>
        LoadingForm = 102,

        /// <summary>
        /// 过关界面。
        /// </summary>
        SuccessForm = 103,

        /// <summary>
        /// 失败界面。
        /// </summary>
        FailForm = 104,

        /// <summary>
        /// 商店界面。
        /// </summary>
        ShopForm = 105,

        /// <summary>
        /// 跳关面板（GMForm）。
        /// </summary>
        NormalLevelPanel = 106,

        /// <summary>
        /// 排行界面。
        /// </summary>
        RankForm = 107,

        /// <summary>
        /// 评价引导界面。
        /// </summary>
        EvaluateBackForm = 108,
    }
}
