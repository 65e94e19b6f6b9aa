/*
 * Shows a sort menu whose rows line up with SORT_INDEX values by position. Open shows only the
 * rows present in the given dictionary and marks the current one. A row tap reports its index, and
 * the back key reports -1.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class Popup_Sort : BasePopUpFrame
{
    [SerializeField] private List<Text> Sort_Icon;
    [SerializeField] private List<GameObject> Sort_Select;

    Dictionary<SORT_INDEX, string> Sort_List = new Dictionary<SORT_INDEX, string>();

    List<SORT_INDEX> convert_sortlist = new List<SORT_INDEX>();

    public void OnClickConfirmButton()
    {        
        Util.Invoke(_onSelectEvent, PopupId, -1);
    }

    private void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
    }

    private void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Open(int popupId, object[] param, Action<int, object> onselectEvent)
    {
        base.Open(popupId, param, onselectEvent);

        Sort_List = param[0] as Dictionary<SORT_INDEX, string>;
        int cur_select = (int)param[1];

        for (int i = 0; i < Sort_Icon.Count; i++)
        {
            // Row i stands for (SORT_INDEX)i, and Sort_Select must have at least as many entries
            // as Sort_Icon.
            if (Sort_List.ContainsKey((SORT_INDEX)i))
            {
                Sort_Icon[i].transform.parent.gameObject.SetActive(true);
                Sort_Icon[i].text = Sort_List[(SORT_INDEX)i];
                // With cur_select 2, only row 2's marker is on; rows missing from the dictionary
                // are hidden rather than marked.
                Sort_Select[i].SetActive(i == cur_select);
            }
            else
            {
                Sort_Icon[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    public void Click_SortMenu(int index)
    {
        Util.Invoke(_onSelectEvent, PopupId, index);
    }
}
