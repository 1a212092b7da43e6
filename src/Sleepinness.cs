/// <summary>
/// Sleepiness stat that drains by decreaseSpeed minus regeneration each tick and calls
/// SleepAbility's forced sleep while the value is 5 or lower.
/// </summary>
public class Sleepinness : StatAbility
{
	public float decreaseSpeed = 0.3f;
	private SleepAbility sleepAbility;

	public override void AbilityStart()
	{
		base.AbilityStart();
		sleepAbility = GetAbility<SleepAbility>();
	}

	public override void Act()
	{
		base.Act();
		Value += (regeneration - decreaseSpeed) * refreshTime;

		if (Value <= 5)
		{
			sleepAbility.ForcedSleep ();
		}
	}

	public void Regen(float regen)
	{
		Value += regen;
	}

	public override void UpdateLevel()
	{
		base.UpdateLevel();
	}
}
