using UnityEngine;
using UnityEngine.UI;

namespace LANRIDOR
{
    public class DailyReward : MonoBehaviour
    {
        public Image[] dayImages;
        public Image todayImage;
        public int currentDay;

        /// <summary>
        /// Always sets day 0, so the first image is shown.
        /// </summary>
        void GetCurrentDay()
        {
            currentDay = 0;
        }
        void Start()
        {
            GetCurrentDay();
            // dayImages must hold at least one image.
            todayImage.sprite = dayImages[currentDay].sprite;
        }        
    }
}
