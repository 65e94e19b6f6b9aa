/*
 * Pages a list sideways only: it follows the pointer's x delta scaled by aspect and hands off to
 * Move_Scroll on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using ST.Util;

public class OnlyScroll : Drag_Module {

	GameObject Drag_Object;
		
	public override void OnBeginDrag (PointerEventData eventdata)
	{
		Drag_Move = eventdata.position;
	}

	public override void OnDrag (PointerEventData eventdata)
	{
		transform.Translate(eventdata.delta.x * aspect, 0.0f, 0.0f);
	}

	public override void OnEndDrag (PointerEventData eventdata)
	{
		Move_Scroll(eventdata);
	}

	/// <summary>
	/// Resets to page 0 and moves the list back to its origin.
	/// </summary>
	public override void Clear ()
	{
		base.Clear();

		PageIndex = 0;

		GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
	}


}
