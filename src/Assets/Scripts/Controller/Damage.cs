// one hit: what BaseUnit.DamageProcess computes and BaseUnit.Damage applies
public class Damage
{
	public int Value;
	public bool IsCritical;
	public bool IsDodge;
	public bool IsWeakPoint;
	// the attacker's element when it is strong against the target, else 0
	public int WeakElementalId;
}
