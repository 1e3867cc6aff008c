/*
 * Object pool that pre-creates poolItem.quantity inactive copies of the item prefab as children of
 * this transform. SendItemToSpawnPlacePosition takes the first inactive child, moves it to the
 * given transform's x and y, and activates it. When every child is active, the pool grows by one.
 */
using UnityEngine;
using Scriptableobjects;

namespace Monobehaviours.scenary
{
    public class ItemsPool : MonoBehaviour
    {
        public Item poolItem;

        private void Start()
        {
            InitializePool();
        } 
        
        private void InitializePool()
        {
            for (var i = 0; i < poolItem.quantity; i++)
            {
                AddItemToPool();
            }
        }

        private void AddItemToPool()
        {
            var pooledObject = Instantiate(poolItem.itemPrefab, transform.position, Quaternion.identity, transform);
            pooledObject.transform.parent = transform;
            pooledObject.SetActive(false);
        }

        public void SendItemToSpawnPlacePosition(Transform placeTransform)
        {
            var itemGameObject = GetItemFromPool();
            var placeTransformPosition = placeTransform.position;
            // Assigning a Vector2 to position sets z to 0.
            itemGameObject.transform.position = new Vector2(placeTransformPosition.x, placeTransformPosition.y);
            itemGameObject.SetActive(true);
        }

        private GameObject GetItemFromPool()
        {
            GameObject pooled = null;
            
            // This is a linear scan in child order, so lower-index children are reused first.
            for (var i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeSelf == false)
                {
                    pooled = transform.GetChild(i).gameObject;
                    break;
                }
            }

            if (pooled != null) return pooled;
            
            AddItemToPool();
            // Instantiate with a parent appends the new object as the last child, so the last
            // index is the item just added.
            pooled = transform.GetChild(transform.childCount - 1).gameObject;

            return pooled;
        }
    }
}
