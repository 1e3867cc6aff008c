/*
 * Stops the level timer when a "Flag" collision happens, then deactivates this detector.
 */
using Monobehaviours.ui;
using UnityEngine;

namespace Monobehaviours.scenary
{
    public class FlagTouchDetector : MonoBehaviour
    {
        private TimePanel stopTime;
        
        private void Start()
        {
            stopTime = FindObjectOfType<TimePanel>().GetComponent<TimePanel>();
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            if (other.collider.gameObject.CompareTag("Flag"))
            {
                // Disabling the TimePanel component stops its Update, so the countdown freezes.
                stopTime.enabled = false;
                gameObject.SetActive(false);
            }
        }
    }
}
