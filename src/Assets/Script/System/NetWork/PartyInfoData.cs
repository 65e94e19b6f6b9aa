/*
 * Tracks decks as lists of ball keys per deck index, plus the selected deck index, which is kept
 * in PlayerPrefs across sessions. SetParty and SetCurrentParty both raise OnChangeEvent with the
 * deck index. Set_Deck turns decks into a ballDeckConfigurePage request sent through TestServer.
 */
using System;
using System.Collections.Generic;

public class PartyInfoData
{
    const string KEY_CURRENT_PARTY = "CurrentPartyIndex";

    public Dictionary<int, List<ulong>> List = new Dictionary<int, List<ulong>>();

    public event Action<int> OnChangeEvent;

    public int CurrentPartyIndex { get; private set; }

    public PartyInfoData()
    {
        // Deck 1 is the default when nothing has been saved.
        CurrentPartyIndex = UnityEngine.PlayerPrefs.GetInt(KEY_CURRENT_PARTY, 1);
    }

    public void Clear()
    {
        List.Clear();
    }

    public void SetParty(int partyIndex, List<ulong> uids)
    {
        List[partyIndex] = uids;
        Util.Invoke(OnChangeEvent, partyIndex);
    }

    public void SetCurrentParty(int partyIndex)
    {
        CurrentPartyIndex = partyIndex;
        UnityEngine.PlayerPrefs.SetInt(KEY_CURRENT_PARTY, partyIndex);
        UnityEngine.PlayerPrefs.Save();
        Util.Invoke(OnChangeEvent, partyIndex);
    }

    public List<ulong> Get_Party_Slot(int partyIndex)
    {
        List<ulong> uids;
        // An unknown index yields a new list of three zero keys for empty slots. That list is not
        // stored, so edits to it are lost.
        return List.TryGetValue(partyIndex, out uids) ? uids : new List<ulong> { 0, 0, 0 };
    }

    public List<ulong> GetCurrentParty()
    {
        return Get_Party_Slot(CurrentPartyIndex);
    }

    public List<ulong> GetAllPartyUids()
    {
        List<ulong> all = new List<ulong>();

        foreach (List<ulong> uids in List.Values)
        {
            foreach (ulong uid in uids)
            {
                // Zero marks an empty slot and is skipped; a ball that sits in several decks is
                // listed once.
                if (uid != 0 && !all.Contains(uid))
                    all.Add(uid);
            }
        }
        return all;
    }

    /// <summary>
    /// Returns the first deck index in dictionary order whose list holds the ball, or -1. A uid of
    /// 0 matches any deck with an empty slot.
    /// </summary>
    public int Check_Regist_Party(ulong uid)
    {
        foreach (KeyValuePair<int, List<ulong>> party in List)
        {
            if (party.Value.Contains(uid))
                return party.Key;
        }
        return -1;
    }

    public void Set_Deck(int partyIndex, Dictionary<int, List<ulong>> decks, Action<object[]> callBack)
    {
        // Transposes the decks into one list per slot position, ordered by ascending deck index.
        // For example, deck 1 {5,6,7} and deck 2 {8} give the slot lists "5,8", "6,0" and "7,0".
        List<string>[] slots = { new List<string>(), new List<string>(), new List<string>() };
        List<int> keys = new List<int>(decks.Keys);
        keys.Sort();

        foreach (int key in keys)
        {
            for (int i = 0; i < slots.Length; ++i)
                slots[i].Add(i < decks[key].Count ? decks[key][i].ToString() : "0");
        }

        QPacket packet = new QPacket("ballDeckConfigurePage", PACKET_TYPE.POST);
        packet.Params.Add("deck_idx", partyIndex.ToString());
        packet.Params.Add("ball_idx1_list", string.Join(",", slots[0].ToArray()));
        packet.Params.Add("ball_idx2_list", string.Join(",", slots[1].ToArray()));
        packet.Params.Add("ball_idx3_list", string.Join(",", slots[2].ToArray()));
        SingletoneMonobehaviour<TestServer>.Instance.Send(packet, callBack);
    }
}
