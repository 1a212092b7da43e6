using UnityEngine;
using UnityEngine.UI;

public class ButtonCoolDown : MonoBehaviour
{
    public Button button;
    private float readyTime;

    /// <summary>
    /// The button is not interactable until the given seconds of game time have passed.
    /// </summary>
    public void SetTimer(float seconds)
    {
        readyTime = Time.time + seconds;
        button.interactable = false;
    }

    void Update()
    {
        if (!button.interactable && Time.time >= readyTime)
        {
            button.interactable = true;
        }
    }
}
