/*
 * Turns trigger contacts into player damage. Contact with an enemy shrinks a big player or kills a
 * small one, at most once per damage delay. A cliff trigger always shrinks the player and then
 * calls the static death on the parent's PlayerDeath.
 */
using Monobehaviours.ui;
using UnityEngine;

namespace Monobehaviours.Player
{
    public class DamageControl : MonoBehaviour
    {
        /// <summary>
        /// This is the cooldown in seconds between two enemy hits.
        /// </summary>
        private float _damageDelay = 1.5f;
        private float _damageTimer;
        private PlayerDeath _playerDeath;

        private void Start()
        {
            _playerDeath = GetComponentInParent<PlayerDeath>();
        }

        private void OnEnable()
        {
            // Resetting to zero on enable means the first enemy contact after re-enabling always
            // deals damage.
            _damageTimer = 0;
        }
        
        private void OnTriggerEnter2D(Collider2D other)
        {
            InitDamageWhenIsInTime(other.CompareTag("Enemy"));
            
            if (!other.CompareTag("Cliff")) return;
            SendMessageUpwards("ShrinkMario");
            DieForCliff();
        }
        
        private void OnTriggerStay2D(Collider2D other)
        {
            InitDamageWhenIsInTime(other.CompareTag("Enemy"));
        }
        
        private void InitDamageWhenIsInTime(bool isAnEnemy)
        {
            // For example, a hit at Time.time 10 sets the timer to 11.5. Touches at 11.0 are
            // ignored, and the next one after 11.5 counts. Non-enemy colliders never pass this
            // check.
            if (!(Time.time > _damageTimer) || !isAnEnemy) return;
            AddDamage();
            _damageTimer = Time.time + _damageDelay;
        }

        private void AddDamage()
        {
            if (MariosBody.IsMarioBig)
            {
                SendMessageUpwards("ShrinkMario");
                return;
            }

            DieForEnemies();
        }
        
        private void DieForEnemies()
        {
            _playerDeath.InitMovableDie();
        }

        private void DieForCliff()
        {
            _playerDeath.StaticDie();
        }
    }
}
