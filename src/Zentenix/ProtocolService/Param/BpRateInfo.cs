/*
 * A serializable set of a useBP integer, three integer magnifications for team power, skill
 * material and yp, and a rivalAppear string.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BpRateInfo
    {
        public Int32 useBP;
        public Int32 teamPowerMagnification;
        public Int32 skillMaterialMagnification;
        public Int32 ypMagnification;
        public String rivalAppear;
    }
}
