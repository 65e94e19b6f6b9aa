/*
 * Lets the user drag an ITEM-tagged object out of its DropZone. At drag start it picks the item
 * under the pointer together with its parent zone. Once Get_Drag_Distrect reports a direction, the
 * item is reparented to UI_Layer and follows the pointer. On release it goes to In_Drop of the
 * DropZone under the pointer, or to Out_Drop of its original zone.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ST.Util;

public class Item_Drag : Drag_Module {

	GameObject Drag_Object;
	DropZone Drop_zone;

	public override void OnBeginDrag (PointerEventData eventdata)
	{
		Drag_Move = eventdata.position;

		RaycastHit2D[] hit_objects = Get_RayHit(eventdata);

		for(int i=0; i < hit_objects.Length; ++i) {
			if(hit_objects[i].collider.gameObject.tag == "ITEM") {
				Drag_Object = hit_objects[i].collider.gameObject;

				// The item's parent zone is kept so that a drop outside every zone can be handed
				// back through Out_Drop.
				Drop_zone = hit_objects[i].collider.transform.parent.GetComponent<DropZone>();
				break;
			}
		}
	}

	public override void OnDrag (PointerEventData eventdata)
	{
		if(Drag_Object == null) return;

		// Once a direction is locked, either axis makes the item follow the pointer, and
		// Drag_CallBack fires on every move event.
		if((Drag_Distrect == Distrect.LEFT_N_RIGHT) || (Drag_Distrect == Distrect.UP_N_DOWN)) {
			if(Drag_CallBack != null)
				Drag_CallBack(Drag_Object);

			// Pointer offset from the screen centre, scaled by aspect and then shifted by
			// UI_Layer's local position. Example: on a 1080x1920 screen a pointer at (740, 960)
			// gives (200, 0) before scaling.
			float msx = eventdata.position.x - (Screen.width/2);
			float msy = eventdata.position.y - (Screen.height/2);

			Drag_Object.transform.position = new Vector3(msx * aspect, msy * aspect, 0.0f);
			Drag_Object.transform.position += new Vector3(UI_Layer.localPosition.x, UI_Layer.localPosition.y, 0.0f);
			return;
		}

		Drag_Distrect = Get_Drag_Distrect(eventdata);

		if(Drag_Distrect != Distrect.NONE) {
			Drag_Object.GetComponent<BaseItemFrame>().Drag(true);
			
			// Reparents the item so it draws on the UI layer, starting at its zone's position.
			Util.LinkTransform(UI_Layer, Drag_Object.transform);
			Drag_Object.transform.position = Drop_zone.transform.position;
		}
	}

	public override void OnEndDrag (PointerEventData eventdata)
	{
		// EndDrag_CallBack fires first, even when no item was picked up.
		if(EndDrag_CallBack != null)
			EndDrag_CallBack(null);

		Drag_Distrect = Distrect.NONE;

		RaycastHit2D[] hit_objects = Get_RayHit(eventdata);

		DropZone drop_zone = null;

		for(int i=0; i < hit_objects.Length; ++i) {
			drop_zone = hit_objects[i].collider.gameObject.GetComponent<DropZone>();

			if(drop_zone != null)
				break;
		}

		// This return comes after the raycast, so an empty drag does nothing further.
		if(Drag_Object == null) return;


		if(drop_zone != null) {
			if(Drag_Object != null)
				drop_zone.In_Drop(Drag_Object.GetComponent<BaseItemFrame>());
		}
		else {
			Drop_zone.Out_Drop(Drag_Object.GetComponent<BaseItemFrame>());
		}

		if(Drag_Object != null) {
			Drag_Object.GetComponent<BaseItemFrame>().Drag(false);
		}
		Drag_Object = null;
	}


}
