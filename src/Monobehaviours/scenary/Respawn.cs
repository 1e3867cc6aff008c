/*
 * Saves this object's position as the GameManager spawn point when it enters a "Respawn" trigger.
 */
using Monobehaviours.ui;
using UnityEngine;

namespace Monobehaviours.scenary
{
    public class Respawn : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Respawn"))
            {
                Singleton<GameManager>.Instance.SetSpawnPosition(transform.position);
            }
        }
    }
}
