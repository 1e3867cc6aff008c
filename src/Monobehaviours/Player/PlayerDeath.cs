/*
 * Kills the player in one of two ways: StaticDie ends at once, while InitMovableDie plays the die
 * animation, pops the body upward and waits three seconds. Both first stop the TimePanel, turn off
 * movement and play the death audio. Both end by taking a life, restoring hit boxes and controls
 * so a reactivated player works, and deactivating the player. Update sets the TimeUp state and
 * starts the animated death when the game timer falls below 1.
 */
using System.Collections;
using Audio;
using Monobehaviours.ui;
using UnityEngine;

namespace Monobehaviours.Player
{
    public class PlayerDeath : MonoBehaviour
    {

        private Rigidbody2D _rb;
        private GameObject _player;
        private ControlChildrenAndColliders _deactivateComponents;
        private static readonly int Die = Animator.StringToHash("Die");
        public Animator _animator;
        private bool _isNonDeadForTime = true;
        private TimePanel stopTime;
        private SpriteRenderer _playerSprite;

         void Awake()
        {
            _player = gameObject;
            _rb = GetComponent<Rigidbody2D>();
            _deactivateComponents = GetComponent<ControlChildrenAndColliders>();
        }

         void Start()
         {
             stopTime = FindObjectOfType<TimePanel>().GetComponent<TimePanel>();
             _playerSprite = _player.GetComponentInChildren<SpriteRenderer>();
         }

         private void Update()
         {
             // The flag is cleared in InitMovableDie and never set back, so a time-out death
             // starts only once.
             if (_isNonDeadForTime && GameManager.Time < 1f)
             {
                 Singleton<GameManager>.Instance.UpdateGameState(GameState.TimeUp);
                 InitMovableDie();
             }
         }

         private void PrepareElementsForDie()
        {
            stopTime.enabled = false;
            _deactivateComponents.SetActivationControlsMovement(false);
            AudioManager.instance.DeathAudio();
        }
        private void CompleteDeath()
        {
            Singleton<GameManager>.Instance.LoseOneLife();
            _deactivateComponents.SetActiveFatherHitBoxes(true);
            _deactivateComponents.SetActivationControlsMovement(true);
            _player.SetActive(false);
        }

        public void StaticDie()
        {
            PrepareElementsForDie();
            CompleteDeath();
        }

        public void InitMovableDie()
        {
            _isNonDeadForTime = false;
            PrepareElementsForDie();
            StartCoroutine(MovableDie());
        }

        IEnumerator MovableDie()
        {
            _animator.SetTrigger(Die);
            _playerSprite.sortingLayerName = "Default";
            _playerSprite.sortingOrder = 1;
            // Zeroing the velocity first makes the 10-unit upward impulse give the same rise
            // whatever the player was doing.
            _rb.velocity = Vector2.zero;
            _rb.AddForce(Vector2.up * 10f, ForceMode2D.Impulse);
            _deactivateComponents.SetActiveFatherHitBoxes(false);
            yield return new WaitForSeconds(3f);
            CompleteDeath();
        }
    }
}
