using System;

/// <summary>
/// Unity serializes these public fields by name, so renaming one changes the data it is read from.
/// </summary>
[System.Serializable]
public class static_zone_item
{
    public int zone_id;
    public string zone;         // Banner title
    public string helper;    // helper Voice
    public string start;
    public string cut_in;       // cut in image
    public string result;      // boss result
}
