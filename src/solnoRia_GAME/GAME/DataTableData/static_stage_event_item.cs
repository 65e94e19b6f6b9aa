/*
 * Serializable row binding an event type and time window to a stage.
 */
using System;

[System.Serializable]
public class static_stage_event_item
{
	public int idx;
	public int event_type;
	public DateTime start_time;
	public DateTime end_time;
	public int stage_id;
	public string code;
}
