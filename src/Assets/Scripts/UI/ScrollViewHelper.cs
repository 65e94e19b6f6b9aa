/*
 * Keeps an ordered list of BaseListItem children under the ScrollRect's content and stacks them
 * top-down. AddItem parents and records an item, while RemoveItem and Clear destroy items. Nothing
 * else positions items, so CalcurateContentSize has to run after changes to place them and resize
 * the content.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// Sits on a ScrollRect and lays its list items out from the top of the content, one under another.
[RequireComponent(typeof(ScrollRect))]
public class ScrollViewHelper : MonoBehaviour
{
    List<BaseListItem> _items = new List<BaseListItem>();

    RectTransform Content
    {
        get
        {
            return GetComponent<ScrollRect>().content;
        }
    }

    public void AddItem( BaseListItem item )
    {
        Util.LinkTransform( Content, item.transform );
        _items.Add( item );
    }

    public void RemoveItem( int index )
    {
        Destroy( _items[index].gameObject );
        _items.RemoveAt( index );
    }

    public void Clear()
    {
        for ( int i = 0; i < _items.Count; ++i )
        {
            Destroy( _items[i].gameObject );
        }

        _items.Clear();
    }

    public void CalcurateContentSize()
    {
        float height = 0f;

        for ( int i = 0; i < _items.Count; ++i )
        {
            RectTransform itemTransform = _items[i].RectTransform;
            // Each item sits at minus the summed heights above it: heights 50 and 80 put the third
            // item at y -130.
            itemTransform.anchoredPosition = new Vector2( itemTransform.anchoredPosition.x, -height );

            height += _items[i].GetItemHeightWithSubItems();
        }

        Content.sizeDelta = new Vector2( Content.sizeDelta.x, height );
    }
}
