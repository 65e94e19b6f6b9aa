/*
 * Serializable notice record: integer type and sub_id, a message string and an end DateTime.
 */
using System;

[System.Serializable]
public class notice
{
    public int                  type;                       // NOTICE_TYPE
    public int                  sub_id;
    public string               msg;
    public DateTime             end_time;
}
