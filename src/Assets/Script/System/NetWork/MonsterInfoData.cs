/*
 * Holds balls in one list keyed by Key, using the same replace-on-add pattern as the equipment
 * list, and produces sorted copies and party rows. SortList never reorders List and, unlike the
 * equipment version, does not remember the chosen order.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterInfoData
{
    public List<MonsterInfo> List = new List<MonsterInfo>();

    public void Clear()
    {
        List.Clear();
    }

    public MonsterInfo GetData(ulong uid)
    {
        return List.Find(info => info.Key == uid);
    }

    public void Add(MonsterInfo info)
    {
        Remove(info.Key);
        List.Add(info);
    }

    public void Remove(ulong uid)
    {
        List.RemoveAll(info => info.Key == uid);
    }

    public void SetNew()
    {
        foreach (MonsterInfo info in List)
            info.is_new = false;
    }

    public List<MonsterInfo> SortList(SORT_INDEX sort)
    {
        List<MonsterInfo> list = new List<MonsterInfo>(List);

        switch (sort)
        {
            case SORT_INDEX.GETTIME:
                // The stat, rarity and GETTIME orders are descending, while ELEMENT and SPIN sort
                // ascending by id.
                list.Sort((a, b) => b.Key.CompareTo(a.Key));
                break;
            case SORT_INDEX.ATTACK:
                list.Sort((a, b) => b.att.Value.CompareTo(a.att.Value));
                break;
            case SORT_INDEX.HP:
                list.Sort((a, b) => b.hp.Value.CompareTo(a.hp.Value));
                break;
            case SORT_INDEX.SPEED:
                list.Sort((a, b) => b.speed.Value.CompareTo(a.speed.Value));
                break;
            case SORT_INDEX.ELEMENT:
                list.Sort((a, b) => a.Ball_Data.elemental_id.CompareTo(b.Ball_Data.elemental_id));
                break;
            case SORT_INDEX.RARITY:
                list.Sort((a, b) => b.Ball_Data.rarity_id.CompareTo(a.Ball_Data.rarity_id));
                break;
            case SORT_INDEX.SPIN:
                list.Sort((a, b) => a.Ball_Data.spin_type.CompareTo(b.Ball_Data.spin_type));
                break;
            case SORT_INDEX.AUTO:
                // AUTO orders balls by the sum of six stats, highest first. For example, att 10,
                // hp 50, def 5, speed 5, luck 0 and sp 0 total 70, which comes before a ball
                // totalling 60.
                list.Sort((a, b) => Total(b).CompareTo(Total(a)));
                break;
        }
        return list;
    }

    static int Total(MonsterInfo info)
    {
        return info.att.Value + info.hp.Value + info.def.Value + info.speed.Value + info.luck.Value + info.sp.Value;
    }

    public Dictionary<ulong, Item_Character> Get_Party_List(Transform parent, List<MonsterInfo> list)
    {
        Dictionary<ulong, Item_Character> items = new Dictionary<ulong, Item_Character>();

        // a row starts free to drag; each screen then marks the balls it refuses (Explore_Main marks only those)
        foreach (MonsterInfo info in list ?? List)
        {
            // A null list falls back to List. If a Key repeats, only the last created row stays in
            // the dictionary.
            items[info.Key] = Item_Character.Create_Item(info, ITEM_CHARACTER_TYPE.MY_BALL, parent, Vector3.zero, Vector3.one);
            items[info.Key].Enable(string.Empty, false, true);
        }

        return items;
    }
}
