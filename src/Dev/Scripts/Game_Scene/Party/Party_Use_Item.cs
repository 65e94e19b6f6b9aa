/*
 * Screen for applying an experience item to a monster. Open takes a TypeIdCount, lists every owned
 * monster below its max level as draggable items, and shows the item and a counter. Dropping a
 * monster on Target_Slot registers it, and the counter and the registered monster together drive
 * the experience text and bar. Close destroys the registered monster and clears the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Party_Use_Item : BaseUIFrame
{
    [SerializeField] private Drag_Module Character_List;
    [SerializeField] private DropZone Target_Slot;
    [SerializeField] private Transform RegistItem;

    [SerializeField] private Text Item_Name;
    [SerializeField] private Text Text_Exp;
    [SerializeField] private Image Bar_Exp;
    [SerializeField] private Button Btn_Count_Up;
    [SerializeField] private Button Btn_Count_Down;
    [SerializeField] private Text Use_Item_Count;

    /// <summary>
    /// Number of items chosen; Item_Count keeps it between 0 and Use_Item.Count.
    /// </summary>
    private int Use_Count = 0;

    private Item_Character Regist_Character;
    private TypeIdCount Use_Item;
    private Item_Use_Item Regist_Item;
    /// <summary>
    /// Built by Get_Party_List from the filtered monsters and keyed by ulong; each entry gets
    /// Check_Status once.
    /// </summary>
    private Dictionary<ulong, Item_Character> All_party_list = new Dictionary<ulong, Item_Character>();

    public void OnClickCloseButton()
    {
        GameSceneController.Instance.CloseUi(this);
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

    public override void Open(object param)
    {
        base.Open(param);
        // A param that is not a TypeIdCount throws on this cast; a null param closes the screen
        // instead of building it.
        Use_Item = (TypeIdCount)param;
        if(Use_Item != null)
        {
            Set_CallBack();
            Create_Character_List();
            Item_Count(0);
        }
        else
        {
            GameSceneController.Instance.CloseUi(this);
        }
    }

    /// <summary>
    /// Returns the item that was given to Open.
    /// </summary>
    public override object Push()
    {
        return Use_Item;
    }

    public override void Close()
    {
        base.Close();
        Reset_Data();
    }

    private void Reset_Data()
    {
        if(Regist_Character != null)
        {
            DestroyObject(Regist_Character.gameObject);
            Regist_Character = null;
        }

        Character_List.Clear();
    }

    private void Set_CallBack()
    {
        Target_Slot.In_drop_callback = In_drop;
    }

    private void Create_Character_List()
    {
        Text_Exp.text = "0/0";
        Regist_Item = Item_Use_Item.Create_Item(Use_Item, RegistItem, Vector3.zero, Vector3.one);
        Item_Name.text = Util.TypeIdCountToLocale(Use_Item);

        List<MonsterInfo> All_Monster = new List<MonsterInfo>();

        // Monsters whose level has reached Ball_Data.max_level are skipped, so only monsters below
        // max level appear.
        for (int i = 0, cnt = UserDataManager.MonsterInfos.List.Count; i < cnt; ++i)
        {
            MonsterInfo ItemData = UserDataManager.MonsterInfos.List[i];
            if (ItemData.level.Value >= ItemData.Ball_Data.max_level)
            {
                continue;
            }
            All_Monster.Add(ItemData);
        }

        All_party_list = UserDataManager.MonsterInfos.Get_Party_List(Character_List.transform, All_Monster);

        foreach(KeyValuePair<ulong, Item_Character> character in All_party_list)
        {
            Check_Status(character.Value);
        }

        Character_List.Initialize();
    }

    /// <summary>
    /// A drop replaces any registered monster: the old one is re-checked and destroyed. The dropped
    /// item is then reparented to the slot, centred, cast to Item_Character and marked with the
    /// using-target text, and the bar is refreshed.
    /// </summary>
    private void In_drop(DropZone dropzone, BaseItemFrame dropobject)
    {
        if (Regist_Character != null)
        {
            Check_Status(Regist_Character);
            DestroyObject(Regist_Character.gameObject);
            Regist_Character = null;
        }

        Util.LinkTransform(Target_Slot.transform, dropobject.transform);
        dropobject.transform.localPosition = Vector3.zero;
        Regist_Character = (Item_Character)dropobject;
        Regist_Character.Enable(Util.Dial_Locale(LOCALE_INDEX.using_target), true, false);
        Set_ExpBar();
    }

    /// <summary>
    /// Shows the current exp plus the chosen items' exp over Next_Exp, and fills the bar with that
    /// ratio capped at 1. For example, exp 30, item value 50 and Use_Count 2 show 130/200 and fill
    /// 0.65; with Use_Count 4 the text reads 230/200 and the bar stays full.
    /// </summary>
    private void Set_ExpBar()
    {
        if(Regist_Character == null)
        {
            Text_Exp.text = "0/0";
            return;
        }

        MonsterInfo Character = (MonsterInfo)Regist_Character.Get_Data()[0];

        int Sum_Exp = this.Sum_Exp();
        int Next_Exp = Character.Next_Exp;
        Text_Exp.text = string.Format("{0}/{1}", (int)(Character.exp.Value + Sum_Exp), Next_Exp);
        float amount = (float)(Character.exp.Value + Sum_Exp) / (float)Next_Exp;
        Bar_Exp.fillAmount = amount > 1.0f ? 1.0f : amount;
    }

    // sum level up exp
    private int Sum_Exp()
    {
        static_item_item Data = Singletone<DataTableManager>.Instance.useitem_table_DataTable.GetData(Use_Item.Id);
        return Data.value * Use_Count;
    }

    /// <summary>
    /// Steps the counter: -1 and 1 move it by one within 0 to Use_Item.Count. Any other value, such
    /// as the 0 passed from Open, only refreshes the buttons and labels. With an item count of 0,
    /// both buttons are disabled. For example, with Count 3 and the counter at 3, pressing up
    /// changes nothing and leaves up disabled, and pressing down goes to 2 and enables both
    /// buttons.
    /// </summary>
    public void Item_Count(int count)
    {
        if (Use_Item.Count == 0)
        {
            Btn_Count_Up.interactable = false;
            Btn_Count_Down.interactable = false;
            Use_Item_Count.text = Use_Count.ToString();
            return;
        }

        if (count == -1)
        {
            if (Use_Count > 0)
            {
                Use_Count += count;
            }
        }
        else if (count == 1)
        {
            if (Use_Count < Use_Item.Count)
            {
                Use_Count += count;
            }
        }

        if (Use_Count == 0)
        {
            Btn_Count_Up.interactable = true;
            Btn_Count_Down.interactable = false;
        }
        else if (Use_Count == Use_Item.Count)
        {
            Btn_Count_Up.interactable = false;
            Btn_Count_Down.interactable = true;
        }
        else
        {
            Btn_Count_Up.interactable = true;
            Btn_Count_Down.interactable = true;
        }

        Set_ExpBar();
        Use_Item_Count.text = Use_Count.ToString();
    }

    public void Btn_Use()
    {
    }

    /// <summary>
    /// Max-level monsters get Enable with the max-level text and (true, false); every other monster
    /// gets an empty string and (false, true).
    /// </summary>
    public void Check_Status(Item_Character character)
    {
        if (character.Check_Max_Level())
        {
            character.Enable(Util.Dial_Locale(LOCALE_INDEX.max_level), true, false);
        }
        else
        {
            character.Enable(string.Empty, false, true);
        }
    }
}
