/*
 * A Unity component whose public fields hold debug values for the event screen: a use flag, an
 * event info response, a status, remaining bonus seconds and a bonus rate, the last three starting
 * at -1.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// 撃投JPデバッグ用クラス。
    /// </summary>
    public class GekitoJapanDebugParam : MonoBehaviour
    {
        public bool UseDebugParam = false;

        public GetExciteMatchEventInfo.Response EventInfoResp;
        public int status = -1;
        public int BonusTimeRestSec = -1;
        public float BonusRate = -1;
        void Start()
        {
            // Start replaces any response set in the Inspector with a new one that has status 0
            // and three default conditions.
            EventInfoResp = new GetExciteMatchEventInfo.Response();
            EventInfoResp.status = 0;
            EventInfoResp.conditions = new List<ExciteMatchCondition>();
            EventInfoResp.conditions.Add(new ExciteMatchCondition());
            EventInfoResp.conditions.Add(new ExciteMatchCondition());
            EventInfoResp.conditions.Add(new ExciteMatchCondition());
        }
    }

}
