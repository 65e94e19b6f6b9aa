/*
 * Serializable row pairing an instant item id with a skill and rate.
 */
using System;

[System.Serializable]
public class static_instant_item_item
{
    public int instant_item_id;
    public int skill_id;
    public int rate;
}
