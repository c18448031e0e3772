using UnityEngine;
using UnityEngine.Events;

public class HealthManager : MonoBehaviour
{
    // Varables

    [SerializeField] private int startBaseHealth = 100; 
    private int maxBaseHealth;
    private int staminaHealth; 

    private float defensePercentage; // The precentage in which you are subtracted for damaging you
    private StaminaManager staminaManager; // Need to get a referance from it to get your current stamina value
    private DefenseManager defenseManager; // Need to get a referance from it to get your current defense value

    private int currentHealth; // The current value of the players health
    private int deadHealth; // The value of the players health when they are dead

    public UnityAction onDeath;

    public UnityAction onHealthChanged;

    // Properties

    public int MyCurrentHealth { get => currentHealth; set => currentHealth = value; }
    public int MyMaxHealth 
    { 
        get { return MyMaxBaseHealth + MyStaminaHealth; }
    }
    public int MyMaxBaseHealth { get => maxBaseHealth; set => maxBaseHealth = value; }
    public int MyStaminaHealth { get => staminaHealth; set => staminaHealth = value; }

    public bool IsAlive { get => currentHealth > deadHealth; }

    public float MyDefensePercentage { get => defensePercentage; set => defensePercentage = value; }

    // Awake

    public void Awake()
    {
        MyMaxBaseHealth = startBaseHealth;
        
        // Companions count as dead at 1 HP and everyone else at 0, so companions can't drop below
        // 1.
        if (GetComponent<Companion>() != null)
        {
            deadHealth = 1;
        }
        else
        {
            deadHealth = 0;
        }
        // StaminaManager and DefenseManager must be on this object. Max health includes stamina
        // health, so current health is filled last.
        staminaManager = GetComponent<StaminaManager>();
        defenseManager = GetComponent<DefenseManager>();
        UpdateStaminaHealth(staminaManager.MyStamina);
        UpdateDefensePercent(defenseManager.MyDefense);
        MyCurrentHealth = MyMaxHealth;
    }

    // Damage

    public void Damage(int dmg)
    {
        if (MyCurrentHealth > deadHealth)
        {
            // Caps defense at 80% so at least about a fifth of the damage lands. E.g. 10 damage at
            // 0.8 gives ceil(2.0) = 2.
            if (defensePercentage > 0.8f)
            {
                defensePercentage = 0.8f;
            }
            // Ceil makes any positive hit cost at least 1. Health can overshoot below deadHealth
            // here until Die resets it.
            MyCurrentHealth -= (int)Mathf.Ceil(dmg * (1 - MyDefensePercentage));
            CheckForDead();
            if (onHealthChanged != null)
            {
                onHealthChanged();
            }
        }
      
    }

    // Check for Dead

    public void CheckForDead()
    {
        
        if(MyCurrentHealth <= deadHealth)
        {
            Die();
        }
    }

    // Real Damage

    public int GetRealDamage(int dmg)
    {
        // Clamps to remaining health without applying defense. E.g. 30 against 12 HP returns 12.
        int realDamage = dmg;
        if (realDamage > MyCurrentHealth)
        {
            realDamage = MyCurrentHealth;
        }

        return realDamage;
    }

    // Heal

    public void Heal(int healAmount)
    {
        MyCurrentHealth += healAmount;
        if (MyCurrentHealth > MyMaxHealth)
        {
            MyCurrentHealth = MyMaxHealth;
        }

        if (onHealthChanged != null)
        {
            onHealthChanged();
        }
    }

    // Die

    public void Die()
    {
        // Snaps health to the death threshold, so listeners never see a value below it.
        MyCurrentHealth = deadHealth;
        if (GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().SetBool("Dead", true);
        }

        if (onDeath != null)
        {
            onDeath();
        }
    }

    // Stamina Health Update

    public void UpdateStaminaHealth(int stamina)
    {
        // Each stamina point adds half a percent of base health, truncated. E.g. stamina 40 with
        // base 100 gives 20.
        MyStaminaHealth = (stamina * MyMaxBaseHealth) / 200;
    }

    // Set Death Action

    public void SetOnDeathAction(UnityAction onDeath)
    {
        this.onDeath = onDeath; 
    }

    // Get Health Percent

    public float GetHealthPercent()
    {
        // Divides by max health including stamina health.
        return (float)currentHealth / MyMaxHealth;
    }

    // Update Defense

    public void UpdateDefensePercent(int defense)
    {
        // Each defense point is 0.5%, so 160 or more reaches the 80% cap.
        MyDefensePercentage = defense / 200f;
        if (MyDefensePercentage > 0.8f)
        {
            MyDefensePercentage = 0.8f;
        }
    }

}
