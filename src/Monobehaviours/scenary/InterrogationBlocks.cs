/*
 * Question-mark block. It gives out one pooled item per enable, bounces, and adds 100 points. It
 * triggers the "Hitted" animation and keeps upColliderObject active only during the upward phase.
 */
using System.Collections;
using Scriptableobjects;
using UnityEngine;

namespace Monobehaviours.scenary
{
    [RequireComponent(typeof(GameObject))]
    public class InterrogationBlocks : Blocks
    {
        private Animator _animator;
        /// <summary>
        /// The trigger name is hashed once and shared by all instances, so SetTrigger avoids a
        /// string lookup.
        /// </summary>
        private static readonly int Hitted = Animator.StringToHash("Hitted");

        public GameObject _poolObject;
        private ItemsPool _poolScript;

        public GameObject upColliderObject;

        private protected override void Awake()
        {
            base.Awake();
            _animator = GetComponent<Animator>();
            _poolObject = _poolObject.gameObject;
        }
        
        private protected override void Start()
        {
            base.Start();
            _poolScript = _poolObject.GetComponent<ItemsPool>();
        }
        
        private protected override void OnEnable()
        {
            base.OnEnable();
            // Re-enabling the block lets it be hit again after it has been used.
            _canBounce = true;
        }
        
        public override void RespondWhenMarioHitMe()
        {
            QuestionBlockBounce();
        }

        private void QuestionBlockBounce()
        {
            // After the first hit this flag stays false, so later hits do nothing until OnEnable
            // resets it.
            if (!_canBounce) return;

            _canBounce = false;
            // The pooled item is activated at this block's world position.
            _poolScript.SendItemToSpawnPlacePosition(transform);
            StartCoroutine(Bounce());
            ui.GameManager.CallUpdateScoreAction(100);
        }

        private protected override IEnumerator Bounce()
        {
            _animator.SetTrigger(Hitted);
            upColliderObject.SetActive(true);
            yield return StartCoroutine(base.Bounce());
        }

        private protected override IEnumerator BounceDown()
        {
            // The up collider turns off as soon as the downward phase begins, before the base loop
            // runs.
            upColliderObject.SetActive(false);
            return base.BounceDown();
        }
        
    }
}
