/// <summary>
/// Pairs a victim id with an owned count; both are observable so bound UI can follow them.
/// </summary>
public class MyMaterial
{
    public ObservableValue<int> Victim_Id = new ObservableValue<int>();
    public ObservableValue<int> Victim_Count = new ObservableValue<int>();

    public MyMaterial(int victimId, int count)
    {
        Victim_Id.Value = victimId;
        Victim_Count.Value = count;
    }
}
