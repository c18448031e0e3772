/*
 * Holds a character's strength, set from the serialized start value on Awake, and caches the
 * required AttackManager on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(AttackManager))]
public class StrengthManager : MonoBehaviour
{
    [SerializeField] private int startStrength;

    private AttackManager attackManager;

    private int strength;

    // Properties 

    public int MyStrength 
    { 
        get =>strength; 
        set => strength = value; 
    }

    // Awake()

    private void Awake()
    {
        attackManager = GetComponent<AttackManager>();
        MyStrength = startStrength;
    }
}
