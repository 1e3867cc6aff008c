/*
 * Moves the player left and right from the raw Horizontal axis. Update reads input, flips the
 * sprite by negating scale x and picks a speed; FixedUpdate applies that speed to the body's x
 * velocity, and LateUpdate feeds the absolute x speed to the animator. Holding Left Shift on the
 * ground eases the speed up toward maxSpeed, in the air the current speed is held, and otherwise
 * it eases back to initialSpeed. Grounding comes from MarioVerticalController's static flag.
 */
using UnityEngine;

namespace Monobehaviours.Player
{
    public class MarioHorizontalController : MonoBehaviour
    {
        [Header("Horizontal Movement")] 
        public float speed = 3f;

        public float initialSpeed = 3f;
        public float maxSpeed = 10f;

        private Vector2 _direction;
        private bool _facingRight = true;
        private float _lerpTime = 1f;
        private float _currentIncreseLerpTime;
        private float _currentDecreaseLerpTime;
        private float _interpolatedSpeed = 3f;

        [Header("References")] 
        private Rigidbody2D _rigidBody;
        public Animator _animator;
        private static readonly int Horizontal = Animator.StringToHash("horizontal");

        private void Awake()
        {
            _rigidBody = GetComponent<Rigidbody2D>();
        }

        void Start()
        {
            transform.position = Monobehaviours.ui.GameManager.RespawnPosition;
        }

        void Update()
        {
            var horizontalInput = Input.GetAxisRaw("Horizontal");
            _direction = new Vector2(horizontalInput, 0f);

            if (NeedFlip(horizontalInput))
                Flip();
            speed = SetSpeedValue();
        }

        private void FixedUpdate()
        {
            // Normalizing turns any non-zero input into -1 or 1, so the speed does not depend on
            // how far the axis is pushed.
            var velocity = _direction.normalized.x * speed;
            _rigidBody.velocity = new Vector2(velocity, _rigidBody.velocity.y);
        }

        private void LateUpdate()
        {
            _animator.SetFloat(Horizontal, Mathf.Abs(_rigidBody.velocity.x));
        }

        private bool NeedFlip(float horizontalInput)
        {
            if (horizontalInput < 0f && _facingRight)
                return true;
            if (horizontalInput > 0f && !_facingRight)
                return true;
            return false;
        }

        private void Flip()
        {
            _facingRight = !_facingRight;
            var localScaleX = transform.localScale.x * -1f;
            transform.localScale = new Vector3(localScaleX, transform.localScale.y, transform.localScale.z);
        }

        private float SetSpeedValue()
        {
            if (Input.GetKey(KeyCode.LeftShift) && MarioVerticalController.IsGrounded)
            {
                _currentDecreaseLerpTime = 0f;
                // Doubling the timer with _lerpTime at 1 means full speed is reached after half a
                // second of holding Shift.
                _currentIncreseLerpTime += Time.deltaTime * 2f;
                return InterpolateSpeed(initialSpeed, maxSpeed, _currentIncreseLerpTime);
            }

            if (Input.GetKey(KeyCode.LeftShift) && !MarioVerticalController.IsGrounded) 
                return _interpolatedSpeed;

            _currentIncreseLerpTime = 0f;
            _currentDecreaseLerpTime += Time.deltaTime;
            // The start value is the last interpolated speed, which this call overwrites, so each
            // frame eases from the new speed and the drop is faster than one smoothstep curve;
            // once the timer passes 1 the result is exactly initialSpeed.
            return InterpolateSpeed(_interpolatedSpeed, initialSpeed, _currentDecreaseLerpTime);
        }

        private float InterpolateSpeed(float actualSpeed, float desiredSpeed, float currentLerpTime)
        {
            if (currentLerpTime > _lerpTime) 
                currentLerpTime = _lerpTime;
            var timeToLerp = currentLerpTime / _lerpTime;
            // Smoothstep: t = 0.25 gives 0.15625, so with speeds 3 and 10 the result is 3 + 7 ×
            // 0.15625 ≈ 4.09.
            timeToLerp = timeToLerp * timeToLerp * (3f - 2f * timeToLerp);
            _interpolatedSpeed = Mathf.Lerp(actualSpeed, desiredSpeed, timeToLerp);
            return _interpolatedSpeed;
        }
    }
}
