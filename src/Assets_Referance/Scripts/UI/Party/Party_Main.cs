/*
 * Edits three party decks by dragging characters from a sortable list into deck slots, with a
 * pager that switches the active deck. Current_Slot_index picks the active deck; list entries in
 * that deck are marked as in use, and the leader skill label follows the deck's first slot with a
 * resolvable skill. Drop and remove callbacks go through Regist_Deck, which keeps the deck, the
 * list markers and the skill label in step. Closing is allowed only when the active deck passes
 * its check; then every deck is saved and, once the save returns, the active deck becomes the
 * current party.
 */
using System;
using System.Collections.Generic;
using uTools;
using UnityEngine;
using UnityEngine.UI;

public class Party_Main : BaseUIFrame
{
    [SerializeField]
    private Drag_Module Party_Drag;

    [SerializeField]
    private Drag_Module Position_Drag;

    [SerializeField]
    private Transform Panel_Party_List;

    [SerializeField]
    private Transform Btn_Up;

    [SerializeField]
    private Transform Btn_Down;

    [SerializeField]
    private Text Lb_LeaderSkill_Name;

    [SerializeField]
    private Text Lb_LeaderSkill_Info;

    [SerializeField]
    private uTweenPosition TweenPosion;

    [SerializeField]
    private Character_Sort Party_Sort;

    [SerializeField]
    private Text Lb_character_count;

    /// <summary>
    /// Zero-based index of the active deck; decks are numbered from 1 in party data, hence the
    /// recurring + 1.
    /// </summary>
    private int Current_Slot_index;
    private List<Item_Party_Deck> Decks = new List<Item_Party_Deck>();
    private List<DropZone> Drop_Partys = new List<DropZone>();
    /// <summary>
    /// In this file, a uid whose remainder mod 10000 is zero, such as 0, is treated as an empty
    /// slot and is never looked up here.
    /// </summary>
    private Dictionary<UInt64, Item_Character> All_party_list = new Dictionary<UInt64, Item_Character>();
    private int Max_Slot_Index = 3;

    public override void Close()
    {
        base.Close();
        Reset_Data();
    }

    public void OnClickCloseButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        _isClose = false;
        GameSceneController.Instance.CloseUi(this);
    }

    /// <summary>
    /// Only the active deck must pass Check_Regist_Deck; the other decks are saved as they are. A
    /// failing active deck shows a popup and blocks the close.
    /// </summary>
    public override bool Check_Close()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        Dictionary<int, List<UInt64>> deckData = new Dictionary<int, List<ulong>>();
        for (int i = 0; i < Max_Slot_Index; i++)
        {
            if (Current_Slot_index == i)
            {
                if (Decks[i].Check_Regist_Deck())
                {
                    deckData.Add(i + 1, Decks[i].Get_Regist_Uids());
                }
                else
                {
                    SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty, Util.Dial_Locale(LOCALE_INDEX.empty_party_slot));
                    return false;
                }
            }
            else
            {
                deckData.Add(i + 1, Decks[i].Get_Regist_Uids());
            }
        }
        // The save is asynchronous; Deck_CallBack sets _isClose and makes the active deck the
        // current party once it returns.
        UserDataManager.PartyData.Set_Deck(Current_Slot_index + 1, deckData, Deck_CallBack);
        return true;
    }

    private void Deck_CallBack(object[] obj)
    {
        _isClose = true;
        UserDataManager.PartyData.SetCurrentParty(Current_Slot_index + 1);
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

    private void Reset_Data()
    {
        UserDataManager.MonsterInfos.SetNew();
        // The active deck is recorded as the current party before the lookup data is cleared.
        UserDataManager.PartyData.SetCurrentParty(Current_Slot_index + 1);
        Party_Drag.Clear();
        Position_Drag.Clear();
        Decks.Clear();
        Drop_Partys.Clear();
        All_party_list.Clear();
    }

    public override void Open(object param)
    {
        base.Open(param);
        Singletone<UserDataManager>.Instance.Set_NewCount(NEWCOUNT_TYPE.NEWBALL, 0);
        GameSceneController.Instance.Refresh_NewInfo();
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
        // The decks must exist before callbacks are attached to their slots and before Set_Party
        // fills them.
        Create_Deck_Slot();
        Set_CallBack();
        Set_Party();
        Party_Sort.Set_Option(Character_Sort.ListType.Character, Create_Party_List);
        // The party index is 1-based and the pager page is 0-based.
        Position_Drag.Set_Page(UserDataManager.PartyData.CurrentPartyIndex - 1);
        Set_Skill_Info();

        // The deck-edit tutorial starts only when it is neither finished nor already booted.
        if (!SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish(TutorialPhase.DECK_EDIT))
        {
            if (!SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot())
            {
                SingletoneMonobehaviour<SceneControl>.Instance.SetHomeSceneState(12);
                SingletoneMonobehaviour<TutorialManager>.Instance.BootTutorial();
            }
        }
    }

    private void Create_Party_List()
    {
        Party_Drag.Clear();
        All_party_list.Clear();
        List<MonsterInfo> Sort_List = Party_Sort.Get_Character_List();
        All_party_list = UserDataManager.MonsterInfos.Get_Party_List(Party_Drag.transform, Sort_List);
        Party_Drag.Initialize();
        Position_Drag.Initialize();

        // Only the active deck's members are marked as in party use; other entries are marked if
        // on an adventure, otherwise they get no marker.
        List<UInt64> half = Decks[Current_Slot_index].Get_Regist_Uids();
        foreach (KeyValuePair<UInt64, Item_Character> pair in All_party_list)
        {
            if (half.Contains(pair.Key))
            {
                All_party_list[pair.Key].Enable(Util.Dial_Locale(LOCALE_INDEX.party_use), true, false);
            }
            else if (All_party_list[pair.Key].Check_Adventure())
            {
                All_party_list[pair.Key].Enable(Util.Dial_Locale(LOCALE_INDEX.adventure), true, false);
            }
            else
            {
                All_party_list[pair.Key].Enable(string.Empty, false, true);
            }
        }
        Lb_character_count.text = string.Format(Util.Dial_Locale(LOCALE_INDEX.get_count), All_party_list.Count);
    }

    private void Create_Deck_Slot()
    {
        for (int i = 0; i < Max_Slot_Index; i++)
        {
            // Creates Max_Slot_Index decks, one per page of Position_Drag.
            Item_Party_Deck deck = Item_Party_Deck.Create_Item(3, Position_Drag.transform, Vector3.zero, Vector3.one);
            Decks.Add(deck);
        }
    }

    private void Set_Party()
    {
        Dictionary<int, List<UInt64>> dic = UserDataManager.PartyData.List;
        foreach (KeyValuePair<int, List<UInt64>> pair in dic)
        {
            for (int i = 0; i < dic[pair.Key].Count; i++)
            {
                // Party data keys are deck numbers starting at 1, so key 1 fills Decks[0].
                Decks[pair.Key - 1].In_Regist(i, dic[pair.Key][i], true);
            }
        }
    }

    private void Regist_Deck(int slot, UInt64 registUid)
    {
        // The uid returned by In_Regist has its list marker cleared when it is not empty, and the
        // newly registered uid is marked as in use.
        UInt64 result = Decks[Current_Slot_index].In_Regist(slot, registUid, true);
        if (result % 10000 != 0)
        {
            All_party_list[result].Enable(string.Empty, false, true);
        }

        if (registUid % 10000 != 0)
        {
            All_party_list[registUid].Enable(Util.Dial_Locale(LOCALE_INDEX.party_use), true, false);
        }

        Set_Skill_Info();
    }

    private void Set_CallBack()
    {
        for (int i = 0; i < Decks.Count; i++)
        {
            List<DropZone> half = Decks[i].Get_Slots();
            for (int j = 0; j < half.Count; j++)
            {
                half[j].In_drop_callback = Drop_Party;
                half[j].Out_drop_callback = Out_Party;
            }
        }

        // Both drag modules share the same drag callbacks, so dragging from the list or from a
        // deck both report to the active deck.
        Party_Drag.Drag_CallBack = Drag_CallBack;
        Position_Drag.Drag_CallBack = Drag_CallBack;
        Party_Drag.EndDrag_CallBack = EndDrag_CallBack;
        Position_Drag.EndDrag_CallBack = EndDrag_CallBack;

        Position_Drag.End_Scroll += Deck_Scroll_End;
    }

    private void Drag_CallBack(GameObject dragobject)
    {
        UInt64 playuid = dragobject.GetComponent<Item_Character>().Get_Uid();
        Decks[Current_Slot_index].Start_Diff_Value(playuid);
    }

    private void EndDrag_CallBack(GameObject dragobject)
    {
        Decks[Current_Slot_index].End_Diff_Value();
    }

    private void Drop_Party(DropZone dropzone, BaseItemFrame dropobject)
    {
        // The slot number is the third underscore-separated part of the slot's parent name and
        // starts at 1, so "a_b_2" means slot index 1.
        int index = System.Convert.ToInt32(dropzone.transform.parent.name.Split('_')[2]);
        UInt64 registuid = ((Item_Character)dropobject).Get_Uid();
        Regist_Deck(index - 1, registuid);

        // The dropped object is destroyed once its uid has been registered.
        DestroyObject(dropobject.gameObject);
    }

    private void Out_Party(DropZone dropzone, BaseItemFrame dropobject)
    {
        int index = System.Convert.ToInt32(dropzone.transform.parent.name.Split('_')[2]);
        UInt64 registuid = ((Item_Character)dropobject).Get_Uid();
        // Registering 0 empties the slot.
        Regist_Deck(index - 1, 0);
        DestroyObject(dropobject.gameObject);
    }

    public void Deck_Scroll_End(int index)
    {
        // The old deck's markers are cleared before Current_Slot_index changes, since after that
        // the old deck can no longer be reached.
        List<UInt64> currentDeck = Decks[Current_Slot_index].Get_Regist_Uids();
        for (int i = 0; i < currentDeck.Count; i++)
        {
            if (currentDeck[i] % 10000 != 0)
            {
                All_party_list[currentDeck[i]].Enable(string.Empty, false, true);
            }
        }

        Current_Slot_index = index;

        currentDeck = Decks[Current_Slot_index].Get_Regist_Uids();
        for (int i = 0; i < currentDeck.Count; i++)
        {
            if (currentDeck[i] % 10000 != 0)
            {
                All_party_list[currentDeck[i]].Enable(Util.Dial_Locale(LOCALE_INDEX.party_use), true, false);
            }
        }
        Set_Skill_Info();
    }

    public void Btn_Toggle(bool onoff)
    {
        Btn_Up.gameObject.SetActive(onoff);
        Btn_Down.gameObject.SetActive(!onoff);
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);
        if (onoff)
        {
            // True shows Btn_Up, hides Btn_Down and plays the tween in reverse; false does the
            // opposite and plays it forward.
            TweenPosion.Play(PlayDirection.Reverse);
        }
        else
        {
            TweenPosion.Play(PlayDirection.Forward);
        }
    }

    public void Set_Skill_Info()
    {
        List<UInt64> deck = Decks[Current_Slot_index].Get_Regist_Uids();
        int skillid = 0;
        int skilllevel = 1;
        Lb_LeaderSkill_Name.text = Util.Dial_Locale(LOCALE_INDEX.empty_skill);
        Lb_LeaderSkill_Info.text = string.Empty;
        // Takes the first non-empty slot whose leader skill resolves. For example, with slot 0
        // empty, slot 1's skill null and slot 2 valid, slot 2 is used. If none resolves, the
        // empty_skill text stays.
        for (int i = 0; i < deck.Count; i++)
        {
            if (deck[i] % 10000 != 0)
            {
                MonsterInfo targetmonster = UserDataManager.MonsterInfos.GetData(deck[i]);
                skillid = targetmonster.Ball_Data.leader_pass_skill_id;
                skilllevel = targetmonster.skill_level.Value;

                Skill_Info skill = Util.Get_Skill_Info(skillid, skilllevel);
                if (skill == null)
                {
                    continue;
                }

                Lb_LeaderSkill_Name.text = skill.Skill_Name;
                Lb_LeaderSkill_Info.text = skill.Skill_Infomation;
                break;
            }
        }

    }

    public void Btn_Auto()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);
        List<MonsterInfo> Auto_List = UserDataManager.MonsterInfos.SortList(SORT_INDEX.AUTO);

        List<UInt64> choice_uid = new List<UInt64>() { 0, 0, 0 };

        // Takes at most the first three characters of the auto-sorted list; with only two, the
        // choice is [a, b, 0] and the third slot is emptied.
        for (int i = 0; i < Auto_List.Count; i++)
        {
            if (i >= 3)
            {
                break;
            }
            choice_uid[i] = Auto_List[i].Key;
        }

        for (int i = 0; i < choice_uid.Count; i++)
        {
            Regist_Deck(i, choice_uid[i]);
        }
    }

    public void Btn_Reset()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
        List<UInt64> halfuid = Decks[Current_Slot_index].Get_Regist_Uids();
        // Empties each of the three slots in turn, releasing their list markers.
        Regist_Deck(0, 0);
        Regist_Deck(1, 0);
        Regist_Deck(2, 0);
    }
}
