/*
 * Builds a party-deck panel of up to four slots, where each slot is a DropZone paired by index
 * with a Status_UI panel and with an entry in deck_Uid that records the uid registered in it. The
 * factories create one of two prefabs, optionally trim the panel to three slots, and attach it
 * under a parent. In_Regist is the main path: it places a character object in a slot and swaps or
 * clears the slot the uid came from. It keeps the slot children, deck_Uid and the status panels in
 * step. Start_Diff_Value and End_Diff_Value are a pair that turns a stat comparison on or off
 * across every panel.
 */
using UnityEngine;
using UnityEngine.UI;
using STNetwork;
using System.Collections.Generic;

public class Item_Party_Deck : BaseFrame
{

    [SerializeField]
    GridLayoutGroup grid_group;
    [SerializeField]
    List<DropZone> Slots;
    [SerializeField]
    List<Status_UI> CharacterInfo;
    /// <summary>
    /// Maps a slot index to its registered uid, with 0 for a slot that holds nothing. Awake seeds
    /// keys 0 to 3, and SetData drops key 3 for a three-slot deck.
    /// </summary>
    Dictionary<int, ulong> deck_Uid = new Dictionary<int, ulong>();
    /// <summary>
    /// Set by Start_Diff_Value and cleared only by End_Diff_Value, so repeated starts do nothing
    /// until an end.
    /// </summary>
    bool Diff_Check = false;
    protected override void Awake()
    {
        base.Awake();

        // Dictionary.Add throws on an existing key, so seeding is skipped once entries exist.
        if (deck_Uid.Count != 0)
        {
            return;
        }

        deck_Uid.Add(0, 0);
        deck_Uid.Add(1, 0);
        deck_Uid.Add(2, 0);
        deck_Uid.Add(3, 0);
    }

    /// <summary>
    /// Only a slotcount of 3 changes anything; any other value keeps four slots. Slot 3 is removed
    /// from Slots, CharacterInfo and deck_Uid together so indexes stay aligned across all three.
    /// This expects CharacterInfo to hold at least four entries.
    /// </summary>
    private void SetData(int slotcount)
    {
        if (slotcount == 3)
        {
            grid_group.cellSize = new Vector2(200.0f, 200.0f);
            //마지막 슬롯 제거
            GameObject.DestroyObject(Slots[3].transform.parent.gameObject);
            Slots.RemoveAt(3);
            CharacterInfo.RemoveAt(3);

            deck_Uid.Remove(3);
        }
    }

    public static Item_Party_Deck Create_Item(int slotcount, Transform parent, Vector3 position, Vector3 scale)
    {
        // Trimming happens before the panel is linked to its parent, so the three-slot layout is
        // already in place when it appears.
        GameObject Obj = ResourceManager.Instance.Prefab_Create("prefab_ui_item_partydeck", false) as GameObject;
        Item_Party_Deck Deck = Obj.GetComponent<Item_Party_Deck>();
        Deck.SetData(slotcount);
        Util.LinkTransform(parent, Deck.transform);
        Obj.transform.localScale = scale;
        Obj.transform.localPosition = position;
        return Deck;
    }
    public static Item_Party_Deck Create_Quest_Item(int slotcount, Transform parent, Vector3 position, Vector3 scale)
    {
        // Same steps as Create_Item, but it uses the quest prefab variant.
        GameObject Resource = ResourceManager.Instance.Prefab_Create("prefab_ui_item_partydeck_2", false) as GameObject;
        Item_Party_Deck Deck = Resource.GetComponent<Item_Party_Deck>();
        Deck.SetData(slotcount);

        Util.LinkTransform(parent, Deck.transform);
        Resource.transform.localScale = scale;
        Resource.transform.localPosition = position;
        return Deck;
    }

    public List<DropZone> Get_Slots()
    {
        return Slots;
    }

    public void Clear()
    {
        for (int i = 0; i < Slots.Count; i++)
        {
            Slots[i].Clear();
        }
    }

    public List<ulong> Get_Regist_Uids()
    {
        // Values come out in dictionary enumeration order, and empty slots appear as 0.
        List<ulong> ulonglist = new List<ulong>();
        foreach (KeyValuePair<int, ulong> info in deck_Uid)
        {
            ulonglist.Add(info.Value);
        }

        return ulonglist;
    }

    /// <summary>
    /// Only a stored 0 counts as empty here. In_Regist, by contrast, treats any multiple of 10000
    /// as empty, and stores that value as given.
    /// </summary>
    public bool Check_Regist_Deck()
    {
        foreach (ulong uid in deck_Uid.Values)
        {
            if (uid == 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Registers a friend's ball by wrapping it as a FRIEND_BALL MonsterInfo. It records ball_key
    /// as the slot's uid, and it neither clears the slot nor checks for duplicates.
    /// </summary>
    public void In_Regist(int index, RBallInfo friendinfo)
    {
        MonsterInfo Monster_Info = new MonsterInfo(friendinfo, MonsterInfo.TYPE.FRIEND_BALL);
        Item_Character.Create_Item(Monster_Info, ITEM_CHARACTER_TYPE.MY_BALL, Slots[index].transform, Vector3.zero, Vector3.one);
        Set_Info(index, Monster_Info);
        deck_Uid[index] = friendinfo.ball_key;
    }

    /// <summary>
    /// Returns the uid pushed out of the slot and not moved elsewhere. Example: with {0:A} and C
    /// not in the deck, In_Regist(0,C) clears slot 0 and returns A. With {0:A,1:B}, In_Regist(0,B)
    /// moves A's object into slot 1, so the deck becomes {0:B,1:A} and the call returns 0.
    /// </summary>
    public ulong In_Regist(int index, ulong uid, bool isDrag = false)
    {
        if (!deck_Uid.ContainsKey(index))
        {
            deck_Uid.Add(index, 0);
        }

        ulong changeUid = deck_Uid[index];
        //빈칸인지 확인
        bool isEmpty = uid % 10000 == 0;

        //현재 UID가 DECK에 있는지 확인
        if (!isEmpty && deck_Uid.ContainsValue(uid))
        {
            // ContainsValue already proved a match exists, so the loop always overwrites this
            // default.
            int changeIndex = 0;
            foreach (KeyValuePair<int, ulong> info in deck_Uid)
            {
                if (info.Value == uid)
                {
                    changeIndex = info.Key;
                    break;
                }
            }


            if (index != changeIndex)
            {
                //자형이 등록되어있는 경우
                if (changeUid != 0)
                {
                    // The incoming uid's old object in its previous slot is destroyed first; a
                    // fresh one is created for the target slot further down.
                    Util.RemoveChildren(Slots[changeIndex].transform);
                    // This expects the target slot to hold its current character as child 0. That
                    // object is reparented to the other slot, completing the swap.
                    Transform trans = Slots[index].transform.GetChild(0);
                    trans.parent = Slots[changeIndex].transform;
                    trans.localPosition = Vector3.zero;

                    deck_Uid[changeIndex] = changeUid;


                    // Zero tells the caller nothing was displaced, because the old uid now lives
                    // in the other slot.
                    changeUid = 0;
                    Set_Info(changeIndex, UserDataManager.MonsterInfos.GetData(deck_Uid[changeIndex]));
                }
                else
                {
                    Util.RemoveChildren(Slots[changeIndex].transform);
                    deck_Uid[index] = changeUid;
                    deck_Uid[changeIndex] = 0;
                    Set_Info(changeIndex, null);
                }
            }
            else
            {
                //슬롯 지우기
                Slots[index].Clear();
            }
        }
        else if (changeUid != 0)
        {
            //슬롯 지우기
            Slots[index].Clear();
        }

        //값 변경
        if (!isEmpty)
        {
            Item_Character item_character = Item_Character.Create_Item(uid, Slots[index].transform, Vector3.zero, Vector3.one);
            Set_Info(index,  UserDataManager.MonsterInfos.GetData(uid));
            // isDrag is passed through to the new character so the item can be dragged when the
            // caller asks for it.
            item_character.Enable(string.Empty, false, isDrag);
        }
        else
        {
            Clear_Info(index);
        }

        // Written last so it overwrites any value set in the swap branches above.
        deck_Uid[index] = uid;

        return changeUid;
    }
    void Clear_Info(int index)
    {
        // A prefab without status panels leaves CharacterInfo empty, and then clearing is a no-op.
        if (CharacterInfo.Count == 0)
        {
            return;
        }
        Status_UI Status = CharacterInfo[index];
        if (CharacterInfo[index] != null)
        {
            CharacterInfo[index].Set_Value(0, 0, 0, 0, 0, 0);
        }
    }
    /// <summary>
    /// A null MonsterInfo falls back to zeroing the panel.
    /// </summary>
    void Set_Info(int index, MonsterInfo registinfo)
    {
        if (CharacterInfo.Count == 0)
        {
            return;
        }
        Status_UI Status = CharacterInfo[index];
        if (registinfo != null && CharacterInfo[index] != null)
        {
            CharacterInfo[index].Set_Value(registinfo);
        }
        else
        {
            Clear_Info(index);
        }
        
    }
    
    //수치 차이 비교 함수
    public void Start_Diff_Value(ulong diff_uid)
    {
        // Also a no-op when there are no status panels to compare against.
        if (Diff_Check || CharacterInfo.Count == 0)
        { return; }

        Diff_Check = true;

        // The uid is looked up once, and that same info is passed to every panel as the comparison
        // target.
        MonsterInfo diff_info = UserDataManager.MonsterInfos.GetData(diff_uid);
        for (int i = 0; i < CharacterInfo.Count; i++)
        {
            CharacterInfo[i].Set_Diff_Values(diff_info);
        }
    }
    public void End_Diff_Value()
    {
        // This runs even if no comparison was started; every panel is redrawn through Set_Value
        // with no arguments.
        Diff_Check = false;
        for (int i = 0; i < CharacterInfo.Count; i++)
        {
            CharacterInfo[i].Set_Value();
        }
    }
}
