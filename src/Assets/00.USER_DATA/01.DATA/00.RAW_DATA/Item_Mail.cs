/*
 * Shows one mailbox entry from an RPostBox: a thumbnail from its first post plus title and message
 * text. Btn_Get forwards the click to Click_Event, and the handler can read the stored RPostBox
 * back through Get_Data.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Mail : BaseItemFrame
{
    [SerializeField]
    private Image Img_Thumbnail;

    [SerializeField]
    private Text Lb_Item_name;
    [SerializeField]
    private Text Lb_Item_info;
    [SerializeField]
    private Text Lb_Item_count;

	private RPostBox mail_reward;

    public override void Set_Data(object[] item_data)
    {
		mail_reward = (RPostBox)item_data [0];

		// Only post 0 decides the thumbnail, even when the box holds more.
		TypeIdCount idc =  mail_reward.Get_Post(0);

		Img_Thumbnail.sprite = Util.LoadTextureToSprite(Util.TypeIdCountToThumbnail(idc));
		string tmpTitle = string.Empty;
		string tmpMessage = string.Empty;
		// A title that parses as an integer is used as a box_locale id; if parsing or the lookup
		// throws, the raw title is shown. For example, "12" is looked up, while "Welcome" is shown
		// as written.
		try{
			tmpTitle = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.box_locale, int.Parse(mail_reward.title));
		}catch{
			tmpTitle = mail_reward.title;
		}

		try{
			// The message follows the same rule as the title.
			tmpMessage = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.box_locale, int.Parse(mail_reward.message));
		}catch{
			tmpMessage = mail_reward.message;
		}

		Lb_Item_name.text = tmpTitle;
		Lb_Item_info.text = tmpMessage;
    }

	static public Item_Mail Create_Item(RPostBox info, Transform parent, Vector3 position, Vector3 scale)
	{
		GameObject _tmp = ResourceManager.Instance.Prefab_Create("prefab_ui_item_mailbox", false) as GameObject;

		Item_Mail _item = _tmp.GetComponent<Item_Mail>();

		// Named from idx with no padding, for example "item_5".
		_item.name = string.Format("item_{0}", info.idx);

		_item.Set_Data(new object[] {info });
		
		Util.LinkTransform(parent, _item.transform);
		_tmp.transform.localScale = scale;
		_tmp.transform.localPosition = position;

		return _item;
	}


	public void Btn_Get()
	{

		if ( Click_Event != null ) Click_Event(this);
	}

	public override object[] Get_Data()
	{
		return new object[]{mail_reward};
	}

}
