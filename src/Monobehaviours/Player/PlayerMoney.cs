/*
 * When a Coin-tagged trigger is entered, adds 200 points and one coin through GameManager's static
 * calls.
 */
using Monobehaviours.ui;
using UnityEngine;

namespace Monobehaviours.Player
{
    public class PlayerMoney : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (!other.CompareTag("Coin")) return;
            GameManager.CallUpdateScoreAction(200);
            GameManager.CallUpdateCoinAction(1);
        }
    }
}
