/*
 * Base for digit panels whose value carries across levels. After the base Start, it subscribes to
 * a GameManager event through the subclass, which must also unsubscribe in OnDestroy.
 */
namespace Monobehaviours.ui
{
    public abstract class PersistantDigitPanel: DigitPanel
    {
        private protected override void Start()
        {
            base.Start();
            SetActionDelegateOfGameManager();
        }

        private protected void ReloadPreviousAmountInPanelToStartLevel(int amountToReload)
        {
            UpdateDigitPanel(amountToReload);
        }

        private protected abstract void SetActionDelegateOfGameManager();
        private protected abstract void OnDestroy();
    }
}
