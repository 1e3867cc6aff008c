/*
 * Moves a character by writing its transform position each frame with its own gravity, using
 * PlayerState to tell grounded from airborne. Arrow keys move it at velocity.x and flip the scale;
 * Space starts a jump at jumpVelocity. Vertical motion runs only in the Jumping state, and the
 * floor check runs only while not rising.
 */
using UnityEngine;

namespace alternative_scripts
{
    public class Player : MonoBehaviour
    {
        private PlayerState _playerState = PlayerState.Idle;

        public enum PlayerState
        {
            Jumping,
            Idle,
            Walking,
        }

        public Vector2 velocity;
        private bool _walk;
        private bool _walkLeft;
        private bool _walkRight;
        private bool _jump;
        public float jumpVelocity;
        public float gravity;
        public Transform groundCheck;
        public LayerMask groundLayer;
        public float groundCheckRadius;
        private bool _isGrounded;

        // Start is called before the first frame update
        private void Start()
        {
            // Calling Fall first puts the player in the Jumping state, so it drops to the floor
            // before it can jump.
            Fall();
        }

        // Update is called once per frame
        private void Update()
        {
            CheckPlayerInput();
            UpdatePlayerPosition();
        }

        private void CheckPlayerInput()
        {
            var left = Input.GetKey(KeyCode.LeftArrow);
            var right = Input.GetKey(KeyCode.RightArrow);
            var spacebar = Input.GetKey(KeyCode.Space);


            // Both arrows held set _walk but neither direction, so the player stands still.
            _walk = left || right;
            _walkLeft = left && !right;
            _walkRight = right && !left;
            _jump = spacebar;
        }

        private void UpdatePlayerPosition()
        {
            var playerPosition = transform.localPosition;
            var playerScale = transform.localScale;
            if (_walkLeft)
            {
                playerPosition.x -= velocity.x * Time.deltaTime;
                playerScale.x = -1f;
            }

            if (_walkRight)
            {
                playerPosition.x += velocity.x * Time.deltaTime;
                playerScale.x = 1f;
            }

            // Space held on landing starts a new jump on the next frame, since landing makes the
            // state Idle.
            if (_jump && _playerState != PlayerState.Jumping)
            {
                _playerState = PlayerState.Jumping;
                velocity = new Vector2(
                    velocity.x,
                    jumpVelocity);
            }

            if (_playerState == PlayerState.Jumping)
            {
                // Position moves with the old velocity before gravity reduces it, e.g.
                // jumpVelocity 10 and gravity 20 reach the top after about 0.5 s.
                playerPosition.y += velocity.y * Time.deltaTime;
                velocity.y -= gravity * Time.deltaTime;
            }

            if (velocity.y <= 0) CheckFloor();

            transform.localPosition = playerPosition;
            transform.localScale = playerScale;
        }

        private void CheckFloor()
        {
            _isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);

            if (_isGrounded)
            {
                _playerState = PlayerState.Idle;
                // Landing stops vertical motion but leaves the position where the frame put it,
                // without snapping to the floor.
                velocity.y = 0;
            }
            else if (_playerState != PlayerState.Jumping)
            {
                // With no floor, a player not yet Jumping falls from vertical speed 0; one already
                // Jumping keeps its velocity, so gravity goes on.
                Fall();
            }
        }

        private void Fall()
        {
            velocity.y = 0;
            _playerState = PlayerState.Jumping;
            _isGrounded = false;
        }
    }
}
