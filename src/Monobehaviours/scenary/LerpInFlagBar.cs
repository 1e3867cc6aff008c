/*
 * Slides the flag down its pole. Start fixes a line from the start position to `range` units below
 * it. InitFlagInterpolationMovement plays "FlagPole", then advances t from its current value to 1
 * each frame at `speed` per second, setting the position by linear interpolation.
 */
using System.Collections;
using Audio;
using UnityEngine;

namespace Monobehaviours.scenary
{
    public class LerpInFlagBar: MonoBehaviour
    {
        public float range = 8f;
        public float speed = 0.8f;
        [Range(0, 1)] public float t;
        private Vector3 _point1;
        private Vector3 _point2;
        private Vector3 _initialPosition;

        private void Start()
        {
            _initialPosition = transform.position;
            _point1 = _initialPosition;
            // With the default range of 8, the end point is 8 world units straight down.
            _point2 = _initialPosition + Vector3.down * range;
        }

        public IEnumerator InitFlagInterpolationMovement()
        {
            AudioManager.instance.Play("FlagPole");
            
            // t is never reset here, so once it reaches 1 a later call only plays the sound and
            // sets the final position.
            while (t < 1)
            {
                transform.position = Interpolate();
                // At speed 0.8 the slide lasts about 1.25 seconds; t is clamped so the flag ends
                // exactly on the end point.
                t += Time.deltaTime * speed;

                if (t > 1)
                {
                    t = 1;
                }

                yield return null;
            }
            transform.position = Interpolate();
        }

        private Vector3 Interpolate()
        {
            return _point1 + (_point2 - _point1) * t;
        }

        /// <summary>
        /// Before Start runs, both points are zero, so the gizmo line starts as a single point.
        /// </summary>
        private void OnDrawGizmos()
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(_point1, _point2);
        }
        
    }
}
