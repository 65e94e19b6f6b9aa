/*
 * Lists server-side mailbox entries and claims their rewards. Open clears the mailbox badge and
 * requests the list. The reply builds one Item_Mail per entry, keyed by its idx in both Gift_Keys
 * and Gift_items, and Close destroys them. Single claims and claim-all share Get_GiftList, whose
 * callback applies rewards, deletes the returned entries and reopens the AllGet_Check lock.
 * Claim-all runs as a coroutine that sends up to ten keys per request and waits on that lock
 * between requests.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Lobby_MailBox : BaseUIFrame
{
    [SerializeField]
    private Text Mail_Count;

    public Transform Scroll_Parent;

    private BaseItemFrame Click_GiftItem;

    /// <summary>
    /// Keeps entry keys in arrival order so claim-all can take them from the front; Gift_items maps
    /// the same keys to their rows.
    /// </summary>
    private List<ulong> Gift_Keys = new List<ulong>();

    private Dictionary<ulong, Item_Mail> Gift_items = new Dictionary<ulong, Item_Mail>();

    /// <summary>
    /// Lock flag: true while no claim-all batch is outstanding. Mail_AllGet sets it false after
    /// each send, and GetGift_CallBack sets it back to true.
    /// </summary>
    private bool AllGet_Check = true;

    public void OnClickCloseButton()
    {
        GameSceneController.Instance.CloseUi(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        InputManager.OnClickBackButtonEvent += OnClickCloseButton;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
    }

    public override void Open(object param)
    {
        base.Open(param);

        Singletone<UserDataManager>.Instance.Set_NewCount(NEWCOUNT_TYPE.MAILBOX, 0);
        GameSceneController.Instance.Refresh_NewInfo();
        Create_GiftList();

        // 튜토리얼이 시작되지 않은 유저라면 튜토리얼을 시작한다.
        if (false == SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot())
        {
            SingletoneMonobehaviour<TutorialManager>.Instance.BootTutorial();
        }
    }

    public void Create_GiftList()
    {
        QPacket req = new QPacket("getPostBoxListPage", PACKET_TYPE.POST);
        SingletoneMonobehaviour<TestServer>.Instance.Send(req,GiftList_CallBack, false);
    }

    public override void Close()
    {
        base.Close();
        // Clearing both collections here keeps a reopened frame from adding a repeated idx to
        // Gift_items, whose Add would fail on a duplicate key.
        Reset_Data();
    }

    private void Reset_Data()
    {
        foreach (Item_Mail go in Gift_items.Values)
        {
            DestroyObject(go.gameObject);
        }

        Gift_Keys.Clear();
        Gift_items.Clear();
    }

    private void GiftList_CallBack(System.Object[] obj)
    {
        List<RPostBox> gift_list = obj[0] as List<RPostBox>;

        for (int i = 0; i < gift_list.Count; i++)
        {
            Item_Mail gift_Item = Item_Mail.Create_Item(gift_list[i], Scroll_Parent, Vector3.zero, Vector3.one);
            gift_Item.Set_Event_CallBack(Gift_Click, null);

            Gift_Keys.Add(gift_list[i].idx);
            Gift_items.Add(gift_list[i].idx, gift_Item);
        }

        // The count is shown over a fixed 100, so 7 entries read "7/100".
        Mail_Count.text = string.Format("{0}/100", gift_list.Count);

        if (gift_list.Count == 0)
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.empty_mail_box));
        }
    }

    public void Gift_Click(BaseItemFrame item)
    {
        // 현재 다른 작업에 버튼이 잠겨있는 상태의 경우 동작하지 않는다.
        if (false == AllGet_Check)
            return;

        Click_GiftItem = item;

        List<ulong> list = new List<ulong>();
        // The row's first data element is read as its RPostBox, so a tap claims exactly that one
        // entry.
        list.Add(((RPostBox)item.Get_Data()[0]).idx);
        Get_GiftList(list);
    }

    private void GetGift_CallBack(System.Object[] obj)
    {
        openPostBoxPage res = obj[0] as openPostBoxPage;

        // 보상 결과에 대해 처리
        for (int rewardIdx = 0; rewardIdx < res.reward_list.Count; rewardIdx++)
        {
            Singletone<UserDataManager>.Instance.Get_Reward(res.reward_list[rewardIdx]);
        }

        // Only the indices the server returns are removed, keeping Gift_Keys and Gift_items in
        // step; entries not returned stay listed.
        for (int mailIdx = 0; mailIdx < res.delPresentIdx.Count; mailIdx++)
        {
            Gift_Keys.Remove(res.delPresentIdx[mailIdx]);
            DestroyObject(Gift_items[res.delPresentIdx[mailIdx]].gameObject);
            Gift_items.Remove(res.delPresentIdx[mailIdx]);
        }

        Mail_Count.text = string.Format("{0}/100",Gift_items.Count);

        // 전체 수령 잠금 해제
        AllGet_Check = true;
    }

    public void Btn_All_Get()
    {
        // 현재 다른 작업에 버튼이 잠겨있는 상태의 경우 동작하지 않는다.
        if (false == AllGet_Check)
            return;

        if (Gift_items.Count == 0)
        {
            SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.empty_mail_box));
            return;
        }

        StartCoroutine("Mail_AllGet");
    }

    IEnumerator Mail_AllGet()
    {
        // 우편의 수령을 돌파하지 않기 위해 최대 10번씩의 보상 요청을 할 수 있도록 수정
        int sendcount = Gift_Keys.Count / 10 + (Gift_Keys.Count % 10 == 0 ? 0 : 1);
        int index = 0;
        List<ulong> Send_List = new List<ulong>();

        for(int SendCount = 0; SendCount < sendcount; SendCount++)
        {
            Send_List.Clear();
            while (!AllGet_Check)
                yield return null;

            index = 0;

            // Scanning restarts at index 0 for each batch because GetGift_CallBack removed the
            // previous batch's keys from Gift_Keys before reopening the lock. The loop stops after
            // the tenth key (index 9) or at the end of the list.
            for (; index < Gift_Keys.Count;)
            {
                Send_List.Add(Gift_Keys[index]);
                if (index % 10 == 9)
                {
                    index++;
                    break;
                }
                else
                {
                    index++;
                }  
            }

            Get_GiftList(Send_List);
            // Set after the send so the next iteration waits in the while loop above until this
            // batch's callback has run.
            AllGet_Check = false;
        }
    }

    private void Get_GiftList(List<ulong> gift_keys)
    {
        QPacket req = new QPacket("openPostBoxPage", PACKET_TYPE.POST);

        string value = string.Empty;

        for (int idx = 0; idx < gift_keys.Count; idx++)
        {
            value = string.Format("{0},{1}", value, gift_keys[idx]);
        }

        // Each key is prefixed with a comma, so keys 5 and 8 build ",5,8" and dropping the first
        // character leaves "5,8". An empty list would leave nothing for Substring(1) to skip and
        // it would throw, so callers pass at least one key.
        value = value.Substring(1);

        req.Params.Add("box_idx_list",value);
        SingletoneMonobehaviour<TestServer>.Instance.Send(req, GetGift_CallBack, false);
    }
}
