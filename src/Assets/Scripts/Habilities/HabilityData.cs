/*
 * Serializable data class that only carries a name set at construction.
 */
using UnityEngine;

[System.Serializable]
public class HabilityData
{
    public string MyName { get; set; }
    public HabilityData(string name)
    {
        MyName = name;
    }
}
