/// <summary>
/// Temporal data for loading an enemy troop in combat or other scenes
/// </summary>
[System.Serializable]
public class TroopData
{
    public int MyHP { get; set; }
    public int MyID { get; set; }

    /// <summary>
    /// Arguments come as id then hp, the reverse of the property order.
    /// </summary>
    public TroopData(int id, int hp)
    {
        this.MyID = id;
        this.MyHP = hp;
    }
}
