/*
 * Shows the coin total on digit panels: each UpdateCoins event from GameManager adds coins through
 * AddOneCoin and redraws the panel with the resulting total.
 */
using UnityEngine;

namespace Monobehaviours.ui
{
    public class CoinPanel : PersistantDigitPanel
    {
        private protected override void Start()
        {
            base.Start();
            ReloadPreviousAmountInPanelToStartLevel(GameManager.CoinAmount);
        }

        private protected override void SetActionDelegateOfGameManager()
        {
            GameManager.UpdateCoins += SetAmount;
        }

        private protected override int ChangeAmount(int amountToOperateWith)
        {
            // AddOneCoin turns any amount above 1 into 1, so UpdateCoins(5) adds one coin, and the
            // total read back may have wrapped to 0.
            GameManager.AddOneCoin(amountToOperateWith);
            return GameManager.CoinAmount;
        }

        private protected override void OnDestroy()
        {
            GameManager.UpdateCoins -= SetAmount;
        }
    }
}
