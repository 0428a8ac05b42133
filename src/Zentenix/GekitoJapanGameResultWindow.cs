/*
 * Declares a match result window that adds no behaviour to AppUIWindow and only forwards its
 * parent and object with fixed flags.
 */
using System;
using ProtocolStartExciteMatchEventGame = Zentenix.ProtocolService.StartExciteMatchEventGame;

namespace Zentenix
{
    public class GekitoJapanGameResultWindow : AppUIWindow
    {
        public GekitoJapanGameResultWindow(AppUIControl parent, UnityEngine.GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true)
        {
        }
    }
}
