/*
 * Fills a tip panel from a tip number and an optional page. The number is formatted into a key
 * that selects the localized body and title and an optional image under Resources/Images. The two
 * Create_Item overloads differ only in whether they pass a page, and both set the data before
 * parenting and placing the clone.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Tips : BaseItemFrame 
{

	[SerializeField]
	private Image img_tips = null;

	[SerializeField]
	private Text txt_tips = null;

    [SerializeField]
    private Text TitleTips = null;
	
	public override void Set_Data(object[] item_data)
	{
		int tip_index = (int)item_data [0];
        // The page defaults to 0 when the caller passes only the tip number.
        int iTipPage = (item_data.Length > 1) ? (int)item_data [1] : 0;

        string strTip = string.Format(Popup_Tips.TIPS_NAME_FORMAT, tip_index);

        txt_tips.text = Singletone<TemporaryLocalizeStrings>.Instance.GetTipsString(strTip, iTipPage);
        TitleTips.text = Singletone<TemporaryLocalizeStrings>.Instance.GetString(strTip);

        // Resources.Load returns null when no sprite exists at that path.
        Sprite thumbnail = Resources.Load<Sprite>("Images/" + strTip);
        bool bExist = thumbnail != null;

        if (bExist)
        {
            img_tips.sprite = (thumbnail != null) ? thumbnail : null;
        }

        // The image's parent container is hidden when no sprite was found, so tips without art
        // show text only.
        img_tips.transform.parent.gameObject.SetActive(bExist); // 없을 수도 있음
	}

    public static Item_Tips Create_Item(int tip_index, Transform parent, Vector3 position, Vector3 scale)
    {
        GameObject		obj                = ResourceManager.Instance.Prefab_Create("prefab_ui_item_tip", false) as GameObject;
        Item_Tips		itemObject         = obj.GetComponent<Item_Tips>();

		itemObject.Set_Data(new object[1]{ tip_index });

		Util.LinkTransform(parent, itemObject.transform);

        obj.transform.localScale    = scale;
        obj.transform.localPosition = position;

        return itemObject;
    }

    public static Item_Tips Create_Item(int tip_index, int iTipPage, Transform parent, Vector3 position, Vector3 scale)
    {
        GameObject		obj                = ResourceManager.Instance.Prefab_Create("prefab_ui_item_tip", false) as GameObject;
        Item_Tips		itemObject         = obj.GetComponent<Item_Tips>();

        itemObject.Set_Data(new object[2] { tip_index, iTipPage });

        Util.LinkTransform(parent, itemObject.transform);

        obj.transform.localScale    = scale;
        obj.transform.localPosition = position;

        return itemObject;
    }
}
