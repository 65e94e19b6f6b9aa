// TypeIdCount.Type of what the shop sells: 1 golden balls bought with money
public enum RESOURCE_TYPE
{
    CASH = 1,
}
