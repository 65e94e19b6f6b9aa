/// <summary>
/// Returns a ball's equip slots, or null when the ball is unknown or has nothing equipped.
/// </summary>
public class EquipInfoData
{
    public EquipInfo Char_Using_Item(ulong ballUid)
    {
        MonsterInfo info = UserDataManager.MonsterInfos.GetData(ballUid);

        if (info == null || !info.equip_slot.Has_Equip())
            return null;

        return info.equip_slot;
    }
}
