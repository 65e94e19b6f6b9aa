/*
 * Row for one achievement: Set_Data fills the name, reward icon and amount from an achievement
 * master item, and Create_Item spawns, names and places the prefab. The reward button sends a
 * claim request, and its reply grants the rewards to user data and shows a confirmation popup. The
 * achievement item and week id stored by Set_Data are reused by both the request and the reply.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Achivement : BaseItemFrame
{
    [SerializeField]
    private Image    Img_achivement;
    [SerializeField]
    private Text     Text_achivement_name;
    [SerializeField]
    private Text     Text_achivement_amount;
    [SerializeField]
    private Button   Btn_Reward;
    [SerializeField]
    private GameObject obj_complete;

    private int status;
    private int week_id;

    static_achievement_master_item achivement_info = null;

    public override void Set_Data(object[] item_data)
    {
        // Expects [int status, int week id, achievement master item]; the casts unbox, so the
        // first two entries must be boxed ints.
        status = (int)item_data[0];
        week_id = (int)item_data[1];
        achivement_info = (static_achievement_master_item)item_data[2];
        string loc_string = Singletone<LocaleDataManager>.Instance.GetFirstString(LOCALE_DATA.achivement_locale, achivement_info.achievement_list_id);
        // The locale string's {0} placeholder receives achievement_value.
        Text_achivement_name.text = string.Format (loc_string, achivement_info.achievement_value);
        obj_complete.SetActive(false);
        // A nonzero status shows both the reward button and the complete marker; zero hides both.
        Btn_Reward.gameObject.SetActive(0 != status);
        obj_complete.SetActive(0 != status);
        // Only the first entry of each cost list is shown.
        Text_achivement_amount.text = string.Format("X{0}", achivement_info.cost_amount_list[0]);
        Img_achivement.sprite = Util.LoadTextureToSprite( Util.TypeIdCountToThumbnail(new TypeIdCount(achivement_info.cost_type_list[0], achivement_info.cost_id_list[0], 1) ) );
    }

    public static Item_Achivement Create_Item(int status, int weekid, static_achievement_master_item info, Transform parent, Vector3 position)
    {
        GameObject item = ResourceManager.Instance.Prefab_Create("prefab_ui_item_achivement", false) as GameObject;
        Item_Achivement frame = item.GetComponent<Item_Achivement>();
        // The id is zero-padded to three digits, e.g. 7 gives item_achivement_007.
        frame.name = string.Format("item_achivement_{0:000}", info.achievement_id);
        frame.Set_Data(new object[] { status, weekid, info });

        Util.LinkTransform(parent, frame.transform);

        item.transform.localPosition = position;
        return frame;
    }

    public void Btn_Get_Reward()
    {
        QPacket packet = new QPacket("getRewardAchievementPage", PACKET_TYPE.POST);
        packet.Params.Add("type", achivement_info.achievement_type.ToString());
        packet.Params.Add("id", achivement_info.achievement_id.ToString());
        // Only type 3 sends the stored week id; every other type sends 0.
        if (3 == achivement_info.achievement_type)
        {
            packet.Params.Add("week_id", week_id.ToString());
        }
        else
        {
            packet.Params.Add("week_id", "0");
        }
        

        SingletoneMonobehaviour<TestServer>.Instance.Send(packet, Reward_CallBack, false);
    }

    private void Reward_CallBack(object[] obj)
    {
        getRewardAchievementPage tmp = obj[0] as getRewardAchievementPage;
        // Each entry of reward_list is granted locally, then the reward button is hidden while the
        // complete marker stays as it was.
        for (int i = 0; i < tmp.reward_list.Count; i++)
        {
            Singletone<UserDataManager>.Instance.Get_Reward(tmp.reward_list[i]);
        }
        Btn_Reward.gameObject.SetActive(false);
        SingletoneMonobehaviour<UIManager>.Instance.OpenConfirmPopUp(string.Empty,
            string.Format(
            Util.Dial_Locale(LOCALE_INDEX.get_achivement_reward),
            Util.TypeIdCountToLocale(new TypeIdCount(achivement_info.cost_type_list[0], achivement_info.cost_id_list[0], 1)),
            achivement_info.cost_amount_list[0]
            )
        );
    }
}
