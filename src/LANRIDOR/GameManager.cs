using UnityEngine;

namespace LANRIDOR
{
    /// <summary>
    /// The round: scores, and the saved crystals and xp.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        private static GameManager instance;
        public static string balanceSheetId = "balance";

        public int scores;
        public int crystals;
        public int xp;
        public int standartReward;
        public int paidVersionStartMoney;
        public GameObject loseScreen;

        public static GameManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<GameManager>();
                }
                return instance;
            }
        }

        void Awake()
        {
            crystals = PlayerPrefs.GetInt("crystals");
            xp = PlayerPrefs.GetInt("xp");
        }

        /// <summary>
        /// The balance comes from the cloud before play.
        /// </summary>
        void Start()
        {
            if (CloudHelper.Instance != null)
            {
                CloudHelper.Instance.LoadData();
            }
        }

        /// <summary>
        /// Spends the crystals, or returns false when they are short.
        /// </summary>
        public bool Buy(int price)
        {
            if (crystals < price)
            {
                return false;
            }
            crystals -= price;
            Save();
            return true;
        }

        public void Save()
        {
            PlayerPrefs.SetInt("crystals", crystals);
            PlayerPrefs.SetInt("xp", xp);
            PlayerPrefs.SetInt("scores", scores);
        }

        /// <summary>
        /// The player's death ends the round.
        /// </summary>
        public void Lose()
        {
            loseScreen.SetActive(true);
        }
    }
}
