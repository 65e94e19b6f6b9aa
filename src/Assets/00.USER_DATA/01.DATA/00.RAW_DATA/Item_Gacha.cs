/*
 * Fills a shop gacha banner from a list of gacha ids, each looked up in the gacha table. The first
 * entries label the buttons with their localized names, and buttons beyond the list are hidden.
 * The title sprite follows gacha type, and the thumbnail loads the first entry's banner. Btn_Gacha
 * reports the chosen entry's id through Action_Gacha. Btn_DisCharge_List opens a popup for
 * mGachaId, which ends up holding the last entry's id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class Item_Gacha : BaseItemFrame
{
    [SerializeField]
    private Image Gacha_Thumbnail;
    [SerializeField]
    private Image Gacha_Title;
    [SerializeField]
    List<GameObject> Btn_List;
    [SerializeField]
    private GridLayoutGroup LayOut;
    [SerializeField]
    private GameObject DischargeButton;

    /// <summary>
    /// Kept in input order, so Gacha_List[i] backs Btn_List[i].
    /// </summary>
    private List<static_gacha_item> Gacha_List = new List<static_gacha_item>();
    private int mGachaId = 0;
    /// <summary>
    /// Must be assigned before any button calls Btn_Gacha, since Btn_Gacha invokes it directly.
    /// </summary>
    public Action<int> Action_Gacha = null;

    public override void Set_Data(object[] item_data)
    {
        List<int> gacha_List = (List<int>)item_data[0];
        // Cleared first so that reusing the item replaces the entries rather than appending to
        // them.
        Gacha_List.Clear();

        for (int i = 0; i < gacha_List.Count; ++i)
        {
            Gacha_List.Add(Singletone<DataTableManager>.Instance.get_gacha_DataTable.GetData(gacha_List[i]));
        }
            

        // Sums the cell widths of hidden buttons: with 3 buttons, 2 gachas and a 200 cell width,
        // ltmp ends at 200.
        float ltmp = 0f;

        for (int i = 0; i < Btn_List.Count; i++)
        {
            if (i >= Gacha_List.Count)
            {
                Btn_List[i].SetActive(false);
                ltmp += LayOut.cellSize.x;
            }
            else
            {
                Btn_List[i].transform.FindChild("lb_button").GetComponent<Text>().text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.gacha_name_locale, Gacha_List[i].get_id);
            }
        }
        // The banner always comes from the first id, so the input list must not be empty.
        string banner = Gacha_List[0].banner_name;

        for (int i = 0; i < gacha_List.Count; ++i)
        {
            // Each pass overwrites the title and mGachaId, so the last id decides both; type 2
            // gets the equipment title and every other type gets the monster title.
            switch (Singletone<DataTableManager>.Instance.get_gacha_DataTable.GetData(gacha_List[i]).gacha_type)
            {
                case 1:
                    Gacha_Title.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.IMG_FONT), "Title_Shop_MonsterGacha"));
                    Gacha_Title.SetNativeSize();
                    break;

                case 2:
                    Gacha_Title.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.IMG_FONT), "Shop_TitleEquipmentGacha"));
                    Gacha_Title.SetNativeSize();
                    break;
                default:
                    Gacha_Title.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.IMG_FONT), "Title_Shop_MonsterGacha"));
                    Gacha_Title.SetNativeSize();
                    break;
            }

            mGachaId = Singletone<DataTableManager>.Instance.get_gacha_DataTable.GetData(gacha_List[i]).get_id;
        }

        Gacha_Thumbnail.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.GACHA), banner));
        LayOut.spacing.Set(ltmp, 200f);

        //디스챠지 시스템.. 일본에서만 활성화
        if (!Singletone<LocaleDataManager>.Instance.IsLanguage(SystemLanguage.Japanese))
            DischargeButton.SetActive(false);
    }
    /// <summary>
    /// gacha_type holds gacha ids, which are passed through unchanged as item_data[0].
    /// </summary>
    static public Item_Gacha Create_Item(List<int> gacha_type, Transform parent, Vector3 position, Vector3 scale)
    {
		GameObject _tmp = ResourceManager.Instance.Prefab_Create("prefab_ui_item_gacha", false) as GameObject;

        Item_Gacha _item = _tmp.GetComponent<Item_Gacha>();

        _item.Set_Data(new object[] { gacha_type });

        Util.LinkTransform(parent, _item.transform);
        _tmp.transform.localScale = scale;
        _tmp.transform.localPosition = position;

		return _item;
    }

    /// <summary>
    /// index is the button slot, which matches the order of the ids given to Set_Data.
    /// </summary>
    public void Btn_Gacha(int index)
    {
        Action_Gacha.Invoke(Gacha_List[index].get_id);
    }

    public void Btn_DisCharge_List()
    {
        // mGachaId was set by the last pass of Set_Data.
        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("Prefab/Ui/PopUp/prefab_ui_popup_Discharge_list.prefab", new object[] { mGachaId }, this.ClosePopUp);
    }

    private void ClosePopUp(int popupid, System.Object obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
    }
}
