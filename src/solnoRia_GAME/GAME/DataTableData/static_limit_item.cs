/*
 * Serializable row keyed by class, type, develop type and rarity, holding six stat values.
 */
using System;

[System.Serializable]
public class static_limit_item
{
    public int class_id;
    public int type;
    public int develop_type;
    public int rarity;
    public int hp;
    public int atk;
    public int sp;
    public int luk;
    public int spd;
    public int def;
}
