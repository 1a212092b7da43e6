/*
 * Reads balance values from cloud sheets into game data. When loadFoodParameters is set, rows of
 * the "Food" sheet overwrite health and satiety on Food prefabs matched by name. The
 * "ShopParameters" sheet is always read, and its REWARD and AMAZON rows set the GameManager's
 * standard reward and paid-version start money.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloudHelper : MonoBehaviour
{
    private static CloudHelper instance;

    [Header("Подгрузка значений еды из облака в префабы. Меняет префабы!")]
    public bool loadFoodParameters;
    public List<Food> foodPrefabs;

    public static CloudHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CloudHelper>();
            }

            return instance;
        }
    }

    /// <summary>
    /// Кладите данные из облака в префабы и классы, которые используете
    /// </summary>
    public void LoadData()
    {
        // The values are written straight onto the referenced prefab assets, as the header warns.
        if (loadFoodParameters)
        {
            FoodCloudData[] foods = LANRIDORCloud.ReadSheet<FoodCloudData>(LANRIDOR.GameManager.balanceSheetId, "Food");
            foreach (var food in foods)
            {
                // Names must match exactly, and sheet rows with no matching prefab are skipped.
                Food foodPrefab = foodPrefabs.Find(o => o.name.Equals(food.name));
                if (foodPrefab != null)
                {
                    foodPrefab.healthRestore = food.health;
                    foodPrefab.satietyRestore = food.satiety;
                }
            }
        }


        // This is read whether or not the food flag is set.
        List<ShopParameters> shopParameters = new List<ShopParameters>(LANRIDORCloud.ReadSheet<ShopParameters>(LANRIDOR.GameManager.balanceSheetId, "ShopParameters"));
        ShopParameters value = shopParameters.Find(o => o.name.Equals("REWARD"));
        if (value != null)
        {
            LANRIDOR.GameManager.Instance.standartReward = value.value;
        }
        // A missing row leaves the GameManager's current value unchanged.
        ShopParameters paidVersionStartMoneyValue = shopParameters.Find(o => o.name.Equals("AMAZON"));
        if (paidVersionStartMoneyValue != null)
        {
            LANRIDOR.GameManager.Instance.paidVersionStartMoney = paidVersionStartMoneyValue.value;
        }
    }

    /// <summary>
    /// One row of the Food sheet, and below it one name/value row of the ShopParameters sheet.
    /// </summary>
    [System.Serializable]
    public class FoodCloudData
    {
        public string name;
        public float health;
        public float satiety;
    }

    [System.Serializable]
    public class ShopParameters
    {
        public string name;
        public int value;
    }
}
