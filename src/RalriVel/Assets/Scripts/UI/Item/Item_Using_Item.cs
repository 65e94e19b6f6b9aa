/*
 * Shows a use item's thumbnail, localized name and description, and its held count capped at the
 * configured maximum, alongside a use button. Btn_Use hands this item to Btn_CallBack when one is
 * set, and Get_Id exposes the item id for that handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Using_Item : BaseItemFrame
{
    [SerializeField]
    Image Img_Thumbnail = null;

    [SerializeField]
    Text Lb_Item_name   = null;

    [SerializeField]
    Text Lb_Item_info   = null;

    [SerializeField]
    Text Lb_Item_Count  = null;

    public Item_Event Btn_CallBack = null;

    TypeIdCount Cost_Info = null;

    public override void Set_Data(object[] item_data)
    {
        Cost_Info = (TypeIdCount)item_data[0];
        Img_Thumbnail.sprite = Util.LoadTextureToSprite(Util.TypeIdCountToThumbnail(Cost_Info));

        static_item_item item_itemInfo = Singletone<DataTableManager>.Instance.useitem_table_DataTable.GetData(Cost_Info.Id);

        string[] desc = Util.UseItem_Desc_Locale(item_itemInfo);
        // The maximum shown count comes from the max_item_amount entry of the item config.
        int max_hold_count = Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_ITEM)["max_item_amount"].AsInt;

        // At or above the maximum, the maximum is shown in red with a plus; otherwise the count is
        // shown in white. For example, max 999 with count 1200 shows 999+ in red.
        Lb_Item_Count.text = (Cost_Info.Count >= max_hold_count) ? string.Format("<color=#ff0000>{0}+</color>", max_hold_count) : string.Format("<color=#ffffff>{0}</color>", Cost_Info.Count);
        // The small X is prepended after the colour has been chosen.
        Lb_Item_Count.text = string.Format("<size=20>X</size>{0}", Lb_Item_Count.text);
        // desc[0] is the item name and desc[1] its description.
        Lb_Item_name.text = desc[0];
        Lb_Item_info.text = desc[1];
    }

    public static Item_Using_Item Create_Item(TypeIdCount info, Transform parent, Vector3 position, Vector3 scale)
    {
        GameObject      obj                 = ResourceManager.Instance.Prefab_Create("prefab_ui_item_Use_Item", false) as GameObject;
        Item_Using_Item itemObject          = obj.GetComponent<Item_Using_Item>();

        itemObject.name = string.Format("item_{0:00}_{1:00}", info.Type, info.Id);
        itemObject.Set_Data(new object[] { info });

        Util.LinkTransform(parent, itemObject.transform);

        obj.transform.localScale    = scale;
        obj.transform.localPosition = position;

        return itemObject;
    }

    public override void Default_ClickEvent(BaseItemFrame item_obj)
    {
    }

    public int Get_Id()
    {
        return Cost_Info.Id;
    }
   
    public void Btn_Use()
    {
        if (Btn_CallBack != null)
        {
            Btn_CallBack(this);
        }
    }
}
