/*
 * Confirms a ball upgrade or awakening. Open looks up the synthesis row for the given stage
 * number, lists each required material with its owned and needed counts, and words the message by
 * upgrade type. Yes reports true only if every material cost and then the coin price pass
 * Util.Cost_Check; no and the back key report false. Disabling the popup destroys the listed
 * material items.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class Popup_Upgrade_Ball : YesNoPopUp
{
    [SerializeField] Transform material_trans;
    [SerializeField] Text upgrade_msg;
    static_synthesis_item material_info;
    int Upgrade_Type = 0;
    bool material_check = true;
    #region customizing
    List<GameObject> Regist_Obj = new List<GameObject>();
    #endregion

    public override void OnClickYesButton()
    {
        bool result = true;
        // The loop stops at the first failing cost, so later costs and the coin price are not
        // checked and nothing is reported.
        for (int i = 0; i < material_info.cost_type_list.Count; i++)
        {
            // cost_type_list, cost_id_list and cost_amount_list are read in parallel, so all three
            // must hold the same number of entries.
            TypeIdCount tidc = new TypeIdCount(material_info.cost_type_list[i], material_info.cost_id_list[i], material_info.cost_amount_list[i]);
            result = Util.Cost_Check((COST_TYPE)material_info.cost_type_list[i], tidc);

            if (!result)
                return;
        }

        result = Util.Cost_Check(COST_TYPE.COIN, material_info.coin_price);

        if (!result)
            return;

        OnClickButton(true);
    }

    public override void OnClickNoButton()
    {
        OnClickButton(false);
    }

    private void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickNoButton;
    }

    private void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickNoButton;
        // Removing the items here keeps a reopened popup from listing the materials twice.
        for (int i = 0; i < Regist_Obj.Count; i++)
        {
            GameObject.DestroyObject(Regist_Obj[i]);
        }
        Regist_Obj.Clear();
    }

    private void OnClickButton(bool istrue)
    {
        Util.Invoke(_onSelectEvent, PopupId, istrue);
    }

    public override void Open(int popupId, object[] param, System.Action<int, object> onselectEvent)
    {
        base.Open(popupId, param, onselectEvent);

        int _stage_num = Convert.ToInt32(param[0]);

        material_info = Singletone<DataTableManager>.Instance.synthesis_table_DataTable.GetData(_stage_num);
        Upgrade_Type = Convert.ToInt32(param[1]);

        for (int i = 0; i < material_info.cost_type_list.Count; i++)
        {
            MyMaterial _my_m = UserDataManager.MaterialInfos.GetData(material_info.cost_id_list[i]);
            bool m_check = true;

            if (material_info.cost_amount_list[i] > _my_m.Victim_Count.Value)
            {
                material_check = m_check = false;
            }
            string _m_comment = string.Empty;
            if (!m_check)
            {
                // A shortage shows the owned count in red: needing 5 with 3 owned gives
                // "<color=#ff0000>3</color>/5".
                _m_comment = string.Format("<color=#ff0000>{0}</color>/{1}",_my_m.Victim_Count.Value, material_info.cost_amount_list[i]);
            }
            else
            {
                _m_comment = string.Format("{0}/{1}",_my_m.Victim_Count.Value, material_info.cost_amount_list[i]);
            }

            Item_Material item_info = Item_Material.Create_Item(_my_m.Victim_Id.Value, _m_comment, material_trans, Vector3.zero, Vector3.one, true);
            Regist_Obj.Add(item_info.gameObject);
        }

        // Type 2 uses the awakening text and any other value uses the upgrade text, each with the
        // coin price filled in.
        if (Upgrade_Type != 2)
        {
            upgrade_msg.text = string.Format(Util.Dial_Locale(LOCALE_INDEX.start_upgrade), material_info.coin_price);
        }
        else
        {
            upgrade_msg.text = string.Format(Util.Dial_Locale(LOCALE_INDEX.start_awake), material_info.coin_price);
        }
    }
}
