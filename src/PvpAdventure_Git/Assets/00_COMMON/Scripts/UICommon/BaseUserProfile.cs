/*
 * Shows a friend's profile once the frame is opened with that friend's uid. The friend is found in
 * UserDataManager.FriendInfos, and the leader character's defence, attack, speed and luck fill the
 * labels along with the friend's id and comment. A null parameter or an unknown uid leaves the
 * labels unchanged; an unknown uid is also logged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BaseUserProfile : BaseUIFrame
{
	[SerializeField]
	protected Text					_leaderSkillLabel;
	[SerializeField]
	protected Text					_leaderSkillDetail;
	[SerializeField]
	protected Text					_defenceLabel;
	[SerializeField]
	protected Text					_attackLabel;
	[SerializeField]
	protected Text					_speedLabel;
	[SerializeField]
	protected Text					_luckLabel;
	[SerializeField]
	protected Text					_idLabel;
	[SerializeField]
	protected Text					_commentLabel;
	[SerializeField]
	protected PartyMemberViewer[]	_members = new PartyMemberViewer[3];

	public override void Open( object param )
	{
		base.Open( param );

		if ( param == null )
		{
			return;
		}

		// Unboxing requires the parameter to be a boxed UInt64 exactly; any other boxed type
		// throws InvalidCastException.
		var uid = (UInt64)param;

		var friend = UserDataManager.FriendInfos.GetData( uid );
		if ( friend == null )
		{
			JJDebug.Log( "Invalid Friend Uid : " + uid );
			return;
		}

		_defenceLabel.text = friend.LeaderCharacter.def.ToString();
		_attackLabel.text = friend.LeaderCharacter.att.ToString();
		_speedLabel.text = friend.LeaderCharacter.Ball_Data.speed.ToString();
		_luckLabel.text = friend.LeaderCharacter.Ball_Data.luck.ToString();
		_idLabel.text = friend.Id;
		_commentLabel.text = friend.Comment;
	}
}
