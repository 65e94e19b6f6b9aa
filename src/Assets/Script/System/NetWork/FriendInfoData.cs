/*
 * Holds friends in a list; GetData returns the first whose UId matches, or null.
 */
using System.Collections.Generic;

public class FriendInfoData
{
    public List<FriendInfo> List = new List<FriendInfo>();

    public FriendInfo GetData(ulong uid)
    {
        return List.Find(friend => friend.UId == uid);
    }
}
