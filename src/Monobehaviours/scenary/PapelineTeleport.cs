/*
 * Pipe teleport. While the player stays in the trigger and the key is held, this disables its own
 * collider and runs InitTeleport. InitTeleport stops the level timer and plays the big or small
 * timeline based on MariosBody.IsMarioBig. Half a second before the timeline ends, it switches the
 * virtual camera, restores the sprite's sorting layer, swaps the background music and restarts the
 * timer.
 */
using System.Collections;
using Audio;
using Monobehaviours.camera;
using Monobehaviours.Player;
using Monobehaviours.ui;
using UnityEngine;
using UnityEngine.Playables;

namespace Monobehaviours.scenary
{
    public class PapelineTeleport : MonoBehaviour
    {
        public KeyCode keycodeForPapeline;
        private SpriteRenderer _playerSprite;
        public PlayableDirector _playableDirectorLittle;
        public PlayableDirector _playableDirectorBig;
        private TimePanel _stopTime;
        private Collider2D _collider;
        public AudioClip backgroundClip;

        private void Awake()
        {
            // The player's sprite is found by the "Sprite" tag, and its sorting layer is changed
            // during the pipe animation.
            _playerSprite = GameObject.FindGameObjectWithTag("Sprite").gameObject.GetComponent<SpriteRenderer>();
            _collider = GetComponent<Collider2D>();
        }

        private void Start()
        {
            _stopTime = FindObjectOfType<TimePanel>().GetComponent<TimePanel>();
        }

        private void OnTriggerStay2D(Collider2D hit)
        {
            if (hit.CompareTag("Player"))
            {
                ReadInputToTeleport();
            }
        }
        
        private void ReadInputToTeleport()
        {
            if (!Input.GetKey(keycodeForPapeline)) return;
            
            // Turning the trigger off stops later OnTriggerStay2D calls from starting the
            // coroutine again while the key is still held.
            _collider.enabled = false;
            StartCoroutine(InitTeleport());
        }

        private PlayableDirector GetCorrectTimeLine()
        {
            return MariosBody.IsMarioBig ? _playableDirectorBig : _playableDirectorLittle;
        }
        
        private IEnumerator InitTeleport()
        {
            _stopTime.enabled = false;
            var track = GetCorrectTimeLine();
            
            if (track != null)
            {
                // The "BackGround" sorting layer draws the player behind the pipe while the
                // timeline plays.
                _playerSprite.sortingLayerName = "BackGround";
                track.Play();
                // For a 3 second timeline, the camera switch happens at 2.5 seconds.
                yield return new WaitForSeconds((float) (track.duration - 0.5));
                ChangeVirtualCamera.StartChangeVirtualCamera();
                _playerSprite.sortingLayerName = "Default";
                
                AudioManager.instance.ChangeBackgroundClip(backgroundClip);

                _stopTime.enabled = true;
            }
            
            // When no timeline is assigned, the timer stays disabled and only a log message is
            // written.
            if (track == null)
            {
                Debug.Log("track is null: " + name);
            }
        }
    }
}
