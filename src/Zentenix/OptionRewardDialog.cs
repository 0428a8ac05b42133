/*
 * Runs a takeover-reward dialog as a small state machine. SetParameter stores two item statuses, a
 * currency amount, a soul amount and a caution link, and Open starts CoProcess, which plays the
 * panel's tween and waits while the state is Confirm. The decide button picks Reward, Convert or
 * Finish. Reward runs CoGetReward, which can move on to Convert, and Convert runs CoConvert; each
 * step asks for confirmation, sends one request and waits on flags set by dialog and response
 * callbacks. CoProcess then asks the option scene to refresh and closes the panel through
 * OnCancel.
 */
namespace Zentenix
{
    /// <summary>
    /// 引き継ぎ報酬確認ダイアログ.
    /// </summary>
    public class OptionRewardDialog : UIElement
    {
        public UnityEngine.GameObject YcConvertDialog;
        public UnityEngine.GameObject SuccessDialog;
        public UIButtonCustom DecideButton;
        public UIButtonCustom CancelButton;
        public UIButtonCustom CautionButton;
        public UILabel YcConvert;
        public UIButtonCustom YcDecideButton;
        public UIButtonCustom YcCancelButton;
        public UIButtonCustom SuccessDecideButton;

        /// <summary>
        /// A value of 0 in either status makes the decide button choose Reward: statuses 1 and 0
        /// give Reward, both 1 with yto2Yc 50 gives Convert, and both 1 with yto2Yc 0 gives Finish.
        /// </summary>
        private int isYto2ItemStatus;
        private int isYtsItemStatus;
        /// <summary>
        /// Shown in the conversion dialog; a value above 0 is what leads to the conversion step.
        /// </summary>
        private int yto2Yc;
        private int yto3Soul;
        private string cautionUrl;

        /// <summary>
        /// ステート
        /// </summary>
        private enum State
        {
            Confirm,
            Reward,
            Convert,
            Finish,
        }
        /// <summary>
        /// Shared by the waiting coroutines and the button and dialog callbacks; CoProcess checks
        /// Confirm, then Reward, then Convert, so one run can go from Reward straight into Convert.
        /// </summary>
        private State state;

        private void Start()
        {
            DecideButton.onClick.Add(new EventDelegate(OnDecide));
            CancelButton.onClick.Add(new EventDelegate(OnCancel));
            CautionButton.onClick.Add(new EventDelegate(OnCaution));

            // Re-enables global input when the dialog starts.
            Basic.AllowInput = true;
        }

        /// <summary>
        /// ダイアログを閉じるコルーチン.
        /// </summary>
        private System.Collections.IEnumerator PanelClose(UnityEngine.GameObject obj, UnityEngine.GameObject parentObj = null)
        {
            // Waits for the pressed button's tween, then deactivates parentObj, or the whole panel
            // when none is given.
            yield return StartCoroutine(CoActionTween(obj, null));
            // オブジェクトを非表示にして終了.
            NGUITools.SetActive((parentObj == null) ? gameObject : parentObj, false);
            yield return new UnityEngine.WaitForEndOfFrame();
        }

        /// <summary>
        /// データのセットアップ.
        /// </summary>
        public void SetParameter(int _isYto2ItemStatus, int _isYtsItemStatus, int yc, int soul, string url)
        {
            isYto2ItemStatus = _isYto2ItemStatus;
            isYtsItemStatus = _isYtsItemStatus;
            yto2Yc = yc;
            yto3Soul = soul;
            cautionUrl = url;

            // Resets the state; CoProcess sets it to Confirm again when the panel is opened.
            state = State.Confirm;
        }

        public void Open()
        {
            StartCoroutine(CoProcess());
        }

        private System.Collections.IEnumerator CoProcess()
        {
            state = State.Confirm;

            // Without a UIPlayTween on the panel the coroutine stops here, so the state stays
            // Confirm and neither a step nor the refresh runs.
            var playtween = gameObject.GetComponent<UIPlayTween>();
            if (playtween == null)
            {
                yield break;
            }
            playtween.ResetToBeginning();
            playtween.Play(true);

            // Polled once per frame until OnDecide or OnCancel changes the state; cancelling sets
            // Finish, which skips both steps but still reaches the refresh and the OnCancel call
            // at the end.
            while (state == State.Confirm)
            {
                yield return null;
            }
            if (state == State.Reward)
            {
                // 報酬受取処理
                yield return StartCoroutine(CoGetReward());
            }
            // Checked after the reward step, so a successful reward with yto2Yc above 0 goes
            // straight into conversion.
            if (state == State.Convert)
            {
                // YC変換処理
                yield return StartCoroutine(CoConvert());
            }

            OptionSceneWorker worker = SceneManager.FindWorker<OptionSceneWorker>();
            if (worker != null)
            {
                StartCoroutine(worker.RefleshOptionSetting());
            }

            // Runs on every path that gets this far and closes the panel.
            OnCancel();
        }

        /// <summary>
        /// 報酬受取処理.
        /// </summary>
        private System.Collections.IEnumerator CoGetReward()
        {
            bool is_wait = true;
            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
                GetText(TextId.OPTION_ACCEPTANCE_TITLE),
                GetText(TextId.TITLE_WEBCODE_CONFIRM),
                GetText(TextId.COMM_OK),
                GetText(TextId.COMM_CANCEL),
                (button) => {
                    // Right ends the flow with no request; any other button continues to the
                    // request.
                    if (button == SystemDialogManager.Button.Right)
                    {
                        state = State.Finish;
                    }
                    is_wait = false;
                },
                false, false
            );

            while (is_wait) yield return null;
            if (state == State.Finish) yield break;

            var service = new ProtocolService.GetTakeoverReward();
            is_wait = true;
            ProtocolManager.Request(service);
            // On success the wait lasts until the completion dialog's button, which picks Convert
            // when yto2Yc is above 0 and Finish otherwise. On a nonzero status the wait ends at
            // once and the state stays Reward until the error button sets Finish, so CoProcess
            // skips the conversion step.
            service.onReceiveResponse += delegate(ProtocolService.ProtocolServiceBase s)
            {
                ProtocolService.GetTakeoverReward.Response res = s.responseObject as ProtocolService.GetTakeoverReward.Response;
                
                // サーバー応答に問題がないかチェック
                if (res.status == 0)
                {
                    // 完了のダイアログを表示
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
                        GetText(TextId.OPTION_ACCEPTANCE_COMPLETE_TITLE),
                        GetText(TextId.OPTION_ACCEPTANCE_COMPLETE_BODY),
                        GetText(TextId.COMM_OK),
                        (r) => {
                            if (yto2Yc > 0)
                            {
                                state = State.Convert;
                            }
                            else
                            {
                                state = State.Finish;
                            }
                            is_wait = false;
                        },
                        false, false
                    );
                }
                else
                {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)res.status,OnClickErrorDialogButton,false);
                    is_wait = false;
                }
            };

            while (is_wait) yield return null;
        }

        /// <summary>
        /// YC変換処理
        /// </summary>
        private System.Collections.IEnumerator CoConvert()
        {
            bool is_wait = true;
            // Fills the body text's wildcards with the stored amounts, so yto2Yc 50 and yto3Soul 3
            // become the strings "50" and "3".
            System.Collections.Generic.Dictionary<TextWildCard, string> wc = new System.Collections.Generic.Dictionary<TextWildCard, string> {
                { TextWildCard.YTO2YcFixedItemValue, yto2Yc.ToString() },
                { TextWildCard.YTS3Soul, yto3Soul.ToString() },
            };
            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
                GetText(TextId.OPTION_ACCEPTANCE_YC_TITLE),
                GetText(TextId.OPTION_ACCEPTANCE_YC_BODY, wc),
                GetText(TextId.COMM_OK),
                GetText(TextId.COMM_CANCEL),
                (button) => {
                    if (button == SystemDialogManager.Button.Right)
                    {
                        state = State.Finish;
                    }
                    is_wait = false;
                },
                false, false
            );

            while (is_wait) yield return null;
            if (state == State.Finish) yield break;

            var service = new ProtocolService.ExchangeYC();
            is_wait = true;
            ProtocolManager.Request(service);
            service.onReceiveResponse += delegate(ProtocolService.ProtocolServiceBase s)
            {
                ProtocolService.ExchangeYC.Response res = s.responseObject as ProtocolService.ExchangeYC.Response;
                
                // サーバー応答に問題がないかチェック
                if (res.status == 0)
                {
                    // The top bar's point display is updated only when the response includes
                    // pointInfo.
                    if (res.pointInfo != null)
                    {
                        PostCue(new TopBarCue(
                            Cue.Category.Data, TopBarCue.Id.UpdatePoint
                        ).With(res.pointInfo));
                    }

                    // 完了のダイアログを表示
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
                        GetText(TextId.OPTION_ACCEPTANCE_YC_COMPELETE_TITLE),
                        GetText(TextId.OPTION_ACCEPTANCE_YC_COMPELETE_BODY),
                        GetText(TextId.COMM_OK),
                        (r) => {
                            // Finish is set only after the completion dialog is dismissed, so
                            // CoProcess resumes only then.
                            state = State.Finish;
                            is_wait = false;
                        },
                        false, false
                    );
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)res.status, OnClickErrorDialogButton,false);
                    is_wait = false;
                }
            };

            while (is_wait) yield return null;
        }

        /// <summary>
        /// 「確定」ボタンが押下された時.
        /// </summary>
        private void OnDecide()
        {
            // 一番最初の処理＆次の処理どちらでも分岐している処理
            if (isYto2ItemStatus == 0 || isYtsItemStatus == 0)
            {
                // 報酬受取処理
                state = State.Reward;
            }
            else if (yto2Yc > 0)
            {
                // YC変換処理
                state = State.Convert;
            }
            else
            {
                // 何もしないで終了
                state = State.Finish;
            }
        }

        /// <summary>
        /// 「戻る」ボタンが押下された時.
        /// </summary>
        private void OnCancel()
        {
            // Called by the cancel button and at the end of CoProcess; setting Finish also
            // releases a CoProcess still waiting on Confirm.
            StartCoroutine(PanelClose(CancelButton.gameObject));
            SeHandler.Instance.Play(SystemSeID.Cancel);

            state = State.Finish;
        }

        private void OnCaution()
        {
            WebViewHelper.Open(cautionUrl, true, null, false);

            SeHandler.Instance.Play(SystemSeID.Click);
        }

        private void OnClickErrorDialogButton(SystemDialogManager.Button button)
        {
            // Runs only when the error dialog's button is pressed; the waiting coroutine has
            // already been released, right after the dialog was shown.
            state = State.Finish;
        }
    }
}
