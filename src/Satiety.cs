/*
 * Hunger stat that drains by lowingSpeed minus regeneration each tick and, while exactly zero,
 * deals non-attack damage to Health at damageSpeed scaled by refreshTime.
 */
using UnityEngine;

public class Satiety : StatAbility
{
    private Health health;
	public float lowingSpeed = 0.5f;
	public float damageSpeed = 1f;

	public override void AbilityStart()
	{
		base.AbilityStart();
		health = GetAbility<Health>();
	}

	public override void Act()
	{
		base.Act();
		Value += (regeneration - lowingSpeed) * refreshTime;

		if (Value == 0)
		{
			health.ApplyDamage(damageSpeed * refreshTime, false);
		}
	}
}
