/*
 * Scrolls a list sideways, but a vertical drag on an item whose DragCheck is true drags a copy
 * made by Copy(), and the original stays in the list. The direction is fixed once per gesture; no
 * item, or one without DragCheck, locks the gesture to scrolling. On release the copy goes to
 * In_Drop of the DropZone under the pointer or is destroyed, and sideways gestures end with
 * Move_Scroll. Pausing the app with a copy alive destroys it and resets the state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ST.UI;
using ST.Util;

public class List_ScrollNDrag : Drag_Module {

	GameObject Drag_Object;

	BaseItemFrame Copy_Object;


	public override void OnBeginDrag (PointerEventData eventdata)
	{
		Drag_Move = eventdata.position;

		// Reset so that a gesture starting on empty space does not reuse the previous gesture's
		// item.
		Drag_Object = null;

		// A zero-length ray from the pointer's world point returns every 2D collider at that
		// point.
		Vector2 MsPos = ui_camera.ScreenToWorldPoint(eventdata.position);
		Ray2D ray = new Ray2D(MsPos, Vector2.zero);
		RaycastHit2D[] hit = Physics2D.RaycastAll(ray.origin, ray.direction);
		
		if(hit.Length > 0) {
			for(int i=0; i < hit.Length; ++i) {
				if(hit[i].collider.gameObject.tag == "ITEM") {
					Drag_Object = hit[i].collider.gameObject;
					break;
				}
			}
		}
	}
		
	public override void OnDrag (PointerEventData eventdata)
	{
		// mIsDisable stops movement only; OnEndDrag still runs and resets the state.
		if(mIsDisable) return;

		if(Drag_Distrect == Distrect.LEFT_N_RIGHT) {
			if(Drag_Object != null) {
				Drag_Object.GetComponent<BaseItemFrame>().Drag(true);
			}

			transform.Translate(eventdata.delta.x * aspect, 0.0f, 0.0f);
		}
		else if(Drag_Distrect == Distrect.UP_N_DOWN) {
			if(Drag_CallBack != null)
				Drag_CallBack(Drag_Object);

			float msx = eventdata.position.x - (Screen.width/2);
			float msy = eventdata.position.y - (Screen.height/2);

			Copy_Object.transform.position = new Vector3(msx * aspect, msy * aspect, 0.0f);
			Copy_Object.transform.position += new Vector3(UI_Layer.localPosition.x, UI_Layer.localPosition.y, 0.0f);
		}
		else {
			// With no item under the pointer, the gesture is locked to scrolling for its
			// remainder.
			if(Drag_Object == null) {
				Drag_Distrect = Distrect.LEFT_N_RIGHT;
				return;
			}

			if(!Drag_Object.GetComponent<BaseItemFrame>().DragCheck) {
				Drag_Distrect = Distrect.LEFT_N_RIGHT;
				return;
			}


			Drag_Distrect = Get_Drag_Distrect(eventdata);

			if(Drag_Distrect == Distrect.UP_N_DOWN) {
				Drag_Object.GetComponent<BaseItemFrame>().Drag(true);

				// The copy is made once, when the vertical direction is first locked; later move
				// events move only the copy.
				Copy_Object = Drag_Object.GetComponent<BaseItemFrame>().Copy();

				Copy_Object.transform.position = Drag_Object.transform.position;

				Util.LinkTransform(UI_Layer, Copy_Object.transform);

				Copy_Object.gameObject.SetActive(true);
			}
		}
	}

	public void Click_Party_Index (int index)
	{
	}

	void OnApplicationPause (bool pauseStatus)
	{
		// A copy left over at pause is destroyed and the callbacks are told the drag ended, so no
		// floating copy remains on the UI layer.
		if(pauseStatus == true) {
			if(Copy_Object != null) {
				DestroyObject(Copy_Object.gameObject);

				Copy_Object = null;
				Drag_Distrect = Distrect.NONE;
				if(EndDrag_CallBack != null)
					EndDrag_CallBack(null);
			}
		}
	}

	public override void OnEndDrag (PointerEventData eventdata)
	{
		switch(Drag_Distrect) {
		case Distrect.UP_N_DOWN:
			RaycastHit2D[] hit_objects = Get_RayHit(eventdata);

			DropZone drop_zone = null;

			for(int i=0; i < hit_objects.Length; ++i) {
				drop_zone = hit_objects[i].collider.gameObject.GetComponent<DropZone>();

				if(drop_zone != null)
					break;
			}

			// After In_Drop the copy belongs to the zone. Without a zone it is destroyed, and the
			// original in the list is untouched.
			if(drop_zone != null)
				drop_zone.In_Drop(Copy_Object.GetComponent<BaseItemFrame>());
			else
				DestroyObject(Copy_Object.gameObject);

			break;
		case Distrect.LEFT_N_RIGHT:
			Move_Scroll(eventdata);
			break;
		case Distrect.NONE:
			break;
		}
		
		if(Drag_Object != null) {
			Drag_Object.GetComponent<BaseItemFrame>().Drag(false);
		}

		Drag_Distrect = Distrect.NONE;

		Copy_Object = null;

		if(EndDrag_CallBack != null)
			EndDrag_CallBack(null);
	}

	/// <summary>
	/// Returns the list to page 0 at its origin position and clears any drag direction.
	/// </summary>
	public override void Clear ()
	{
		base.Clear();

		PageIndex = 0;
		dragging = false;
		Drag_Distrect = Distrect.NONE;
		GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
	}
}
