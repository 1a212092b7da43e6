/*
 * Sells a cycle of ages for one AgeAbility. The next age after selectedAge, wrapping to the first
 * after the last, is either bought or grown into. Initialize locates the player's ability by the
 * type name recorded in OnValidate, loads saved state and prepares a mannequin preview for each
 * shop item. UpgradeAge changes the selection, saves, and redraws through OnOpen.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AgesShop : ShopPanel
{
    private static AgesShop instance;

    public static AgesShop Instance
    {
        get {
            if (instance == null)
            {
                instance = FindObjectOfType<AgesShop>();
            }
            return instance;
        }
    }

	[HideInInspector]
	public string customizeName;
	public AgeAbility ageAbility;
	public AgesShopItem[] ageShopItems;
	public GameObject buttonBuy;
	public Text priceText;
	public GameObject buttonGrow;

	[Serializable]
	public class AgeItem
	{
		public Age age;
		public int price;
		public bool bought;
		public string description;
	}

	public AgeItem[] ageItems;
	[HideInInspector]
	public int selectedAge;

	void OnValidate ()
	{
		if (ageAbility != null)
		{
			customizeName = ageAbility.GetType ().FullName;
		}
	}


	public override void Initialize ()
	{
		if (!initialized)
		{
			FindCustomize();
			LoadPlayerPrefs();
			for (int i = 0; i < ageShopItems.Length;i++)
			{
				ageShopItems[i].shop = this;
				Mannequin.CreateMannequin(ageShopItems[i]);
				CustomizeAbillity[] customs = ageShopItems[i].GetComponentsInChildren<CustomizeAbillity>(true);
				foreach (CustomizeAbillity custom in customs)
				{
					// Only the customize component whose type name matches customizeName becomes
					// the mannequin's main one, and it is reset to its first look.
					if (custom.GetType ().ToString ().Equals (customizeName))
					{
						ageShopItems[i].mannequin.mainCustomize = custom;
						custom.SetCustom (0);
					}
				}
			}
			ageAbility.SetCustom (selectedAge);

			initialized = true;
		}
	}


	public void UpgradeAge ()
	{
		int oldAge = selectedAge;

		int index = oldAge;
		// Wraps the next index: with four ages and selectedAge 3, the next one is 0.
		if (index >= ageItems.Length - 1)
		{
			index = -1;
		}
		index++;
		if (ageItems [index].bought)
		{
			selectedAge = index;
			ageAbility.SetCustom (index);
		}
		else if (BuyCustom (index))
		{
			ageItems [index].bought = true;
			ageAbility.Grow ();
			selectedAge = index;
		}
		SavePlayerPrefs ();
		OnOpen ();
	}

	public virtual bool BuyCustom(int index)
	{
		AgeItem ageItem = ageItems[index];
		if (!ageItem.bought && LANRIDOR.GameManager.Instance.Buy(ageItem.price))
		{
			ageItem.bought = true;
			GBNHZshow.Instance.Show("buyitem");
			return true;
		}
		return false;
	}

    public override void OnOpen()
    {
		base.OnOpen ();
		int index;
		for (int i = 0; i<ageShopItems.Length; i++)
		{
			// Shop item i previews the age i steps after the selected one: with three items, four
			// ages and selectedAge 2, they show ages 2, 3 and 0.
			index = selectedAge + i;
			if (index >= ageItems.Length)
			{
				index -= ageItems.Length;
			}
			ageShopItems[i].SetAge(ageItems[index]);
		}
		index = selectedAge;
		if (index >= ageItems.Length - 1)
		{
			index = -1;
		}
		index++;
		// Exactly one of the buy and grow buttons is shown, depending on whether the next age is
		// already owned.
		buttonBuy.SetActive(!ageItems[index].bought);
		buttonGrow.SetActive(ageItems[index].bought);
		priceText.text = ageItems[index].price.ToString();
    }

    void SavePlayerPrefs()
    {
		PlayerPrefs.SetInt("Customizable_" + ageAbility.GetType () + "_selected", selectedAge);
		// Index 0 is skipped because LoadPlayerPrefs always marks the first age as bought.
		for (int i = 1; i < ageItems.Length; i++)
		{
			PlayerPrefs.SetInt ("Customizable_" + ageAbility.GetType () + "_" + i + "_bought", ageItems [i].bought ? 1 : 0);
		}
    }

    void LoadPlayerPrefs()
    {
		ageAbility.selected = PlayerPrefs.GetInt ("Customizable_" + ageAbility.GetType () + "_selected");
		selectedAge = ageAbility.selected;
		ageItems[0].bought = true;
		for (int i = 1; i < ageItems.Length; i++)
		{
			ageItems [i].bought = PlayerPrefs.GetInt ("Customizable_" + ageAbility.GetType () + "_" + i + "_bought") != 0;
		}
    }

	void FindCustomize ()
	{
		// Replaces the inspector reference with the player's ability of the same full type name,
		// taking the first match.
		foreach (Ability ability in Player.Instance.abilities)
		{
			string name = ability.GetType ().FullName;
			if (string.Equals (name, customizeName))
			{
				ageAbility = ability as AgeAbility;
				break;
			}
		}
	}
}
