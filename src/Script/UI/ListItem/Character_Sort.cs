/*
 * Holds a sort choice for character or item lists and lets the user change it through a popup.
 * Set_Option stores the list type and refresh callback and calls the callback once right away. The
 * Get methods return UserDataManager's lists sorted by the current choice. OnClickSortButton
 * offers a set of sort keys that depends on the list type, with localized labels, and
 * Sort_CallBack stores the pick and calls the refresh callback again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Character_Sort : MonoBehaviour
{
    public enum ListType
    {
        Character,
        Item,
    }

    const string LOCALE_SORT = "lb_sort_{0}";

    ListType _listType;
    Action _onSort;
    SORT_INDEX _sort = SORT_INDEX.GETTIME;

    public void Set_Option(ListType listType, Action onSort)
    {
        _listType = listType;
        _onSort = onSort;
        Util.Invoke(_onSort);
    }

    public List<MonsterInfo> Get_Character_List()
    {
        return UserDataManager.MonsterInfos.SortList(_sort);
    }

    public List<ItemInfo> Get_item_List()
    {
        return UserDataManager.ItemInfos.SortList(_sort);
    }

    public void OnClickSortButton()
    {
        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_touch);

        Dictionary<SORT_INDEX, string> sortList = new Dictionary<SORT_INDEX, string>();
        // Item lists get no ELEMENT or SPIN option.
        SORT_INDEX[] sorts = _listType == ListType.Character
            ? new SORT_INDEX[] { SORT_INDEX.GETTIME, SORT_INDEX.ATTACK, SORT_INDEX.HP, SORT_INDEX.SPEED, SORT_INDEX.ELEMENT, SORT_INDEX.RARITY, SORT_INDEX.SPIN }
            : new SORT_INDEX[] { SORT_INDEX.GETTIME, SORT_INDEX.ATTACK, SORT_INDEX.HP, SORT_INDEX.SPEED, SORT_INDEX.RARITY };

        foreach (SORT_INDEX sort in sorts)
            sortList.Add(sort, Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, string.Format(LOCALE_SORT, sort.ToString().ToLower())));

        SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_sort", new object[] { sortList, (int)_sort }, Sort_CallBack);
    }

    void Sort_CallBack(int popupId, object obj)
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);

        int index = (int)obj;
        // A negative index keeps the current sort and skips the refresh; the popup is closed first
        // either way.
        if (index < 0)
            return;

        _sort = (SORT_INDEX)index;
        Util.Invoke(_onSort);
    }
}
