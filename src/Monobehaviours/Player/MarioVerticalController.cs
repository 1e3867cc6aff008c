/*
 * Handles jumping and falling. Update checks for ground with a circle at groundCheck and records
 * Space; FixedUpdate launches a jump and adds extra gravity; LateUpdate sends the grounded flag to
 * the animator. The grounded flag is static, so other scripts such as the horizontal controller
 * can read it.
 */
using Audio;
using UnityEngine;

namespace Monobehaviours.Player
{
    public class MarioVerticalController : MonoBehaviour
    {
        [Header("References")] 
        public Animator _animator;
        private static readonly int Grounded = Animator.StringToHash("isGrounded");
        public Transform groundCheck;
        public LayerMask groundLayer;
        private Rigidbody2D _rb;
        private static bool _isGrounded = true;

        public static bool IsGrounded => _isGrounded;

        [Header("Jump set")] 
        public bool isPressingSpace;

        public float fallMultiplier = 2.5f;
        public float lowJumpMultiplier = 2f;
        public float jumpForce = 1.8f;
        public float jumpDelay = 0.4f;
        public float groundCheckRadius;
        private float _jumpTimer;
        private bool _canSoundJump;


        private void Awake()
        {
            _rb = GetComponent<Rigidbody2D>();
        }

        private void Update()
        {
            _isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer);
            isPressingSpace = Input.GetKey(KeyCode.Space);
            if (isPressingSpace && _isGrounded)
            {
                _canSoundJump = true;
                // Holding Space on the ground keeps pushing the deadline forward; the jump sound
                // then plays on the first Update where Space is up or the player is airborne.
                _jumpTimer = Time.time + jumpDelay;
            }
            else if (_canSoundJump)
            {
                JumpSound();
            }
        }

        void FixedUpdate()
        {
            if (_isGrounded && _jumpTimer > Time.time)
            {
                _rb.velocity = Vector2.up * jumpForce;
                // Clearing the timer means another jump needs Update to arm it again.
                _jumpTimer = 0f;
            }

            if (_rb.velocity.y < 0)
                _rb.velocity += (Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime) * Vector2.up;
            else if (_rb.velocity.y > 0 && !isPressingSpace)
                _rb.velocity += (Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime) * Vector2.up;
        }

        private void LateUpdate()
        {
            _animator.SetBool(Grounded, _isGrounded);
        }

        private void JumpSound()
        {
            _canSoundJump = false;
            if (!MariosBody.IsMarioBig)
                AudioManager.instance.Play("JumpSmall");
            else
                AudioManager.instance.Play("JumpSuper");
        }
    }
}
