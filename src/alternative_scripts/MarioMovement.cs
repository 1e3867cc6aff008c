/*
 * Moves a 2D character by setting its horizontal velocity directly and jumps with an impulse;
 * holding Jump adds lift for up to jumpTime seconds, so longer presses jump higher.
 */
using UnityEngine;

namespace alternative_scripts
{
    public class MarioMovement : MonoBehaviour
    {
        private Vector2 _horizontalMovement;
        private float _moveInput;
        private Rigidbody2D _rigitBody;
        private Animator _animator;
        public float speed = 5f;
        private static readonly int Idle = Animator.StringToHash("Idle");

        public float jumpForce = 6f;
        public Transform groundCheck;
        public LayerMask groundLayer;
        private bool _isGrounded;
        public float groundCheckRadius;

        public float jumpTime;
        private float _jumpTimeCounter;
        private bool _isJumping;

        private void Awake()
        {
            _rigitBody = GetComponent<Rigidbody2D>();
            _animator = GetComponent<Animator>();
        }

        void Update()
        {
            // Grounded when any collider on groundLayer overlaps the circle at groundCheck.
            _isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius,groundLayer);

            if(Input.GetButtonDown("Jump") && _isGrounded)
            {
                _isJumping = true;
                _jumpTimeCounter = jumpTime;
                _rigitBody.AddForce(Vector2.up * jumpForce,ForceMode2D.Impulse);
            }
            if(_isJumping && Input.GetButton("Jump"))
            {
                // Lift is added only while the counter is positive; once it drops below 0 the jump
                // ends, and at exactly 0 nothing happens until Jump is released.
                if (_jumpTimeCounter > 0)
                {
                    // An extra impulse of jumpForce a second while held, so height grows with hold
                    // time up to jumpTime, whatever the frame rate.
                    _rigitBody.AddForce(Vector2.up * jumpForce * Time.deltaTime,ForceMode2D.Impulse);
                    _jumpTimeCounter -= Time.deltaTime;
                }
                else if(_jumpTimeCounter < 0f)
                {
                    _isJumping = false;
                }
            }
            if(Input.GetButtonUp("Jump"))
                _isJumping = false;
        }

        private void FixedUpdate()
        {
            _moveInput = Input.GetAxisRaw("Horizontal");
            _horizontalMovement = new Vector2(_moveInput,0);
            Flip(_moveInput);
            // With y zero the normalized x is -1, 0 or 1, so any input gives full speed, e.g. -0.3
            // gives -5 at speed 5; zero input stops horizontal motion at once.
            _rigitBody.velocity = new Vector2(speed * _horizontalMovement.normalized.x, _rigitBody.velocity.y);


        }

        private void LateUpdate()
        {
            // Idle is true only while there is no horizontal input.
            _animator.SetBool(Idle,_horizontalMovement == Vector2.zero);
        }

        private void Flip(float moveInputValue)
        {
            // Zero input counts as facing right, so releasing the keys turns the character back to
            // the right.
            transform.eulerAngles = moveInputValue >= 0 ? Vector3.zero : new Vector3(0,180,0);
        }
        
        private void SetSpeedValue(bool isRunning)
        {
            // Running uses speed 5 and jump force 8; otherwise 2.5 and 6.
            speed = isRunning ? 5 : 2.5f;
            jumpForce = isRunning ? 8 : 6; 
           
        }
        
    }
}
