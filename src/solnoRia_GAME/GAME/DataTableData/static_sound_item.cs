/*
 * Serializable row mapping a numeric sound id to a sound name.
 */
using System;

[System.Serializable]
public class static_sound_item
{	
	public int sound_id;
	public string sound_name;
}
