/*
 * Draws a material icon. Set_Data looks up the material row by id, builds a crystal thumbnail path
 * from element and rarity and a frame path from rarity, loads both, and shows a count with an
 * optional "X" prefix. A click does nothing. A press opens an information dialog with the stored
 * paths and the localized name, so Set_Data must run before any press.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Item_Material : BaseItemFrame 
{
	public Image str_thumbnail;
	public Text Lb_Count;
	public GameObject obj_back;
	public Image Flame;

	private string Thumbnail_path;
	private string FlamePath;
	
	static_materials_item material_info;

	protected override void Awake()
	{
		base.Awake ();

		str_prefab_name = "prefab_ui_item_material";

		Set_Event_CallBack(Default_ClickEvent, Default_PressEvent);
	}

	public override void Set_Data ( object[] item_data )
	{
		// Indexed by elemental_id and rarity; entry 0 is empty, so element ids run 1 to 7 and
		// rarity 1 to 5.
		string[] Crystal_color = new string[]{string.Empty, "fire", "water", "thunder", "soil", "light", "dark", "orihalcon"};
		string[] Flame_color = new string[]{string.Empty, "Common", "UnCommon", "Rare", "SuperRare", "Legend"};

		material_info = (Singletone<DataTableManager>.Instance.material_table_DataTable.GetData  ((int)item_data [0]));

		// Uses rarity minus one as two digits: elemental_id 2 with rarity 3 gives
		// "Ui_crystal_water_02".
		Thumbnail_path = string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.MATERIAL), string.Format("Ui_crystal_{0}_{1:00}",Crystal_color[material_info.elemental_id], material_info.rarity - 1));

		// Rarity 3 gives "FlameRare".
		FlamePath = string.Format(Util.Get_ImgPath(IMG_PATH_TYPE.MATERIAL), string.Format("Flame{0}", Flame_color[material_info.rarity]));

		str_thumbnail.sprite = Util.LoadTextureToSprite(Thumbnail_path);
		Flame.sprite = Util.LoadTextureToSprite(FlamePath);
		
		string str_count = item_data[1].ToString();

		// item_data[2] must be a bool; when true, "5" becomes "<size=20>X</size>5" in rich text.
		if ((bool)item_data[2])
			str_count = string.Format("<size=20>X</size>{0}", str_count);

		Lb_Count.text = str_count;		

		// The backing is hidden only when the label is empty, which requires an empty count and no
		// cross mark.
		obj_back.SetActive(str_count == string.Empty ? false : true);
	}

	private void OnClickConfirm(int popupId, System.Object value)
	{
		SingletoneMonobehaviour<UIManager>.Instance.ClosePopUp(popupId);
	}

	static public Item_Material Create_Item(int material_id, string material_text, Transform parent, Vector3 position, Vector3 scale, bool withCrossMark = true)
	{
		GameObject _tmp = ResourceManager.Instance.Prefab_Create("prefab_ui_item_material", false) as GameObject;

		Item_Material _item = _tmp.GetComponent<Item_Material>();

		_item.name 					= string.Format("material_{0:0000}", material_id);
		_item.Set_Data( new object[]{material_id, material_text, withCrossMark});
		
		Util.LinkTransform(parent, _item.transform);
		_tmp.transform.localScale 	= scale;
		_tmp.transform.localPosition= position;

		return _item;
	}

	/// <summary>
	/// Overridden empty so that a click does nothing.
	/// </summary>
	public override void Default_ClickEvent (BaseItemFrame item_obj)
	{
	}

	public override void Default_PressEvent (BaseItemFrame item_obj)	
	{
		string material_name = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.materials_name_locale, material_info.materials_id);

		// The cast to Action<int, object> picks the OpenPopUp overload for a null callback.
		SingletoneMonobehaviour<UIManager>.Instance.OpenPopUp("prefab_ui_dlg_infomation", new object[] {Thumbnail_path, string.Empty, material_name, FlamePath }, (Action<int, System.Object>)null);
	}
}
