/*
 * Shows a use item's thumbnail and count for a TypeIdCount, with empty click and press handlers.
 * Create_Item names the clone after its type and id, fills it and parents it. Refresh later
 * replaces the count with the amount held in UserDataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Use_Item : BaseItemFrame
{
    [SerializeField]
    Image Img_Thumbnail = null;

    [SerializeField]
    Text  Lb_Count      = null;

    TypeIdCount Cost_Info = null;

    string thumbnail_path        = null;

    protected override void Awake()
    {
        base.Awake();

        // Awake sets the prefab name and registers the default handlers before any Set_Data call.
        str_prefab_name = "prefab_ui_item_item";

        Set_Event_CallBack(Default_ClickEvent, Default_PressEvent);
    }

    public override void Set_Data(object[] item_data)
    {
        Cost_Info = (TypeIdCount)item_data[0];

        thumbnail_path = Util.TypeIdCountToThumbnail(Cost_Info);
        Img_Thumbnail.sprite = Util.LoadTextureToSprite(thumbnail_path);

        // Type 3 hides the count label entirely instead of showing a number.
        if (Cost_Info.Type != 3)
        {
            Lb_Count.text = string.Format("X{0}", Cost_Info.Count);
        }
        else
        {
            Lb_Count.gameObject.SetActive(false);
        }
    }

    public void Refresh()
    {
        int count = UserDataManager.UseItemInfos.GetData(Cost_Info.Type, Cost_Info.Id);

        Lb_Count.text = string.Format("X{0}", count);
    }

    /// <summary>
    /// Returns the stored TypeIdCount so other code can read back what this slot shows.
    /// </summary>
    public override object[] Get_Data()
    {
        return new object[] { Cost_Info };
    }

    public static Item_Use_Item Create_Item(TypeIdCount info, Transform parent, Vector3 position, Vector3 scale)
    {
        GameObject      obj = ResourceManager.Instance.Prefab_Create("prefab_ui_item_item", false) as GameObject;
        Item_Use_Item itemObject = obj.GetComponent<Item_Use_Item>();

        // Uses two-digit padding, so type 1 with id 5 is named item_01_05.
        itemObject.name = string.Format("item_{0:00}_{1:00}", info.Type, info.Id);

        itemObject.Set_Data(new object[] { info });


        Util.LinkTransform(parent, itemObject.transform);

        obj.transform.localScale = scale;
        obj.transform.localPosition = position;

        return itemObject;
    }

    public override void Default_ClickEvent(BaseItemFrame item_obj)
    {
    }

    public override void Default_PressEvent(BaseItemFrame item_obj)
    {
    }
}
