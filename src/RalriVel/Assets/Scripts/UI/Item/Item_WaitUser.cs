/*
 * Shows one waiting user's nickname, level and up to four party members. A searching indicator is
 * on from Awake until either SetData overload fills the slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_WaitUser : MonoBehaviour
{
    [SerializeField]
    Text _nickName;

    [SerializeField]
    Text _level;

    [SerializeField]
    GameObject _searching;

    [SerializeField]
    Transform[] _members = new Transform[4];

    public void SetData(string nickName, int level, MonsterInfo[] monsterInfos)
    {
        _searching.SetActive(false);

        // Each of the four slots is cleared first so members from an earlier call do not remain;
        // slots past the given count stay empty and entries beyond four are ignored.
        for (int i = 0; i < 4; ++i)
        {
            Util.RemoveChildren(_members[i]);

            if (i < monsterInfos.Length)
            {
                Item_Character.Create_Item(monsterInfos[i], ITEM_CHARACTER_TYPE.FRIEND_BALL, _members[i], Vector3.zero, Vector3.one);
            }
        }

        _nickName.text = nickName;
        _level.text = string.Format("Lv.{0}", level);
    }

    public void SetData(GAME_PACKET_DATA.RoomUserInfo roomUserInfo)
    {
        // A null user leaves the slot as it was, still showing the search indicator if nothing has
        // been set.
        if (roomUserInfo == null)
        {
            return;
        }

        _searching.SetActive(false);

        for (int i = 0; i < 4; ++i)
        {
            Util.RemoveChildren(_members[i]);

            if (i < roomUserInfo.BallInfos.Length)
            {
                Item_Character.Create_Item(roomUserInfo.BallInfos[i], _members[i], Vector3.zero, Vector3.one);
            }
        }

        _nickName.text = roomUserInfo.NickName;
        _level.text = string.Format("Lv.{0}", roomUserInfo.Level);
    }

    void Awake()
    {
        ActiveSearch();
    }

    public void ActiveSearch()
    {
        _searching.SetActive(true);
    }
}
