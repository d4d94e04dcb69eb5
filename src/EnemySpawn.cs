/*
 * When the scene starts, instantiates one enemy as a child of each spawn point in enemySpawnPos.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawn : MonoBehaviour
{
    public List<Transform> enemySpawnPos;
    public GameObject enemyPref;
    public float time = .2f;

    void Start()
    {
        for (int i = 0; i < enemySpawnPos.Count; i++)
        {
            Instantiate(enemyPref, enemySpawnPos[i]);
        }
    }
}
