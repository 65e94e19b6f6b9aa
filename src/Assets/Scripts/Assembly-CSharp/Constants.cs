using System.Collections.Generic;

// the names the multiplayer screens use for the game's own types, from a version that kept them inside Constants
public static class Constants
{
	public static class LOCALE_DATA
	{
		public const global::LOCALE_DATA ball_name_locale = global::LOCALE_DATA.ball_name_locale;
		public const global::LOCALE_DATA stage_name_locale = global::LOCALE_DATA.stage_name_locale;
		public const global::LOCALE_DATA dial_title_locale = global::LOCALE_DATA.dial_title_locale;
		public const global::LOCALE_DATA dial_locale = global::LOCALE_DATA.dial_locale;
		public const global::LOCALE_DATA error_locale = global::LOCALE_DATA.error_locale;
	}

	public static class IMG_PATH_TYPE
	{
		public const global::IMG_PATH_TYPE BALL_THUMBNAIL = global::IMG_PATH_TYPE.BALL_THUMBNAIL;
	}

	// the part of a static_ball row MultiFriendListItem reads
	public class static_ball_item
	{
		public string resource_name;

		public static implicit operator static_ball_item(global::static_ball_item item)
		{
			if (item == null)
				return null;

			return new static_ball_item { resource_name = item.resource_name };
		}
	}

	// the part of a static_stage_structure_datas row MultiSelectStage reads
	public class static_stage_structure_datas_item
	{
		public int stage_id;
		public List<int> multi_boss_id_list;

		public static implicit operator static_stage_structure_datas_item(global::static_stage_structure_datas_item item)
		{
			if (item == null)
				return null;

			return new static_stage_structure_datas_item { stage_id = item.stage_id, multi_boss_id_list = item.multi_boss_id_list };
		}
	}
}
