namespace NORROTIX
{
    /// <summary>
    /// SDK 的应用设置
    /// </summary>
    public static class AppSetting
    {
        /// <summary>
        /// 本游戏的名字，用作缓存文件名的前缀（CashDataUtility：{MineGameName}CashData.txt）
        /// </summary>
        public static string MineGameName = "";
    }
}
