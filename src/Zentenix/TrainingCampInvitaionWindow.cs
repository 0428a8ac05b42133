/*
 * Empty MonoBehaviourExtends component type that declares no members of its own.
 */
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class TrainingCampInvitaionWindow : MonoBehaviourExtends
    {
    }
}
