// static_stage_event event_type; 0..6 are the days of the week
public enum EventType
{
    Stage = 7,
    TimeEvent = 8,
}
