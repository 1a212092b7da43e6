/*
 * Keeps a pool of bots on waypoints that lie in a ring around the player, and destroys bots that
 * end up beyond the outer radius. Start caches the squared radii and spawns up to maxActiveBots
 * bots and allysCount allies at once. An endless coroutine then refills waypoints that have been
 * freed. Update checks a slice of the bots list each frame. The bots list and spawnedTransforms
 * are shared by all of these, and RemoveBot drops a bot's waypoint from spawnedTransforms so the
 * coroutine can spawn there again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BotManager : MonoBehaviour
{
    private static BotManager instance;
    public int currentStep;
    public Transform wayPointsContainer;
    [HideInInspector]
    public Transform[] wayPoints;
    public List<Transform> spawnedTransforms;


    public Transform allysPointsContainer;
    [HideInInspector]
    public Transform[] allysPoints;

    [HideInInspector]
    public List<Bot> bots;
    public float minBotSpawnDistance = 100;
    public float maxBotSpawnDistance = 150;
    public int maxActiveBots = 30;
    public int allysCount = 5;
    public int respawnSpeed = 10;
    public int botCheckStep = 10;

    /// <summary>
    /// Squared radii let distance checks use sqrMagnitude without a square root: the defaults 100
    /// and 150 become 10000 and 22500.
    /// </summary>
    private float sqrMaxBotDistance;
    private float sqrMinBotDistance;
    private Transform player;
    private Transform botContainer;
    public static BotManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<BotManager>();
            }
            return instance;
        }
    }
    private void Awake()
    {
        wayPoints = wayPointsContainer.Childs();
        allysPoints = allysPointsContainer.Childs();
    }
    private void Start()
    {
        botContainer = new GameObject("BotsContainer").transform;
        player = Player.Instance.transform;
        // These must be set before Initialize, which compares every waypoint against them.
        sqrMaxBotDistance = maxBotSpawnDistance * maxBotSpawnDistance;
        sqrMinBotDistance = minBotSpawnDistance * minBotSpawnDistance;
        Initialize();
        StartCoroutine(InstantiateBotsCoroutine());
    }
    private void Update()
    {
        // Each frame checks botCheckStep bots starting at currentStep * botCheckStep. With a step
        // of 10, step 2 checks indices 20 to 29, or fewer if the list is shorter.
        int minCount = currentStep * botCheckStep;
        for (int i = minCount; i < minCount + botCheckStep && i < bots.Count; i++)
        {
            CheckBot(bots[i]);
        }

        currentStep++;
        // With 25 bots the steps cover 0-9, 10-19 and 20-24; after that 3 * 10 > 25 and the cycle
        // restarts at 0.
        if (currentStep * botCheckStep > bots.Count)
        {
            currentStep = 0;
        }
    }
    private void Initialize()
    {
        List<Transform> availableWayPoints = new List<Transform>(wayPoints);
        // i only advances on a successful spawn. Because every tried point is removed, the loop
        // still ends when the points run out, even if few of them fall in the ring.
        for (int i = 0; i < maxActiveBots && availableWayPoints.Count > 0;)
        {
            int randomIndex = Random.Range(0, availableWayPoints.Count);
            Transform randomPoint = availableWayPoints[randomIndex];
            float sqrDistance = (player.position - randomPoint.position).sqrMagnitude;
            // The ring is strict, so a point exactly at either radius is rejected.
            if (sqrDistance > sqrMinBotDistance && sqrDistance < sqrMaxBotDistance)
            {
                
                Bot bot = Instantiate(GamePrefabs.Instance.bots.RandomItem(), randomPoint.position, randomPoint.rotation, botContainer);
                bots.Add(bot);
                bot.spawnPoint = randomPoint;
                spawnedTransforms.Add(randomPoint);
                i++;
            }


            availableWayPoints.RemoveAt(randomIndex);
        }

        // Ally points are drawn independently, so the same point may be used more than once.
        for (int i = 0; i < allysCount; i++)
        {
            Transform point = allysPoints.RandomItem();

            Instantiate(GamePrefabs.Instance.allys.RandomItem(), point.position.RandomizeXZ(2), point.rotation, botContainer);
        }
    }
    private IEnumerator InstantiateBotsCoroutine()
    {
        while (true)
        {
            // Each pass starts from the waypoints that are not yet occupied. The pass then waits
            // one frame before it tries them.
            List<Transform> botPoints = new List<Transform>(wayPoints);
            botPoints.RemoveAll(o => spawnedTransforms.Contains(o));
            yield return 0;
            {
                int spawnedCount = spawnedTransforms.Count;
                // i counts tries, not spawns. spawnedCount is a local copy, so RemoveBot calls
                // made during the yields do not raise the limit until the next pass.
                for (int i = 0; spawnedCount < maxActiveBots && botPoints.Count > 0;)
                {
                    int randomIndex = Random.Range(0, botPoints.Count);
                    Transform randomPoint = botPoints[randomIndex];
                    float sqrDistance = (player.position - randomPoint.position).sqrMagnitude;
                    if (sqrDistance > sqrMinBotDistance && sqrDistance < sqrMaxBotDistance)
                    {
                        Bot bot = Instantiate(GamePrefabs.Instance.bots.RandomItem(), randomPoint.position, randomPoint.rotation, botContainer);
                        bots.Add(bot);
                        bot.spawnPoint = randomPoint;
                        spawnedTransforms.Add(randomPoint);
                        spawnedCount++;
                    }


                    botPoints.RemoveAt(randomIndex);
                    i++;
                    // After more than respawnSpeed tries the coroutine yields a frame. With 10, a
                    // frame passes after every 11 distance checks.
                    if (i > respawnSpeed)
                    {
                        i = 0;
                        yield return 0;
                    }
                }
            }
        }
    }

    private void CheckBot(Bot bot)
    {
        CheckBot(bot.gameObject);
    }
    /// <summary>
    /// Only destroys the object when it is past the outer radius. In the code shown, the bots and
    /// spawnedTransforms lists are cleared only through RemoveBot.
    /// </summary>
    private void CheckBot(GameObject bot)
    {
        float sqrDistance = (player.position - bot.transform.position).sqrMagnitude;
        if (sqrDistance > sqrMaxBotDistance)
        {
            Destroy(bot);
        }
    }
    
    /// <summary>
    /// A null bot is ignored, and a bot without a spawn point is still removed from the list.
    /// </summary>
    public void RemoveBot(Bot bot)
    {
        if (bot != null)
        {
            if (bot.spawnPoint != null)
            {
                spawnedTransforms.Remove(bot.spawnPoint);
            }
            bots.Remove(bot);
        }
    }
}
