/*
 * A serializable build cost made of four integer amounts (ap, vm, mp and kyoutouStar) and a
 * compTime string.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BuildCost
    {
        public Int32 ap;
        public Int32 vm;
        public Int32 mp;
        public Int32 kyoutouStar;
        public String compTime;
    }
}
