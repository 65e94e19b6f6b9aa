/*
 * Placeholder for a locked slot. The factory creates the lock prefab and stores the slot index
 * through Set_Data, and GetSlot returns that index.
 */
using UnityEngine;

public class Item_Lock : BaseItemFrame 
{
	private int slot_Index;

	public override void Set_Data (object[] item_data) 
	{
		// item_data[0] must be a boxed int, or the cast throws.
		this.slot_Index = (int)item_data [0];
	}


	static public Item_Lock Create_Item(int slotid, Transform parent, Vector3 position, Vector3 scale)
	{
		GameObject _tmp = ResourceManager.Instance.Prefab_Create("prefab_ui_item_Lock", false) as GameObject;

		Item_Lock _item = _tmp.GetComponent<Item_Lock>();

        _item.Set_Data(new object[] { slotid });

		_item.name = "Lock";

		Util.LinkTransform(parent, _item.transform);
		_tmp.transform.localScale = scale;
		_tmp.transform.localPosition = position;

		return _item;
	}	

    public int GetSlot()
    {
        return slot_Index;
    }
}
