/*
 * Stores ball boost rows keyed by Level. For a target stat and a level, it yields either the boost
 * amount or the synthesis row. GetBoostValue reads the table registered in DataTableManager, while
 * GetSynthesis reads this instance. GetSynthesis then resolves the synthesis ID through the
 * synthesis table registered in DataTableManager. For a missing level or an unmatched target, the
 * value is 0 or the row is null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class ball_boost_DataTable : BaseDataTable
{
	public List<static_ball_boost_item> List = new List< static_ball_boost_item >();
	
	[NonSerialized] readonly Dictionary< int, static_ball_boost_item > dictionary = new Dictionary<int, static_ball_boost_item>();

	public override void Initialize()
	{
		dictionary.Clear();
		
		foreach( var item in List )
		{
			// Dictionary.Add throws if two rows share a Level.
			dictionary.Add( item.Level, item );
		}
	}

	public override void SaveData(object iObj)
	{
		static_ball_boost_item boost = (static_ball_boost_item)iObj;

		List.Add(boost);
		dictionary.Add( boost.Level, boost );
	}

	public static_ball_boost_item GetData(int iLevel)
	{
		if( dictionary.ContainsKey( iLevel ) )
		{
			return dictionary[ iLevel ];
		}
		
		return null;
	}

	//강화되는 스탯의 수치를 구합니다
	public int GetBoostValue(BALL_BOOST_TARGET iTarget, int iLevel)
	{
		// Reads the level row from the table held by DataTableManager, not from this instance, so
		// that table must already be initialized.
		ball_boost_DataTable boost_tables = Singletone<DataTableManager>.Instance.ball_boost_DataTable;
		static_ball_boost_item data = boost_tables.GetData(iLevel);

		if(data == null)
			return 0;

		// Each target maps to one Boost_ field, cast to int. A target not listed falls through to
		// 0, and so does a missing level.
		switch(iTarget)
		{
		case BALL_BOOST_TARGET.HP:
			return (int)data.Boost_HP;
		case BALL_BOOST_TARGET.ATTACK:
			return (int)data.Boost_Attack;
		case BALL_BOOST_TARGET.DEFENCE:
			return (int)data.Boost_Defence;
		case BALL_BOOST_TARGET.TECH:
			return (int)data.Boost_Tech;
		case BALL_BOOST_TARGET.LUCK:
			return (int)data.Boost_Luck;
		}

		return 0;
	}

	public static_synthesis_item GetSynthesis(BALL_BOOST_TARGET iTarget, int iLevel)
	{
		// A missing level row gives null before any synthesis lookup happens.
		static_ball_boost_item data = GetData (iLevel);
		if (data == null)
			return null;
		
		int synthesis_id = 0;
		switch(iTarget)
		{
		case BALL_BOOST_TARGET.HP:
			synthesis_id = data.SynthesisID_HP;
			break;
			
		case BALL_BOOST_TARGET.ATTACK:
			synthesis_id = data.SynthesisID_Attack;
			break;
			
		case BALL_BOOST_TARGET.DEFENCE:
			synthesis_id = data.SynthesisID_Defence;
			break;
			
		case BALL_BOOST_TARGET.TECH:
			synthesis_id = data.SynthesisID_Tech;
			break;
			
		case BALL_BOOST_TARGET.LUCK:
			synthesis_id = data.SynthesisID_Luck;
			break;
		}
		
		// A synthesis ID of 0 means the target has no synthesis for this level, so null is
		// returned without consulting the synthesis table. An unlisted target leaves the ID at 0
		// and ends here too.
		if (synthesis_id == 0)
			return null;
		
		synthesis_table_DataTable synthesis_tables = Singletone<DataTableManager>.Instance.synthesis_table_DataTable;
		return synthesis_tables.GetData(synthesis_id);
	}
}
