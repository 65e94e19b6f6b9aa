/*
 * A row in the notice list. Set_Data shows date, title, category label and category color from an
 * entry, and installs Default_ClickEvent. A click plays the touch sound and posts
 * requestInformationDetailPage with the notice id and country code. Notice_CallBack writes the
 * body to Notice.html under persistent data, with newlines changed to <br>, and opens that file in
 * the notice popup.
 */
using UnityEngine;
using System;
public class Item_Notice : BaseItemFrame {

    /// <summary>
    /// Values run 1 to 10 in order, matching the infoCategoryId values Set_Data maps onto locale
    /// text and colors.
    /// </summary>
    public enum NOTICE_TYPE
    {
        CRITICAL_NOTICE = 1,
        UPDATE ,
        UPDATE_END,
        INSPECT,
        RESTORE,
        CAMPAIGN,
        OBSTACLE,
        EVENT,
        COMMON_NOTICE,
        ETC_NOTICE,
    };

    [SerializeField]
    private UnityEngine.UI.Text notice_data;

    [SerializeField]
    private UnityEngine.UI.Text notice_title;

    [SerializeField]
    private UnityEngine.UI.Text lb_notice_type;


    [SerializeField]
    private UnityEngine.UI.Image img_notice_type;

    /// <summary>
    /// One color per category at index category minus one; all default to black and can be changed
    /// in the inspector.
    /// </summary>
    [SerializeField]
    private Color[] notice_color = new Color[10] { Color.black, Color.black, Color.black, Color.black, Color.black, Color.black, Color.black, Color.black, Color.black, Color.black };

    private entry noticeinfo = null;

    public override void Set_Data(object[] item_data)
    {
        
        noticeinfo = item_data[0] as entry;

        // A null or non-entry argument leaves the row unchanged and installs no click handler.
        if (noticeinfo == null)
            return;

        notice_data.text = noticeinfo.createAt.ToString("yyyy/MM/dd");
        notice_title.text = noticeinfo.infoTitle;
        // Category labels are consecutive locale ids starting at notice_CriticalNotice; category 3
        // reads notice_CriticalNotice + 2.
        lb_notice_type.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale, (int)LOCALE_INDEX.notice_CriticalNotice + noticeinfo.infoCategoryId - 1);
        img_notice_type.color = notice_color[noticeinfo.infoCategoryId - 1];

        // The click handler is set only after the notice data has been stored.
        this.Click_Event = this.Default_ClickEvent;
    }

    static public Item_Notice Create_Item(entry info, Transform parent, Vector3 position, Vector3 scale)
    {
        GameObject _tmp = ResourceManager.Instance.Prefab_Create("prefab_ui_item_Notice", false) as GameObject;
        Item_Notice _item = _tmp.GetComponent<Item_Notice>();

        _item.Set_Data( new object[] { info } );

        Util.LinkTransform(parent, _item.transform);
        _tmp.transform.localScale = scale;
        _tmp.transform.localPosition = position;

        return _item;
    }

    public override void Default_ClickEvent(BaseItemFrame item_obj)
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        // 선택된 정보를 이용해 서버에 별도의 정보요청을 보내야 한다.

        QPacket packet = new QPacket("requestInformationDetailPage", PACKET_TYPE.POST);
        // The notice id selects the detail page that the server returns to Notice_CallBack.
        packet.Params.Add("infoId", noticeinfo.infoId.ToString());
        packet.Params.Add("country_code", BumperSettings.GetInstance().CountryCode);

        SingletoneMonobehaviour<TestServer>.Instance.Send(packet, this.Notice_CallBack, false);
	}

	public void Notice_CallBack(object[] obj)
	{
        requestInformationDetailPage _packet = obj[0] as requestInformationDetailPage;

        // The same path is used for every notice.
        string str_path = Application.persistentDataPath + "/Notice.html";

        // If the write fails, no popup opens.
        if (false == Util.FileWrite(str_path, _packet.infoBody.Replace("\n", "<br>"), false, System.Text.Encoding.UTF8))
        {
            return;
        }

        // Opens the written file through a local file URL.
        Util.Open_NoticePopup("file://" + str_path, null);
    }
}
