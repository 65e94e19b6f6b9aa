/*
 * Serializable per-level row with min and max bounds and counts.
 */
using System;

[System.Serializable]
public class static_user_exp_item
{
	public int level;
	public int min;
	public int max;
	public int size;
	public int stamina;
	public int friend;
}
