using UnityEngine;

namespace LANRIDOR
{
    /// <summary>
    /// The menu's side of the saved progress.
    /// </summary>
    public class MenuManager : MonoBehaviour
    {
        public int crystals;
        public int xp;
        public int scores;

        void Awake()
        {
            crystals = PlayerPrefs.GetInt("crystals");
            xp = PlayerPrefs.GetInt("xp");
            scores = PlayerPrefs.GetInt("scores");
        }
    }
}
