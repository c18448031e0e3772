using System.Collections.Generic;

/// <summary>
/// Temporal data for loading a player companion in combat or other scenes
/// </summary>
[System.Serializable]
public class CompanionData
{
    public string MyName { get; set; }
    public int MyHealth { get; set; }
    public int MyOverdrive { get; set; }
    public List<HabilityData> MyHabilities;
    /// <summary>
    /// Only each hability's name is copied. The list and its entries must not be null.
    /// </summary>
    public CompanionData(string name, int HP, int OD, List<UIHability> habilities)
    {
        MyHabilities = new List<HabilityData>();
        this.MyName = name;
        this.MyHealth = HP;
        this.MyOverdrive = OD;
        for (int i = 0; i < habilities.Count; i++)
        {
            this.MyHabilities.Add(new HabilityData(habilities[i].info.MyName));
        }
    }
}
