namespace EvdeRia
{
    /// <summary>
    /// 商店购物袋表。编号为购物袋实体编号（DREntity）。
    /// </summary>
    public class DRShopBag : DRShopItem
    {
    }
}
