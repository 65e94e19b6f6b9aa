/*
 * Serializable row giving scale and hit and break scores per wave entry.
 */
using System;

[System.Serializable]
public class static_wave_gimmick_datas_item
{
	public int id;
	public int wave_id;
	public int data_index;
	public float scale;
	public int hit_score;
	public int break_score;
}
