using System.Collections;
using Audio;
using UnityEngine;

namespace Monobehaviours.scenary
{
    /// <summary>
    /// Mushroom that rises out of a block, then walks sideways and turns back at walls.
    /// </summary>
    public class MushroomBehaviour : MonoBehaviour, IItemsBehaviour
    {

        private float _horizontalSpeed;
        private float _wallAware = 0.8f;
        private Vector3 _direction = Vector2.right;
        private Rigidbody2D _rigidBody;
        public LayerMask groundLayer;

        private void Awake()
        {
            _rigidBody = GetComponent<Rigidbody2D>();
        }

        private void OnEnable()
        {
            // Horizontal speed stays zero until the rise ends, so FixedUpdate does not push it out
            // of the block; a reused mushroom also loses the collider of its last rise.
            _horizontalSpeed = 0;
            var oldCollider = GetComponent<CircleCollider2D>();
            if (oldCollider != null) Destroy(oldCollider);
            StartCoroutine("MoveItem");
        }
        
        private void Update()
        {
            // A ground-layer hit within 0.8 units ahead turns the mushroom around.
            if (Physics2D.Raycast(transform.position, _direction, _wallAware, groundLayer))
            {
                _direction *= -1;
            }
        }

        private void FixedUpdate()
        {
            _rigidBody.velocity = new Vector2(_horizontalSpeed * _direction.x , _rigidBody.velocity.y);
        }

        public IEnumerator MoveItem()
        {
            var maxHeight = transform.localPosition.y + 1.2f;
            var verticalSpeed = 2f;
            var startTime = Time.time;
            float distanceCovered;
            var initialPosition = (Vector2)transform.localPosition;
            var finalPosition = new Vector2(transform.localPosition.x , maxHeight);
            var journeyLength = Vector2.Distance(initialPosition, finalPosition);
            
            AudioManager.instance.Play("Item");
            
            // Rises 1.2 units at 2 units a second, about 0.6 seconds; the lerp stops at the end
            // point, which ends the loop.
            while (transform.localPosition.y < maxHeight)
            {
                distanceCovered = (Time.time - startTime) * verticalSpeed;
                var fractionOfJourney = distanceCovered / journeyLength;
                
                // Set our position as a fraction of the distance between the markers.
                transform.localPosition = Vector2.Lerp(initialPosition, finalPosition, fractionOfJourney);
                yield return null;
            }

            // A collider is added only after it has risen, so it does not collide with the block
            // while coming out; OnEnable removes the one from an earlier use.
            gameObject.AddComponent<CircleCollider2D>();
            // A short pause before it starts walking right at 3 units a second.
            yield return new WaitForSeconds(0.2f);
            _direction = Vector3.right;
            _horizontalSpeed = 3f;
            yield return null;
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                DisableItem();
            }
        }

        public void DisableItem()
        {
            gameObject.SetActive(false);
        }

    }
}
