/*
 * Tracks the GimmickController instances of the current game in one list, reached through the
 * static Add and Remove via InGameManager.Instance.GimmickManager. Both calls do nothing while
 * that manager is missing, so a gimmick registered before it exists is not recorded.
 */
using UnityEngine;

/// <summary>
/// ギミックマネージャー
/// </summary>
public class GimmickManager : MonoBehaviour
{
	/// <summary>
	/// ギミックタイプ
	/// </summary>
	public enum endGimmickType
	{
		/// <summary>
		/// NONE is -1 so that "no gimmick" sits outside the 0-based range that starts at LIMINARY.
		/// </summary>
		NONE = -1,
		LIMINARY = 0,
		BOOSTER,
		BUMPER,
		KICKER,
		OBSTACLE,
		PIN,
		TARGET,
		SWITCH,
		BROKENWALL_00,
		BROKENWALL_01,
		BROKENWALL_02,
		CURVE_00,
		CURVE_01,
		CURVE_02,
		CURVE_03,
		CURVE_04,
		CURVE_05,
		CURVE_06,
		CURVE_07,
		CURVE_08,
		CURVE_09,
		WORMHOLE,
		BLACKHOLE_IN,
		BLACKHOLE_OUT,
		MOVING,
		WARP_IN,
		WARP_OUT,
		/// <summary>
		/// Each later member counts up by one from LIMINARY = 0, so WARP_OUT is 26 and MAX_COUNT is
		/// 27, the number of real types.
		/// </summary>
		MAX_COUNT
	};

	/// <summary>
	/// Holds each registered gimmick at most once, because Add skips entries already present.
	/// </summary>
	private System.Collections.Generic.List <GimmickController> List_GimmickController= new System.Collections.Generic.List<GimmickController> ();

	void Awake()
	{
		Initialize ();
	}
	
	private void Initialize ()
	{
		
	}
	
	// リストへの追加・削除
	public static void Add ( GimmickController clGimmickController )
	{
		// Adding the same controller twice is ignored rather than duplicated.
		if ( null == InGameManager.Instance
		     || null == InGameManager.Instance.GimmickManager
		     || InGameManager.Instance.GimmickManager.List_GimmickController.Contains ( clGimmickController ) == true )
		{
			return;
		}
		
		InGameManager.Instance.GimmickManager.List_GimmickController.Add ( clGimmickController );
	}
	
	public static void Remove ( GimmickController clGimmickController )
	{
		// Removing a controller that was never added returns without touching the list.
		if ( null == InGameManager.Instance
		     || null == InGameManager.Instance.GimmickManager
		     || InGameManager.Instance.GimmickManager.List_GimmickController.Contains ( clGimmickController ) == false )
		{
			return;
		}

		InGameManager.Instance.GimmickManager.List_GimmickController.Remove ( clGimmickController );
	}
}
