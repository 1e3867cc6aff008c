using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Monobehaviours.ui
{
    /// <summary>
    /// Shows an integer on a row of Image panels; digitsSprites is indexed by the digit value 0–9.
    /// </summary>
    public abstract class DigitPanel : MonoBehaviour
    {
        public Sprite[] digitsSprites;
        public Image[] digitPanels;
        private int _numberOfPanels;
        /// <summary>
        /// Subclasses apply the change and return the new total to display.
        /// </summary>
        private protected abstract int ChangeAmount(int amountToOperateWith);

        private protected virtual void Start()
        {
            // The panel count is read at Start; updates before Start change no panel, since the
            // count is still 0.
            _numberOfPanels = digitPanels.Length;
        }

        private void SetInitialPanelValue()
        {
            for (var i = 0; i < _numberOfPanels; i++)
            {
                digitPanels[i].sprite = digitsSprites[0];
            }
        }
        

        private protected void SetAmount(int amountToOperateWith)
        {
            var resultAmount = ChangeAmount(amountToOperateWith);
            UpdateDigitPanel(resultAmount);
        }

        private protected void UpdateDigitPanel(int newResultAmount)
        {
            var digitsArray = GetDigitsArayFromNewIntAmount(newResultAmount);
            var lastDigitIndex = digitsArray.Length - 1;
            // Panels past the number's length show 0, e.g. 42 on four panels gives 2, 4, 0, 0 from
            // the first panel.
            for (var digitElement = 0; digitElement < _numberOfPanels; digitElement++)
            {
                var digit = digitElement > lastDigitIndex ? 0 : digitsArray[digitElement];
                ChangeSpriteInDigitCanvasElement(digitElement, digit);
            }
        }
        
        /// <summary>
        /// Splits the amount into its digits, least significant first,
        /// so the first panel shows the units, the next the tens, and so on.
        /// eg: 666
        /// 666 % 10 = 6, 666 / 10 = 66 --> first element added in the list
        /// 66 % 10 = 6, 66 / 10 = 6 --> next element added into the list
        /// 6 % 10 = 6, 6 / 10 = 0 --> last element added into the list, the amount is 0 so we stop
        /// </summary>
        private int[] GetDigitsArayFromNewIntAmount(int newResultAmount)
        {
            var arrayDigit = new List<int>();
            // Zero or a negative amount gives an empty array, so every panel shows 0.
            while (newResultAmount>0)
            {
                arrayDigit.Add(newResultAmount % 10);
                newResultAmount /= 10;
            }
            return arrayDigit.ToArray();
        }

        private void ChangeSpriteInDigitCanvasElement(int digitElement, int imagesIndex)
        {
            digitPanels[digitElement].sprite = digitsSprites[imagesIndex];
        }
    }
}
