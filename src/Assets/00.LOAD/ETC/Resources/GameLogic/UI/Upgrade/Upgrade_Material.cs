/*
 * A panel that raises one stat boost of a single monster, whose uid arrives as the Open parameter.
 * It switches between a select group, where five buttons each carry a BALL_BOOST_TARGET, and a
 * confirm group showing the level, the stat value before and after, and the material and coin
 * costs from the synthesis row for the next level. ToConfirm stores the chosen target in mTarget,
 * and the Boost button, the popup result handler and the server response all read it. Pressing
 * Boost checks every cost, then opens a confirmation popup. Accepting it sends a getVBoostPage
 * request, and the response writes all five returned boost levels back into the monster and
 * redraws the panel. mIsInProcess blocks buttons and closing while that request is outstanding.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ST;

public class Upgrade_Material : BaseUIFrame, IUIActionHandler
{
	/// <summary>
	/// Keys looked up in LOCALE_DATA.ui_locale for the fixed labels of the panel.
	/// </summary>
	const string LOCALE_LABEL_TITLE = "lb_upgrade_material";
	const string LOCALE_LABEL_BOOST = "lb_Boost";
	const string LOCALE_LABEL_CANCEL = "lb_cancel";
	const string LOCALE_LABEL_MATERIAL = "lb_Cost";

	/// <summary>
	/// Both messages are format strings that take {0} as the localized stat name and {1} as the
	/// green "+N" increase.
	/// </summary>
	const string LOCALE_MESSAGE_BOOST = "lb_Increase_max_Boosts";
	const string LOCALE_MESSAGE_BOOST_CONFIRM = "lb_Increase_max";

	[SerializeField]
	Text Text_Title;

	[SerializeField]
	Image Portrait;

	[SerializeField]
	Text MonsterName;

	[SerializeField]
	Text MonsterLevel;

	[SerializeField]
	Image MonsterElement;

	[SerializeField]
	Image MonsterRarity;

	[SerializeField]
	Text[] Values;

	[SerializeField]
	GameObject SelectGroup;

	[SerializeField]
	ST_Button BoostHP;

	[SerializeField]
	ST_Button BoostAttack;

	[SerializeField]
	ST_Button BoostDefence;

	[SerializeField]
	ST_Button BoostTech;

	[SerializeField]
	ST_Button BoostLuck;

	/// <summary>
	/// Each entry is set up from the current monster every time the select view is shown.
	/// </summary>
	[SerializeField]
	UI_BoostInfo[] UIBoostInfos;

	[SerializeField]
	GameObject ConfirmGroup;

	[SerializeField]
	Text Text_Confirm;

	[SerializeField]
	Text Text_Cancel;

	[SerializeField]
	Text Text_Boost;

	[SerializeField]
	Text Text_CurrentLevel;

	[SerializeField]
	Text Text_NextLevel;

	[SerializeField]
	Text Text_CurrentValue;

	[SerializeField]
	Text Text_NextValue;

	[SerializeField]
	Text Text_Cost;

	[SerializeField]
	Text Text_Material;

	[SerializeField]
	Image BoostTargetTitle;

	[SerializeField]
	Image BoostTargetIcon;
	
	[SerializeField]
	Transform MaterialRoot;

	/// <summary>
	/// Set in Open and cleared in Close. The drawing methods dereference it without a check, so
	/// they depend on Open having run first.
	/// </summary>
	MonsterInfo CurrentMonsterInfo;

	/// <summary>
	/// Created on first use in ToConfirm, and destroyed and cleared at the start of each later
	/// ToConfirm so only the current target's costs are listed.
	/// </summary>
	List<GameObject> mMaterialUIs;

	/// <summary>
	/// True from sending the boost request until ReciveGetBoostPage finishes.
	/// </summary>
	bool mIsInProcess = false;

	/// <summary>
	/// Kept so the response handler can fetch the monster again from UserDataManager.
	/// </summary>
	ulong mTargetMonsterUID;

	BALL_BOOST_TARGET mTarget;


	#region IUIActionHandler
	/// <summary>
	/// Dispatches on the button's GameObject name and returns false on every path.
	/// </summary>
	public bool OnButtonPressed (ST_ButtonAction iButton)
	{
		// Input is ignored while a boost request is pending, so a second request cannot be sent
		// for the same press.
		if(mIsInProcess)
		{
			return false;
		}

		if(iButton.name == "BoostSelect")
		{
			var target = iButton.GetParameter<BALL_BOOST_TARGET>();
			ToConfirm(target);
		}

		if(iButton.name == "Boost")
		{
			static_synthesis_item synthesis  = GetSynthesis(mTarget);

			bool is_boost = true;

			// The cost type, id and amount lists are read in parallel by index. The first unmet
			// cost returns before the popup opens.
			for(int i=0; i<synthesis.cost_type_list.Count; i++){
				TypeIdCount cost = new TypeIdCount(synthesis.cost_type_list[i], synthesis.cost_id_list[i], synthesis.cost_amount_list[i]);
				is_boost = Util.Cost_Check((COST_TYPE)synthesis.cost_type_list[i], cost);

				if(!is_boost)
				{
					return false;
				}
			}

			// The coin price is checked only after every listed cost has passed.
			is_boost = Util.Cost_Check(COST_TYPE.COIN, synthesis.coin_price);

			if(!is_boost)
			{
				return false;
			}

			// The popup text uses the same stat name and increase as the confirm view, but with
			// the LOCALE_MESSAGE_BOOST_CONFIRM format.
			LOCALE_INDEX localeIndex = GetLocaleIndex(mTarget);
			string targetString = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale, (int)localeIndex);
			int incValue = CurrentMonsterInfo.boostInfo.GetNextBoostValue(mTarget);
			string valueString = string.Format("<color=#0DFF0EFF>+{0}</color>", incValue);
			string localeMessage = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_MESSAGE_BOOST_CONFIRM);
			string Message = string.Format(localeMessage, targetString, valueString);

			// The popup receives the synthesis id and the message, and its result is passed to
			// OnConfirmed.
			SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_ball_boost_confirm", new object[]{
				GetSynthesis(mTarget).synthesis_id, Message}, (int iPopupid, object iObj)=>{
				OnConfirmed(iPopupid, iObj);
			});
		}

		// Returns to the select view. mTarget keeps its last value until the next ToConfirm.
		if(iButton.name == "Cancel")
		{
			ToSelectTarget();
		}

		return false;
	}
	#endregion

	/// <summary>
	/// Also subscribed to the back button. The cancel sound plays even when closing is blocked
	/// during a request.
	/// </summary>
	public void OnClickCloseButton ()
	{
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_icon_common_cancel);
		if(!mIsInProcess){
			GameSceneController.Instance.CloseUi(this);
		}
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the back-button handler attached only
	/// while the panel is active.
	/// </summary>
	protected override void OnEnable ()
	{
		base.OnEnable ();
		InputManager.OnClickBackButtonEvent += OnClickCloseButton;
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		InputManager.OnClickBackButtonEvent -= OnClickCloseButton;
	}

	public override void Close ()
	{
		base.Close ();
		Reset_Data();
	}

	/// <summary>
	/// The parameter must be a boxed ulong uid, otherwise the unboxing cast throws. Refresh_Value
	/// runs before any stat is read for display.
	/// </summary>
	public override void Open (object param)
	{
		base.Open (param);
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_window_slide);

		mTargetMonsterUID = (ulong)param;
		CurrentMonsterInfo = UserDataManager.MonsterInfos.GetData (mTargetMonsterUID);
		CurrentMonsterInfo.Refresh_Value();
		
		ToSelectTarget ();
		UpdateStatus ();

		// The booster tutorial is started only when its phase is unfinished and IsBoot reports
		// false.
		if(SingletoneMonobehaviour<TutorialManager>.Instance.IsFinish (TutorialPhase.V_BOOSTER)==false && SingletoneMonobehaviour<TutorialManager>.Instance.IsBoot()==false)
		{
			SingletoneMonobehaviour<SceneControl>.Instance.SetHomeSceneState(HOME_SCENE_STATE.TUT_BOOSTER);
			SingletoneMonobehaviour<TutorialManager>.Instance.BootTutorial();
		}
	}

	/// <summary>
	/// Maps a boost target to its dial_locale index. Any other value falls back to the health
	/// string.
	/// </summary>
	LOCALE_INDEX GetLocaleIndex(BALL_BOOST_TARGET iTarget)
	{
		switch(iTarget)
		{
		case BALL_BOOST_TARGET.HP:
			return LOCALE_INDEX.health;
		case BALL_BOOST_TARGET.ATTACK:
			return LOCALE_INDEX.attack;
		case BALL_BOOST_TARGET.DEFENCE:
			return LOCALE_INDEX.defence;
		case BALL_BOOST_TARGET.TECH:
			return LOCALE_INDEX.tech;
		case BALL_BOOST_TARGET.LUCK:
			return LOCALE_INDEX.lucky;
		default:
			return LOCALE_INDEX.health;
		}
	}

	/// <summary>
	/// Looks up the ball_boost table row for the level that follows the target's current boost
	/// level, so it describes the next upgrade.
	/// </summary>
	static_synthesis_item GetSynthesis(BALL_BOOST_TARGET iTarget)
	{
		ball_boost_DataTable boostTable = Singletone<DataTableManager>.Instance.ball_boost_DataTable;
		
		int targetLevel = CurrentMonsterInfo.boostInfo.GetNextLevel(iTarget);
		var synthesis = boostTable.GetSynthesis(iTarget, targetLevel);

		return synthesis;
	}

	/// <summary>
	/// The button parameters are reassigned on every call, and these are what the BoostSelect
	/// handler reads back.
	/// </summary>
	void ToSelectTarget()
	{
		SelectGroup.SetActive (true);
		ConfirmGroup.SetActive (false);

		BoostHP.SetParameter<BALL_BOOST_TARGET>(BALL_BOOST_TARGET.HP);
		BoostAttack.SetParameter<BALL_BOOST_TARGET>(BALL_BOOST_TARGET.ATTACK);
		BoostDefence.SetParameter<BALL_BOOST_TARGET>(BALL_BOOST_TARGET.DEFENCE);
		BoostTech.SetParameter<BALL_BOOST_TARGET>(BALL_BOOST_TARGET.TECH);
		BoostLuck.SetParameter<BALL_BOOST_TARGET>(BALL_BOOST_TARGET.LUCK);

		for (int i=0; i< UIBoostInfos.Length; i++) {
			UIBoostInfos[i].SetUp(CurrentMonsterInfo);
		}
	}

	/// <summary>
	/// The image names are formatted with the enum name, so HP loads "Common_Status_Large_HP" from
	/// the font image path.
	/// </summary>
	void ToConfirm(BALL_BOOST_TARGET iTarget)
	{
		SelectGroup.SetActive (false);
		ConfirmGroup.SetActive (true);

		mTarget = iTarget;
		string boost_title = string.Format("Common_Status_Large_{0}", iTarget);
		BoostTargetTitle.sprite = Util.LoadTextureToSprite (string.Format (Util.Get_ImgPath (IMG_PATH_TYPE.IMG_FONT), boost_title));
		BoostTargetTitle.SetNativeSize ();

		BoostTargetIcon.sprite = Util.LoadTextureToSprite (string.Format (Util.Get_ImgPath (IMG_PATH_TYPE.STATUS_ICON), iTarget));
		BoostTargetTitle.SetNativeSize ();

		// Earlier cost entries are removed first so that switching targets does not stack lists.
		if (mMaterialUIs != null && mMaterialUIs.Count > 0) {
			for (int i=0; i<mMaterialUIs.Count; i++) {
				Destroy (mMaterialUIs[i].gameObject);
			}
			mMaterialUIs.Clear();
		}

		static_synthesis_item synthesis = GetSynthesis(iTarget);

		// Each cost row is looked up as a material. An owned count below the required amount is
		// shown in red; for example 3 owned of 5 shows a red "3" followed by "/5".
		for(int i=0; i < synthesis.cost_type_list.Count; i++){
			var mate_info = UserDataManager.MaterialInfos.GetData(synthesis.cost_id_list[i]);
			int mate_val = mate_info.Victim_Count.Value;
			string mate_coun = string.Empty;
			if(mate_val < synthesis.cost_amount_list[i]){
				mate_coun = string.Format("<color=#FF0000FF>{0}</color>/{1}",mate_val, synthesis.cost_amount_list[i]);
			}
			else{
				mate_coun = string.Format("{0}/{1}", mate_val, synthesis.cost_amount_list[i]);
			}

			var _material_item = Item_Material.Create_Item(mate_info.Victim_Id.Value, mate_coun, MaterialRoot, Vector3.zero, Vector3.one, false);
			if(mMaterialUIs == null) mMaterialUIs = new List<GameObject>();
			mMaterialUIs.Add(_material_item.gameObject);
		}

		// The coin price is only displayed here. It is checked when Boost is pressed.
		Text_Cost.text = synthesis.coin_price.ToString();

		BoostInfo boostInfo = CurrentMonsterInfo.boostInfo;
		int currentLevel = CurrentMonsterInfo.boostInfo.GetLevel(iTarget);
		int nextLevel = CurrentMonsterInfo.boostInfo.GetNextLevel(iTarget);

		Text_CurrentLevel.text = string.Format("Lv.{0}", currentLevel);
		Text_NextLevel.text = string.Format("<color=#0DFF0EFF>Lv.{0}</color>", nextLevel);

		// Stays 0 for any target outside the five listed cases.
		int currentValue = 0;

		switch(iTarget)
		{
		case BALL_BOOST_TARGET.HP:
			currentValue = CurrentMonsterInfo.hp.Value;
			break;
		case BALL_BOOST_TARGET.ATTACK:
			currentValue = CurrentMonsterInfo.att.Value;
			break;
		case BALL_BOOST_TARGET.DEFENCE:
			currentValue = CurrentMonsterInfo.def.Value;
			break;
		case BALL_BOOST_TARGET.TECH:
			currentValue = CurrentMonsterInfo.sp.Value;
			break;
		case BALL_BOOST_TARGET.LUCK:
			currentValue = CurrentMonsterInfo.luck.Value;
			break;
		}

		Text_CurrentValue.text = currentValue.ToString();

		// The next value is the current value plus the next boost increment; for example 120 + 15
		// shows a green 135.
		int incValue = CurrentMonsterInfo.boostInfo.GetNextBoostValue(iTarget);
		int nextValue = currentValue + incValue;
		Text_NextValue.text = string.Format("<color=#0DFF0EFF>{0}</color>", nextValue);

		LOCALE_INDEX localeIndex = GetLocaleIndex(iTarget);
		string targetString = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.dial_locale, (int)localeIndex);
		string valueString = string.Format("<color=#0DFF0EFF>+{0}</color>", incValue);
		string localeMessage = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_MESSAGE_BOOST);
		Text_Confirm.text = string.Format(localeMessage, targetString, valueString);

		Text_Cancel.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_LABEL_CANCEL);
		Text_Boost.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_LABEL_BOOST);
		Text_Material.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_LABEL_MATERIAL);
	}

	/// <summary>
	/// Draws the header and the five stat texts. Values needs at least five entries, in the order
	/// HP, attack, defence, tech, luck.
	/// </summary>
	void UpdateStatus()
	{
		Text_Title.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ui_locale, LOCALE_LABEL_TITLE);

		string s_path = string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.MONSTER), CurrentMonsterInfo.Ball_Data.resource_name);
		Portrait.sprite = Util.LoadTextureToSprite(s_path);
		MonsterName.text = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.ball_name_locale, CurrentMonsterInfo.Ball_Data.ball_id);
		MonsterLevel.text = string.Format("Lv.{0}", CurrentMonsterInfo.level.Value);
		MonsterElement.sprite = Util.LoadTextureToSprite(string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.ELEMENTAL), CurrentMonsterInfo.Ball_Data.elemental_id));
		MonsterRarity.sprite = Util.LoadTextureToSprite(Util.GetRarityImg_Path(CurrentMonsterInfo.Ball_Data.rarity_id));
		MonsterRarity.SetNativeSize();

		BoostInfo boostInfo = CurrentMonsterInfo.boostInfo;

		int[] values = { 
			CurrentMonsterInfo.hp.Value, 
			CurrentMonsterInfo.att.Value,
			CurrentMonsterInfo.def.Value,
			CurrentMonsterInfo.sp.Value,
			CurrentMonsterInfo.luck.Value
		};

		for(int i=0; i<values.Length; i++)
		{
			Values[i].text = values[i].ToString();
		}
	}

	/// <summary>
	/// The popup is closed first. Its result must be a boxed bool, and false goes back to the
	/// select view.
	/// </summary>
	void OnConfirmed(int iPopupID, object iObject)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp (iPopupID);

		if (!(bool)iObject) {
			ToSelectTarget ();
			return;
		}

		// Locks input, then posts the monster's ball_id (not the uid) and mTarget as its integer
		// value to getVBoostPage.
		mIsInProcess = true;
		QPacket param = new QPacket ("getVBoostPage",PACKET_TYPE.POST);
		param.Params.Add ("ball_id",CurrentMonsterInfo.Ball_Data.ball_id.ToString());
		param.Params.Add ("boost_type",((int)mTarget).ToString ());
		SingletoneMonobehaviour<TestServer>.Instance.Send (param, ReciveGetBoostPage, false);
	}

	void OnClosedConfirmPopUp(int iPopupid, object iObj)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp (iPopupid);
	}

	/// <summary>
	/// Reads all five boost levels from the response JSON. Each starts at 0 before parsing.
	/// </summary>
	void ReciveGetBoostPage(object[] iData)
	{
		getVBoostPage revice = iData[0] as getVBoostPage;

		int boost_level_HP = 0;
		JsonUtil.Parse (revice.boost_ball_info.Get (), "BoostLevel_HP", out boost_level_HP);

		int boost_level_Attack = 0;
		JsonUtil.Parse (revice.boost_ball_info.Get (), "BoostLevel_Attack", out boost_level_Attack);

		int boost_level_Defence = 0;
		JsonUtil.Parse (revice.boost_ball_info.Get (), "BoostLevel_Defence", out boost_level_Defence);

		int boost_level_Tech = 0;
		JsonUtil.Parse (revice.boost_ball_info.Get (), "BoostLevel_Tech", out boost_level_Tech);

		int boost_level_Luck = 0;
		JsonUtil.Parse (revice.boost_ball_info.Get (), "BoostLevel_Luck", out boost_level_Luck);

		// The monster is fetched again by uid, and all five levels are written even though only
		// one target was boosted.
		MonsterInfo targetMonsterInfo = UserDataManager.MonsterInfos.GetData (mTargetMonsterUID);
		targetMonsterInfo.UpdateBoostLevel(BALL_BOOST_TARGET.HP, boost_level_HP);
		targetMonsterInfo.UpdateBoostLevel(BALL_BOOST_TARGET.ATTACK, boost_level_Attack);
		targetMonsterInfo.UpdateBoostLevel(BALL_BOOST_TARGET.DEFENCE, boost_level_Defence);
		targetMonsterInfo.UpdateBoostLevel(BALL_BOOST_TARGET.TECH, boost_level_Tech);
		targetMonsterInfo.UpdateBoostLevel(BALL_BOOST_TARGET.LUCK, boost_level_Luck);

		// Stays on the confirm view for the same target until it reaches its maximum, then returns
		// to the select view.
		if (!targetMonsterInfo.boostInfo.IsBoostMax(mTarget)) {
			ToConfirm (mTarget);
		} else {
			ToSelectTarget ();
		}

		UpdateStatus();

		// The lock is released only after the views have been redrawn from the new levels.
		mIsInProcess = false;
	}

	/// <summary>
	/// Cleared on Close so that a reopened panel starts only from the uid passed to Open.
	/// </summary>
	void Reset_Data()
	{
		CurrentMonsterInfo = null;
		mTargetMonsterUID = 0;
	}
}
