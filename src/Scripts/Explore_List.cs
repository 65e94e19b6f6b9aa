/*
 * Shows the adventure list as a UI frame. Opening it asks the server for the list, and the reply
 * callback builds one row per entry under ExploreList_Parent. Closing destroys those rows, so the
 * next open starts empty. The back button closes the frame only while it is enabled, because the
 * handler is added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

public class Explore_List : BaseUIFrame
{
    public Transform ExploreList_Parent;

    public void OnClickCloseButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        GameSceneController.Instance.CloseUi(this);
    }

    public override void Open(object param)
    {
        base.Open(param);

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
        QPacket packet = new QPacket("requestAdventureList", PACKET_TYPE.POST);
        SingletoneMonobehaviour<TestServer>.Instance.Send(packet, Create_Explore_List);
    }

    public override void Close()
    {
        base.Close();
        Reset_Data();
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

    void Reset_Data()
    {
        int count = ExploreList_Parent.childCount;
        // The loop runs from the last child down because DestroyImmediate removes each child at
        // once, which shifts the indices of the children after it.
        for (int i = count - 1; i >= 0; i--)
        {
            DestroyImmediate(ExploreList_Parent.GetChild(i).gameObject);
        }
    }

    void Create_Explore_List(object[] obj)
    {
        requestAdventureList RAT = obj[0] as requestAdventureList;
        for (int i = 0; i < RAT.adventure_list.Count; i++)
        {
            Item_ExploreList.Create_Item(RAT.adventure_list[i], ExploreList_Parent, Vector3.zero, Vector3.one);
        }
    }
}
