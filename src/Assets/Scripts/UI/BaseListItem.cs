using UnityEngine;

// An item of a ScrollViewHelper list (zone, stage, boss, helper, mail).
public class BaseListItem : BaseFrame
{
    // The height the list gives this item, with the sub items it shows.
    public virtual float GetItemHeightWithSubItems()
    {
        return RectTransform.sizeDelta.y;
    }
}
