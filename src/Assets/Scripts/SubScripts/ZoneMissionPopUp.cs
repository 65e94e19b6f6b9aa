/*
 * Shows a popup with cleared versus total missions. Its confirm button and the device back button
 * both call the select callback with the popup id and null, then close the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ST;
using ST.UI;
using ST.Util;
using UnityEngine.Assertions;

public class ZoneMissionPopUp : BasePopUpFrame
{
    
    [SerializeField]
    private Text _missionClearLabel;


    public void Open(int popUpId, int clearedMissionCount, int totalMissionCount, Action<int, object> onselectEvent)
    {
        // Example: 3 cleared of 10 total shows "3/10".
        _missionClearLabel.text = string.Format ("{0}/{1}", clearedMissionCount, totalMissionCount);

        // base.Open is not virtual dispatch, so this overload skips the sound that the
        // two-argument override below plays.
        base.Open (popUpId, onselectEvent);
    }    

    public void OnClickConfirmButton()
    {        
        // The callback runs before the popup is closed.
        Util.Invoke (_onSelectEvent, this.PopupId ,null);      
        
        SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(this.PopupId);
    }

	protected override void OnEnable()
	{
		base.OnEnable();

		// device back btn click
		InputManager.OnClickBackButtonEvent += OnClickConfirmButton;
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		// device back btn click
		InputManager.OnClickBackButtonEvent -= OnClickConfirmButton;
	}	

    public override void Open(int popupId, Action<int, object> onselectEvent)
    {       
        base.Open(popupId, onselectEvent);

        SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SOUND_INDEX.se_popup_creation);
    }	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
