using UnityEngine;

/// <summary>
/// This class contains battle info of target's Defense
/// </summary>
public class DefenseManager : MonoBehaviour
{
    [SerializeField] int startDefense;
    int defense;
    public int MyDefense { get => defense; set => defense = value; }

    private void Awake()
    {
        defense = startDefense;
    }
}
