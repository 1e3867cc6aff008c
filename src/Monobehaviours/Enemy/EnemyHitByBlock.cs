/*
 * When an object tagged Block enters this child's trigger, the parent enemy gets an upward impulse
 * of 5, 200 points are added, and Crush is sent up the hierarchy to the enemy's movement script.
 */
using Monobehaviours.ui;
using UnityEngine;

namespace Monobehaviours.Enemy
{
    public class EnemyHitByBlock : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (!other.CompareTag("Block")) return;
            var jump = new Vector2(0f, 5f);
            gameObject.transform.parent.GetComponent<Rigidbody2D>().AddForce(jump, ForceMode2D.Impulse);
            GameManager.CallUpdateScoreAction(200);
            SendMessageUpwards("Crush");
        }
    }
}
