/*
 * Holds inspector references for a debug login step's UI: a panel, a host list, id and password
 * fields, and several buttons. It adds no behaviour to SequenceBase.
 */
using System;
using UnityEngine;

namespace Zentenix.LoginNew.Sequence
{
    [Serializable]
    public class DebugLoginSequence : SequenceBase
    {
        public UIPanel Panel;
        public UIToggle LoginTypeNormalToggle;
        public UIPopupList HostsPopupList;
        public UIInput LoginIdInput;
        public UIInput PasswordInput;
        public UIButton LoginButton;
        public UIButton AutoSaveButton;
        public UILabel AutoSaveLabel;
        public UIButton ClearCustomerCodeButton;
    }
}
