/*
 * Runs the end-of-level flag sequence. InitMarioInFlag starts the climb animation, puts the player
 * at a fixed x with the given y, turns off movement, gravity and hit box children, and stops all
 * audio. A coroutine then slides the player down to y = 1 while the flag's LerpInFlagBar coroutine
 * runs. It waits for both to finish and plays the small or big timeline according to
 * MariosBody.IsMarioBig.
 */
using System.Collections;
using Audio;
using Cinemachine;
using Monobehaviours.scenary;
using UnityEngine;
using UnityEngine.Playables;

namespace Monobehaviours.Player
{
    public class MarioFlagBehaviour : MonoBehaviour
    {
        public GameObject flagGameObject;
        private LerpInFlagBar _flagInterpolation;
        private static readonly int Climb = Animator.StringToHash("Climb");
        public Animator climbAnimation;
        private ControlChildrenAndColliders _desactivatePlayerComponentsChildren;
        public PlayableDirector trackLittleFlag;
        public PlayableDirector trackBigFlag;
        
        private void Awake()
        {
            _desactivatePlayerComponentsChildren = GetComponent<ControlChildrenAndColliders>();
            _flagInterpolation = flagGameObject.gameObject.GetComponent<LerpInFlagBar>();
        }

        private void InitMarioInFlag(float yPosition)
        {
            climbAnimation.SetTrigger(Climb);
            TranslatePlayerToTimeLineStartPosition(192.325f, yPosition);;
            _desactivatePlayerComponentsChildren.SetActivationControlsMovement(false);
            _desactivatePlayerComponentsChildren.SetGravitySimulation(false);
            _desactivatePlayerComponentsChildren.SetActiveChildrenOfHitBoxes(false);
            AudioManager.instance.StopCurrentAudio();
            StartCoroutine(PlayerAndFlagLerpMovement());
        }

        private void TranslatePlayerToTimeLineStartPosition(float xPosition, float yPosition)
        {
            transform.position = new Vector2(xPosition, yPosition);
        }

        private IEnumerator PlayerAndFlagLerpMovement()
        {
            _flagInterpolation.enabled = true;
            yield return new WaitForSeconds(0.2f);
            var startTime = Time.time;
            const float speed = 3.4f;
            var fractionOfJourney = 0.0f;
            Vector2 initialPosition = this.transform.position;
            var finalPosition = new Vector2(this.transform.position.x, 1f);
            var journeyLength = Vector2.Distance(initialPosition, finalPosition);
            var initFlagInterpolation = StartCoroutine(_flagInterpolation.InitFlagInterpolationMovement());
            while (fractionOfJourney<1f)
            {
                // Distance grows at 3.4 units per second, so a start at y = 9 gives a length of 8
                // and the slide lasts about 2.35 seconds; the last fraction can pass 1, but
                // Vector2.Lerp clamps it, so the player ends exactly at y = 1.
                var moveDistance = (Time.time - startTime)*speed;
                fractionOfJourney = moveDistance / journeyLength;
                transform.position = Vector2.Lerp(initialPosition, finalPosition, fractionOfJourney);
                yield return null;
            }
            // Yielding the stored Coroutine waits until the flag's own movement finishes, which
            // may already have happened by now.
            yield return initFlagInterpolation;
            InitMarioGotoCastleTimeLine();

        }

        private void InitMarioGotoCastleTimeLine()
        {
            if (!MariosBody.IsMarioBig)
                trackLittleFlag.Play();
            else
                trackBigFlag.Play();
        }
    }
}
