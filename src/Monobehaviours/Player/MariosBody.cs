/*
 * Tracks whether the player is big and reshapes its colliders to match. Touching a Mushroom plays
 * the power-up sound, sets the big head values, flags the animator, switches to the big box
 * collider and raises the arm collider used for the flag. ShrinkMario does the reverse with small
 * values. The static IsMarioBig is copied from the animator's isBig bool, and the jump sound and
 * flag timeline choices read it.
 */
using Audio;
using UnityEngine;

namespace Monobehaviours.Player
{
    public class MariosBody : MonoBehaviour
    {
        public Animator _animator;
        private static readonly int IsBig = Animator.StringToHash("isBig");
        private static bool _isMarioBig;
        private CircleCollider2D _headCollider;
        private float _xOffsetHead, _yOffsetHead, _radiusHead;
        private BoxCollider2D _boxColliderBig;
        private BoxCollider2D _boxColliderLittle;
        private CircleCollider2D _armColliderForFlag;

        public static bool IsMarioBig => _isMarioBig;

        private void Awake()
        {
            // The colliders are taken by index, so the first child circle must be the head and the
            // second the arm, and the first and second boxes on this object must be the small and
            // big bodies.
            _headCollider = GetComponentsInChildren<CircleCollider2D>()[0];
            _boxColliderLittle = GetComponents<BoxCollider2D>()[0];
            _boxColliderBig = GetComponents<BoxCollider2D>()[1];
            _armColliderForFlag = GetComponentsInChildren<CircleCollider2D>()[1];
            // A new player starts at its animator's size; the static flag must not keep the last one's.
            ChangeIfMarioIsBigForBlocks();
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            if (!other.gameObject.CompareTag("Mushroom")) return;
            AudioManager.instance.Play("PowerUp");
            // The head values are only stored here; ConfigurateMarioHeadCollider applies them, so
            // they must be set before the size change call.
            SetBigHeadSize();
            ConfigurateComponentsWhenMarioChangeSize(true);
            ChangeBetweenColliders(_boxColliderBig, _boxColliderLittle);
            _armColliderForFlag.offset = new Vector2(_armColliderForFlag.offset.x, 1.5f);
        }

        private void SetBigHeadSize()
        {
            const float setXOffsetHead = 0.008f;
            const float setYOffsetHead = 1.44f;
            const float setRadiusHead = 0.26f;
            _xOffsetHead = setXOffsetHead;
            _yOffsetHead = setYOffsetHead;
            _radiusHead = setRadiusHead;
        }

        private void ConfigurateComponentsWhenMarioChangeSize(bool isBig)
        {
            _animator.SetBool(IsBig, isBig);
            ChangeIfMarioIsBigForBlocks();
            ConfigurateMarioHeadCollider();
        }
        
        private void ChangeBetweenColliders
            (BoxCollider2D newActualCollider, BoxCollider2D colliderIsReplaced)
        {
            newActualCollider.enabled = true;
            colliderIsReplaced.enabled = false;
        }

        private void ChangeIfMarioIsBigForBlocks()
        {
            // The flag follows the animator rather than the argument passed to the size change, so
            // the two agree only because the bool is set just before this call.
            _isMarioBig = _animator.GetBool(IsBig);
        }

        private void ConfigurateMarioHeadCollider()
        {
            _headCollider.offset = new Vector2(_xOffsetHead, _yOffsetHead);
            _headCollider.radius = _radiusHead;
        }

        private void ShrinkMario()
        {
            SetLittleHeadSize();
            ConfigurateComponentsWhenMarioChangeSize(false);
            ChangeBetweenColliders(_boxColliderLittle, _boxColliderBig);
            _armColliderForFlag.offset = new Vector2(_armColliderForFlag.offset.x, 0.44f);
        }

        private void SetLittleHeadSize()
        {
            const float setXOffsetHead = -0.008f;
            const float setYOffsetHead = 0.56f;
            const float setRadiusHead = 0.09f;
            _xOffsetHead = setXOffsetHead;
            _yOffsetHead = setYOffsetHead;
            _radiusHead = setRadiusHead;
        }
    }
}
