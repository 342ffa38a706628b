/*
 * Spawns waves of objectCount prefab copies evenly spaced on a circle of radius
 * distanceFromCenter. The first wave comes after firstSpawnTimer through Invoke. If
 * keepSpawningWaves is set, a coroutine then adds a wave every maxSpawnTimer seconds, after the
 * same player-count scaling of the interval as the other spawner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CircularSpawner : MonoBehaviour
{
    public GameObject spawnablePrefab;

    public float firstSpawnTimer;
    public bool fewerObjectsOnMorePlayers;

    public int objectCount = 18;

    public float distanceFromCenter = 0.2f;

    public float maxSpawnTimer = 7;

    public bool keepSpawningWaves = true;

    public bool randomAngle = true;

    public bool moreObjectsOnMorePlayers = true;

    // Start is called before the first frame update
    void Start()
    {
        if (moreObjectsOnMorePlayers)
        {
            maxSpawnTimer /= (Mathf.Min(PlayerCountManager.Instance.GetTotalPlayerCount(), 2));
        }
        if (fewerObjectsOnMorePlayers)
        {
            maxSpawnTimer *= (Mathf.Min(PlayerCountManager.Instance.GetTotalPlayerCount(), 2));
        }

        Invoke("SpawnWave", firstSpawnTimer);

        if(keepSpawningWaves)
        {
            StartCoroutine(KeepSpawningWaves());
        }

    }

    IEnumerator KeepSpawningWaves()
    {
        yield return new WaitForSeconds(firstSpawnTimer);
        while(true)
        {
            yield return new WaitForSeconds(maxSpawnTimer);
            
            SpawnWave();

        }
    }

    public void SpawnWave()
    {
        float randomValueForAngle = 0;
        if (randomAngle)
        {
            // One random offset per wave rotates the whole ring, so the spacing between objects
            // stays even.
            randomValueForAngle += UnityEngine.Random.Range(0f, 360f);
        }

        // objectCount must not be 0. With 18 objects the step is 20 degrees.
        float angle = 360f / objectCount;

        for (int i = 0; i < objectCount; i++)
        {
            // With 18 objects and an offset of 10, object 3 sits at 60 + 10 = 70 degrees.
            angle = ((360f / objectCount) * i )+ randomValueForAngle;

            var q = Quaternion.AngleAxis(angle, new Vector3(0, 0, 1));
            var v = Vector3.right * distanceFromCenter;

            // Rotating Vector3.right about the Z axis gives a point on the circle in the XY plane.
            // This point is used directly as a world position, so the ring is centred on the world
            // origin.
            var requiredSpawnPosition = q * v;

            SpawnCircleOnPosition(requiredSpawnPosition);
        }
    }

    void SpawnCircleOnPosition(Vector3 sPos)
    {
        GameObject spawnedObject = Instantiate(spawnablePrefab, sPos, Quaternion.identity);
        // The parent is set after Instantiate, and the transform.parent setter keeps the world
        // position.
        spawnedObject.transform.parent = transform;


    }
}
