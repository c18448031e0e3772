/// <summary>
/// Plain aimed shot that plays the gun sound, recovers the attacker's overdrive, then applies
/// damage through Companion.Attack.
/// </summary>
public class NormalAimAttack : AimAttack
{
    public override void Shoot(Companion attacker, UIHability hability, Troop target)
    {
        SFXManager.MyInstance.PlaySound("gun");
        attacker.GetComponent<OverdriveManager>().RecoverOverdrive();
        attacker.Attack(target, hability);
    }
}
