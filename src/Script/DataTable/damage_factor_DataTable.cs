/*
 * Indexes damage factor rows by their string label. Initialize does nothing, so the label
 * dictionary only holds rows passed to SaveData. GetData returns the whole row. GetDataValue picks
 * the ball or monster column of that row.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class damage_factor_DataTable : BaseDataTable {
	public List<static_damage_factor_item> List = new List< static_damage_factor_item >();

	[NonSerialized]
	readonly Dictionary< string, static_damage_factor_item > 	_dictionary = new Dictionary< string, static_damage_factor_item >();

	public override void Initialize()
	{
	}
	
	public override void SaveData(object obj)
	{
		static_damage_factor_item item = (static_damage_factor_item)obj;
		
		List.Add( item );
		// Dictionary.Add throws on a repeated label, or on a null label.
		_dictionary.Add( item.label, item );
	}
	
	public static_damage_factor_item GetData(string iLabel)
	{
		if (_dictionary.ContainsKey(iLabel))
		{
			return _dictionary[iLabel];
		}
		
		return null;
	}

    #region BALL, MONSTER


    /// <summary>
    /// BOLL is 1 and MONSTER is 1 shifted left once, which is 2. MAX is 3.
    /// </summary>
    public enum UnitType : int
    { 
        BOLL = 1,
        MONSTER = BOLL << 1,
        MAX = 3,
    }
	/// <summary>
	/// BOLL reads ball_value and MONSTER reads monster_value. An unknown label, or MAX, returns
	/// 0.0f.
	/// </summary>
	public float GetDataValue(string iLabel, UnitType iType)
    {
        if (_dictionary.ContainsKey(iLabel))
        {
            switch(iType)
            {
                case UnitType.BOLL:
                    return _dictionary[iLabel].ball_value;
                case UnitType.MONSTER:
                    return _dictionary[iLabel].monster_value;
            }
        }

        return 0.0f;
    }
	#endregion
}
