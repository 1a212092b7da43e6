/*
 * Displays an age on a shop item: fetches the mannequin's AgeAbility once, selects the age by its
 * position in that ability's ages, and shows its name.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgesShopItem : ShopItem
{
	public Text ageName;
    public Text descriptionText;
	public AgeAbility ageAbility;
    public AgesShop shop;

	public void SetAge(AgesShop.AgeItem ageItem)
	{
        if (ageAbility == null)
        {
            ageAbility = mannequin.GetAbility<AgeAbility>();
        }
		ageAbility.SetCustom (ageAbility.ages.IndexOf(ageItem.age));
		ageName.text = ageItem.age.name;
	}
}
