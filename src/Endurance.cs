/*
 * Endurance stat that regenerates while the animal moves little, halves move speed while low, and
 * re-enables the sprint button whenever some endurance remains.
 */
using UnityEngine;

public class Endurance : StatAbility
{
	public float regenRate = 10f;

	private MoveAbility moveAbility;
	private AttackAbility attackAbility;
	private SprintAbility sprintAbility;

	public override void AbilityStart()
	{
		moveAbility = GetAbility<MoveAbility>();
		attackAbility = GetAbility<AttackAbility>();
		sprintAbility = GetAbility<SprintAbility>();
		base.AbilityStart();
	}

	public override void Act()
	{
		base.Act();
		float add = regenRate;
		float zSpeed = Mathf.Abs(moveAbility.moveDirection.z);
		// Forward input above 0.5 stops regeneration and lower nonzero input halves it. With
		// regenRate 10 and refreshTime 0.1, standing still adds 1 and moving slowly adds 0.5.
		if (zSpeed > 0)
		{
			if (zSpeed > 0.5f)
			{
				add = 0;
			}
			else
			{
				add /= 2f;
			}
		}
		Value += add * refreshTime;
		if (Value > 0)
		{
			sprintAbility.CheckButton();
		}
	}

	public void Change(float change)
	{
		Value += change;
	}

	protected override void OnLowValue()
	{
		base.OnLowValue();
		moveAbility.speedMultiplyer *= 0.5f;
	}

	protected override void OnNormalValue()
	{
		base.OnNormalValue();
		if (moveAbility != null)
		{
			moveAbility.speedMultiplyer *= 2f;
		}
	}
}
