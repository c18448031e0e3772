using UnityEngine;

/// <summary>
/// This class contains battle info of target's Attack
/// </summary>
public class AttackManager : MonoBehaviour
{
    [SerializeField] int startAttack = 10;
    public AttackNature currentNature;
    int attack;
    public int attackRate = 5;
    public int MyAttack { get => attack; set => attack = value; }
    private void Awake()
    {
        MyAttack = startAttack;
    }
}
