/*
 * Field attribute that carries display settings: a category from ColorType, a palette colour,
 * space and line sizes, and a line colour that defaults to red. Only the category is set by the
 * constructor; the other fields are left at their defaults unless set as named arguments.
 */
using UnityEngine;

public class ColorBackground : PropertyAttribute
{
    public MaterialColor materialColor = new MaterialColor();
    public ColorType type;
    public float spaceHeight;
    public float lineHeight;
    public float lineWidth;
    public Color lineColor = Color.red;

    /// <summary>
    /// The category is the only required argument.
    /// </summary>
    public ColorBackground(ColorType type)
    {
        this.type = type;
    }

    public enum ColorType
    {
        None,
        DebugOnly,
        ModelDependent,
        GUI,
        Susla,
    }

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
