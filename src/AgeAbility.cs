using System.Collections.Generic;
using UnityEngine;

public class AgeAbility : CustomizeAbillity
{
    public List<Age> ages;
    public Age currentAge;

    public override void AbilityStart()
    {
        base.AbilityStart();
        currentAge = ages[selected];
    }

    /// <summary>
    /// Selects the age: the animal takes its scale, and the player's camera rig follows.
    /// </summary>
    public override void SetCustom(int index)
    {
        selected = index;
        currentAge = ages[index];
        animal.transform.localScale = Vector3.one * currentAge.scale;
        if (playerAbility && CameraRigAgeScaler.Instance != null)
        {
            CameraRigAgeScaler.Instance.SetScale();
        }
    }

    public void Grow()
    {
        SetCustom(selected + 1);
    }
}
