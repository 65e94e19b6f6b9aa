/*
 * Serializable row whose start and finish dates are kept as unparsed strings.
 */
using System;

[System.Serializable]
public class LoginBonuses_item
{
	public int ID;
	public int LoopCount;
	public int LayoutType;
	public string StartDate;
	public string FinishDate;
}
