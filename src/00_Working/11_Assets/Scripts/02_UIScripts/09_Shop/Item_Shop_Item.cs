/*
 * Builds one shop entry in one of two forms. The first is a regular item priced in game resources,
 * built from a shop table row. The second is a golden-ball cash pack built from a cash row plus
 * store payment data, whose price string is shown as is. Each form puts an Item_Use_Item thumbnail
 * under trans_thumbnail with its "Img_BG" child hidden, fills the name, info and amount texts, and
 * stores its id as a string for Get_ID. The buy button forwards the entry itself to whatever
 * handler the owner assigned to Btn_BuyEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Shop_Item : BaseItemFrame
{

    public static Item_Shop_Item Create_Item(static_shop_item_item shopinfo, Transform parent, Vector3 position, Vector3 scale)
    {
        GameObject Obj = ResourceManager.Instance.Prefab_Create("prefab_ui_item_shop", false) as GameObject;
        Item_Shop_Item Item = Obj.GetComponent<Item_Shop_Item>();

        Item.Set_Data(shopinfo);

        Util.LinkTransform(parent, Item.transform);
        return Item;
    }

    public static Item_Shop_Item Create_Item(static_cash_item shopinfo, STNetwork.payment cashinfo, Transform parent, Vector3 position, Vector3 scale)
    {
        GameObject Obj = ResourceManager.Instance.Prefab_Create("prefab_ui_golden_ball_shop", false) as GameObject;
        Item_Shop_Item Item = Obj.GetComponent<Item_Shop_Item>();

        Item.Set_Data(shopinfo, cashinfo);

        Util.LinkTransform(parent, Item.transform);
        return Item;
    }

    const string LB_GOLDENBALL_BONUSINFO = "lb_GoldenBall_Bonus_Info";
    const string LB_HOW_MANY_GOLDENBALL = "lb_how_many_Golden_Orbs";
    [SerializeField]
    Transform trans_thumbnail;

    [SerializeField]
    Text item_name;
    [SerializeField]
    Text item_info;

    [SerializeField]
    Image img_cost;

    [SerializeField]
    Text buy_amount;

    /// <summary>
    /// Holds item_id or cash_id as text, and stays empty until one of the private Set_Data
    /// overloads runs.
    /// </summary>
    string ShopItemId = string.Empty;

    public override void Set_Data(object[] item_data)
    {
        
    }

    public void Set_Cash_Data()
    {
        

    }


    /// <summary>
    /// Assigned by the owning screen; Btn_Buy does nothing while it is null.
    /// </summary>
    public Item_Event Btn_BuyEvent = null;
    public void Btn_Buy()
    {
        if (Btn_BuyEvent != null)
        {
            Btn_BuyEvent(this);
        }
    }

    /// <summary>
    /// Uses only the first cost and the first buy entry of the row. Set_CostInfo writes item_name
    /// first, and the use-item description lookup below then replaces it with str[0].
    /// </summary>
    void Set_Data(static_shop_item_item shopinfo)
    {
        ShopItemId = shopinfo.item_id.ToString();
        Set_CostInfo(shopinfo.Get_Cost(0));

        TypeIdCount tic = shopinfo.Get_Buy(0);
        string imgName = Util.TypeIdCountToThumbnail(tic);
        img_cost.sprite = Util.LoadTextureToSprite(imgName);
        img_cost.gameObject.SetActive(true);

        // The description row is keyed by the first cost id, not by the bought item.
        static_item_item useitem = Singletone<DataTableManager>.Instance.useitem_table_DataTable.GetData(shopinfo.cost_id_list[0]);
        string[] str = Util.UseItem_Desc_Locale(useitem);
        item_name.text = str[0];
        item_info.text = str[1];
        // For example, a buy count of 5 shows "X5".
        buy_amount.text = string.Format("X{0}", tic.Count);
    }

    /// <summary>
    /// The cost image is hidden because the price comes from the store's payment string. The
    /// thumbnail shows the total quantity.
    /// </summary>
    void Set_Data(static_cash_item shopinfo, STNetwork.payment cashinfo)
    {
        ShopItemId = shopinfo.cash_id.ToString();
        img_cost.gameObject.SetActive(false);

        Item_Use_Item ItemUse = Item_Use_Item.Create_Item(new TypeIdCount(1, 0, shopinfo.cash_quantity + shopinfo.bonus_quantity), trans_thumbnail, Vector3.zero, Vector3.one);
        // Expects the created thumbnail to have a child named "Img_BG"; otherwise FindChild yields
        // null and this throws.
        ItemUse.transform.FindChild("Img_BG").gameObject.SetActive(false);
        buy_amount.text = cashinfo.price;

        // Shows cash plus bonus; for example, 100 plus 20 fills the format with 120.
        string LB_CASH = string.Format(
            Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_HOW_MANY_GOLDENBALL),
            shopinfo.cash_quantity + shopinfo.bonus_quantity);

        string LB_BONUS = string.Empty;
        // With no bonus, item_info is left empty rather than showing "0".
        if (shopinfo.bonus_quantity > 0)
        {
            LB_BONUS = string.Format(
                Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LB_GOLDENBALL_BONUSINFO),
                shopinfo.bonus_quantity);
        }
        item_name.text = LB_CASH;
        item_info.text = LB_BONUS;
    }

    void Set_CostInfo(TypeIdCount info)
    {
        Item_Use_Item ItemUse = Item_Use_Item.Create_Item(info, trans_thumbnail, Vector3.zero, Vector3.one);
        ItemUse.transform.FindChild("Img_BG").gameObject.SetActive(false);
        // Cash costs show the amount before the name, for example "300 " followed by the locale
        // name. Other types show the name alone.
        if (info.Type == (byte)RESOURCE_TYPE.CASH)
        {

            item_name.text = string.Format("{0} {1}", info.Count,Util.TypeIdCountToLocale(info));
        }
        else
        {
            item_name.text = Util.TypeIdCountToLocale( info);
        }
    }

    public string Get_ID()
    {
        return ShopItemId;
    }
}
