/*
 * Holds the same three PlayerParam fields as BattingOrderAptitude, under a separate type.
 */
using System;
using UnityEngine;

namespace Zentenix.ProtocolService.Param
{
    [Serializable]
    public class BattingOrderProper
    {
        public PlayerParam top;
        public PlayerParam cleanup;
        public PlayerParam bottom;
    }
}
