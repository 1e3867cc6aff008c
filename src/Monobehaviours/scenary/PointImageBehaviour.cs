/*
 * Floating score popup. It lifts one unit on enable, then fades from opaque to transparent over
 * 330 frames while FixedUpdate keeps adding a small upward velocity. It deactivates itself when
 * the frame counter wraps.
 */
using Monobehaviours.ui;
using UnityEngine;

namespace Monobehaviours.scenary
{
    public class PointImageBehaviour : MonoBehaviour
    {
        private int _interpolationFramesCount = 330;
        private float _alphaColorOpaque = 1f;
        private int _elapsedFrames;
        private float _alphaColorTransparent;
        private Rigidbody2D _rigidBody;
        private SpriteRenderer _sprite;

        private void Awake()
        {
            _rigidBody = GetComponent<Rigidbody2D>();
            _sprite = GetComponent<SpriteRenderer>();
        }

        private void OnEnable()
        {
            transform.localPosition = new Vector2(transform.localPosition.x, transform.localPosition.y + 1f);
        }
        
        private void Update()
        {
            // At frame 165 the ratio is 0.5, so alpha is 0.5. The fade is counted in frames, not
            // seconds.
            var interpolationRatio = 1f * _elapsedFrames / _interpolationFramesCount;
            var alpha = Mathf.Lerp(_alphaColorOpaque, _alphaColorTransparent, interpolationRatio);
            _sprite.color = new Color(_sprite.color.r, _sprite.color.g, _sprite.color.b, alpha);
            // The modulus is 331, so after 331 Update calls the counter returns to 0 and the
            // object deactivates. A later enable then starts fully opaque again.
            _elapsedFrames = (_elapsedFrames + 1) % (_interpolationFramesCount + 1);

            if (_elapsedFrames == 0)
            {
                gameObject.SetActive(false);
            }
        }
        
        private void FixedUpdate()
        {
            const float  fixedUpdateMultiplier = 0.4f;
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so the upward acceleration is
            // 0.4 units per second squared.
            _rigidBody.velocity += Vector2.up * (fixedUpdateMultiplier * Time.deltaTime);
        }
    }
}
