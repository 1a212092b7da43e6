/*
 * Sprint toggle that multiplies the speed of every MoveAbility while enabled and drains endurance.
 * It starts disabled by its own deactivator, which Enable and Disable remove or add. Act turns
 * sprint off and locks the button when endurance runs out, and Endurance calls CheckButton to
 * unlock it again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SprintAbility : PassiveAbility
{
	public Button button;
	public float enduranceDecrease = 5f;
	public float[] perLevelSpeedMultipliers;
	public GameObject speedUpParticles;
	private List<MoveAbility> moveAbilities;
	private Endurance endurance;
	private float startTime;
	private float speedMultiplier;

	public override void AbilityStart()
	{
		base.AbilityStart();
		moveAbilities = GetAbilities<MoveAbility>();
		endurance = GetAbility<Endurance>();
		AddDeactivator(this);
	}

	public void Enable()
	{
		if (!active && endurance.Value > 0)
		{
			RemoveDeactivator(this);
			// The multiplier comes from the current level: with [1.5, 1.8] at level 1, it is 1.8.
			speedMultiplier = perLevelSpeedMultipliers[level];
			foreach (var moveAbility in moveAbilities)
			{
				// Multiplying on Enable and dividing by the same factor on Disable keeps the move
				// speed balanced, even if the level changes while sprinting.
				moveAbility.speedMultiplyer *= speedMultiplier;
			}
			speedUpParticles.transform.position = animal.transform.position + Vector3.up * 2f;
			speedUpParticles.transform.rotation = animal.transform.rotation;
			speedUpParticles.SetActive(true);
		}
	}

	public void Disable ()
	{
		if (active)
		{
			AddDeactivator (this);
			foreach (var moveAbility in moveAbilities)
			{
				moveAbility.speedMultiplyer /= speedMultiplier;
			}
			speedUpParticles.SetActive(false);
		}
	}

	public override void Act()
	{
		base.Act();
		if (inMenu)
		{
			return;
		}
		if (active)
		{
			// Drains enduranceDecrease scaled by refreshTime, for example 5 × 0.1 = 0.5 per tick.
			endurance.Value -= enduranceDecrease * refreshTime;
		}

		if (endurance.Value <= 0)
		{
			button.interactable = false;
			Disable();
		}
		else
		{
			button.interactable = true;
		}
	}

	public void CheckButton()
	{
		if (!button.interactable && endurance.Value > 0)
		{
			button.interactable = true;
		}
	}
}
