/*
 * Drives a pooled walking enemy: it moves at a constant speed and turns around when a ray meets
 * ground ahead or another enemy just in front. When crushed it stops and hides its children, and
 * after 0.6 seconds it deactivates itself so the pool can hand it out again. Crush arrives as a
 * message sent upward from child hit detectors. OnEnable resets speed, direction, collider,
 * animator and children each time the pool reactivates the enemy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Monobehaviours.Enemy
{
    public class EnemyAI : MonoBehaviour
    {

        private Rigidbody2D _rigidBody;
        private Animator _animator;
        public float speed;
        public LayerMask groundLayer;
        public LayerMask enemyLayer;
        public float rayWallAware = 0.5f;
        private Vector2 _direction;
        private bool _isDead;
        private static readonly int IsDead = Animator.StringToHash("IsDead");
        /// <summary>
        /// Filled once in Awake, so children added later are never hidden or shown.
        /// </summary>
        private List<GameObject> _childrensObjects;
        private CircleCollider2D _colliderEnemy;
        public float timeBeforeDestroy = 1f;
        
        private void Awake()
        {
            _rigidBody = GetComponent<Rigidbody2D>();
            _colliderEnemy = GetComponent<CircleCollider2D>();
            _animator = GetComponent<Animator>();
            FillChildrenList();
        }

        private void OnEnable()
        {
            SetAnimatorRespectEnemyIsDead(false);
            _colliderEnemy.enabled = true;
            speed = 1.5f;
            _direction = Vector2.left;
            // The scale x is forced to -1 so the sprite faces left, matching that direction.
            transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
            SetActiveChildren(true);
        }

        private void FillChildrenList()
        {
            _childrensObjects = new List<GameObject>();
            if (transform.childCount <= 0) return;
            foreach (Transform children in transform) _childrensObjects.Add(children.gameObject);
        }

        public void Crush()
        {
            speed = 0f;
            SetAnimatorRespectEnemyIsDead(true);
            SetActiveChildren(false);
            // The delay lets the death animation play before the enemy vanishes; the IsDead flag
            // set just above already stops the turn checks in Update.
            Invoke(nameof(DesactiveObject), 0.6f);
        }

        private void SetActiveChildren(bool isActive)
        {
            if (_childrensObjects.Count <= 0) return;
            foreach (var g in _childrensObjects)
            {
                g.SetActive(isActive);
            }
        }

        private void DesactiveObject()
        {
            _colliderEnemy.enabled = false;
            gameObject.SetActive(false);
        }

        private void SetAnimatorRespectEnemyIsDead(bool enemyIsDead)
        {
            _isDead = enemyIsDead;
            _animator.SetBool(IsDead, _isDead);
        }

        void Update()
        {
            if (_isDead) return;
            // The enemy ray starts half a unit ahead in the walking direction and reaches 0.2
            // further, while the ground ray below starts at the centre and reaches rayWallAware.
            var anotherEnemy = Physics2D.Raycast(new Vector2(
                    transform.position.x + 0.5f * _direction.x, transform.position.y), _direction, 0.2f, enemyLayer);
            if (Physics2D.Raycast(transform.position, _direction, rayWallAware, groundLayer) || anotherEnemy)
                Flip();
        }

        void FixedUpdate()
        {
            // Only the x speed is set, so gravity and impulses such as the block hit's upward push
            // still act vertically.
            _rigidBody.velocity = new Vector2(speed * _direction.x, _rigidBody.velocity.y);
        }

        private void Flip()
        {
            _direction *= -1f;
            var newScale = transform.localScale;
            newScale = new Vector3(newScale.x * -1f, newScale.y, newScale.z);
            transform.localScale = newScale;
        }
    }
}
