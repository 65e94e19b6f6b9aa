/*
 * Serializable row tying a content id and rate to gacha_id.
 */
using System;

[System.Serializable]
public class static_gacha_group_item
{
    public int id;
    public int gacha_id;
    public int rate;
    public int content_id;
    public string type;
    public string comment;
}
