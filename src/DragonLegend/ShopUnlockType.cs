namespace DragonLegend
{
    /// <summary>
    /// 商店表（DRShopSkin、DRShopBag）的解锁方式列：0 默认解锁，1 金币解锁，2 视频解锁
    /// </summary>
    public enum ShopUnlockType
    {
        Default = 0,
        GoldUnlock = 1,
        VideoUnlock = 2,
    }
}
