/// <summary>
/// Holds one owned equipment item built from a server REquipInfo record. The key and id are copied,
/// the static row comes from the equip master table, and each stat is wrapped in an
/// ObservableValue. Next_Exp and Check_Max_Level both read fields of Item_Data, so they need that
/// lookup to have found a row.
/// </summary>
public class ItemInfo
{
    public ulong UId;
    public int ItemId;
    public static_equip_item Item_Data;
    public bool Lock;
    public bool isRegist;
    public bool is_new;

    public ObservableValue<int> Level = new ObservableValue<int>();
    public ObservableValue<int> Exp = new ObservableValue<int>();
    public ObservableValue<int> Attack = new ObservableValue<int>();
    public ObservableValue<int> Hp = new ObservableValue<int>();
    public ObservableValue<int> Speed = new ObservableValue<int>();
    public ObservableValue<int> Defend = new ObservableValue<int>();
    public ObservableValue<int> Lucky = new ObservableValue<int>();
    public ObservableValue<int> sp = new ObservableValue<int>();

    public ItemInfo(REquipInfo info)
    {
        UId = info.equip_key;
        ItemId = info.equip_id;
        Item_Data = Singletone<DataTableManager>.Instance.equip_master_DataTable.GetData(info.equip_id);
        // isRegist is true only for the exact string "y"; any other value, null included, leaves
        // it false.
        isRegist = info.is_equiped == "y";

        Level.Value = info.level;
        Exp.Value = info.exp;
        Attack.Value = info.atk;
        Hp.Value = info.hp;
        Speed.Value = info.speed;
        Defend.Value = info.def;
        Lucky.Value = info.luck;
        sp.Value = info.sp;
    }

    public int Next_Exp
    {
        get { return Singletone<DataTableManager>.Instance.equip_exp_DataTable.Get_Exp(Item_Data.rarity_id, Level.Value); }
    }

    public bool Check_Max_Level()
    {
        return Level.Value >= Item_Data.max_level;
    }

    public void Set_Level(int itemLevel, int itemExp)
    {
        Level.Value = itemLevel;
        Exp.Value = itemExp;
    }
}
