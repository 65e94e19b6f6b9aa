/*
 * Builds the shop's gacha buttons and runs a purchase. Create_List pairs gacha table rows into
 * single and eleven-pull groups, keeps the groups that pass the event check, and places each under
 * the monster or equipment parent by gacha_type. Pressing a button stores Select_GachaID and opens
 * a yes/no prompt. A yes checks the currency and posts gachaPage, and the reply stores the rewards
 * and plays a start movie chosen from price type, cost type and pull count. The back button is
 * disabled while a confirmed purchase waits for its reply.
 */
using UnityEngine;
using System.Collections.Generic;


public class Shop_Gacha_List : Shop_Base 
{
    [SerializeField]
    private Transform Gacha_parent = null;
    [SerializeField]
    private Transform Equip_Gacha_parent = null;

    private int Select_GachaID = 0;

    enum GachaType
    {
        NONE = 0,
        MONSTER_SPIN = 1,
        EQUIP_SPIN = 2
    }

    #region Create_Slot

    /// <summary>
    /// Runs once until Reset_Data clears initialize. Grouping relies on table order: a get_count 1
    /// row opens a new group and the next get_count 11 row closes it. Example: rows
    /// (10,1),(11,11),(20,1),(21,11) give {0:[10,11], 1:[20,21]}. Two single rows in a row would
    /// Add the same key and throw, and an 11 row before any single row has no group to join.
    /// </summary>
    public override void Create_List()
    {
        if (initialize)
            return;

        initialize = true;

        List<static_gacha_item> list = Singletone<DataTableManager>.Instance.get_gacha_DataTable.List;
        Dictionary<int,List<int>> gachalist = new Dictionary<int, List<int>>();
        int nowGachaNum = 0;

        foreach (static_gacha_item item in list)
        {
            if (item.get_count == 1)
            {
                gachalist.Add(nowGachaNum, new List<int>());
                gachalist[nowGachaNum].Add(item.get_id);
            }
            if (item.get_count == 11)
            {
                gachalist[nowGachaNum].Add(item.get_id);
                nowGachaNum++;
            }
        }

        for (int i = 0; i < gachalist.Count; i++)
        {
            Item_Gacha gacha_item = null;

            // The event check is made on the group's first, single-pull id only.
            if(!Singletone<DataTableManager>.Instance.get_gacha_DataTable.Check_EventGacha( gachalist[i][0] ) )
            {
                continue;
            }

            // gacha_type 1 and 2 choose the parent; any other type creates no button.
            if(Singletone<DataTableManager>.Instance.get_gacha_DataTable.GetData( gachalist[i][0] ).gacha_type == 1)
            {
                gacha_item = Item_Gacha.Create_Item(gachalist[i], Gacha_parent, Vector3.zero, Vector3.one);
            }
            if(Singletone<DataTableManager>.Instance.get_gacha_DataTable.GetData( gachalist[i][0] ).gacha_type == 2)
            {
                gacha_item = Item_Gacha.Create_Item(gachalist[i], Equip_Gacha_parent, Vector3.zero, Vector3.one);
            }
                

                
            if (gacha_item != null)
                gacha_item.Action_Gacha += Btn_BuyEvent;
        }
        // Until the gacha tutorial is finished, listing the shop also switches the home scene to
        // the gacha state and starts the tutorial.
        if( !SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.GACHA) )
        {
            SingletoneMonobehaviour<SceneControl>.Instance.SetHomeSceneState(STATE.GACHA);
            SingletoneMonobehaviour<TutorialManager>.Instance.BootTutorial();
        }
    }

    #endregion Create_Slot

    /// <summary>
    /// Destroys the buttons and clears initialize so the next Create_List rebuilds them.
    /// </summary>
    public override void Reset_Data()
    {
        Util.RemoveChildren(Gacha_parent);
        Util.RemoveChildren(Equip_Gacha_parent);

        Select_GachaID = 0;

        initialize = false;
    }

    public void Btn_BuyEvent(int gachaId)
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

        this.Select_GachaID = gachaId;

        static_gacha_item gachaItem = Singletone<DataTableManager>.Instance.get_gacha_DataTable.GetData(this.Select_GachaID);

        // Cost type 9 purchases first check for inventory room for get_count items, and stop
        // without a prompt when Check_Inven fails.
        if (gachaItem.cost_type == 9 && !Util.Check_Inven(gachaItem.get_count))
        {
            return;
        }

        string text = string.Empty;
        
        // price_type 1 uses the golden message and every other type uses the coin message; both
        // put the price in {0} and the count in {1}.
        if (gachaItem.price_type == 1)
        {
            text = string.Format(Util.Dial_Locale(LOCALE_INDEX.buy_golden_gacha_msg), gachaItem.buy_price, gachaItem.get_count);
        }
        else
        {
            text = string.Format(Util.Dial_Locale(LOCALE_INDEX.buy_coin_gacha_msg), gachaItem.buy_price, gachaItem.get_count);
        }
        
        SingletoneMonobehaviour<UIManager>.Instance.OpenYesNoPopUp(string.Empty, text, BuyGacha_CallBack);
    }

    /// <summary>
    /// Handles the yes/no result; the other BuyGacha_CallBack overload takes the server reply. From
    /// here the back button stays disabled until that reply arrives or the cost check fails.
    /// </summary>
    private void BuyGacha_CallBack(int popupId, object isYes)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);

        if (!(bool)isYes)
        {
            return;
        }   

        SingletoneMonobehaviour<InputManager>.Instance.SetEnableBackButton(false);

        static_gacha_item gachaItem = Singletone<DataTableManager>.Instance.get_gacha_DataTable.GetData(this.Select_GachaID);

        // price_type 1 is checked against sapphire, and any other type against ruby.
        if (!Util.Cost_Check((gachaItem.price_type == 1 ? COST_TYPE.SAPPHIRE : COST_TYPE.RUBY), gachaItem.buy_price))
        {
            SingletoneMonobehaviour<InputManager>.Instance.SetEnableBackButton(true);
            return;
        }

        QPacket param = new QPacket("gachaPage", PACKET_TYPE.POST);

        param.Params.Add("get_id", Select_GachaID.ToString());

        SingletoneMonobehaviour<TestServer>.Instance.Send(param, BuyGacha_CallBack, false);
    }

    /// <summary>
    /// Stores the rewards in UserDataManager, then picks movies only for price types 1 and 3; other
    /// price types play no movie.
    /// </summary>
    private void BuyGacha_CallBack(object[] obj)
    {
        List<RReward> _gachaData = obj[0] as List<RReward>;

        Singletone<UserDataManager>.Instance.Set_Gacha_Info(_gachaData);

        string spin_Start = string.Empty;
        string spin_End = string.Empty;

        static_gacha_item gachaItem = Singletone<DataTableManager>.Instance.get_gacha_DataTable.GetData(this.Select_GachaID);

        if (gachaItem.price_type == 1 || gachaItem.price_type == 3)
        {
            if (gachaItem.cost_type == 8)
            {
                if (gachaItem.get_count == 1)
                    spin_Start = "ball_gacha_start_1.mp4";
                else
                    spin_Start = "ball_gacha_start_11.mp4";

                // Highest rarity among ball (base_type 8) and equipment (base_type 9) rewards;
                // other reward types don't change it. Example: rarities 2, 4 and 3 give 4, which
                // selects ball_gacha_03.mp4.
                int MaxRarirty = 0;
                for (int i = 0; i < _gachaData.Count; i++ )
                {
                    int getrarity = 0;
                    if(_gachaData[i].base_type == 8)
                    {
                        getrarity = Singletone<DataTableManager>.Instance.ball_master_DataTable.GetData(_gachaData[i].base_id).rarity_id;

                        MaxRarirty = (getrarity >= MaxRarirty ? getrarity : MaxRarirty);
                    }
                    else if(_gachaData[i].base_type == 9)
                    {
                        getrarity = Singletone<DataTableManager>.Instance.equip_master_DataTable.GetData(_gachaData[i].base_id).rarity_id;

                        MaxRarirty = (getrarity >= MaxRarirty ? getrarity : MaxRarirty);
                    }
                }

                if (MaxRarirty <= 2)
                    spin_End = "ball_gacha_01.mp4";
                else if (MaxRarirty == 3)
                    spin_End = "ball_gacha_02.mp4";
                else if (MaxRarirty == 4)
                    spin_End = "ball_gacha_03.mp4";
                else
                    spin_End = "ball_gacha_04.mp4";

                // Only the start movie is loaded here, with no callbacks.
                GH_Global.LoadMovie(spin_Start, null, null);
            }
            else
            {
                // Both pull counts use the same equipment start movie.
                if (gachaItem.get_count == 1)
                    spin_Start = "equip_gacha_start_1.mp4";
                else
                    spin_Start = "equip_gacha_start_1.mp4";

                GH_Global.LoadMovie(spin_Start, null, null);
            }
        }

        // Re-enabled once the reply is handled, whichever movie was chosen.
        SingletoneMonobehaviour<InputManager>.Instance.SetEnableBackButton(true);
    }
 }
