using System;
using UnityEngine;

// A slot items are dropped on (its collider is found by the drag modules); the screen that owns it decides what a drop does.
public class DropZone : MonoBehaviour {

	public Action<DropZone, BaseItemFrame> In_drop_callback;
	public Action<DropZone, BaseItemFrame> Out_drop_callback;

	// an item dropped on this zone
	public void In_Drop (BaseItemFrame item)
	{
		if(In_drop_callback != null)
			In_drop_callback(this, item);
	}

	// an item taken from this zone and dropped outside any zone
	public void Out_Drop (BaseItemFrame item)
	{
		if(Out_drop_callback != null)
			Out_drop_callback(this, item);
	}

	// removes the items placed in the zone
	public void Clear ()
	{
		for(int i = transform.childCount - 1; i >= 0; --i) {
			Transform item = transform.GetChild(i);
			if(item.GetComponent<BaseItemFrame>() == null) continue;

			item.SetParent(null);
			Destroy(item.gameObject);
		}
	}
}
