using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The animal's followers; the counts are read back from what Health saves when one dies.
/// </summary>
public class GetAllysAbility : Ability
{
    public List<AllyAbility> allies;
    public int alliesCount;
    public int childsCount;

    public override void AbilityStart()
    {
        base.AbilityStart();
        alliesCount = PlayerPrefs.GetInt("alliesCount");
        childsCount = PlayerPrefs.GetInt("childsCount");
    }
}
