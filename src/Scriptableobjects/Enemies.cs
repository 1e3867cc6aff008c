/*
 * Asset data pairing an enemy prefab with a name and a quantity.
 */
using UnityEngine;

namespace Scriptableobjects {
    [CreateAssetMenu(menuName = "Enemy")]
    public class Enemies : ScriptableObject {
        public GameObject enemyPrefab;
        public string enemyName;
        public int quantity;
    }
}
