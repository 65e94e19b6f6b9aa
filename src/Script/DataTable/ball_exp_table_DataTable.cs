/*
 * Maps each rarity to a table of level to cumulative ball_exp. Get_Exp turns a level into its
 * ball_exp value. Get_Level maps an exp amount back to a level. Initialize and SaveData create
 * each rarity's inner dictionary the first time that rarity appears.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class ball_exp_table_DataTable : BaseDataTable {
	public List<static_ball_exp_item> List = new List< static_ball_exp_item >();
	
	[NonSerialized]
	readonly Dictionary< int, Dictionary<int, int> > _dictionary = new Dictionary< int, Dictionary<int, int> >();

	public override void Initialize()
	{
		_dictionary.Clear();

		foreach( var item in List )
		{
			if ( !_dictionary.ContainsKey( item.rarity ))
				_dictionary.Add(item.rarity, new Dictionary<int, int>());
			
			
			// Dictionary.Add throws if a rarity has two rows for the same level.
			_dictionary[ item.rarity ].Add( item.level, item.ball_exp );
		}
	}

	public override void SaveData(object obj)
	{
		static_ball_exp_item item = (static_ball_exp_item)obj;
		
		List.Add( item );

		if ( !_dictionary.ContainsKey( item.rarity ))
			_dictionary.Add(item.rarity, new Dictionary<int, int>());
		
		
		_dictionary[ item.rarity ].Add( item.level, item.ball_exp );
	}

	public int Get_Exp( int rarity, int level)
	{
		// An unknown rarity is logged and answered with 0 instead of throwing.
		if ( !_dictionary.ContainsKey( rarity ))
		{
			JJDebug.LogError("Invalid rarity : " + rarity);
			return 0;
		}
		
		// The level is capped at the row count, which assumes levels are keyed 1 to Count. With
		// rows for levels 1–50, a level of 70 becomes 50 and reads level 50's value. A level that
		// is missing below the cap throws KeyNotFoundException.
		if(level >= _dictionary[rarity].Count)
			level = _dictionary[rarity].Count;
		
		return _dictionary[rarity][level];		
	}

	public int Get_Level( int rarity, int exp )
	{
		// There is no rarity check here, so an unknown rarity throws. The scan returns the first
		// level whose ball_exp is at least exp. With level 1 at 100, level 2 at 250 and level 3 at
		// 500, exp 200 gives 2. This relies on enumeration following the ascending level order in
		// which rows were added.
		foreach( var iter in  _dictionary[rarity] )
		{
			if( iter.Value >= exp )
			{
				return iter.Key;
			}
		}

		// When exp exceeds every threshold, the row count is returned. In the example above, exp
		// 600 gives 3.
		return _dictionary[rarity].Count;
	}
}
