/*
 * Serializable tutorial step row; dataType is an endTutorialType, and the rest are ints and
 * strings.
 */
using System;

[System.Serializable]
public class static_tutorial_master_item
{
	public int tuto_id;
	public int step_id;
	public int character_id;
	public endTutorialType dataType;
	public int action_type;
	public int locale_id;
	public string ui;
	public string tuto_img;
	public string condition;
}
