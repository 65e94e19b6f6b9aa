/// <summary>
/// Groups a QPacket, a received string and a callback that takes an object array; it holds fields
/// only.
/// </summary>
public class packet_info
{
    public QPacket packetinfo;
    public string recive_data;
    public System.Action<object[]> recive;
}
