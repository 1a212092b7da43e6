using System;
using UnityEngine;

public class SkinsShop : ShopPanel
{
    private static SkinsShop instance;

    public static SkinsShop Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SkinsShop>();
            }
            return instance;
        }
    }

    /// <summary>
    /// minValue is the skin's free upgrade levels, maxValue its upgrade cap.
    /// </summary>
    [Serializable]
    public class Skin
    {
        public int minValue;
        public int maxValue;
    }

    public Skin[] skins;
    public int selectedSkin;
}
