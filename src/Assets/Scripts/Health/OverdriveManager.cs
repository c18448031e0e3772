/*
 * Tracks an integer overdrive value that starts at zero, is clamped to the 0..max range on gain
 * and consume, and notifies listeners through onOverdriveChanged after each change. Recovery gains
 * a percentage of the maximum, rounded up.
 */
using UnityEngine;
using UnityEngine.Events;

public class OverdriveManager : MonoBehaviour
{
    // Properties

    [SerializeField] private int maxOverdrive;
    [SerializeField] private float overdriveRecoveryRate = 1f;

    private int currentOverdrive;

    public UnityAction onOverdriveChanged;

    public int MyMaxOverdrive { get => maxOverdrive; set => maxOverdrive = value; }
    public int MyCurrentOverdrive { get => currentOverdrive; set => currentOverdrive = value; }

    // Awake

    private void Awake()
    {
        currentOverdrive = 0;
    }

    // Gain Overdrive

    public void GainOverdrive(int odAmount)
    {
        currentOverdrive += odAmount;
        if (currentOverdrive > maxOverdrive)
        {
            currentOverdrive = maxOverdrive;
        }

        // Listeners are raised even when clamping left the value unchanged.
        if (onOverdriveChanged != null)
        {
            onOverdriveChanged();
        }
    }

    // Consume Overdrive
    public void ConsumeOverdrive(int odAmount)
    {
        currentOverdrive -= odAmount;
        if (currentOverdrive < 0)
        {
            currentOverdrive = 0;
        }

        if (onOverdriveChanged!=null)
        {
            onOverdriveChanged();
        }
    }

    // Has Enough Overdrive

    public bool HasEnoughOverdrive(int odToCompare)
    {
        // A cost of zero always passes.
        return MyCurrentOverdrive >= odToCompare;
    }

    // Get Overdrive Percentage

    public int GetOverdrivePercentage(float percentage)
    {
        // Rounds up, so a max of 50 at 1% gives ceil(0.5) = 1; a positive rate with a positive max
        // never yields zero.
        return Mathf.CeilToInt(MyMaxOverdrive * percentage / 100);
    }

    // Recover Overdrive

    public void RecoverOverdrive()
    {
        GainOverdrive(GetOverdrivePercentage(overdriveRecoveryRate));
    }
}
