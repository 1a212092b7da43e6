/*
 * Links a shop entry to a player ability by type name. OnValidate records the assigned ability's
 * full type name; Awake swaps in the player's first ability with that name and keeps the current
 * reference if none matches.
 */
using UnityEngine;
using System;

public class BuyableAbility : MonoBehaviour
{
    public string abilityTypeName;
	public Ability ability;
	public GameObject buyButton;
    public UnityEngine.UI.Text priceText;
	public int price;
	public bool bought;

    void OnValidate()
    {
        if (ability != null)
        {
            abilityTypeName = ability.GetType().FullName;
        }
    }

	public void Awake()
	{
		foreach(Ability ability in Player.Instance.abilities)
		{
            string name = ability.GetType().FullName;
            if (string.Equals(name, abilityTypeName))
			{
				this.ability = ability;
				break;
			}
		}
    }
}
