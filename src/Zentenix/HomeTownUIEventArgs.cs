/*
 * Carries a hometown UI event type and an optional payload object, which is null when omitted.
 */
using System;
namespace Zentenix
{
    public class HomeTownUIEventArgs : EventArgs
    {
        public HomeTownUIEventType type;
        public object data;

        public HomeTownUIEventArgs(HomeTownUIEventType type, object data = null)
        {
            this.type = type;
            this.data = data;
        }
    }
}
