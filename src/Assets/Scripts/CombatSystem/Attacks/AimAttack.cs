/*
 * Aimed attacks hand control to the aiming system on start, and that system later calls Shoot with
 * the clicked target.
 */
using UnityEngine;

public abstract class AimAttack : Attack
{
    public override void StartAttack(Companion attacker, UIHability hability)
    {
        AimAttackSystem.MyInstance.StartAiming(attacker, hability, this);
    }

    public abstract void Shoot(Companion attacker, UIHability hability, Troop target);
}
