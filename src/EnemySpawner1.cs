/*
 * Spawns random enemy prefabs at random spawn points, one at a time with random pauses, until
 * amountEnemies have appeared; St starts the run.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class EnemySpawner1 : MonoBehaviour
{
    public int yieldTimeMin = 2 ;
    public int yieldTimeMax = 5 ;
    [NonSerialized]
    public static int amountEnemies = 2;
    public int spawnedCount;
    public Transform[] spawnPoints;
    public GameObject[] enemyPrefabs;

    public virtual void St (){
        StartCoroutine(Spawn());
    }

    public virtual IEnumerator Spawn () {
        spawnedCount = 0; //nasce os inimigos a partir do valor definifo de enenmyAmount
       while(spawnedCount < amountEnemies){

        // Int Random.Range excludes the maximum, so with 2 and 5 each pause is 2, 3 or 4 whole
        // seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(yieldTimeMin, yieldTimeMax));

        var enemyGO = enemyPrefabs[UnityEngine.Random.Range(0, enemyPrefabs.Length)];

        var spawnPoint = spawnPoints[UnityEngine.Random.Range(0, spawnPoints.Length)];

        Instantiate(enemyGO, spawnPoint.position, spawnPoint.rotation);
        spawnedCount++;
        }
    }
}
