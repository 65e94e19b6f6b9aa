/*
 * Serializable row with parallel cost lists plus month and day fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class static_daily_reward_item
{
	public int daily_id;
	public List<int> cost_type_list;
	public List<int> cost_id_list;
	public List<int> cost_amount_list;
	public int month;
	public int day;
}
