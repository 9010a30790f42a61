/*
 * Every timeSpawn seconds, spawns a pooled stone rigidbody at the trap's position and sets its
 * drag from speed. Each stone goes back to the pool after timeDestroy seconds.
 */
using System.Collections;
using DG.Tweening;
using Torronor;
using UnityEngine;
using Random = UnityEngine.Random;

public class TrapStoneCircle : TrapBase
{
    public float timeSpawn;
    [Range(0, 1)]
    public float speed;

    public float timeDestroy = 4;

    // Use this for initialization
    void Start()
    {
        StartCoroutine("BeginSpawn");
    }

    private IEnumerator BeginSpawn()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeSpawn);
            Rigidbody2D stone = PoolUtils.Spawn<Rigidbody2D>("[Traps]StoneCircle", itemTrans.position, Quaternion.identity);
            // The value is limited to 0 to 1, and a higher value means more linear drag, so the
            // stone slows sooner.
            stone.drag = speed;
            PoolUtils.Despawn(stone.transform, timeDestroy);
        }
    }
}
