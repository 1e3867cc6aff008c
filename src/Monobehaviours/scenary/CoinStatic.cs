/*
 * Collectible coin placed in the level. It plays "CoinClip" and hides itself when the player
 * enters its trigger.
 */
using Audio;
using UnityEngine;

namespace Monobehaviours.scenary
{
    public class CoinStatic : MonoBehaviour
    {
        private Vector3 _originalPosition;
        private void Awake()
        {
            _originalPosition = transform.position;
        }

        private void OnEnable()
        {
            // Restoring the Awake position on every enable puts a reused coin back in its original
            // spot.
            transform.position = _originalPosition;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Player"))
            {
                AudioManager.instance.Play("CoinClip");
                gameObject.SetActive(false);
            }
        }
    }
}
