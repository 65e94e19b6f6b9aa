/*
 * Describes one request: the name appended to the server URL, the method tag, form parameters,
 * extra headers, and open_popup, which defaults to true.
 */
using System.Collections.Generic;

public class QPacket
{
    public string packet_name;
    public PACKET_TYPE packet_type;
    public bool open_popup = true;

    public Dictionary<string, string> Params = new Dictionary<string, string>();
    public Dictionary<string, string> Headers = new Dictionary<string, string>();

    public QPacket(string name, PACKET_TYPE type)
    {
        packet_name = name;
        packet_type = type;
    }

    public void InsertParam(string key, string value)
    {
        // Unlike Params.Add, this overwrites an existing key instead of throwing.
        Params[key] = value;
    }

    public void Debug_Log()
    {
        List<string> param_list = new List<string>();
        foreach (KeyValuePair<string, string> pair in Params)
        {
            param_list.Add(pair.Key + "=" + pair.Value);
        }
        JJDebug.Log(string.Format("[{0}] {1} {2}", packet_type, packet_name, string.Join("&", param_list.ToArray())));
    }
}
