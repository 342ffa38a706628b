/*
 * Spawns copies of a prefab at random points in a ring around this object and parents each copy
 * under it, so the number of children caps how many exist at once. Start scales the spawn interval
 * by player count and schedules one spawn after firstSpawnTimer with Invoke. If
 * keepSpawningObjects is set, it also starts a coroutine that keeps spawning on that interval. The
 * coroutine waits the full interval after a spawn, and only a third of it when the cap was full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CircleFillSpawner : MonoBehaviour
{
    public GameObject spawnablePrefab;

    public float firstSpawnTimer;
    public bool fewerObjectsOnMorePlayers;

    public int maxObjectCount = 14;
    public float minRadius = 1;
    public float maxRadius = 6;
    public float maxSpawnTimer = 7;

    public bool keepSpawningObjects = true;

    public bool moreObjectsOnMorePlayers = true;

    // Start is called before the first frame update
    void Start()
    {
        if (moreObjectsOnMorePlayers)
        {
            // Uses at most 2 players, so with 3 players the default 7 seconds becomes 3.5. If both
            // flags are set, the divide and the multiply cancel out.
            maxSpawnTimer /= (Mathf.Min(PlayerCountManager.Instance.GetTotalPlayerCount(), 2));
        }
        if (fewerObjectsOnMorePlayers)
        {
            maxSpawnTimer *= (Mathf.Min(PlayerCountManager.Instance.GetTotalPlayerCount(), 2));
        }
        Invoke("SpawnObject", firstSpawnTimer);

        if (keepSpawningObjects)
        {
            StartCoroutine(KeepSpawningObjects());
        }

    }

    IEnumerator KeepSpawningObjects()
    {
        // This matches the Invoke delay, so the loop's first spawn comes one full interval after
        // the first Invoke spawn.
        yield return new WaitForSeconds(firstSpawnTimer);
        bool objectSpawned = true;
        while (true)
        {
            if(objectSpawned)
                yield return new WaitForSeconds(maxSpawnTimer);
            else
                yield return new WaitForSeconds(maxSpawnTimer / 3);

            // childCount counts every direct child, including spawned objects that are still
            // alive.
            if (transform.childCount < maxObjectCount)
            {
                SpawnObject();
                objectSpawned = true;
            }
            else
                objectSpawned = false;
        }
    }

    public void SpawnObject()
    {
        Vector3 randomSpawnPosition = transform.position + (Vector3)UnityEngine.Random.insideUnitCircle * maxRadius;
         
        float positionLength = Vector3.Distance(transform.position, randomSpawnPosition);

        // Redraws the point until it is at least minRadius from the centre, for at most 30 tries;
        // after that the last point is used even if it is too close.
        for (int i = 0; positionLength < minRadius && i < 30; i++)
        {
            randomSpawnPosition = transform.position + (Vector3)UnityEngine.Random.insideUnitCircle * maxRadius;

            positionLength = Vector3.Distance(transform.position, randomSpawnPosition);
        }

        SpawnCircleOnPosition(randomSpawnPosition);
    }

    void SpawnCircleOnPosition(Vector3 sPos)
    {
        GameObject spawnedObject = Instantiate(spawnablePrefab, sPos, Quaternion.identity);
        spawnedObject.transform.parent = transform;
    }

}
