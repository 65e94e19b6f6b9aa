/*
 * Stores owned materials, one entry per victim id. Add inserts an unknown id; for a known id it
 * only overwrites that entry's count and keeps the original object.
 */
using System.Collections.Generic;

public class MaterialInfoData
{
    public List<MyMaterial> List = new List<MyMaterial>();

    public void Clear()
    {
        List.Clear();
    }

    public MyMaterial GetData(int victimId)
    {
        return List.Find(material => material.Victim_Id.Value == victimId);
    }

    public void Add(MyMaterial material)
    {
        MyMaterial mine = GetData(material.Victim_Id.Value);

        if (mine == null)
            List.Add(material);
        else
            mine.Victim_Count.Value = material.Victim_Count.Value;
    }
}
