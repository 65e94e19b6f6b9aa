/*
 * Builds a pageable list of tips once per instance and keeps a page counter current as the user
 * drags. On the first Open, each non-empty tip string becomes an item in Drag_Tips and is counted.
 * End_Scroll is then wired so that each finished scroll updates the "page/total" label.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Popup_Tips : BasePopUpFrame
{
    [SerializeField] Text lb_count;
    [SerializeField] Drag_Module Drag_Tips;
    bool is_load = false;
    int max_count = 0;

    public static string TIPS_NAME_FORMAT = "Tip_{0:000}";

    public void OnClickConfirmButton()
    {
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(PopupId);
    }

    private void OnEnable()
    {
        InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
    }

    private void OnDisable()
    {
        InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
    }

    public override void Open(int popupId, System.Action<int, object> onselectEvent)
    {
        base.Open(popupId, onselectEvent);
        
        // Later opens keep the items and max_count from the first load instead of building them
        // again.
        if (is_load) return;
        Dictionary<string, LocalizeString[]> tips = Singletone<TemporaryLocalizeStrings>.Instance.GetTips();
        for (int i = 0; i < tips.Count; i++)
        {
            // Keys are zero-padded to three digits, so i = 7 gives "Tip_007"; only keys below
            // tips.Count are tried, and missing ones are skipped.
            string tip_key = string.Format(TIPS_NAME_FORMAT, i);
            LocalizeString[] tip_strings;
            if (!tips.TryGetValue(tip_key, out tip_strings))
                continue;
            for (int j = 0; j < tip_strings.Length; j++)
            {
                string tip_string = Singletone<TemporaryLocalizeStrings>.Instance.GetTipsString(tip_key, j);
                if (string.IsNullOrEmpty(tip_string))
                    continue;
                Item_Tips.Create_Item(i, j, Drag_Tips.transform, Vector3.zero, Vector3.one);
                max_count++;
            }
        }
        is_load = true;
        Drag_Tips.Initialize();
        Drag_Tips.End_Scroll = End_Scroll;
        lb_count.text = string.Format("1/{0}", max_count);
    }

    private void End_Scroll(int page)
    {
        // page is zero-based, so page 0 of 12 tips shows "1/12".
        lb_count.text = string.Format("{0}/{1}", page + 1, max_count);
    }
}
