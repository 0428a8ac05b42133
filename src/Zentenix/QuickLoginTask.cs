/*
 * Singleton for a quick login that skips the login screen. Awake forces IsEnable to false, so the
 * object is destroyed at once. When an instance survives, isWorking is true from Awake until Start
 * clears it. CoProcessLoginAfter waits for ApplicationCore.OnLogin before importing a login
 * response.
 */
using UnityEngine;
using System.Collections;
using Zentenix.LoginNew.Sequence;
using Zentenix;
using Zentenix.ProtocolService.Param;
using Zentenix.ProtocolService;

namespace Zentenix
{
    /// <summary>
    /// ログイン画面をスキップして、クイックログイン
    /// </summary>
    public class QuickLoginTask : MonoBehaviourSingleton<QuickLoginTask>
    {
        public bool IsEnable;

        [BigHeader("ログイン情報")]
        public string LoginId;
        public string LoginPass;

        [BigHeader("接続先")]
        public string Domain;
        public bool DummyServer;

        bool isWorking;
        /// <summary>
        /// Checks IsExist first, so it returns false without touching Instance when no instance
        /// exists.
        /// </summary>
        public static bool IsWorking { get { return IsExist && Instance.isWorking; } }

        /// <summary>Awake</summary>
        public override void Awake()
        {
            base.Awake();

            // Overwrites the inspector value, so the check below always destroys the object.
            IsEnable = false;

            if (!IsEnable)
            {
                Destroy(this.gameObject);
                return;
            }

            isWorking = true;
        }

        IEnumerator Start()
        {
            isWorking = false;
            yield break;
        }

        private IEnumerator CoProcessLoginAfter(LoginService.Response response)
        {
            yield return MonoBehaviourSingleton<ApplicationCore>.Instance.OnLogin();

            TitleSequence.ImportLoginServiceResponce(response);
        }
    }
}
