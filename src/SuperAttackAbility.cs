/*
 * Special attack that is available only while AttackAbility is active; it spends endurance and
 * damages every enemy animal in the trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperAttackAbility : ActiveAbility
{
	private AttackAbility attackAbility;
	private Endurance endurance;

	public float enduranceCost = 25f;

	public PlayerTriggerCollider triggerCollider;

	public override void AbilityStart()
	{
		base.AbilityStart();
		attackAbility = GetAbility<AttackAbility>();
		endurance = GetAbility<Endurance>();
	}

	protected override void Update()
	{
		base.Update (); 
		// Adds or removes itself as an activator each frame to follow AttackAbility's state.
		if (attackAbility.active)
		{
			AddActivator(this);
		}
		else
		{
			RemoveActivator(this);
		}
	}

	public override void Act()
	{
		base.Act();

		// Without at least enduranceCost endurance, nothing happens and no cooldown starts.
		if (endurance.Value >= enduranceCost)
		{
			endurance.Value -= enduranceCost;

			buttonCoolDown.SetTimer(10f);
			animal.animator.SetTrigger("specialAttack");
			((Player)animal).attackt = 1f;
			foreach (GameObject obj in triggerCollider.collidedObjects)
			{
				
				// A destroyed object in the list is skipped; targets after it are still hit.
				if (obj == null)
				{
					continue;
				}
				Animal animal = obj.GetComponent<Animal>();
				if (animal != null)
				{
					// Only animals on another side that have Health are hit, for 25 plus 10 per
					// level, so level 2 deals 45.
					if (animal.side != this.animal.side)
					{
						Health health = animal.GetAbility<Health>();
						if (health != null)
						{
							health.ApplyDamage(25f + level * 10, true, true);
							if (playerAbility)
							{
								attackAbility.ShowEnemyHealth (health.Value / health.maxValue);
							}

						}
					}
				}
			}
		}
	}
}
