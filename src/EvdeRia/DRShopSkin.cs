namespace EvdeRia
{
    /// <summary>
    /// 商店皮肤表。编号为角色编号（DRPlayer）。
    /// </summary>
    public class DRShopSkin : DRShopItem
    {
    }
}
