/*
 * Score panel that shows the stored GameManager.Score at start and updates through the
 * GameManager.UpdateScore event.
 */
namespace Monobehaviours.ui
{
    public class ScorePanel : PersistantDigitPanel
    {
        private protected override void Start()
        {
            base.Start();
            ReloadPreviousAmountInPanelToStartLevel(GameManager.Score);
        }
        
        private protected override void SetActionDelegateOfGameManager()
        {
            // SetAmount is added here and removed in OnDestroy, so a destroyed panel is not left
            // subscribed.
            GameManager.UpdateScore += SetAmount;
        }

        private protected override int ChangeAmount(int amountToOperateWith)
        {
            // The amount is applied to the shared score, and the total is returned to the panel.
            GameManager.ChangeScoreAmount(amountToOperateWith);
            return GameManager.Score;
        }

        private protected override void OnDestroy()
        {
            GameManager.UpdateScore -= SetAmount;
        }
    }
}
