using UnityEngine;
using Zentenix.Balance;
using Zentenix.Define;
using Zentenix.Define.Text;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.ErrorCode;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// Has no members of its own.
    /// </summary>
    public class TrainingCampInvitaionWindow : MonoBehaviourExtends
    {
    }
}
