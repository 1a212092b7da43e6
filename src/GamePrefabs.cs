/*
 * Holds the templates used in play, namely bots, allies and the mannequin camera, behind a
 * singleton found on first use.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour
{
    private static GamePrefabs instance;
    public Bot[] bots;
    public GameObject[] allys;
    public GameObject mannequinCamera;

    public static GamePrefabs Instance
    {
        get
        {
            // Unity's null check also catches a destroyed instance, so the lookup runs again.
            if (instance == null)
            {
                instance = FindObjectOfType<GamePrefabs>();
            }
            return instance;
        }
    }
}
