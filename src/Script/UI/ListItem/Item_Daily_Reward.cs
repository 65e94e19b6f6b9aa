/*
 * Shows one day of a daily reward list: its day number, the first reward's thumbnail and amount,
 * and whether it has been claimed. Create_Item instantiates the prefab, fills it, then parents and
 * places it.
 */
using UnityEngine;
using UnityEngine.UI;


public class Item_Daily_Reward : BaseItemFrame
{
	[SerializeField]
	private Image reward_thumbnail = null;
	[SerializeField]
	private GameObject reward_get = null;
	[SerializeField]
	private Text Daily_count = null;
	[SerializeField]
	private Text Daily_Reward_count = null;


	static_daily_reward_item daily_reward_info;

	void Awake()
	{
	}

	public override void Set_Data( object[] item_data )
	{

		// item_data layout: [0] the reward row, [1] a bool claimed flag, [2] the day count shown
		// as text.
		daily_reward_info = (static_daily_reward_item)item_data[0];
		reward_get.SetActive((bool)item_data[1]);
		Daily_count.text = item_data[2].ToString();
		// Only the first entry of each cost list is used; the thumbnail lookup is given a count of
		// 1 and the real amount goes to the label.
		reward_thumbnail.sprite = Util.LoadTextureToSprite(Util.TypeIdCountToThumbnail(new TypeIdCount(daily_reward_info.cost_type_list[0],daily_reward_info.cost_id_list[0],1)));
		Daily_Reward_count.text = daily_reward_info.cost_amount_list[0].ToString();
	}

	public static Item_Daily_Reward Create_Item( static_daily_reward_item dailyinfo, bool onoff, int daily_count, Transform parent, Vector3 position, Vector3 scale )
	{
		GameObject temp = ResourceManager.Instance.Prefab_Create( "prefab_ui_item_dailyreward" ) as GameObject;
		Item_Daily_Reward temp_obj = temp.GetComponent<Item_Daily_Reward>();

		temp_obj.Set_Data(new object[]{dailyinfo, onoff, daily_count});

		Util.LinkTransform( parent, temp_obj.transform );
		temp.transform.localScale	= scale;
		temp.transform.localPosition = position;

		return temp_obj;
	}
}
