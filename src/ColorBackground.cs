using UnityEngine;

/// <summary>
/// Inspector attribute that gives a field a background colour and divider line by category.
/// </summary>
public class ColorBackground : PropertyAttribute
{
    public ColorBackground.MaterialColor materialColor = new ColorBackground.MaterialColor();
    public ColorBackground.ColorType type;
    public float spaceHeight;
    public float lineHeight;
    public float lineWidth;
    public Color lineColor = Color.red;

    public ColorBackground(ColorBackground.ColorType _type)
    {
        this.type = _type;
    }

    public enum ColorType
    {
        None,
        DebugOnly,
        ModelDependent,
        GUI,
        Susla,
    }

    /// <summary>
    /// Palette names for the background; None leaves it unset.
    /// </summary>
    public enum MaterialColor
    {
        None,
        RED,
        PINK,
        PURPLE,
        DEEP_PURPLE,
        INDIGO,
        BLUE,
        LIGHT_BLUE,
        CYAN,
        TEAL,
        GREEN,
        LIGHT_GREEN,
        LIME,
        YELLOW,
        AMBER,
        ORANGE,
        DEEP_ORANGE,
        BROWN,
        GREY,
        BLUE_GREY
    };
}
