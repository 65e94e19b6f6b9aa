/*
 * Forwards drag input to whichever of two Upgrade_Rotation objects is current, and turns taps into
 * single or double clicks. Set_Rotation_Object chooses the current one, and ALL clears it so drags
 * and clicks reach nothing. A first click starts a 0.3-second coroutine. A second click inside
 * that window counts as a double click, which is only logged. Otherwise the single click is
 * forwarded to the current rotation's OnPointerUp.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;


public class Upgrade_Rotation_Control : Selectable, IPointerClickHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler {
	
	[SerializeField]
	Upgrade_Rotation	Upgrade_Rotation;
	
	[SerializeField]
	Upgrade_Rotation	Limite_Rotation;

	[SerializeField]
	Upgrade_Material	pnl_material;
	
	Upgrade_Rotation	Current_rotation;
	
	bool	click_Check = false;
	bool	click_double_Check = false;
	
	float	click_time;
	
	
	public	enum	RotationIndex{
		MATERIAL = 0,
		LIMITE,
		ALL
	}
	
	
	#region NGUIEventCallBack
	public void OnDrag (PointerEventData eventData)
	{
		if(Current_rotation == null){
			return;
		}
		Current_rotation.OnDrag (eventData);
	}
	
	public void OnBeginDrag (PointerEventData eventData)
	{
		if(Current_rotation == null){
			return;
		}
		Current_rotation.OnBeginDrag (eventData);
	}
	
	/// <summary>
	/// Only the first click of a pair starts the timer. Later clicks just set the double-click flag
	/// that the running coroutine polls.
	/// </summary>
	public void OnPointerClick(PointerEventData eventdata)
	{
		if(click_Check == false){
			StartCoroutine(Start_double_Check(eventdata));
			click_Check = true;
			click_double_Check = false;
		}
		else{
			click_double_Check = true;
		}
		
	}
	
	/// <summary>
	/// Accumulates frame time until 0.3 seconds pass, checking the flag once per frame. Both flags
	/// are reset on either outcome so the next tap starts fresh.
	/// </summary>
	IEnumerator Start_double_Check(PointerEventData eventdata){
		
		float endtime = 0;
		
		while(endtime < 0.3f){
			endtime += Time.deltaTime;
			
			if(click_double_Check == true){
				Debug.Log("double_click");
				click_Check = false;
				click_double_Check = false;
				yield break;
			}
			
			yield return null;
		}
		
		click_Check = false;
		click_double_Check = false;
		Debug.Log("click");
		if(Current_rotation != null){
			Current_rotation.OnPointerUp(eventdata);
		}
	}

	/// <summary>
	/// The empty override means a single tap reaches the rotation only after the double-click
	/// window has passed.
	/// </summary>
	public override void OnPointerUp (PointerEventData eventData)
	{
	}	
	/// <summary>
	/// Deactivating the object stops the coroutine, so the flags are reset here or click_Check
	/// would stay true and block later taps.
	/// </summary>
	protected override void OnDisable ()
	{
		base.OnDisable ();
		click_Check = false;
		click_double_Check = false;
	}
	#endregion NGUIEventCallBack

	public void Set_Rotation_Object(RotationIndex type){
		switch(type){
		case RotationIndex.MATERIAL:
			Current_rotation = Upgrade_Rotation;
			break;
		case RotationIndex.LIMITE:
			Current_rotation = Limite_Rotation;
			break;
		case RotationIndex.ALL:
			Current_rotation = null;
			break;
		}
	}

	/// <summary>
	/// GetComponentsInChildren without arguments returns only components on active children.
	/// </summary>
	public Item_Upgrade_material[] Get_Material_Object(){
		return (Upgrade_Rotation.GetComponentsInChildren<Item_Upgrade_material>());
	}

	public Item_Upgrade_limite[] Get_Limite_Object(){
		return (Limite_Rotation.GetComponentsInChildren<Item_Upgrade_limite>());
	}
}
