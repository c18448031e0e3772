/*
 * Health bar whose x scale follows the health percent. The scale is set on each onHealthChanged
 * event once Setup subscribes, and on each UpdateHealthShowed call; the bar unsubscribes when
 * destroyed.
 */
using UnityEngine;
using UnityEngine.Events;

public class HealthBar: Bar
{
    private HealthManager healthManager;
    public UnityAction onHealthChanged;


    public override void Awake()
    {
        base.Awake();
    }

    public void Setup(HealthManager healthManager)
    {
        this.healthManager = healthManager;
        // Setup assigns bar, so it must run before the first Update, or Flash has no bar to read.
        bar = transform.Find("Bar");
        healthManager.onHealthChanged += HealthSystem_OnHealthChanged;
    }

    private void HealthSystem_OnHealthChanged()
    {
        bar.localScale = new Vector3(healthManager.GetHealthPercent(), 1, 1);
    }

    public void UpdateHealthShowed()
    {
        bar.localScale = new Vector3(healthManager.GetHealthPercent(), 1, 1);
    }

    private void OnDestroy()
    {
        healthManager.onHealthChanged -= HealthSystem_OnHealthChanged;
    }
}
