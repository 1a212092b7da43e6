/// <summary>
/// Marks a child; parent is its parent's GetAllysAbility.
/// </summary>
public class ChildAbility : Ability
{
    public GetAllysAbility parent;
}
