/*
 * Serializable record of one fielder throw: target base, thrower position and throwing result,
 * receiver position and catching result, and a backup fielder position. The constructor sets
 * nothing, so every field starts at its enum's zero value.
 */
using System;

namespace Zentenix
{
    [System.Serializable]
    public class BaseballSceneFielderThrowingInfoRawData
    {
        public ConstBaseballCommon.TargetBaseId m_targetBaseId;         //<! 送球先ID
        public ConstBaseballCommon.PosId m_throwPlayerPosId;        //<! 送球側のポジションID
        public ConstBaseballCommon.ThrowingResult m_throwingResult;          //<! 送球結果
        public ConstBaseballCommon.PosId m_catchPlayerPosId;        //<! 捕球側のポジションID
        public ConstBaseballCommon.CatchingResult m_catchingResult;          //<! 捕球結果
        public ConstBaseballCommon.PosId m_backupPlayerPosId;       //<! バックアップ側のポジションID

        public BaseballSceneFielderThrowingInfoRawData()
        {
        }
    }
}
