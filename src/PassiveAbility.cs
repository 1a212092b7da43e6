using UnityEngine;

/// <summary>
/// Acts on its own every refreshTime seconds of game time while active.
/// </summary>
public class PassiveAbility : Ability
{
    private float timer;

    protected override void Update()
    {
        base.Update();
        timer = active ? timer + Time.deltaTime : 0;
        for (; active && timer >= refreshTime; timer -= refreshTime)
        {
            Act();
        }
    }
}
