/// <summary>
/// An ability that changes how the animal looks; the shops select its variants by index.
/// </summary>
public abstract class CustomizeAbillity : Ability
{
    public int selected;

    public abstract void SetCustom(int index);
}
