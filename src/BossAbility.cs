/// <summary>
/// Marks a boss: its corpse is special food.
/// </summary>
public class BossAbility : Ability
{
}
