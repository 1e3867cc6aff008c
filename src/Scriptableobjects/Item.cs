/*
 * Asset data for an item: prefab, name, quantity, stackability and type.
 */
using UnityEngine;

namespace Scriptableobjects {
    [CreateAssetMenu(menuName = "Item")]
    public class Item : ScriptableObject {
        public GameObject itemPrefab;
        public string objectName;
        public int quantity;
        public bool stackable;
        public ItemType itemType;
    }
}
