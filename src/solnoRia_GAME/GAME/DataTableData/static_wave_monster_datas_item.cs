/*
 * Serializable row giving hit and kill scores per wave entry.
 */
using System;

[System.Serializable]
public class static_wave_monster_datas_item
{
	public int id;
	public int wave_id;
	public int data_index;
	public int hit_score;
	public int kill_score;
}
