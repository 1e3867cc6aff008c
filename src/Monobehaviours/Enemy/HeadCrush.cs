/*
 * Handles the stomp on an enemy's head: a contact from a Foot-tagged collider whose normal points
 * down bounces the player, hands this position to the point pool, adds 200 points and sends Crush
 * up to the enemy.
 */
using Monobehaviours.scenary;
using Monobehaviours.ui;
using UnityEngine;

namespace Monobehaviours.Enemy
{
    public class HeadCrush : MonoBehaviour
    {
        private ItemsPool _pointImg;

        private void Start()
        {
            _pointImg = GameObject.FindGameObjectWithTag("PointPool").GetComponent<ItemsPool>();
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            if (!other.collider.gameObject.CompareTag("Foot")) return;
            if (!(other.GetContact(0).normal.y < 0)) return;
            var playerRb = other.collider.gameObject.GetComponentInParent<Rigidbody2D>();
            // Clearing the vertical speed first makes the 10-unit impulse give the same bounce
            // however fast the player was falling.
            playerRb.velocity = new Vector2(playerRb.velocity.x, 0f);
            playerRb.AddForce(Vector2.up * 10f, ForceMode2D.Impulse);
            _pointImg.SendItemToSpawnPlacePosition(transform);
            GameManager.CallUpdateScoreAction(200);
            SendMessageUpwards("Crush");
        }
    }
}
