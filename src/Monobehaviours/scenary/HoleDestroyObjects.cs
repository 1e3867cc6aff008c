/*
 * Deactivates anything that falls into this trigger if it has an IItemsBehaviour component or the
 * "Enemy" tag. The two checks are independent.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Monobehaviours.scenary
{
    public class HoleDestroyObjects : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.GetComponent<IItemsBehaviour>() != null)
            {
                other.gameObject.SetActive(false);
            }
            
            if (other.CompareTag("Enemy"))
            {
                other.transform.gameObject.SetActive(false);
            }
        }
    }
}
