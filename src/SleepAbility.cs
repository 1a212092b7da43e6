/*
 * Puts the animal to sleep, either voluntarily at a Home-tagged trigger or by force. The sleep
 * coroutine suspends the animal's other active abilities, fades out, and freezes game time for
 * sleepTime real seconds. It then restores time, refills sleepiness and health, and re-enables
 * only the abilities it suspended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SleepAbility : ActiveAbility
{
	public Sprite sleepSprite;
	public float sleepTime = 5f;
	public float forcedSleepRegen = 30f;
	public PlayerTriggerCollider triggerCollider;

	private Sleepinness sleepiness;
	private Health health;
	private GameObject home;
	private List<Ability> disabledAbilities;

	public override void AbilityStart()
	{
		base.AbilityStart();
		health = GetAbility<Health>();
		sleepiness = GetAbility<Sleepinness>();
		triggerCollider.itemCheckers.Add(this);
		gameObject.SetActive(false);
	}

	public override void Act ()
	{
		base.Act ();
		// The large regen value is passed to Sleepinness.Regen and clamped by the stat, so
		// a voluntary sleep at home refills sleepiness fully.
		StartCoroutine (SleepCoroutine(10000f));
	}

	public override bool CheckItem(GameObject item)
	{
		// Entering a Home trigger stores it and adds it as an activator; leaving removes that same
		// object.
		if (item.CompareTag("Home"))
		{
			home = item;
			AddActivator(home);
			return true;
		}
		return false;
	}

	public override void UncheckItem(GameObject item)
	{
		if (item.CompareTag("Home"))
		{
			RemoveActivator(home);
		}
	}

	public void ForcedSleep ()
	{
		// Adds itself as an activator so the RemoveActivator call at the end of the coroutine
		// balances it; forced sleep regenerates only forcedSleepRegen.
		AddActivator (this);
		StartCoroutine (SleepCoroutine (forcedSleepRegen));
	}

	IEnumerator SleepCoroutine (float sleepinnessRegen)
	{
		button.gameObject.SetActive (false);
		disabledAbilities = new List<Ability> ();
		foreach (var ability in animal.abilities)
		{
			// Abilities that are already inactive are left out, so waking does not re-enable them.
			if (ability != this && ability.gameObject.activeSelf)
			{
				disabledAbilities.Add(ability);
				ability.AddDeactivator(this);
			}
		}

		UIController.Instance.FadeTo (Color.black, 1f);
		// This wait runs before time is frozen, so the one-second fade finishes first.
		yield return new WaitForSeconds (1.5f);

		// Scaled time stops here, so the wait below must count real time.
		Time.timeScale = 0;
		UIController.Instance.ShowProgressBar (sleepSprite, 0, 1f, sleepTime, true);

		float startTime = Time.realtimeSinceStartup;
		// Real seconds: the progress bar runs for sleepTime, plus a margin of one before waking.
		while (startTime + sleepTime + 1f > Time.realtimeSinceStartup)
		{
			yield return 0;
		}

		Time.timeScale = 1;
		UIController.Instance.FadeTo (new Color (0, 0, 0, 0), 1f);
		sleepiness.Regen (sleepinnessRegen);
		health.Value = health.maxValue;

		foreach (var ability in disabledAbilities)
		{
			ability.RemoveDeactivator(this);
		}

		RemoveActivator(this);
	}
}
