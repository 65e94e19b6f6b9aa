// static_stage stage_type: 0 normal, 1 multi, 2 event
public enum StageType
{
    Normal = 0,
}
