/// <summary>
/// Shop kinds numbered 0 to 3: two gacha variants, golden ball and item.
/// </summary>
public enum SHOP_TYPE
{
    SHOP_GACHA = 0,
    SHOP_COIN_GACHA = 1,
    SHOP_GOLDENBALL = 2,
    SHOP_ITEM = 3,
}
