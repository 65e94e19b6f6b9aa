/*
 * Confirms a boost that consumes materials and coins. Open looks up the synthesis row for the
 * given id, lists the player's owned versus required count for each material, and shows the coin
 * price and message text. Yes reports true only when every material cost and the coin cost pass
 * Util.Cost_Check; otherwise it returns without reporting anything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;


public class Popup_Confirm_Ball_Boost : YesNoPopUp
{
	private const	string			LOCALE_LABEL_MATERIAL		= "lb_Cost";
	[SerializeField]
	private Transform				MaterialRoot		= null;

	[SerializeField]
	private Text					Cost				= null;
	[SerializeField]
	private Text					ConfirmMessage		= null;
	[SerializeField]
	private Text					Text_Material 		= null;

	private static_synthesis_item						material_info = null;

	private int 													Upgrade_Type = 0;
	/// <summary>
	/// Material icons built in Open are kept here and destroyed in OnDisable, so reopening the
	/// popup does not stack old icons under MaterialRoot.
	/// </summary>
	private List<GameObject>										Regist_Obj = new List<GameObject>();
	private bool													material_check = true;

	public override void OnClickYesButton()
	{
		bool tCheck = true;
		
		// cost_type_list, cost_id_list and cost_amount_list are parallel lists read by the same
		// index, so they must have equal length.
		for( int i=0; i<material_info.cost_type_list.Count; i++ )
		{
			TypeIdCount tCount = new TypeIdCount( material_info.cost_type_list[i] , material_info.cost_id_list[i] , material_info.cost_amount_list[i]);
			// The first failed check returns immediately, so later materials and the coin cost are
			// not checked.
			tCheck = Util.Cost_Check((COST_TYPE)material_info.cost_type_list[i] , tCount);
			
			if( tCheck == false )
				return;
		}
		
		tCheck = Util.Cost_Check( COST_TYPE.COIN , material_info.coin_price );
		
		if( tCheck == false )
			return;
		
		OnClickButton( true );
	}

	public override void OnClickNoButton()
	{
		OnClickButton( false );
	}

	private void OnEnable()
	{
		InputManager.OnClickBackButtonEvent += OnClickNoButton;
	}
	
	private void OnDisable()
	{
		InputManager.OnClickBackButtonEvent -= OnClickNoButton;

		for( int i=0; i<Regist_Obj.Count; i++)
		{
			DestroyObject( Regist_Obj[i] );
		}
		Regist_Obj.Clear();
	}

	private void OnClickButton( bool istrue )
	{
		Util.Invoke( _onSelectEvent , PopupId , istrue );
	}

	public override void Open(int popupId, object[] param, Action<int, object> onselectEvent)
	{
		base.Open(popupId, param, onselectEvent);
		
		// param[0] is the synthesis table id and param[1] is the message string shown below.
		int net_id = Convert.ToInt32(param[0]);
		
		material_info = DataTableManager.Instance.synthesis_table_DataTable.GetData( net_id );

		Cost.text = material_info.coin_price.ToString();

		// 강화 재료
		for (int i = 0; i < material_info.cost_type_list.Count; i++)
		{
			MyMaterial my_material	= UserDataManager.MaterialInfos.GetData( material_info.cost_id_list[i] );

			bool tNone = true;
			// The item is marked short when the required amount is above the owned Victim_Count;
			// for example, needing 5 while owning 3 gives "<color=#ff0000>3</color>/5", with the
			// owned count in red rich text.
			if(material_info.cost_amount_list[i] > my_material.Victim_Count.Value )
			{
				material_check = tNone = false;
			}
			
			string txt = string.Empty;
			
			if(!tNone)
			{
				txt = string.Format("<color=#ff0000>{0}</color>/{1}" , my_material.Victim_Count.Value , material_info.cost_amount_list[i] );
			}
			else
			{
				txt = string.Format("{0}/{1}" , my_material.Victim_Count.Value , material_info.cost_amount_list[i] );
			}
			
			// Each icon shows the player's material Victim_Id with the owned/required text and is
			// parented to MaterialRoot.
			Item_Material tMaterial= Item_Material.Create_Item( my_material.Victim_Id.Value	,
			                                                   txt , MaterialRoot , Vector3.zero , Vector3.one , false);
			Regist_Obj.Add(tMaterial.gameObject);
		}
		
		ConfirmMessage.text	= (string)param[1];
		Text_Material.text	= LocaleDataManager.Instance.GetFirstString(LOCALE_DATA.ui_locale , LOCALE_LABEL_MATERIAL );
	}

}
