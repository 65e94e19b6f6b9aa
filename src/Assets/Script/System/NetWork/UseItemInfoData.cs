using System.Collections.Generic;

public class UseItemInfoData
{
    List<TypeIdCount> _items = new List<TypeIdCount>();

    public void Clear()
    {
        _items.Clear();
    }

    public int GetData(int type, int id)
    {
        TypeIdCount item = _items.Find(i => i.Type == type && i.Id == id);
        return item == null ? 0 : item.Count;
    }

    public void Add(TypeIdCount item)
    {
        _items.RemoveAll(i => i.Type == item.Type && i.Id == item.Id);

        if (item.Count > 0)
            _items.Add(item);
    }

    public List<TypeIdCount> GetItemList()
    {
        return new List<TypeIdCount>(_items);
    }
}
