/*
 * Each set of Fill or MaxValue stores the value and sets the image's fillAmount to Fill /
 * MaxValue, or 0 while MaxValue is zero or less; for example, Fill 3 of MaxValue 4 gives 0.75.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows Fill levels out of MaxValue.
/// </summary>
public class LevelBar : MonoBehaviour
{
    public Image fillImage;
    private float fill;
    private float maxValue;

    public float Fill
    {
        get { return fill; }
        set
        {
            fill = value;
            Redraw();
        }
    }

    public float MaxValue
    {
        get { return maxValue; }
        set
        {
            maxValue = value;
            Redraw();
        }
    }

    void Redraw()
    {
        fillImage.fillAmount = maxValue > 0 ? fill / maxValue : 0;
    }
}
