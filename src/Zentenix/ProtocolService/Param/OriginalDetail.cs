/*
 * A serializable original entry with a 64-bit originalId, a name, integer img and homeTown values,
 * and a birthDay string.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class OriginalDetail
    {
        public Int64 originalId;
        public String name;
        public Int32 img;
        public Int32 homeTown;
        public String birthDay;
    }
}
