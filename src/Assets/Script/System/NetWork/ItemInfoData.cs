/*
 * Keeps the player's equipment items in one list keyed by UId, with lookup, replace-on-add,
 * removal, sorted copies and row creation for the UI. SortList records the chosen order in
 * CurrentMainSort and returns a new list, so List itself is never reordered.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemInfoData
{
    public List<ItemInfo> List = new List<ItemInfo>();

    public SORT_INDEX CurrentMainSort = SORT_INDEX.BASE;

    public void Clear()
    {
        List.Clear();
    }

    public ItemInfo GetData(ulong uid)
    {
        return List.Find(info => info.UId == uid);
    }

    public void Add(ItemInfo info)
    {
        // Removing first turns Add into a replace: an item whose UId is already present loses its
        // old entry, and the new one goes to the end.
        Remove(info.UId);
        List.Add(info);
    }

    public void Remove(ulong uid)
    {
        List.RemoveAll(info => info.UId == uid);
    }

    public void SetNew()
    {
        foreach (ItemInfo info in List)
            info.is_new = false;
    }

    public List<ItemInfo> SortList(SORT_INDEX sort)
    {
        CurrentMainSort = sort;
        List<ItemInfo> list = new List<ItemInfo>(List);

        // Any SORT_INDEX without a case here, BASE included, returns the copy in List's current
        // order.
        switch (sort)
        {
            case SORT_INDEX.GETTIME:
                list.Sort((a, b) => b.UId.CompareTo(a.UId));
                break;
            case SORT_INDEX.ATTACK:
                list.Sort((a, b) => b.Attack.Value.CompareTo(a.Attack.Value));
                break;
            case SORT_INDEX.HP:
                list.Sort((a, b) => b.Hp.Value.CompareTo(a.Hp.Value));
                break;
            case SORT_INDEX.SPEED:
                list.Sort((a, b) => b.Speed.Value.CompareTo(a.Speed.Value));
                break;
            case SORT_INDEX.RARITY:
                list.Sort((a, b) => b.Item_Data.rarity_id.CompareTo(a.Item_Data.rarity_id));
                break;
        }
        return list;
    }

    public Dictionary<ulong, Item_Equip> Get_Item_Dic(Transform parent, List<ItemInfo> list)
    {
        Dictionary<ulong, Item_Equip> items = new Dictionary<ulong, Item_Equip>();

        // A null list falls back to List. A UId repeated in the given list still creates an
        // Item_Equip each time, but only the last one stays in the dictionary.
        foreach (ItemInfo info in list ?? List)
            items[info.UId] = Item_Equip.Create_Item(info, parent, Vector3.zero, Vector3.one);

        return items;
    }
}
