/*
 * A named growth step whose scale AgeAbility applies to the animal's local scale.
 */
using UnityEngine;

public class Age : ScriptableObject
{
    public float scale = 1;
}
