/*
 * Keeps a stat whose cap grows with ability level. Crossings of lowValue are caught only in
 * Value's setter, which clamps the value and fires the hooks that subclasses override.
 */
using UnityEngine;

/// <summary>
/// A value from 0 to maxValue that starts full. Falling below lowValue fires OnLowValue, rising back
/// fires OnNormalValue, strictly in turn.
/// </summary>
public class StatAbility : PassiveAbility
{
    public float maxValue = 100;
    public float maxValuePerLevel = 10;
    public float lowValue = 10;
    public float regeneration;

    private float baseMaxValue;
    private float value;
    private bool low;

    public float Value
    {
        get { return value; }
        set
        {
            // With maxValue 100 and lowValue 10, setting 5 fires OnLowValue, then setting 8 fires
            // nothing, and then setting 10 fires OnNormalValue.
            this.value = Mathf.Clamp(value, 0, maxValue);
            if (!low && this.value < lowValue)
            {
                low = true;
                OnLowValue();
            }
            else if (low && this.value >= lowValue)
            {
                low = false;
                OnNormalValue();
            }
        }
    }

    public override void AbilityAwake()
    {
        base.AbilityAwake();
        baseMaxValue = maxValue;
        value = maxValue;
    }

    public override void UpdateLevel()
    {
        base.UpdateLevel();
        // At level 3 this gives 100 + 30 = 130; Value is neither clamped nor refilled here.
        maxValue = baseMaxValue + level * maxValuePerLevel;
    }

    public void UpdateToMaxValue()
    {
        Value = maxValue;
    }

    protected virtual void OnLowValue()
    {
    }

    protected virtual void OnNormalValue()
    {
    }
}
