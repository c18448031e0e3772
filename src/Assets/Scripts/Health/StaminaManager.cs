/*
 * Holds a stamina count that Awake seeds from startStamina, and pushes every change to the
 * required HealthManager.
 */
using UnityEngine;

[RequireComponent(typeof(HealthManager))]
public class StaminaManager : MonoBehaviour
{
    [SerializeField] private int startStamina;
    private int stamina;
    private HealthManager healthManager; 

    public int MyStamina
    {
        get =>stamina; set => stamina = value;
    }

    // Awake

    private void Awake()
    {
        stamina = startStamina;
        healthManager = GetComponent<HealthManager>();
    }

    // Gain Stamina

    public void GainStamina(int amount)
    {
        // No upper bound is applied on gain.
        stamina += amount;
        healthManager.UpdateStaminaHealth(stamina);
    }

    // Remove Stamina

    public void RemoveStamina(int amount)
    {
        // Removal floors at zero, so 3 - 5 gives 0, and that value is what gets sent on.
        stamina -= amount;
        if (stamina < 0)
        {
            stamina = 0;
        }
        healthManager.UpdateStaminaHealth(stamina);
    }


}
