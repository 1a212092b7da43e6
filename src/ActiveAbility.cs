using UnityEngine.UI;

/// <summary>
/// Pressed by the player: active only while something activates it, and its button shows while active.
/// </summary>
public class ActiveAbility : Ability
{
    public Button button;
    public ButtonCoolDown buttonCoolDown;

    protected override bool IsActive()
    {
        return base.IsActive() && HasActivators();
    }

    protected override void OnActivate()
    {
        base.OnActivate();
        button.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only hides the button: the object stays active so its Update can go on adding activators.
    /// </summary>
    protected override void OnDeactivate()
    {
        button.gameObject.SetActive(false);
    }
}
