using UnityEngine;

public class Bot : MonoBehaviour
{
    public Transform spawnPoint;

    /// <summary>
    /// Frees the spawn point and the list slot for the BotManager.
    /// </summary>
    void OnDestroy()
    {
        BotManager.Instance.RemoveBot(this);
    }
}
