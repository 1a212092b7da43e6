/*
 * Health stat that takes damage, kills and revives its animal. Death deactivates every ability
 * with this component as the source, so Resurrect can remove exactly those, and it pins the body
 * in place. It then calls Lose for the player, or schedules removal and updates saved ally and
 * child counts for other animals. Player hits also flash a fading damage overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LANRIDOR;

public class Health : StatAbility
{
	public AudioClip attackedSound;
	public AudioClip deathSound;
	private Coroutine damageFadeCoroutine;
 	private GetAllysAbility getAllysAbility;
	public float lastDamage;

	public override void AbilityStart()
	{
		base.AbilityStart();
		getAllysAbility = GetAbility<GetAllysAbility>();
	}

	public void Resurrect()
	{
		animal.animator.SetBool("dead", false);
		animal.animator.SetTrigger("die");
		foreach (var ability in animal.abilities)
		{
			ability.RemoveDeactivator(this);
		}
		Rigidbody rigidbody = animal.GetComponent<Rigidbody>();
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		UIController.Instance.damageFader.color = new Color(1, 1, 1, 0);
		Value = maxValue;
	}

	public bool ApplyDamage(float damage, bool isAttack, bool playSound = true)
	{
		// A dead animal ignores further damage, so true is returned only on the call that kills.
		if (Value == 0)
		{
			return false;
		}
		Value -= damage;

		if (playerAbility)
		{
			if (getAllysAbility != null)
			{
				if (isAttack && UnityEngine.Random.value < 0.1f)
				{
					var ally = getAllysAbility.allies.RandomItem();
					if (ally != null)
					{
						ally.GetAbility<Health>().ApplyDamage(9999f, true);
					}
				}
			}
			lastDamage = Time.realtimeSinceStartup;
			// A new hit restarts the fade from full opacity instead of running two fades at once.
			if (damageFadeCoroutine != null)
			{
				StopCoroutine(damageFadeCoroutine);
			}
			damageFadeCoroutine = StartCoroutine (DamageFadeCoroutine ());
		}

		if (Value <= 0)
		{
			Die();
			return true;
		}

		// The hurt sound plays only for attack hits the animal survives.
		if (playSound)
		{
			if (isAttack && animal.audioSource != null && attackedSound != null)
			{
				animal.audioSource.PlayOneShot(attackedSound);
			}
		}
		return false;
	}

	public void Regen(float regen)
	{
		Value += regen;
	}

	void Die()
	{
		animal.animator.SetBool("dead", true);
		animal.animator.SetTrigger("die");
		foreach (var ability in animal.abilities)
		{
			ability.AddDeactivator(this);
		}
		Rigidbody rigidbody = animal.GetComponent<Rigidbody>();
		// Freezing X and Z position keeps the corpse from being pushed sideways, while rotation
		// stays frozen as in Resurrect.
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		if (animal != Player.Instance)
		{
			PseudoPhysicsHelper.Instance.PutOnTheGround(animal.gameObject);
		}
		if (playerAbility)
		{
			LANRIDOR.GameManager.Instance.Lose();
		}
		else
		{
			Destroy(animal.gameObject, 120f);
			AllyAbility ally = GetAbility<AllyAbility>();
			if (ally != null)
			{
				ChildAbility childAbility = GetAbility<ChildAbility>();
				if (childAbility != null)
				{
					// Counts are saved at once so the change persists across sessions.
					childAbility.parent.childsCount--;
					PlayerPrefs.SetInt("childsCount", childAbility.parent.childsCount);
				}
				if (ally.isAlly)
				{
					GetAllysAbility getAllysAbility = Player.Instance.GetAbility<GetAllysAbility>();
					getAllysAbility.allies.Remove(ally);
					getAllysAbility.alliesCount--;
					PlayerPrefs.SetInt("alliesCount", getAllysAbility.alliesCount);
				}
			}
		}
	}

	IEnumerator DamageFadeCoroutine ()
	{
		float t = Time.time + 0.3f;
		Color fadeColor = Color.white;
		fadeColor.a = 1f;
		while (t > Time.time && fadeColor.a > 0)
		{
			// Alpha falls linearly from 1 to 0 over 0.3 seconds, so 0.15 seconds in it is 0.5. The
			// lines after the loop force it to exactly 0.
			float progress = (Time.time - (t - 0.3f)) / 0.3f;
			fadeColor.a = 1 - progress;
			UIController.Instance.damageFader.color = fadeColor;
			yield return 0;
		}
		fadeColor.a = 0f;
		UIController.Instance.damageFader.color = fadeColor;
	}
}
