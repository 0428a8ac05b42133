/*
 * Detects the first at-bat of each new half-inning. Enabled compares the current at-bat's inning
 * number and side with the pair saved by the last Exit. CoPlay does nothing, and Exit saves the
 * new pair, so the event fires once per half-inning.
 */
using System.Collections;

namespace Zentenix
{
    /// <summary>
    /// 回が開いたことを感知して発行される通知
    /// CurrentInningOpenをChangeInningOpenに変更
    /// </summary>
    public class BaseballSceneEventInningOpen : BaseballSceneEvent
    {
        #region Enabled

        public override bool Enabled
        {
            get
            {
                BaseballSceneAtBatData atbatData = data.CurrentAtBatData;

                if (currentInningNumber != atbatData.InningNo ||
                    currentInningSide != atbatData.InningSide)
                {
                    return true;
                }

                return false;
            }
        }

        #endregion

        #region 状態格納用

        int currentInningNumber;
        ConstBaseballCommon.InningSide currentInningSide;

        #endregion

        public override void Reset()
        {
            // The values -1 and None make the first check after Reset true for any at-bat that
            // does not carry that exact pair, so the opening half-inning is detected.
            currentInningNumber = -1;
            currentInningSide = ConstBaseballCommon.InningSide.None;
        }

        public override void Enter()
        {
        }

        protected override IEnumerator CoPlay()
        {
            yield break;
        }

        public override void Exit()
        {
            BaseballSceneAtBatData atbatData = data.CurrentAtBatData;
            currentInningNumber = atbatData.InningNo;
            currentInningSide = atbatData.InningSide;
        }
    }
}
