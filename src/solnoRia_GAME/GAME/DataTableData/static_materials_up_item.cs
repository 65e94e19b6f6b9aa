/*
 * Serializable row of three parallel lists: upgrade types, values and calc types.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class static_materials_up_item
{
    public int upgrade_id;
    public List<int> upgrade_type;
    public List<int> upgrade_value;
    public List<int> calc_type;
}
