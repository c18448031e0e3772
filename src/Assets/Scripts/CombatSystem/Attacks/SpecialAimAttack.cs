/*
 * Special aimed shot that first shows the special-attack popup with this attack's sprite and
 * animator; the sound, camera shake and damage run only inside the callback handed to the popup.
 */
using UnityEngine;
using UnityEngine.Events;

public class SpecialAimAttack : AimAttack
{
    [SerializeField] Sprite attackSprite;
    [SerializeField] RuntimeAnimatorController attackAnimationController;

    public override void Shoot(Companion attacker, UIHability hability, Troop target)
    {
        (PopUpSystem.MyInstance.GetPopUp("SpecialAttackPopup")as SpecialAttackPopup).StartPopUp(attackSprite,attackAnimationController, () =>
        {
            SFXManager.MyInstance.PlaySound("sniper");
            CameraShake.MyInstance.Shake(.5f, .05f);
            attacker.Attack(target, hability);
        });
    }
}
