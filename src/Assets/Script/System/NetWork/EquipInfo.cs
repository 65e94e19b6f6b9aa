/*
 * Splits a string on ',' and '^' into one slot per entry. A negative entry is a locked slot, zero
 * or an unparsable entry is an empty slot, and a positive entry is an equipped item's uid, which
 * Get_ItemInfo looks up in UserDataManager.ItemInfos. Indexes outside the list read as locked.
 */
using System.Collections.Generic;

public class EquipInfo
{
    const int SLOT_LOCKED = -1;
    const int SLOT_EMPTY = 0;
    const int SLOT_REGISTED = 1;

    List<long> _slots = new List<long>();

    public EquipInfo(string equipSlot)
    {
        if (string.IsNullOrEmpty(equipSlot))
            return;

        // For example, "12^0,-1,x" gives 12, 0, -1, 0; a null or empty string gives no slots.
        foreach (string slot in equipSlot.Split(',', '^'))
        {
            long uid;
            _slots.Add(long.TryParse(slot, out uid) ? uid : SLOT_EMPTY);
        }
    }

    public int Equip_Count
    {
        get { return _slots.Count; }
    }

    public int Get_Slot_Status(int index)
    {
        if (index < 0 || index >= _slots.Count || _slots[index] < 0)
            return SLOT_LOCKED;

        return _slots[index] == 0 ? SLOT_EMPTY : SLOT_REGISTED;
    }

    public ulong Get_Slot_Uid(int index)
    {
        // Locked and empty slots give 0.
        return Get_Slot_Status(index) == SLOT_REGISTED ? (ulong)_slots[index] : 0;
    }

    public ItemInfo Get_ItemInfo(int index)
    {
        return UserDataManager.ItemInfos.GetData(Get_Slot_Uid(index));
    }

    public int getEquipSkillIndex(int index)
    {
        ItemInfo item = Get_ItemInfo(index);
        return item == null ? -1 : item.Item_Data.skill_id;
    }

    public bool Has_Equip()
    {
        for (int i = 0; i < _slots.Count; ++i)
        {
            if (Get_Slot_Status(i) == SLOT_REGISTED)
                return true;
        }
        return false;
    }
}
