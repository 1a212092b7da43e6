/*
 * Thirst stat that drains by lowingSpeed each tick, ignoring regeneration, and while exactly zero
 * deals non-attack damage to Health.
 */
using UnityEngine;

public class WaterStat : StatAbility
{
    private Health health;
	public float lowingSpeed = 0.5f;
	public float damageSpeed = 0.3f;

	public override void AbilityStart()
	{
		base.AbilityStart();
		health = GetAbility<Health>();
	}

	public override void Act()
	{
		base.Act();
		Value -= lowingSpeed * refreshTime;

		if (Value == 0)
		{
			health.ApplyDamage(damageSpeed * refreshTime, false);
		}
	}
}
