using UnityEngine;

/// <summary>
/// This class contains battle info of target's Agility
/// </summary>
public class AgiltyManager : MonoBehaviour
{
    [SerializeField] int startAgility;
    int agility;
    public int MyAgility { get => agility; set => agility = value; }

    private void Awake()
    {
        MyAgility = startAgility;
    }
}
