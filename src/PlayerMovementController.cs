/*
 * Moves a 2D character with forces: Update reads the input and ground contact, and FixedUpdate
 * applies running force, buffered jumps and the drag and gravity settings. A jump press is
 * remembered for jumpDelay seconds, so it still fires if the character lands within that time.
 * Landing and jumping each start a short squash-and-stretch of characterHolder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovementController : MonoBehaviour
{
    #region Variables

    //Components

    [Header("Components")] public Rigidbody2D rb;
    public Animator animator;
    public LayerMask groundLayer;
    public GameObject characterHolder;

    [Header("Horizontal Movement")] public float moveSpeed = 10f;
    public Vector2 direction;
    private bool facingRight = true;

    [Header("Vertical Movement")] public float jumpSpeed = 15f;
    public float jumpDelay = 0.25f; //time of reaction to jump key
    /// <summary>
    /// Time until which a jump press stays valid; e.g. a press at 3.0 s with jumpDelay 0.25 can
    /// jump on any physics step before 3.25 s while grounded.
    /// </summary>
    private float jumpTimer;

    [Header("Physics")] public float maxSpeed = 7f; //developer chooses this
    public float linearDrag = 4f; //player stopping friction
    public float gravity = 1f; //gravity scale
    public float fallMultiplier = 5f;

    [Header("Collision")] public bool onGround = false;
    public float groundLength = 0.6f;
    /// <summary>
    /// Ground rays start at the position plus and minus this offset, e.g. (0.3, 0, 0) casts one
    /// under each side.
    /// </summary>
    public Vector3 colliderOffset;

    #endregion

    #region Update Methods

    private void Update()
    {
        bool wasOnGround = onGround;
        onGround = Physics2D.Raycast(transform.position + colliderOffset, Vector2.down, groundLength, groundLayer) || 
            Physics2D.Raycast(transform.position- colliderOffset, Vector2.down, groundLength, groundLayer);
        animator.SetBool("Idle",onGround);
        // Only the frame that goes from air to ground starts the landing squash.
        if (!wasOnGround && onGround)
        {
            StartCoroutine(JumpSqueeze(1.25f, 0.8f, 0.05f));
        }

        if (Input.GetButtonDown("Jump"))
        {
            jumpTimer = Time.time + jumpDelay;
        }
        
        direction = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        
    }
    private void FixedUpdate()
    {
        MoveCharacter(direction.x);

        if (jumpTimer > Time.time && onGround)
        {
            Jump();
        }

        ModifyPhysics();
    }

   
    #endregion

    #region Private Methods

    private void MoveCharacter(float horizontal)
    {
        rb.AddForce(Vector2.right * horizontal * moveSpeed);
        animator.SetBool("isRunning",horizontal != 0);

        if ((horizontal > 0 && !facingRight) || (horizontal < 0 && facingRight))
        {
            Flip();
        }

        // Caps only horizontal speed, keeping its sign, e.g. -9 with maxSpeed 7 becomes -7.
        if (Mathf.Abs(rb.velocity.x) > maxSpeed)
        {
            rb.velocity = new Vector2(Mathf.Sign(rb.velocity.x) * maxSpeed, rb.velocity.y);
        }
    }

    private void Jump()
    {
        // Zeroing vertical speed first makes every jump the same height, whatever the character
        // was doing before.
        rb.velocity = new Vector2(rb.velocity.x, 0);
        rb.AddForce(Vector2.up * jumpSpeed,ForceMode2D.Impulse);
        // Clearing the timer makes one press give one jump.
        jumpTimer = 0;
        StartCoroutine(JumpSqueeze(0.5f, 1.2f, 0.1f));
    }
    private void ModifyPhysics()
    {
        bool changingDirections = (direction.x > 0 && rb.velocity.x < 0) || (direction.x < 0 && rb.velocity.x > 0);

        if (onGround)
        {
            // On the ground, drag brakes when input is small (below 0.4) or points against the
            // motion; pushing along the motion runs without drag. Gravity is off while grounded.
            if (Mathf.Abs(direction.x) < 0.4f || changingDirections)
            {
                rb.drag = linearDrag;
            }
            else
            {
                rb.drag = 0f;
            }

            rb.gravityScale = 0;
        }
        else
        {
            rb.gravityScale = gravity;
            // In the air drag is 15% of linearDrag, e.g. 4 gives 0.6.
            rb.drag = linearDrag * 0.15f;
            if (rb.velocity.y < 0)
            {
                rb.gravityScale = gravity * fallMultiplier;
            }
            else if (rb.velocity.y > 0 && !Input.GetButton("Jump"))
            {
                // Releasing Jump while rising uses half the fall multiplier, e.g. gravity 1 and
                // fallMultiplier 5 give 2.5, so short taps give low jumps; falling uses the full
                // 5.
                rb.gravityScale = (gravity * (fallMultiplier / 2));
            }
        }
    }
    private void Flip()
    {
        facingRight = !facingRight;
        transform.rotation = Quaternion.Euler(0, facingRight?0:180, 0);
        
    }
    private IEnumerator JumpSqueeze(float xSqueeze, float ySqueeze, float seconds)
    {
        // Always returns to scale (1, 1, 1), not to the scale held before the squash.
        Vector3 originalSize = Vector3.one;
        Vector3 newSize = new Vector3(xSqueeze,ySqueeze,originalSize.z);
        float t = 0f;
        while (t <= 1f)
        {
            t += Time.deltaTime / seconds;
            // Vector3.Lerp clamps t, so the last step of each half lands exactly on its target
            // size; each half lasts about the given seconds.
            characterHolder.transform.localScale = Vector3.Lerp(originalSize, newSize, t);
            yield return null;
        }
        t= 0f;
        while (t <= 1f)
        {
            t += Time.deltaTime / seconds;
            characterHolder.transform.localScale = Vector3.Lerp(newSize, originalSize, t);
            yield return null;
        }
    }
    #endregion
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position+colliderOffset, transform.position+colliderOffset+Vector3.down*groundLength);
        Gizmos.DrawLine(transform.position-colliderOffset, transform.position-colliderOffset+Vector3.down*groundLength);
    }

}
