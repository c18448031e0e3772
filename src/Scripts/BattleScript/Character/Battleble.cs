/*
 * Common base for Companion and Troop, which implement visibility and status updates and share the
 * profile and the assigned spot.
 */
using UnityEngine;

public abstract class Battleble : MonoBehaviour
{
    [SerializeField] protected BattleableType type;
    public CharacterProfile profile;
    Spot spot;

    public abstract void SetVisible(bool isVisible);
    public abstract void UpdateBattleStatus();
    /// <summary>
    /// Reference of the battleble's spot
    /// </summary>
    public Spot MySpot { get => spot; set => spot = value; }
}
