/*
 * Shows every material defined in the material table with the player's owned count. Rows with
 * elemental_id 7 go under the orihalcon parent; the others go into the material_Slot parent chosen
 * by rarity. Opening the screen clears the new-material counter, builds the entries and sets the
 * two section titles; closing destroys every built entry.
 */
using Packet;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Party_Material : BaseUIFrame {
    [SerializeField]
    private Transform orihalcon;

    [SerializeField]
    private List<Transform> material_Slot;

    [SerializeField]
    private Text OriharconListTitle;

    [SerializeField]
    private Text CrystalListTitle;

    /// <summary>
    /// Locale keys for the two section titles.
    /// </summary>
    private static string LABEL_NAME_ORIHARCON = "lb_Oriharcon";
    private static string LABEL_NAME_CRYSTAL = "lb_Crystal";
    public void OnClickCloseButton() {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        GameSceneController.Instance.CloseUi(this);
    }

    public override void Open(object param) {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
        base.Open(param);
        Singletone<UserDataManager>.Instance.Set_NewCount(NEWCOUNT_TYPE.NEWMATERIAL, 0);
        GameSceneController.Instance.Refresh_NewInfo();
        Create_Material();

        OriharconListTitle.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LABEL_NAME_ORIHARCON);
        CrystalListTitle.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LABEL_NAME_CRYSTAL);
    }

    protected override void OnEnable() {
        base.OnEnable();
        InputManager.OnClickBackButtonEvent += OnClickCloseButton;
    }

    protected override void OnDisable() {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
    }

    public override void Close() {
        base.Close();
        Reset_Data();
    }

    /// <summary>
    /// Destroys every entry built under the orihalcon parent and under each rarity parent.
    /// </summary>
    private void Reset_Data() {
        int child = orihalcon.childCount;
        for(int i = child - 1; i >= 0; i--) {
            DestroyObject(orihalcon.GetChild(i).gameObject);
        }

        for(int i = 0; i < material_Slot.Count; i++) {
            child = material_Slot[i].childCount;
            for(int j = child - 1; j >= 0; j--) {
                DestroyObject(material_Slot[i].GetChild(j).gameObject);
            }
        }
    }

    private void Create_Material() {
        List<static_materials_item> datalist = Singletone<DataTableManager>.Instance.material_table_DataTable.List;

        for (int i = 0; i < datalist.Count; i++) {
            int getrarity = datalist[i].rarity;
            int elemental = datalist[i].elemental_id;
            Transform slot = null;
            if(elemental == 7) {
                slot = orihalcon;
            }
            else {
                // Rarity starts at 1, so rarity 2 goes to material_Slot[1]; every non-7 rarity
                // needs a matching parent.
                slot = material_Slot[getrarity - 1];
            }
            MyMaterial mymat = UserDataManager.MaterialInfos.GetData(datalist[i].materials_id);
            int limitcount = Singletone<DataTableManager>.Instance.game_config_DataTable.GetData(CONFIG_TYPE.CONFIG_ITEM)["max_item_amount"].AsInt;
            // A material the player does not own shows 0.
            int victim = mymat == null ? 0 : mymat.Victim_Count.Value;
            // Counts at or above the configured maximum show in red as the maximum followed by
            // "+", so with a maximum of 999 a count of 1200 shows "999+"; lower counts show in
            // white as they are.
            string victimstr = victim >= limitcount ? string.Format("<color=#ff0000>{0}+</color>", limitcount) : string.Format("<color=#ffffff>{0}</color>", victim);
            Item_Material material = Item_Material.Create_Item(datalist[i].materials_id, victimstr, slot, Vector3.zero, Vector3.one, true);
        }
    }
}
