/*
 * Runs the login-bonus scene. It fetches the bonus lists from the server and plays each bonus one
 * after another. Each bonus plays as an info dialog followed by a reward panel, and each step is
 * awaited. The normal bonus goes first, then the other bonuses in priority order. At the end the
 * scene sends the present request. The isExit flag is shared between Start, the server callbacks
 * and the exit button, and serves as a "done" signal that Start polls frame by frame. Once the
 * data has arrived, the exit button and the close-finish handler are wired, and the close-finish
 * handler ends the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.LoginBonus;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class LoginBonusSceneWorker : SceneWorker
    {
        public GameObject NormalBonusPanel;
        public GameObject SpecialBonusPanel;
        public GameObject EventBonusPanel;
        public GameObject PlatinumBonusPanel;

        public UIButtonCustom ExitButton;

        private List<LoginBonusinfo> normalBonusList = new List<LoginBonusinfo>();
        /// <summary>
        /// Replaced by the server's list, sorted by ascending priority, once the list request
        /// succeeds.
        /// </summary>
        private List<LoginBonusinfo> otherBonusList = new List<LoginBonusinfo>();

        /// <summary>
        /// Set by the list response, by the present response and by the exit button. Start resets
        /// it before each wait so an earlier signal does not count.
        /// </summary>
        private bool isExit = false;

        IEnumerator Start()
        {
            var tpWorker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (tpWorker != null) tpWorker.HelpButton.Pop();

            // The callback runs on success and on error alike, so Start always proceeds. After an
            // error both lists stay empty, nothing is shown, and the present request is still
            // sent.
            RequestGetLoginBonusList((response) => { isExit = true; });

            while (!isExit) yield return null;
            // The exit button is wired only after the lists have arrived, so pressing it cannot
            // end the wait above early.
            OnFadeInFinish();
            isExit = false;

            LoginBonusInfoDialog bonusInfoDialog = null;
            LoginBonusRewardInfoPanel infoPanel = null;
            LoginBonusSpecialPanel specialPanel = null;

            // The lists start empty rather than null, and a server reply may replace them. An
            // empty normal list is skipped.
            if (!normalBonusList.IsNullOrEmpty())
            {
                GameObject infodialog = MonoBehaviourSingleton<SystemDialogManager>.Instance.OpenDialog((int)SystemDialogManager.DialogType.DIALOG_PREFAB_LOGINBONUS_NORMALINFO);
                if (infodialog != null)
                {
                    bonusInfoDialog = infodialog.GetComponent<LoginBonusInfoDialog>();
                    bonusInfoDialog.SetParameter(normalBonusList[0]);
                    yield return StartCoroutine(bonusInfoDialog.StartAnimation());
                }

                // Only the first normal bonus is shown. The dialog is awaited before the panel is
                // created, and the panel's animation is awaited before the other bonuses start.
                GameObject panel = NGUITools.AddChild(gameObject, NormalBonusPanel);
                infoPanel = panel.GetComponent<LoginBonusRewardInfoPanel>();
                infoPanel.SetParameter(LoginBonusRewardInfoPanel.RewardType.Normal, normalBonusList[0].todayItems, normalBonusList[0].nextdayItems,GetText(normalBonusList[0].titleId));
                yield return StartCoroutine(infoPanel.StartAnimation());
            }
            if (otherBonusList != null)
            {
                GameObject objInfoDialog = null;
                GameObject panel = null;
                LoginBonusRewardInfoPanel rewardInfoPanel = null;
                // Bonuses play strictly one at a time because every dialog and panel animation is
                // awaited inside the loop.
                foreach (var data in otherBonusList)
                {
                    // Event and EventCumulative use the event panel. FreeCumulative uses the
                    // platinum panel. Special uses the special panel. Only these three cases pass
                    // endAt or use a panel other than the reward-info one.
                    switch ((CommonDefine.LoginBonusType)data.type)
                    {
                        case CommonDefine.LoginBonusType.Event:
                        case CommonDefine.LoginBonusType.EventCumulative:

                            objInfoDialog = MonoBehaviourSingleton<SystemDialogManager>.Instance.OpenDialog((int)SystemDialogManager.DialogType.DIALOG_PREFAB_LOGINBONUS_EVENTINFO);
                            if (objInfoDialog != null)
                            {
                                bonusInfoDialog = objInfoDialog.GetComponent<LoginBonusInfoDialog>();
                                bonusInfoDialog.SetParameter(data);
                                yield return StartCoroutine(bonusInfoDialog.StartAnimation());

                            }
                            panel = NGUITools.AddChild(gameObject, EventBonusPanel);
                            rewardInfoPanel = panel.GetComponent<LoginBonusRewardInfoPanel>();
                            rewardInfoPanel.SetParameter(LoginBonusRewardInfoPanel.RewardType.Event, data.todayItems,data.nextdayItems,GetText(data.titleId), data.endAt);

                            yield return StartCoroutine(rewardInfoPanel.StartAnimation());

                            break;
                        // A FreeCumulative bonus is shown with the platinum info dialog and
                        // RewardType.Platinum. Its endAt decides whether the next-day reward
                        // appears.
                        case CommonDefine.LoginBonusType.FreeCumulative:
                            objInfoDialog = MonoBehaviourSingleton<SystemDialogManager>.Instance.OpenDialog((int)SystemDialogManager.DialogType.DIALOG_PREFAB_LOGINBONUS_PLATINUMINFO);
                            if (objInfoDialog != null)
                            {
                                bonusInfoDialog = objInfoDialog.GetComponent<LoginBonusInfoDialog>();
                                bonusInfoDialog.SetParameter(data);
                                yield return StartCoroutine(bonusInfoDialog.StartAnimation());
                            }

                            panel = NGUITools.AddChild(gameObject, PlatinumBonusPanel);
                            rewardInfoPanel = panel.GetComponent<LoginBonusRewardInfoPanel>();
                            rewardInfoPanel.SetParameter(LoginBonusRewardInfoPanel.RewardType.Platinum, data.todayItems, data.nextdayItems, GetText(data.titleId), data.endAt);

                            yield return StartCoroutine(rewardInfoPanel.StartAnimation());
                            break;
                        case CommonDefine.LoginBonusType.Special:
                            objInfoDialog = MonoBehaviourSingleton<SystemDialogManager>.Instance.OpenDialog((int)SystemDialogManager.DialogType.DIALOG_PREFAB_LOGINBONUS_NORMALINFO);
                            if (objInfoDialog != null)
                            {
                                bonusInfoDialog = objInfoDialog.GetComponent<LoginBonusInfoDialog>();
                                bonusInfoDialog.SetParameter(data);
                                yield return StartCoroutine(bonusInfoDialog.StartAnimation());

                            }

                            panel = NGUITools.AddChild(gameObject,SpecialBonusPanel);
                            specialPanel = panel.GetComponent<LoginBonusSpecialPanel>();
                            specialPanel.SetParameter(data);
                            yield return StartCoroutine(specialPanel.StartAnimation());
                            break;
                        // Bonus types without a case are skipped without opening a dialog or a
                        // panel.
                        default:
                            continue;
                    }
                }
            }
            isExit = false;
            // An empty type list is sent, and the response sets isExit. No code shown here waits
            // on it.
            RequestPresentLoginBonus(new List<int>(), (response) => { isExit = true; });
            yield return null;
        }

        public override void OnDestroy()
        {
            // Calls Pop on the top bar's help button again as the scene goes away, matching the
            // call made in Start.
            var twWorker = SceneManager.FindWorker<TopBarSceneWorker>();
            if(twWorker != null) twWorker.HelpButton.Pop();

            base.OnDestroy();
        }

        /// <summary>
        /// The bonus lists have arrived and the scene is shown: from now on the exit button
        /// answers, and the scene ends once its close has finished.
        /// </summary>
        private void OnFadeInFinish()
        {
            if (ExitButton != null) EventDelegate.Add(ExitButton.onClick, OnExit);
            onCloseFinish += OnCloseFinish;
        }

        private void OnExit()
        {
            SeHandler.Instance.Play(SystemSeID.Click);
            isExit = true;
        }

        private void Update()
        {

        }

        /// <summary>
        /// Registered by OnFadeInFinish, so the scene ends when its close has finished.
        /// </summary>
        private void OnCloseFinish(UIElement element, object arg)
        {
            TerminateScene();
        }

        /// <summary>
        /// Sends the request before attaching the response handler. On status 0 it replaces both
        /// lists. Any other status shows the error dialog for that status and keeps the current
        /// lists.
        /// </summary>
        private void RequestGetLoginBonusList(Action<GetLoginBonusList.Response> onAction)
        {
            var protocol = new GetLoginBonusList();
            ProtocolManager.Request(protocol);
            protocol.onReceiveResponse += (s) =>
            {
                var res = (s.responseObject as GetLoginBonusList.Response);

                if (res.status == 0)
                {
                    normalBonusList = res.normalLoginList;
                    otherBonusList = res.otherLoginList;
                    // Sorts ascending, so priorities 3, 1 and 2 play in the order 1, 2, 3.
                    otherBonusList.Sort((a, b) => {return a.priority - b.priority;});
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)res.status);
                }

                if (onAction != null)
                {
                    onAction(res);
                }
            };
        }

        /// <summary>
        /// Sends the given bonus types and reports the response through onAction. A nonzero status
        /// shows the matching error dialog before onAction runs.
        /// </summary>
        public void RequestPresentLoginBonus(List<int> types, Action<PresentLoginBonus.Response> onAction)
        {
			var protocol = new PresentLoginBonus();
            protocol.request.type_list = types;
            ProtocolManager.Request(protocol);
            protocol.onReceiveResponse += (s) =>
            {
                var res = (s.responseObject as PresentLoginBonus.Response);

                if (res.status == 0)
                {
                }
                else
                {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)res.status);
                }

                if (onAction != null)
                {
                    onAction(res);
                }
            };
        }
    }
}
