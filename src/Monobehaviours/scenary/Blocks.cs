/*
 * Base class for blocks the player hits from below, giving them an up-then-down bounce. Awake
 * caches the transform and the world position, and OnEnable restores that position when the block
 * is re-enabled. Start records the local position that BounceUp and BounceDown measure against.
 * Subclasses decide when to call Bounce through RespondWhenMarioHitMe and may override each phase.
 */
using System.Collections;
using UnityEngine;

namespace Monobehaviours.scenary
{
    public abstract class Blocks: MonoBehaviour
    {
        private protected bool _canBounce = true;
        private protected Transform _transform;

        public float bounceHeight;
        public float bounceSpeed;
        /// <summary>
        /// This is the local rest position, captured in Start and used as the baseline for both
        /// bounce phases.
        /// </summary>
        private protected Vector2 _originalPositionToCompare;
        
        private Vector3 _originalPosition;
        
        public abstract void RespondWhenMarioHitMe();
        
        private protected virtual void Awake()
        {
            // Cache Components
            _transform = transform;
            _originalPosition = transform.position;
        }
        
        private protected virtual void Start()
        {
            _originalPositionToCompare = transform.localPosition;
        }

        private protected virtual void OnEnable()
        {
            // Awake runs before the first OnEnable, so _originalPosition is already set here.
            transform.position = _originalPosition;
        }

        private protected virtual IEnumerator Bounce()
        {
            yield return StartCoroutine(BounceUp());
            yield return StartCoroutine(BounceDown());
        }

        private protected virtual IEnumerator BounceUp()
        {
            while (true)
            {
                _transform.localPosition = new Vector2(transform.localPosition.x, 
                    _transform.localPosition.y + bounceHeight * Time.deltaTime * bounceSpeed);
                // Each frame moves the block up by bounceHeight × deltaTime × bounceSpeed. With a
                // height of 0.5, a speed of 4 and a deltaTime of 0.02, each step is 0.04. The loop
                // stops on the first frame at or above base + 0.5, so it can overshoot by up to
                // one step.
                if (transform.localPosition.y >= _originalPositionToCompare.y + bounceHeight)
                    break;

                yield return null;
            }
        }

        private protected virtual IEnumerator BounceDown()
        {
            while (true)
            {
                _transform.localPosition = new Vector2(transform.localPosition.x, 
                    _transform.localPosition.y - bounceHeight * Time.deltaTime * bounceSpeed);
                if (transform.localPosition.y <= _originalPositionToCompare.y)
                {
                    // Snapping to the stored local position removes any undershoot from the last
                    // step.
                    transform.localPosition = _originalPositionToCompare;
                    break;
                }
                
                yield return null;
            }
        }
    }
}
