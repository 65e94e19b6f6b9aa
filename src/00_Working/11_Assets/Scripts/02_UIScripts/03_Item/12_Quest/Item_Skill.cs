/*
 * Shows one skill as a thumbnail with a "Lv.n" label and keeps its Skill_Info. The factories
 * resolve a skill either from an id and level or from an existing Skill_Info. They return null for
 * id 0 or a null info, so callers must check the result. Pressing the item opens an information
 * popup with the skill's thumbnail, name and description, while a click does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Item_Skill : BaseItemFrame
{
    [SerializeField]
    Image Skill_Thumbnail;
    [SerializeField]
    Text Skill_Level;

    SKILL_TYPE skill_type;
    Skill_Info Skill_Info; 

    protected override void Awake()
    {
        base.Awake();
        // Sets the prefab name and registers the default click and press handlers before any data
        // arrives.
        str_prefab_name = "prefab_ui_item_skill";
        Set_Event_CallBack(Default_ClickEvent, Default_PressEvent);
    }

    public override void Set_Data(object[] item_data)
    {
        // item_data[0] must be a Skill_Info, or the cast throws. It is kept because the press
        // handler and Get_Img_Path read it later.
        Skill_Info = (Skill_Info)item_data[0];

        Skill_Thumbnail.sprite = Util.LoadTextureToSprite(Skill_Info.Skill_Thumbnail);
        Skill_Level.text = string.Format("Lv.{0}", Skill_Info.Skill_Level);
    }

    void OnClickConfirm(Int32 popupId, object value)
    {
        // Closes the popup identified by the id the popup passes back.
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
    }

    public static Item_Skill Create_Item(int _skill_id, int _skill_level, Transform parent, Vector3 position, Vector3 scale)
    {
        if (_skill_id == 0)
        {
            return null;
        }

        Skill_Info Skill = Util.Get_Skill_Info(_skill_id, _skill_level);

        return Create_Item(Skill, parent, position, scale);
    }

    public static Item_Skill Create_Item(Skill_Info skill_info, Transform parent, Vector3 position, Vector3 scale)
    {
        if (skill_info == null)
        {
            return null;
        }

        GameObject Obj = ResourceManager.Instance.Prefab_Create("prefab_ui_item_skill", false) as GameObject;
        Item_Skill Skill_UI = Obj.GetComponent<Item_Skill>();
        // Pads the id to four digits; for example, skill id 12 gives "skill_0012".
        Skill_UI.name = string.Format("skill_{0:0000}", skill_info.Skill_Id);
        Skill_UI.Set_Data(new object[] { skill_info });
        

        Util.LinkTransform(parent, Skill_UI.transform);
        Obj.transform.localScale = scale;
        Obj.transform.localPosition = position;
        return Skill_UI;
    }

    public override void Default_ClickEvent(BaseItemFrame item_obj)
    {

    }
    public override void Default_PressEvent(BaseItemFrame item_obj)
    {
        // Reads Skill_Info, so Set_Data must have run before the item can be pressed.
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_infomation", new object[] { Skill_Info.Skill_Thumbnail, Skill_Info.Skill_Name, Skill_Info.Skill_Infomation }, null);
    }

    public String Get_Img_Path()
    {
        return Skill_Info.Skill_Thumbnail;
    }
}
