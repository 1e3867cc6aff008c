/*
 * Keeps a reusable set of enemies as inactive children. Start makes the configured quantity, and
 * each spawn request activates the first inactive child at the given place, adding one more enemy
 * when all are in use. Activating an enemy runs its OnEnable reset, and an enemy that deactivates
 * itself becomes available again.
 */
using Scriptableobjects;
using UnityEngine;


namespace Monobehaviours.Enemy
{
    public class EnemyPool : MonoBehaviour
    {
        public Enemies poolEnemy;

        void Start()
        {
            InitializePool();
        }

        private void InitializePool()
        {
            for (int i = 0; i < poolEnemy.quantity; i++)
            {
                AddEnemyToPool();
            }
        }

        private void AddEnemyToPool()
        {
            GameObject newEnemy = Instantiate(poolEnemy.enemyPrefab, transform.position, Quaternion.identity, transform);
            newEnemy.transform.parent = gameObject.transform;
            newEnemy.SetActive(false);
        }

        public void SendEnemyToSpawnPlacePosition(Transform placeTransform)
        {
            var newEnemy = GetEnemyFromPool();
            var placeVector = placeTransform.position;
            newEnemy.transform.position = new Vector2(placeVector.x, placeVector.y);
            newEnemy.SetActive(true);
        }

        private GameObject GetEnemyFromPool()
        {
            GameObject newEnemy = null;
            for (var i = 0; i < gameObject.transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeSelf) continue;
                newEnemy = transform.GetChild(i).gameObject;
                break;
            }
            if (newEnemy == null)
            {
                AddEnemyToPool();
                // Instantiate with this parent appends the new object as the last child, so that
                // index is the enemy just added.
                newEnemy = transform.GetChild(transform.childCount - 1).gameObject;
            }

            return newEnemy;
        }
    }
}
