/*
 * Lists the player's consumable items that have a count above zero and uses one when its button is
 * tapped. Opening the screen clears the new-item counter and builds one entry per item. A tap
 * posts the item id to the server; the reply updates user data and the stored count, shows a
 * message and rebuilds the list by destroying and recreating every entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class Party_Item_List : BaseUIFrame {
    public Transform Scroll_Parent;

    private int useitem_id;

    public void OnClickCloseButton() {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        GameSceneController.Instance.CloseUi(this);
    }

    public override void Open(object param) {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
        base.Open(param);
        // The new-item counter is zeroed and the badges refreshed before the list is built.
        Singletone<UserDataManager>.Instance.Set_NewCount(NEWCOUNT_TYPE.NEWEITEM, 0);
        GameSceneController.Instance.Refresh_NewInfo();
        Create_Item_List();
    }

    public override void Close() {
        base.Close();
        Reset_Data();
    }

    private void Reset_Data() {
        int child = Scroll_Parent.childCount;
        // Destroys every list entry under the scroll parent, working from the last child to the
        // first.
        for(int i = child - 1; i >= 0; i--) {
            DestroyObject(Scroll_Parent.GetChild(i).gameObject);
        }
    }

    protected override void OnEnable() {
        base.OnEnable();
        InputManager.OnClickBackButtonEvent += OnClickCloseButton;
    }


    protected override void OnDisable() {
        base.OnDisable();
        InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
    }

    private void Create_Item_List() {
        List<TypeIdCount> itemlist = UserDataManager.UseItemInfos.GetItemList();
        for(int i = 0; i < itemlist.Count; i++) {
            // Items with a count of zero or less get no entry.
            if(itemlist[i].Count > 0) {
                Item_Using_Item item = Item_Using_Item.Create_Item(itemlist[i], Scroll_Parent, Vector3.zero, Vector3.one);
                item.Btn_CallBack = Item_Using_CallBack;
            }
        }
    }

    public void Item_Using_CallBack(BaseItemFrame item) {
        // The id is kept in a field because Using_CallBack needs it after the server replies.
        useitem_id = ((Item_Using_Item)item).Get_Id();

        QPacket msg = new QPacket("useItemPage", PACKET_TYPE.POST);
        msg.Params.Add("item_id", useitem_id.ToString());
        SingletoneMonobehaviour<TestServer>.Instance.Send(msg, Using_CallBack, false);
    }

    private void Using_CallBack(object[] obj) {
        useItemPage resultPacket = obj[0] as useItemPage;
        Singletone<UserDataManager>.Instance.Use_Item(resultPacket);
        // The server's item_amount is passed to UseItemInfos.Add for the used id.
        UserDataManager.UseItemInfos.Add(new TypeIdCount(10,useitem_id, resultPacket.item_amount));
        SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, string.Format(Util.Dial_Locale(LOCALE_INDEX.using_msg), Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.useitem_name_locale, useitem_id)));

        // The whole list is rebuilt so entries whose count dropped to zero disappear.
        Reset_Data();
        Create_Item_List();
    }
}
