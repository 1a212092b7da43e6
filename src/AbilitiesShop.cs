/*
 * Runs an ability upgrade shop whose progress is stored per skin. Initialize gathers upgradable
 * and buyable entries from child objects, can overwrite their names and prices from a cloud sheet,
 * and loads saved state. OnOpen re-reads the selected skin and reloads, so each skin keeps its own
 * levels and purchases. Upgrade spends currency through GameManager.Buy, raises one level and
 * saves, and UpdateScreen redraws bars and prices every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

[System.Serializable]
public class UpgradableCloudData
{
	public string name;
	public int level1;
	public int level2;
	public int level3;
	public int level4;
	public int level5;
	public int level6;
	public int level7;
	public int level8;
	public int level9;
	public int level10;

	/// <summary>
	/// Returns the positive prices from level1 upward, stopping at the first zero or negative one.
	/// For example, level1 = 100, level2 = 250 and level3 = 0 give [100, 250], and level4 onward
	/// are ignored. Its length is the level cap when baseUpgrade is off.
	/// </summary>
	public int[] Prices ()
	{
		List<int> output = new List<int> ();
		if (level1 > 0) output.Add (level1); else return output.ToArray ();
		if (level2 > 0) output.Add (level2); else return output.ToArray ();
		if (level3 > 0) output.Add (level3); else return output.ToArray ();
		if (level4 > 0) output.Add (level4); else return output.ToArray ();
		if (level5 > 0) output.Add (level5); else return output.ToArray ();
		if (level6 > 0) output.Add (level6); else return output.ToArray ();
		if (level7 > 0) output.Add (level7); else return output.ToArray ();
		if (level8 > 0) output.Add (level8); else return output.ToArray ();
		if (level9 > 0) output.Add (level9); else return output.ToArray ();
		if (level10 > 0) output.Add (level10); else return output.ToArray ();
		return output.ToArray ();
	}
}

public class AbilitiesShop : ShopPanel
{
    private static AbilitiesShop instance;

    public static AbilitiesShop Instance
    {
        get {
            if (instance == null)
            {
                instance = FindObjectOfType<AbilitiesShop>();
            }
            return instance;
        }
    }

    public bool baseUpgrade;
    [Header("Подгружать значения из облака (лист по имени gameObject'а")]
    public bool useCloudData;

	private BuyableAbility[] buyableAbilities;
	private UpgradableAbility[] upgradableAbilities;
	private SkinsShop.Skin skin;
	private int selectedSkin;

    public override void OnOpen()
    {
		if (!initialized)
		{
			return;
		}
		SkinsShop skinsShop = SkinsShop.Instance;
		if (skinsShop == null)
		{
			Debug.LogError("Магазин скинов не инициализировался!");
		}
		selectedSkin = skinsShop.selectedSkin;
		skin = skinsShop.skins [selectedSkin];
		LoadPlayerPrefs();
		UpdateScreen();
    }

    public override void Initialize()
    {
        if (!initialized)
        {
            initialized = true;
			// Passing true includes inactive children; the child order sets each entry's index and
			// which cloud row it takes.
			upgradableAbilities = GetComponentsInChildren<UpgradableAbility>(true);
			UpgradableCloudData[] data = null;
			if (useCloudData)
			{
				data = LANRIDORCloud.ReadSheet<UpgradableCloudData> (LANRIDOR.GameManager.balanceSheetId, name);
			}

			for (int i = 0; i < upgradableAbilities.Length; i++)
			{
				if (data != null)
				{
					// Row i of the sheet feeds entry i; an entry without a row logs an error and
					// keeps its existing name and prices.
					if (data.Length > i)
					{
						upgradableAbilities [i].nameText.text = data [i].name;
						upgradableAbilities [i].levelsPrices = data [i].Prices ();
					}
					else
					{
						Debug.LogError ("Не хватает цен в облаке! Магазин " + name + " абилка " + upgradableAbilities [i].abilityTypeName);
					}
				}
				upgradableAbilities [i].shop = this;
				upgradableAbilities [i].index = i;
				upgradableAbilities [i].Awake ();
			}
			buyableAbilities = GetComponentsInChildren<BuyableAbility>(true);
			SkinsShop skinsShop = SkinsShop.Instance;
			selectedSkin = skinsShop.selectedSkin;
			skin = skinsShop.skins[selectedSkin];
            LoadPlayerPrefs();
        }
    }

	string AbilityName(Ability ability, int skin)
	{
		if (ability == null)
		{
			Debug.LogError("В магазине лишняя абилка!");
		}
		// Builds the PlayerPrefs key prefix from the ability's full type name and the skin index:
		// type Health with skin 2 gives "Ability_Health_skin2".
		return "Ability_" + ability.GetType().FullName + "_skin" + skin;
    }

    void LoadPlayerPrefs()
    {
		// With baseUpgrade, the skin's minValue is added on top of the stored level, so stored 2
		// with minValue 3 yields level 5. SavePlayerPrefs subtracts the same amount, so saving and
		// loading keeps levels unchanged.
		int bonusLevels = baseUpgrade ? skin.minValue : 0;
		foreach(UpgradableAbility upgradableAbility in upgradableAbilities)
		{
			if (upgradableAbility.ability == null)
			{
				upgradableAbility.Awake();
			}
			// A missing key reads as 0, so a skin that was never upgraded starts at the bonus
			// level.
			int level = PlayerPrefs.GetInt(AbilityName(upgradableAbility.ability, selectedSkin)+ "_level");
			upgradableAbility.ability.level = level + bonusLevels;
			upgradableAbility.ability.UpdateLevel();
			if (upgradableAbility.ability is StatAbility)
			{
				((StatAbility)upgradableAbility.ability).UpdateToMaxValue();
			}
		}

		
		foreach(BuyableAbility buyableAbility in buyableAbilities)
		{
			buyableAbility.bought = PlayerPrefs.GetInt(AbilityName(buyableAbility.ability, selectedSkin) + "_bought") != 0;
			// Unbought abilities are switched off by registering this shop as a deactivator, and
			// bought ones remove that same deactivator.
			if (!buyableAbility.bought)
			{
				buyableAbility.ability.AddDeactivator(this);
			}
			else
			{
				buyableAbility.ability.RemoveDeactivator(this);
			}
		}
    }

	void SavePlayerPrefs()
    {
		int bonusLevels = baseUpgrade ? skin.minValue : 0;
        foreach(UpgradableAbility upgradableAbility in upgradableAbilities)
        {
            PlayerPrefs.SetInt(AbilityName(upgradableAbility.ability, selectedSkin) + "_level", upgradableAbility.ability.level - bonusLevels);
		}

		foreach(BuyableAbility buyableAbility in buyableAbilities)
		{
			PlayerPrefs.SetInt(AbilityName(buyableAbility.ability, selectedSkin) + "_bought", buyableAbility.bought ? 1 : 0);
		}
    }

	public void Upgrade (int index)
	{
		var upgradableAbility = upgradableAbilities[index];
		Ability ability = upgradableAbility.ability;
		// The cap is the skin's maxValue with baseUpgrade and otherwise the number of prices; at
		// the cap nothing is bought and only the screen is refreshed.
		if (ability.level < (baseUpgrade ? skin.maxValue : upgradableAbility.levelsPrices.Length))
		{
			int level = ability.level;
			// The price for the next level is indexed by the current level: at level 2 the third
			// price is charged.
			int price = upgradableAbility.levelsPrices[level];
			if (LANRIDOR.GameManager.Instance.Buy(price))
			{
				GBNHZshow.Instance.Show("upgrade");
				ability.level++;
				ability.UpdateLevel();
				if (ability  is StatAbility)
				{
					((StatAbility)ability).UpdateToMaxValue();
				}
				SavePlayerPrefs ();
			}
		}
		UpdateScreen();
	}

    void Update()
    {
        UpdateScreen();
    }

    void UpdateScreen()
    {
        foreach (var upgradableAbility in upgradableAbilities)
        {
            var ability = upgradableAbility.ability;
            upgradableAbility.bar.Fill = ability.level;
			upgradableAbility.bar.MaxValue = baseUpgrade ? skin.maxValue : upgradableAbility.levelsPrices.Length;
			// At the cap both the buy button and the price are hidden; otherwise the price shown
			// is the one Upgrade would charge next.
			if (ability.level >= (baseUpgrade ? skin.maxValue : upgradableAbility.levelsPrices.Length))
			{
                upgradableAbility.buyButton.SetActive(false);
                upgradableAbility.priceText.gameObject.SetActive(false);
			}
			else
			{
                upgradableAbility.buyButton.SetActive(true);
                upgradableAbility.priceText.gameObject.SetActive(true);
            	upgradableAbility.priceText.text = upgradableAbility.levelsPrices[ability.level].ToString();
			}
        }
    }
}
