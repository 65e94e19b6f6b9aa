/*
 * Single text row: Create_Item spawns the agree item prefab, sets its label through Set_Data, and
 * attaches it to the parent at zero position and unit scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Agree : BaseItemFrame
{
    [SerializeField]
    Text lb_msg;


    public override void Set_Data(object[] item_data)
    {
        lb_msg.text = item_data[0].ToString();
    }

    public static Item_Agree Create_Item(string msg, Transform parent)
    {
        GameObject item = ResourceManager.Instance.Prefab_Create("prefab_ui_agree_item", false) as GameObject;
        Item_Agree frame = item.GetComponent<Item_Agree>();
        frame.Set_Data(new object[] { msg });

        Util.LinkTransform(parent, frame.transform);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;

        return frame;
    }
}
