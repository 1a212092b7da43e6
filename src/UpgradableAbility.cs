using UnityEngine;
using UnityEngine.UI;

public class UpgradableAbility : MonoBehaviour
{
    public string abilityTypeName;
    public Ability ability;
    public Text nameText;
    public int[] levelsPrices;
    public AbilitiesShop shop;
    public int index;
    public LevelBar bar;
    public GameObject buyButton;
    public Text priceText;

    void OnValidate()
    {
        if (ability != null)
        {
            abilityTypeName = ability.GetType().FullName;
        }
    }

    /// <summary>
    /// Binds by type name to the player's own ability instance, as BuyableAbility does.
    /// </summary>
    public void Awake()
    {
        ability = Player.Instance.abilities.Find(a => a.GetType().FullName == abilityTypeName) ?? ability;
    }

    /// <summary>
    /// The buy button's handler.
    /// </summary>
    public void Buy()
    {
        shop.Upgrade(index);
    }
}
