/*
 * Turns a trigger zone into an enemy horde. The first Player to enter disables the zone's collider
 * so it fires once, and a coroutine then asks the EnemyPool to place numberSpawns enemies at this
 * spot, one every timeToSpawn seconds, before deactivating this object. OnEnable turns the
 * collider back on if the zone is reactivated.
 */
using System.Collections;
using UnityEngine;

namespace Monobehaviours.Enemy
{
    public class SpawnEnemy : MonoBehaviour
    {
        public GameObject _poolObject;
        public int numberSpawns;
        private EnemyPool _poolScript;
        private BoxCollider2D _spawnCollider;
        public float timeToSpawn;

        private void Awake()
        {
            _poolObject = _poolObject.gameObject;
            _poolScript = _poolObject.GetComponent<EnemyPool>();
            _spawnCollider = GetComponent<BoxCollider2D>();
        }

        private void OnEnable()
        {
            _spawnCollider.enabled = true;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (!other.CompareTag("Player")) return;
            _spawnCollider.enabled = false;
            StartCoroutine(InitSpawn());
        }

        IEnumerator InitSpawn()
        {
            var spawnCompleted = 0;
            while (spawnCompleted < numberSpawns)
            {
                _poolScript.SendEnemyToSpawnPlacePosition(transform);
                spawnCompleted++;
                // The wait also follows the last spawn, so with 3 spawns every 2 seconds enemies
                // appear at 0, 2 and 4 seconds and the zone turns off at 6.
                yield return new WaitForSeconds(timeToSpawn);
            }

            DisableHordeObject();
        }

        private void DisableHordeObject()
        {
            gameObject.SetActive(false);
        }
    }
}
