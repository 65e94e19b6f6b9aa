/*
 * Shows a shop notice row whose title is a localized ordinance name chosen by index. Clicking the
 * row opens a scrolling text popup with that title and the matching localized description. The
 * popup is closed through OnButtonClick, which receives the popup id. Create_Item instantiates the
 * prefab, names it, fills it by index and attaches it to the parent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Item_Shop_info : BaseItemFrame
{
    [SerializeField]
    Text Shop_info_text;

    string Click_Message;

    protected override void Awake()
    {
        base.Awake();
        str_prefab_name = "prefab_ui_item_shop_info";
        
        Set_Event_CallBack(Default_ClickEvent, Default_PressEvent);
    }

    public override void Set_Data(object[] item_data)
    {
        // item_data[0] must be a boxed int. The same index selects both the name and the
        // description, in separate locale tables.
        int itemIndex = (int)item_data[0];
        Shop_info_text.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_name_locale, itemIndex);
        Click_Message = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ordinance_desc_locale, itemIndex);
    }

    public override void Default_ClickEvent(BaseItemFrame item_obj)
    {
        // Passes the currently shown title and the stored description, so Set_Data must run before
        // a click.
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_text_scroll", new object[] { Shop_info_text.text, Click_Message }, OnButtonClick);
    }

    public void OnButtonClick(Int32 popupid, object obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
    }


    public static Item_Shop_info Create_Item(int textindex, Transform parent, Vector3 position)
    {
        GameObject Obj = ResourceManager.Instance.Prefab_Create("prefab_ui_item_shop_info", false) as GameObject;
        Item_Shop_info Item = Obj.GetComponent<Item_Shop_info>();
        // Every instance gets the same object name, so the name does not tell rows apart.
        Item.name = "shopinfo";
        Item.Set_Data(new object[] { textindex });
        Util.LinkTransform(parent, Item.transform);
        Obj.transform.localPosition = position;
        return Item;
    }

}
