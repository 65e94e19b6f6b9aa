/*
 * Serializable holder for one combined lobby payload: raw SimpleJSON nodes for three static
 * tables, notice and banner lists, a monpin count, an achievement_end string, per-feature new
 * counts and a retcode.
 */
using System.Collections.Generic;
using SimpleJSON;

[System.Serializable]
public class getTotalLobbyCallPage
{
    /// <summary>
    /// Left as untyped JSONNode lists rather than typed row classes.
    /// </summary>
    public List<JSONNode>       static_stage_event;         // 테이블 갱신
    public List<JSONNode>       static_cash;
    public List<JSONNode>       static_shop_item;
    public int                  monpin_count;
    public List<notice>         tbl_notice;
    public List<banner>         static_banner;
    public string               achievement_end;
    // 새 알림 수 (UserDataManager.Set_NewCount)
    public int                  new_mailbox;
    public int                  new_achievement;
    public int                  new_week_achievement;
    public int                  new_request_friend;
    public int                  new_adventure_complate;
    public int                  new_event_gacha;
    public int                  new_event_quest;
    public int                  new_event_dungeon;
    public int                  retcode;
}
