/*
 * Runs the screen overlays on coroutines of this component: a fader moved over unscaled time, and
 * a progress bar filled over game or real time. Each call starts its own coroutine. Instance finds
 * the first active controller on demand and caches it. At Start the shop panels are switched on,
 * initialized and switched off in three separate passes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    private static UIController instance;
    public Image damageFader;
    public Image fader;
    public Image progressBar;
    public ShopPanel[] shopPanels;

    public static UIController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<UIController>();
            }
            return instance;
        }
    }

    /// <summary>
    /// The shop panels start closed, yet what they load applies in play: all are opened first, since
    /// they find each other only while active, then initialized and closed again.
    /// </summary>
    void Start()
    {
        foreach (ShopPanel panel in shopPanels)
        {
            // initialized is still false at this point, so ShopPanel.OnEnable skips OnOpen here;
            // later openings do call it.
            panel.gameObject.SetActive(true);
        }
        foreach (ShopPanel panel in shopPanels)
        {
            panel.Initialize();
        }
        foreach (ShopPanel panel in shopPanels)
        {
            panel.gameObject.SetActive(false);
        }
    }

    public void FadeTo(Color color, float seconds)
    {
        StartCoroutine(FadeCoroutine(color, seconds));
    }

    public void ShowProgressBar(Sprite sprite, float from, float to, float seconds, bool realtime)
    {
        progressBar.sprite = sprite;
        StartCoroutine(ProgressCoroutine(from, to, seconds, realtime));
    }

    IEnumerator FadeCoroutine(Color color, float seconds)
    {
        Color start = fader.color;
        float startTime = Time.unscaledTime;
        // A seconds value of 0 or less skips the loop and sets the color at once, so the division
        // is never reached.
        while (Time.unscaledTime < startTime + seconds)
        {
            fader.color = Color.Lerp(start, color, (Time.unscaledTime - startTime) / seconds);
            yield return null;
        }
        fader.color = color;
    }

    /// <summary>
    /// Real time keeps the bar running while timeScale is zero.
    /// </summary>
    IEnumerator ProgressCoroutine(float from, float to, float seconds, bool realtime)
    {
        progressBar.gameObject.SetActive(true);
        float startTime = realtime ? Time.realtimeSinceStartup : Time.time;
        float elapsed = 0;
        while (elapsed < seconds)
        {
            // Fill is set before the wait and elapsed after it, so the first frame shows from;
            // going from 0 to 1 over 2 s shows 0.25 at 0.5 s.
            progressBar.fillAmount = Mathf.Lerp(from, to, elapsed / seconds);
            yield return null;
            elapsed = (realtime ? Time.realtimeSinceStartup : Time.time) - startTime;
        }
        progressBar.fillAmount = to;
        progressBar.gameObject.SetActive(false);
    }
}
