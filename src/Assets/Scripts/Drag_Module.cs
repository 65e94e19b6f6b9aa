/*
 * Lays its active children out in pages and slides the whole list by shifting its anchored x, one
 * page width per index. Derived modules fill in the drag handlers: they store the press point in
 * Drag_Move, use Get_Drag_Distrect to tell a tap from a horizontal or vertical drag, Move_Scroll
 * to settle on a page, and Get_RayHit to find colliders under the pointer. Start must have run
 * before the camera-based helpers are used.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

// A list (or a row of decks) laid out in pages that slides left and right; the derived modules also drag its items onto DropZones.
public class Drag_Module : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	/// <summary>
	/// screen pixels, compared with pointer movement
	/// </summary>
	const float DRAG_START_DISTANCE = 10.0f;
	const float PAGE_MOVE_DISTANCE = 50.0f;

	[SerializeField]
	Vector2 Item_Size = new Vector2(100.0f, 100.0f);
	[SerializeField]
	int Column_Count = 1;
	[SerializeField]
	int Row_Count = 1;

	public Action<GameObject> Drag_CallBack;
	public Action<GameObject> EndDrag_CallBack;
	public Action<int> End_Scroll;

	protected Distrect Drag_Distrect = Distrect.NONE;
	protected Vector2 Drag_Move;
	protected int PageIndex;
	protected bool dragging;
	protected bool mIsDisable;

	protected Transform UI_Layer;
	protected Camera ui_camera;
	protected float aspect = 1.0f;

	int Page_Count = 1;

	void Start ()
	{
		UI_Layer = SingletoneMonobehaviour<UIManager>.Instance.UILayer;
		ui_camera = UI_Layer.GetComponentInChildren<Camera>();

		Vector3 bottom = ui_camera.ScreenToWorldPoint(Vector3.zero);
		Vector3 top = ui_camera.ScreenToWorldPoint(new Vector3(0.0f, Screen.height, 0.0f));
		// world units per screen pixel on the UI camera
		aspect = (top.y - bottom.y) / Screen.height;
	}

	// lays the items out, Column_Count x Row_Count to a page, pages side by side
	public void Initialize ()
	{
		int page_size = Column_Count * Row_Count;
		int count = 0;

		for(int i=0; i < transform.childCount; ++i) {
			Transform item = transform.GetChild(i);
			// hidden items are skipped and take no cell
			if(!item.gameObject.activeSelf) continue;

			int page = count / page_size;
			int cell = count % page_size;
			// e.g. 3 columns and 2 rows make 6 to a page; the eighth active item (count 7) is page
			// 1, cell 1, so x = (3 + 1) * width and y = 0
			item.localPosition = new Vector3((page * Column_Count + cell % Column_Count) * Item_Size.x, -(cell / Column_Count) * Item_Size.y, 0.0f);
			++count;
		}

		// pages rounded up, at least 1: 8 items give 2 pages, 0 items give 1
		Page_Count = Mathf.Max(1, (count + page_size - 1) / page_size);
		// keeps the current page when it still exists, else the last one
		PageIndex = Mathf.Clamp(PageIndex, 0, Page_Count - 1);
		Show_Page();
	}

	public virtual void Clear ()
	{
		Util.RemoveChildren(transform);
		PageIndex = 0;
		Page_Count = 1;
	}

	public void Set_Page (int index)
	{
		PageIndex = Mathf.Clamp(index, 0, Page_Count - 1);
		Show_Page();

		// fires even when the page did not change, as after a short drag
		if(End_Scroll != null)
			End_Scroll(PageIndex);
	}

	public void Move_Right ()
	{
		Set_Page(PageIndex + 1);
	}

	public void SetDisable (bool disable)
	{
		mIsDisable = disable;
	}

	public virtual void OnBeginDrag (PointerEventData eventdata)
	{
	}

	public virtual void OnDrag (PointerEventData eventdata)
	{
	}

	public virtual void OnEndDrag (PointerEventData eventdata)
	{
	}

	// a drag of the list ends on the next page when it went far enough, else on the page it began on
	protected void Move_Scroll (PointerEventData eventdata)
	{
		float move = eventdata.position.x - Drag_Move.x;
		dragging = false;

		// a leftward drag of 50 px or more goes to the next page, a rightward one to the previous
		// page; Set_Page clamps at the ends
		if(move <= -PAGE_MOVE_DISTANCE)
			Set_Page(PageIndex + 1);
		else if(move >= PAGE_MOVE_DISTANCE)
			Set_Page(PageIndex - 1);
		else
			Set_Page(PageIndex);
	}

	protected Distrect Get_Drag_Distrect (PointerEventData eventdata)
	{
		Vector2 move = eventdata.position - Drag_Move;

		// under 10 px counts as no drag yet and leaves dragging unchanged
		if(move.magnitude < DRAG_START_DISTANCE)
			return Distrect.NONE;

		dragging = true;

		// ties count as horizontal
		return Mathf.Abs(move.x) >= Mathf.Abs(move.y) ? Distrect.LEFT_N_RIGHT : Distrect.UP_N_DOWN;
	}

	protected RaycastHit2D[] Get_RayHit (PointerEventData eventdata)
	{
		Vector2 point = ui_camera.ScreenToWorldPoint(eventdata.position);

		// a zero-direction ray returns every collider at the pointer's world point, such as a
		// DropZone's
		return Physics2D.RaycastAll(point, Vector2.zero);
	}

	void Show_Page ()
	{
		RectTransform rect = GetComponent<RectTransform>();
		rect.anchoredPosition = new Vector2(-PageIndex * Column_Count * Item_Size.x, rect.anchoredPosition.y);
	}
}
