/*
 * Level countdown panel. Start copies timeStart into GameManager.Time. While timeStart stays above
 * 0, Update shows the whole-second value and keeps GameManager.Time in sync.
 */
using UnityEngine;

namespace Monobehaviours.ui
{
    public class TimePanel : DigitPanel
    {
        public float timeStart;

        private protected override void Start()
        {
            base.Start();
            GameManager.Time = timeStart;
        }
        
        private protected override int ChangeAmount(int amountToOperateWith)
        {
            return CountDownn();
        }

        private void Update()
        {
            
            if (timeStart > 0)
            {
                SetAmount((int)timeStart);
                GameManager.Time = timeStart;
            }
        }
        
        private int CountDownn()
        {
            const float countDownMultiplier = 3;
            // Each call subtracts three times deltaTime. At 0.02 s per frame that is 0.06, so 400
            // units would last about 133 seconds if this were called once per frame.
            timeStart -= Time.deltaTime* countDownMultiplier;
            return (int)timeStart;
        }
    }
}
