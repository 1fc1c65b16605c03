/*
 * Spawns enemies one at a time at a random spawn point and pushes them downward, and each spawn
 * comes sooner and faster than the last until the limits are hit. Update starts the coroutine only
 * while readyToSpawn is set, and the coroutine sets it again after spawning, so only one wait runs
 * at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawn : MonoBehaviour
{
    public Transform[] spawnPoints;
    public GameObject EnemyPrefub;
    [SerializeField] private float spawnTime;
    [SerializeField] private int speed;
    private float startTime;
    
    public float initialSpawnTime = 3f;   
    public float minSpawnTime = 2f;    
    public int initialSpeed = 250;
    public int maxSpeed = 500;

    private bool readyToSpawn = true;    

    void Start()
    {
        startTime = Time.time;
        spawnTime = initialSpawnTime;
        speed = initialSpeed;
    }
    private void Update()
    {
        if (readyToSpawn)
        {
            readyToSpawn = false;
            StartCoroutine(spawnEnemys());
        }
    }
    private IEnumerator spawnEnemys()
    {
        // Timing is adjusted before the wait, so even the first enemy uses it: waits go 2.9, 2.8
        // down to 2, and speed goes 275, 300 up to 500 after ten spawns.
        spawnTime = Mathf.Clamp(spawnTime - 0.1f, minSpawnTime, initialSpawnTime);
        speed = Mathf.Clamp(speed + 25, initialSpeed, maxSpeed);
        yield return new WaitForSeconds(spawnTime);

        GameObject enemy = Instantiate(EnemyPrefub, spawnPoints[Random.Range(0, spawnPoints.Length)].position, new Quaternion(0, 0, 180, 0));
        enemy.GetComponent<Rigidbody2D>().AddForce(Vector2.down * speed);

        readyToSpawn = true;
    }
}
