/*
 * Shows the notice list with a rotating banner. Open sorts the notice entries newest first, builds
 * one item per entry, then asks the server for lobby data whose static banners feed Set_Banner.
 * The Change_Banner coroutine shows each banner for 10 seconds in turn, and a tap acts on the
 * banner shown at that moment. Confirming, by button or by back key, destroys the built items and
 * reports this popup to the caller.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class Popup_Notice : BaseTextPopUpFrame
{
    [SerializeField]
    private Image _bannerImage;

    [SerializeField] private Transform Grid_parent;

    informationData infomatioin;
    List<banner> banner_list = new List<banner>();
    List<GameObject> Item_List = new List<GameObject>();

    int current_banner_idx = 0;

    public void OnClickConfirmButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        for(int i = 0; i < Item_List.Count; i++)
        {
            // Items are tracked in Item_List so they can be removed here; without this, a reopened
            // popup would stack new rows on the old ones.
            GameObject.DestroyObject(Item_List[i]);
        }
        Item_List.Clear();
        _onSelectEvent(PopupId, this);
    }

    private void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
    }

    private void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
    }

    public override void Open(int popupId, object[] param, Action<int, object> onselectEvent)
    {
        base.Open(popupId, param, onselectEvent);
        infomatioin = param[0] as informationData;

        // Sorting ascending by createAt and then reversing leaves the newest entry first.
        infomatioin.entry.Sort((x, y) => x.createAt.CompareTo(y.createAt));
        infomatioin.entry.Reverse();

        for (int i = 0; i < infomatioin.entry.Count; i++)
        {
            Item_Notice item_info = Item_Notice.Create_Item(infomatioin.entry[i], Grid_parent, Vector3.zero, Vector3.one);
            Item_List.Add(item_info.gameObject);
        }
        checkProvider();
    }

    void checkProvider()
    {
        QPacket packet = new QPacket("getTotalLobbyCallPage", PACKET_TYPE.POST);
        packet.open_popup = false;
        SingletoneMonobehaviour<TestServer>.Instance.Send(packet, CheckProvider_CallBack);
    }
    void CheckProvider_CallBack(object[] obj)
    {
        var reaquestQuestInfo = obj[0] as getTotalLobbyCallPage;

        Set_Banner(reaquestQuestInfo.static_banner);
    }

    /// <summary>
    /// setting method to banners
    /// </summary>
    public void Set_Banner(List<banner> info)
    {        
        if (info == null || info.Count == 0)
        {
            _bannerImage.gameObject.SetActive(false);
            // Stopping by name works only because the coroutine is started with the same name
            // string.
            StopCoroutine("Change_Banner");
        }
        else
        {
            banner_list = info;
            StartCoroutine("Change_Banner");
        }
    }

    /// <summary>
    /// change banners
    /// </summary>
    IEnumerator Change_Banner()
    {
        while (true)
        {
            // The index wraps to the first banner after the last, so with 3 banners the order is
            // 0, 1, 2, 0 and so on.
            if (current_banner_idx >= banner_list.Count)
            {
                current_banner_idx = 0;
            }            

            string thumbnail = banner_list[current_banner_idx].thumbnail_name;
            
            _bannerImage.gameObject.SetActive(true);
            _bannerImage.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.BANNER), thumbnail));

            // The index advances only after the wait, so during the 10 seconds current_banner_idx
            // still points at the visible banner, which OnClickBanner relies on.
            yield return new WaitForSeconds(10.0f);
            current_banner_idx++;
        }
    }

    public void OnClickBanner()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        // event_type is cast to BANNER_MOVE_TYPE; a value that matches none of the cases does
        // nothing beyond playing the sound.
        switch ((BANNER_MOVE_TYPE)banner_list[current_banner_idx].event_type)
        {
            case BANNER_MOVE_TYPE.NOTICE:
                QPacket requestInformationPacket = new QPacket("requestInformationPage", PACKET_TYPE.POST);
                requestInformationPacket.InsertParam("country_code", BumperSettings.GetInstance().CountryCode);
                SingletoneMonobehaviour<TestServer>.Instance.Send(requestInformationPacket, RequestInfomation_CallBack);
                break;
            case BANNER_MOVE_TYPE.EVENT_STAGE:
                GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_eventquest);
                break;
            case BANNER_MOVE_TYPE.EVENT_GACHA:
                GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_shop, 0);
                break;
            case BANNER_MOVE_TYPE.SERIAL_CODE:
                GameSceneController.Instance.SetState(GAME_UI_STATE.prefab_ui_serialcode);
                break;

        }
    }

    void RequestInfomation_CallBack(object[] obj)
    {
        informationData p_informationData = obj[0] as informationData;
        // An empty notice list opens nothing.
        if (p_informationData.entry.Count == 0)
        {
            return;
        }

        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_notice_list", new object[] {p_informationData}, OnClick_Webview);
    }

    /// <summary>
    /// Closes the opened notice list by the id it reports, whatever was selected.
    /// </summary>
    void OnClick_Webview(int popupid, object obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupid);
    }
}
