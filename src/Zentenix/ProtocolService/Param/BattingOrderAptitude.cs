/*
 * A serializable trio of PlayerParam values for the top, cleanup and bottom of a batting order.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BattingOrderAptitude
    {
        public PlayerParam top;
        public PlayerParam cleanup;
        public PlayerParam bottom;
    }
}
