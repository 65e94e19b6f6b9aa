/*
 * Shows one material upgrade slot with a text list of the stat bonuses it grants. Set_Data looks
 * up the upgrade row, finds the closed and open effect objects among its children and the shared
 * animator on a sibling, and picks which effect to show. A click on a slot that is not yet open
 * passes the upgrade row, open level, material id and index to Click_CallBack. Open_Material sets
 * is_effect and starts the animator. When EffectController reports the end, the slot shows the
 * open effect, resets the animator and pops up the bonuses as a result message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class Item_Upgrade_material : BaseItemFrame 
{
    [SerializeField]
    Text            Lb_Material_info    = null;

    GameObject      Effect_Open         = null;
    GameObject      Effect_Close        = null;

    Animator        Effect_Control      = null;

    public Action<static_materials_up_item, int, int, int> 
                    Click_CallBack      = null;
    
    static_materials_up_item    material_upInfo = null;

    int             OpenLevel           = -1;
    int             material_id         = -1;
    int             material_index      = -1;

    bool            is_effect           = false;

    /// <summary>
    /// Suffix chosen by calc_type: 0 and 1 add nothing, 2 adds %, 3 adds /.
    /// </summary>
    string[]        str_Cal             ={ string.Empty, string.Empty, "%", "/" };
	
	public override void Set_Data( object[] item_data )
	{
        // Children are looked up by name on every call, so the prefab must contain these objects;
        // the animator sits on a sibling under the same parent.
        Effect_Close = base.transform.FindChild("prefab_bravering_up_ray").gameObject;
        Effect_Open = base.transform.FindChild("prefab_bravering_backlight").gameObject;

        Effect_Control = base.transform.parent.FindChild("prefab_bravering_V_eff").GetComponent<Animator>();

        // item_data layout: [0] Material_Up table id, [1] material id, [2] material index, [3] 1
        // when already open, [4] open level.
        material_upInfo     = Singletone<DataTableManager>.Instance.Material_Up_DataTable.GetData((int)item_data[0]);
        material_id         = (int)item_data[1];
        material_index      = (int)item_data[2];
        OpenLevel           = (int)item_data[4];

        Is_Active_Effect((int)item_data[3] == 1);

        Lb_Material_info.text = material_index.ToString();
        Lb_Material_info.text = Get_Material_String();

        Click_Event = this.Default_ClickEvent;
	}

    void Is_Active_Effect(bool isopen)
    {
        Effect_Close.SetActive(!isopen);
        Effect_Open.SetActive(isopen);
    }


    public override void Default_ClickEvent(BaseItemFrame item_obj)
    {
        // Open slots ignore clicks; the open effect's active state serves as the opened flag.
        if (Effect_Open.active)
        {
            return;
        }

        Click_CallBack(material_upInfo, OpenLevel, material_id, material_index);
    }

    /// <summary>
    /// upgrade_type, upgrade_value and calc_type are parallel lists read at the same index, so the
    /// last two must be at least as long as the first. When result is true, the wording used is the
    /// one for the popup shown after opening.
    /// </summary>
    string Get_Material_String(bool result = false)
    {
        List<string> list_for_status = new List<string>();

        for (int i = 0; i < material_upInfo.upgrade_type.Count; i++)
        {
            string str = string.Empty;
            switch ((MATERIAL_UPGRADE_INDEX)material_upInfo.upgrade_type[i])
            {
                case MATERIAL_UPGRADE_INDEX.ATTACK:
                    str = string.Format("{0} {1}", Util.Dial_Locale(LOCALE_INDEX.attack), material_upInfo.upgrade_value[i]);
                    if (result)
                    {
                        str = string.Format(Util.Dial_Locale(LOCALE_INDEX.material_upgrade_up_msg), str);
                    }
                    break;
                case MATERIAL_UPGRADE_INDEX.DEFENCE:
                    str = string.Format("{0} {1}", Util.Dial_Locale(LOCALE_INDEX.defence), material_upInfo.upgrade_value[i]);
                    if (result)
                    {
                        str = string.Format(Util.Dial_Locale(LOCALE_INDEX.material_upgrade_up_msg), str);
                    }
                    break;
                case MATERIAL_UPGRADE_INDEX.HP:
                    str = string.Format("{0} {1}", Util.Dial_Locale(LOCALE_INDEX.health), material_upInfo.upgrade_value[i]);
                    if (result)
                    {
                        str = string.Format(Util.Dial_Locale(LOCALE_INDEX.material_upgrade_up_msg), str);
                    }
                    break;
                case MATERIAL_UPGRADE_INDEX.SPEED:
                    str = string.Format("{0} {1}", Util.Dial_Locale(LOCALE_INDEX.speed), material_upInfo.upgrade_value[i]);
                    if (result)
                    {
                        str = string.Format(Util.Dial_Locale(LOCALE_INDEX.material_upgrade_up_msg), str);
                    }
                    break;
                case MATERIAL_UPGRADE_INDEX.LUCK:
                    str = string.Format("{0} {1}", Util.Dial_Locale(LOCALE_INDEX.lucky), material_upInfo.upgrade_value[i]);
                    if (result)
                    {
                        str = string.Format(Util.Dial_Locale(LOCALE_INDEX.material_upgrade_up_msg), str);
                    }
                    break;
                case MATERIAL_UPGRADE_INDEX.ALL_STATUS:
                    str = string.Format("{0} {1}", Util.Dial_Locale(LOCALE_INDEX.all_status), material_upInfo.upgrade_value[i]);
                    if (result)
                    {
                        str = string.Format(Util.Dial_Locale(LOCALE_INDEX.material_upgrade_up_msg), str);
                    }
                    break;
                case MATERIAL_UPGRADE_INDEX.ACTIVE_SKILL:
                    // The skill value is divided by 1000, so 1500 becomes 1.5.
                    float time = (float)material_upInfo.upgrade_value[i] / 1000;

                    str = string.Format("{0} {1}", Util.Dial_Locale(LOCALE_INDEX.skill_upgrade), time);
                    if (result)
                    {
                        str = string.Format(Util.Dial_Locale(LOCALE_INDEX.material_upgarde_skill_msg), time);
                    }
                    break;
            }

            // Example: ATTACK with value 10 and calc_type 2 yields the localized attack label, 10,
            // then %.
            str = string.Format("{0} {1}", str, str_Cal[material_upInfo.calc_type[i]]);
            list_for_status.Add(str);
        }

        string return_str = string.Empty;

        for (int i = 0; i < list_for_status.Count; i++)
        {
            // Each line gets a leading newline, and Substring(1) below drops the first one; an
            // empty list yields an empty string.
            return_str = string.Format("{0}\n{1}", return_str, list_for_status[i]);
        }

        return return_str.Length > 0 ? return_str.Substring(1) : return_str;
    }

    public void Open_Material()
    {
        // is_effect stays true until Effect_Finish, so Check_End_Effect returns true while the
        // animation is still playing.
        is_effect = true;

        Effect_Control.SetBool("isopen", true);

        Effect_Control.transform.GetComponent<EffectController>().Set_Finish(Effect_Finish);
    }

    private void Effect_Finish()
    {
        Is_Active_Effect(true);

        is_effect = false;
        // Resetting isopen returns the shared animator to its closed state after the opening
        // plays.
        Effect_Control.SetBool("isopen", false);

        SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, Get_Material_String(true));
    }

    public bool Check_End_Effect()
    {
        return is_effect;
    }
}
