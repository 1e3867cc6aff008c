/*
 * Animates a coin popping out of a block. On enable it moves up one unit and starts MoveItem. The
 * coin rises 1.5 units above that point, adds one coin through GameManager and plays "CoinClip" at
 * the top. It then falls back to 0.5 above the start and deactivates itself so a pool can reuse
 * it.
 */
using System.Collections;
using Audio;
using JetBrains.Annotations;
using UnityEngine;

namespace Monobehaviours.scenary
{
    public class CoinMovable: MonoBehaviour, IItemsBehaviour
    {
        private AudioManager _audio ;
        private float _originalPositionY;

        private void Awake()
        {
            _audio = FindObjectOfType<AudioManager>();
        }

        private void OnEnable()
        {
            // The one-unit lift is applied relative to the current local position each time the
            // coin is enabled.
            transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y + 1f);
            _originalPositionY = transform.localPosition.y;
            StartCoroutine("MoveItem");
        }

        public IEnumerator MoveItem()
        {
            var coinMoveSpeed = 8f;
            // For example, if the lifted y is 2, the coin rises to 3.5 at 8 units per second
            // (about 0.19 s). It then falls to 2.5 (about 0.13 s).
            var coinMoveHeight = 1.5f + _originalPositionY;
            var coinFallDistance = 0.5f + _originalPositionY;

            while (transform.localPosition.y < coinMoveHeight)
            {
                var position = transform.localPosition;
                position = new Vector2(position.x, position.y + coinMoveSpeed * Time.deltaTime);
                transform.localPosition = position;
                yield return null;
            }
            
            // The coin is counted and the sound plays only once the rise has finished.
            ui.GameManager.CallUpdateCoinAction(1);
            _audio.Play("CoinClip");

            while (transform.localPosition.y > coinFallDistance)
            {
                var position = transform.localPosition;
                position = new Vector2(position.x, position.y - coinMoveSpeed * Time.deltaTime);
                transform.localPosition = position;
                yield return null;
            }

            DisableItem();
        }

        public void DisableItem()
        {
            gameObject.SetActive(false);
        }
    }
}
