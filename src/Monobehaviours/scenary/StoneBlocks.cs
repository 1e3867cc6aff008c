/*
 * Brick block. When hit, a big player breaks it: particles and the "BreakBlock" sound play, the
 * sprite and colliders turn off, and the object deactivates after a delay. A small player only
 * makes it bounce. OnEnable restores the sprite and both colliders so a deactivated block comes
 * back whole.
 */
using System;
using System.Collections;
using Audio;
using Monobehaviours.Player;
using UnityEngine;

namespace Monobehaviours.scenary
{
    public class StoneBlocks : Blocks
    {
        /// <summary>
        /// The static delegate is reassigned on every hit just before it is invoked.
        /// </summary>
        private static Action _onRespondMarioHitMe;
        private ParticleSystem _breakParticles;
        private SpriteRenderer _sprite;
        private BoxCollider2D _colliderForGround;
        private BoxCollider2D _childrenCollider;

        public GameObject upColliderObject;

        private protected override void Awake()
        {
            base.Awake();
            _breakParticles = GetComponentInChildren<ParticleSystem>();
            _sprite = GetComponent<SpriteRenderer>();
            _colliderForGround = GetComponent<BoxCollider2D>();
            // GetComponentsInChildren lists this object's own components first, and element 1 is
            // the second BoxCollider2D found.
            _childrenCollider = GetComponentsInChildren<BoxCollider2D>()[1];
        }
        
        private protected override void OnEnable()
        {
            base.OnEnable();
            _sprite.enabled = true;
            _childrenCollider.enabled = true;
            _colliderForGround.enabled = true;
        }
        
        public override void RespondWhenMarioHitMe()
        {
            _onRespondMarioHitMe = MariosBody.IsMarioBig ? InitDestroyProcess : InitBounce;
            _onRespondMarioHitMe?.Invoke();
        }

        private void InitBounce()
        {
            upColliderObject.SetActive(true);
            StartCoroutine(Bounce());
        }

        private protected override IEnumerator BounceDown()
        {
            // Clearing the up collider at the start of the downward phase keeps it active only
            // while the block rises.
            upColliderObject.SetActive(false);
            return base.BounceDown();
        }

        private void InitDestroyProcess()
        {
            StartCoroutine(DestroyBlock());
        }

        private IEnumerator DestroyBlock()
        {
            upColliderObject.SetActive(true);
            AudioManager.instance.Play("BreakBlock");
            _breakParticles.Play();
            _sprite.enabled = false;
            _childrenCollider.enabled = false;
            _colliderForGround.enabled = false;
            
            // With a particle lifetime of 1 second, the block is deactivated 0.4 seconds after
            // breaking.
            yield return new WaitForSeconds(_breakParticles.main.startLifetime.constantMax - 0.6f);
            upColliderObject.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
