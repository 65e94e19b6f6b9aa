/// <summary>
/// Request method tag for QPacket; POST is its only value.
/// </summary>
public enum PACKET_TYPE
{
    POST,
}
