/*
 * Copies one server notice record into a client object, casting its numeric type to NOTICE_TYPE
 * and keeping the rest.
 */
using System;

/// <summary>
/// 로비 시스템 메시지 (getTotalLobbyCallPage.tbl_notice)
/// </summary>
public class notice_info
{
    public NOTICE_TYPE type;
    public int sub_id;
    public string msg;
    public DateTime end_time;

    public notice_info(notice data)
    {
        type = (NOTICE_TYPE)data.type;
        sub_id = data.sub_id;
        msg = data.msg;
        end_time = data.end_time;
    }
}
