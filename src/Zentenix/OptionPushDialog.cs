/*
 * Shows a push-notification settings panel with up to three server notice rows and up to seven
 * local-notification rows, each an On/Off toggle pair. Awake finds the rows in the hierarchy and
 * Start wires the toggle and button callbacks. SetParameter must then be called to fill the
 * working lists noticeInfo and localNoticeInfo and set the toggles from them. Toggle changes edit
 * those lists and set bUpdate, and the decide button sends noticeInfo to the server; the local
 * list is written to the notification helper only when the server returns status zero. Closing
 * with unsent changes asks for confirmation first, and each path that closes the whole panel pops
 * the help id that SetParameter pushed.
 */
namespace Zentenix
{
    /// <summary>
    /// プッシュ通知設定ダイアログ.
    /// </summary>
    public class OptionPushDialog : UIElement
    {
        /// <summary>
        /// One settings row: the pair of toggles found under its On and Off children; either one
        /// stays null if its child is missing.
        /// </summary>
        [System.Serializable]
        public class NoticeItem
        {
            public UIToggle on;
            public UIToggle off;
        }

        /// <summary>
        /// Server notice rows in the order found; index i here is also the index into noticeInfo
        /// and the value passed to OnChangeToggle.
        /// </summary>
        public System.Collections.Generic.List<NoticeItem> NoticeItems;
        /// <summary>
        /// Local notification rows, where index i is treated as LocalNotificationHelper.Setting i;
        /// this matches the row names only while ListLocal1 onward are all present.
        /// </summary>
        private System.Collections.Generic.List<NoticeItem> LocalNoticeItems;
        public UnityEngine.GameObject SuccessDialog;
        public UnityEngine.GameObject CancelDialog;
        public UIButtonCustom DecideButton;
        public UIButtonCustom CloseButton;
        public UIButtonCustom SetOkButton;
        public UIButtonCustom CancelOkButton;
        public UIButtonCustom CancelNgButton;

        /// <summary>
        /// 通知情報.
        /// </summary>
        private System.Collections.Generic.List<int> noticeInfo;
        /// <summary>
        /// Holds seven entries, one per Setting value 0 to 6, with 1 meaning enabled and 0
        /// disabled; SetParameter fills it and ApplyLocalNotificationSetting writes it back.
        /// </summary>
        private System.Collections.Generic.List<int> localNoticeInfo;

        /// <summary>
        /// 更新有無.
        /// </summary>
        private bool bUpdate;

        private void Awake()
        {
            // Rows assigned in the inspector are dropped and the list is rebuilt from children
            // named List_1 to List_3; a name that is not found is skipped, so later rows shift
            // down one index.
            NoticeItems.Clear();
            for (int i = 0; i <= 2; i++)
            {
                UnityEngine.GameObject getObj;
                if ((getObj = UnityExtention.FindChildPath(gameObject, "List/ScrollView/List_" + (i + 1))) != null)
                {
                    getObj.SetActive(true);
                    NoticeItem noticeItem = new NoticeItem();
                    UnityEngine.GameObject onObj = UnityExtention.FindChildPath(getObj, "On");
                    if (onObj != null)
                    {
                        noticeItem.on = onObj.GetComponent<UIToggle>();
                    }
                    UnityEngine.GameObject offObj = UnityExtention.FindChildPath(getObj, "Off");
                    if (offObj != null)
                    {
                        noticeItem.off = offObj.GetComponent<UIToggle>();
                    }
                    NoticeItems.Add(noticeItem);
                }
            }

            LocalNoticeItems = new System.Collections.Generic.List<NoticeItem>();
            var disableItems = new System.Collections.Generic.List<UnityEngine.GameObject>();
            // Looks for ListLocal1 to ListLocal7; when SystemSetting has local notifications
            // turned off, each row found is queued for removal instead of being kept.
            for (int i = 0; i <= 6; i++)
            {
                UnityEngine.GameObject getObj;

                if ((getObj = UnityExtention.FindChildPath(gameObject, "List/ScrollView/ListLocal" + (i + 1))) != null)
                {
                    if (MonoBehaviourSingleton<SystemSetting>.Instance.isLocalNotificationActive)
                    {
                        getObj.SetActive(true);
                        NoticeItem noticeItem = new NoticeItem();
                        UnityEngine.GameObject onObj = UnityExtention.FindChildPath(getObj, "On");
                        if (onObj != null)
                        {
                            noticeItem.on = onObj.GetComponent<UIToggle>();
                        }
                        UnityEngine.GameObject offObj = UnityExtention.FindChildPath(getObj, "Off");
                        if (offObj != null)
                        {
                            noticeItem.off = offObj.GetComponent<UIToggle>();
                        }
                        LocalNoticeItems.Add(noticeItem);
                    }
                    else
                    {
                        disableItems.Add(getObj);
                    }
                }
            }

            // 表示されないものは除去.
            if (disableItems.Count > 0)
            {
                // Each queued row is detached from its parent before Destroy, which takes it out
                // of the scroll view's children at once, since Destroy itself only takes effect
                // later in the frame.
                for (int i = 0; i < disableItems.Count; i++)
                {
                    disableItems[i].SetActive(true);
                    disableItems[i].transform.parent = null;
                    UnityEngine.Object.Destroy(disableItems[i]);
                }
                disableItems.Clear();
            }
        }

        private void Start()
        {
            // Only the Off toggle of each row gets a handler, so every row needs one here; the
            // index is copied into type so that each lambda keeps its own value instead of the
            // shared loop variable.
            for (int i = 0; i < NoticeItems.Count; i++)
            {
                int type = i;
                NoticeItems[i].off.onChange.Add(new EventDelegate(() => {
                    OnChangeToggle(type);
                }));
            }
            for (int i = 0; i < LocalNoticeItems.Count; i++)
            {
                int type = i;
                LocalNoticeItems[i].off.onChange.Add(new EventDelegate(() => {
                    OnChangeToggleLocal(type);
                }));
            }
            DecideButton.onClick.Add(new EventDelegate(OnDecide));
            CloseButton.onClick.Add(new EventDelegate(OnClose));
            SetOkButton.onClick.Add(new EventDelegate(OnSetOk));
            CancelOkButton.onClick.Add(new EventDelegate(OnCancelOk));
            CancelNgButton.onClick.Add(new EventDelegate(OnCancelNg));
        }

        /// <summary>
        /// ダイアログを閉じるコルーチン.
        /// </summary>
        private System.Collections.IEnumerator PanelClose(UnityEngine.GameObject obj, UnityEngine.GameObject parentObj = null)
        {
            // Waits for CoActionTween on the pressed button, then deactivates parentObj, or the
            // whole panel when it is null; callers pass SuccessDialog or CancelDialog to close
            // only that sub-dialog.
            yield return StartCoroutine(CoActionTween(obj, null));
            // オブジェクトを非表示にして終了.
            NGUITools.SetActive((parentObj == null) ? gameObject : parentObj, false);
            yield return new UnityEngine.WaitForEndOfFrame();
        }

        /// <summary>
        /// データのセットアップ.
        /// </summary>
        public void SetParameter(System.Collections.Generic.List<int> notices)
        {
            // 現在の通知情報をコピーして保持.
            noticeInfo = new System.Collections.Generic.List<int>();
            // The copy leaves the caller's list unchanged while the toggles edit noticeInfo; it
            // needs at least NoticeItems.Count entries, or the toggle loop below indexes past its
            // end.
            foreach (int copy in notices)
            {
                noticeInfo.Add(copy);
            }
            bUpdate = false;

            // ローカル通知情報の取得
            localNoticeInfo = new System.Collections.Generic.List<int>();
            // Reads the stored enable flag for each Setting value 0 to 6, so localNoticeInfo
            // always has seven entries, however many local rows exist.
            for (int i = 0; i <= 6; i++)
            {
                if (MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.IsEnable((LocalNotificationHelper.Setting)i))
                {
                    localNoticeInfo.Add(1);
                }
                else
                {
                    localNoticeInfo.Add(0);
                }
            }

            for (int i = 0; i < NoticeItems.Count; i++)
            {
                // Server and local rows map values in opposite directions: here a positive value
                // activates Off, so noticeInfo {1,0,1} turns Off on in rows 0 and 2 and On in row
                // 1, whereas a positive local value activates On; OnChangeToggle and
                // OnChangeToggleLocal read the values back with the same mappings.
                NoticeItems[i].off.value = NoticeItems[i].off.startsActive = (noticeInfo[i] > 0);
                NoticeItems[i].on.value = NoticeItems[i].on.startsActive = (noticeInfo[i] <= 0);
            }
            for (int i = 0; i < LocalNoticeItems.Count; i++)
            {
                LocalNoticeItems[i].off.value = LocalNoticeItems[i].off.startsActive = (localNoticeInfo[i] <= 0);
                LocalNoticeItems[i].on.value = LocalNoticeItems[i].on.startsActive = (localNoticeInfo[i] > 0);
            }

            TopBarSceneWorker topWorker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (topWorker != null)
            {
                // Pushes the option help id and points the help button at this panel; each close
                // path that shuts the whole panel calls Pop to undo it.
                topWorker.HelpButton.Push(Define.UnifiedUrl.Id.OPTION);
                topWorker.HelpButton.SetSceneId(Define.UnifiedUrl.Id.OPTION_PUSH);
            }
        }

        /// <summary>
        /// プッシュ通知設定の変更処理のコルーチン.
        /// </summary>
        private System.Collections.IEnumerator SetPushNotification()
        {
            // The loop ends once the response callback runs, whatever its status; the success
            // dialog is then shown and bUpdate is cleared.
            bool isLoaded = false;
            RequestUpdateOptionPushSetting(result => {
                isLoaded = true;
            });
            while (!isLoaded)
            {
                yield return null;
            }

            // 設定変更完了ダイアログ.
            SuccessDialog.SetActive(true);
            StartCoroutine(CoActionTween(DecideButton.gameObject, null));
            bUpdate = false;

            // Asks the option scene to reload its settings after the request completes.
            OptionSceneWorker worker = SceneManager.FindWorker<OptionSceneWorker>();
            if (worker != null)
            {
                StartCoroutine(worker.RefleshOptionSetting());
            }
        }

        private void RequestUpdateOptionPushSetting(System.Action<ProtocolService.UpdateOptionPushSetting.Response> onAction)
        {
            var service = new ProtocolService.UpdateOptionPushSetting();
            // The request carries noticeInfo itself, the same list the toggles edit.
            service.request.push = noticeInfo;
            ProtocolManager.Request(service);
            // Local settings are applied and saved only on status 0; any other status shows the
            // server error and leaves them unsaved, while onAction receives the response in both
            // cases.
            service.onReceiveResponse += delegate(ProtocolService.ProtocolServiceBase s)
            {
                ProtocolService.UpdateOptionPushSetting.Response res = s.responseObject as ProtocolService.UpdateOptionPushSetting.Response;

                // サーバー応答に問題がないかチェック
                if (res.status == 0)
                {
                    // ローカル通知設定反映
                    ApplyLocalNotificationSetting();
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(res.status);
                }
                // 反応返し.
                if (onAction != null)
                {
                    onAction(res);
                }
            };
        }

        private void ApplyLocalNotificationSetting()
        {
            // Writes each entry back by index as Setting i, with 1 meaning enabled, then persists
            // all of them with a single SaveSetting after the loop.
            for (int i = 0; i < localNoticeInfo.Count; i++)
            {
                MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.SetEnable((LocalNotificationHelper.Setting)i, localNoticeInfo[i] == 1);
            }
            MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.SaveSetting();
        }

        /// <summary>
        /// 「変更」ボタンが押下された時.
        /// </summary>
        private void OnDecide()
        {
            StartCoroutine(SetPushNotification());
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        /// <summary>
        /// 「閉じる」ボタンが押下された時.
        /// </summary>
        private void OnClose()
        {
            // 変更が行われていたら再確認.
            if (bUpdate)
            {
                ShowCloseConfirmationDialog();
            }
            else
            {
                // The close button's UIPlayTween is retargeted to the whole panel, with tween
                // group 4, before PanelClose runs CoActionTween on that button.
                var playTween = CloseButton.gameObject.GetComponent<UIPlayTween>();
                playTween.tweenTarget = gameObject;
                playTween.tweenGroup = 4;
                StartCoroutine(PanelClose(CloseButton.gameObject));
                SeHandler.Instance.Play(SystemSeID.Cancel);

                TopBarSceneWorker topWorker = SceneManager.FindWorker<TopBarSceneWorker>();
                if (topWorker != null)
                {
                    // Balances the Push made in SetParameter.
                    topWorker.HelpButton.Pop();
                }
            }
        }


        /// <summary>
        /// トグルの値が変更された.
        /// </summary>
        private void OnChangeToggle(int type)
        {
            // An active Off toggle stores 1; only a value that actually changes marks bUpdate and
            // plays the click sound.
            int after = (NoticeItems[type].off.value)? 1 : 0;
            // 値が変更されていたら保存.
            if (noticeInfo[type] != after)
            {
                noticeInfo[type] = after;
                bUpdate = true;
                SeHandler.Instance.Play(SystemSeID.Click);
            }
        }

        /// <summary>
        /// ローカル通知トグルの値が変更された.
        /// </summary>
        private void OnChangeToggleLocal(int type)
        {
            // This is the inverse of the server rows: an active Off toggle stores 0, so switching
            // a local row to Off changes 1 to 0 and sets bUpdate.
            int after = (LocalNoticeItems[type].off.value) ? 0 : 1;
            // 値が変更されていたら保存.
            if (localNoticeInfo[type] != after)
            {
                localNoticeInfo[type] = after;
                bUpdate = true;
                SeHandler.Instance.Play(SystemSeID.Click);
            }
        }

        /// <summary>
        /// 完了ダイアログの「OK」ボタンが押下された時.
        /// </summary>
        private void OnSetOk()
        {
            // Closes only SuccessDialog and leaves the settings panel open.
            StartCoroutine(PanelClose(SetOkButton.gameObject, SuccessDialog));
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        /// <summary>
        /// 確認ダイアログの「OK」ボタンが押下された時.
        /// </summary>
        private void OnCancelOk()
        {
            StartCoroutine(CoCancelOK());
        }

        /// <summary>
        /// [共通] 確認ダイアログの「OK」ボタンが押下された時のコルーチン.
        /// </summary>
        private System.Collections.IEnumerator CoCancelOK()
        {
            // The help id is popped first, and CancelDialog must finish closing before the close
            // tween is retargeted and the whole panel is closed, so the two closes run one after
            // the other.
            TopBarSceneWorker topWorker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (topWorker != null)
            {
                topWorker.HelpButton.Pop();
            }
            yield return StartCoroutine(PanelClose(CancelOkButton.gameObject, CancelDialog));
            var playTween = CloseButton.gameObject.GetComponent<UIPlayTween>();
            playTween.tweenTarget = gameObject;
            playTween.tweenGroup = 4;
            SeHandler.Instance.Play(SystemSeID.Click);
            StartCoroutine(PanelClose(CloseButton.gameObject));

        }


        /// <summary>
        /// [共通] 確認ダイアログの「キャンセル」ボタンが押下された時.
        /// </summary>
        private void OnCancelNg()
        {
            // Closes only CancelDialog, so the panel stays open with its unsent changes.
            StartCoroutine(PanelClose(CancelNgButton.gameObject, CancelDialog));
            SeHandler.Instance.Play(SystemSeID.Click);
        }
        

        /// <summary>
        /// 閉じる確認ダイアログを表示.
        /// </summary>
        private void ShowCloseConfirmationDialog()
        {
            // 確認ダイアログ.
            string title = GetText(TextId.COMM_CONFIRM);
            string message = GetText(TextId.OPTION_PUSHNOTICE_DIALOG_ATTENTION_TEXT);
            string ok = GetText(TextId.COMM_OK);
            string cancel = GetText(TextId.COMM_CANCEL);
            // Only the Left button closes the panel, taking the same steps as a close with no
            // changes; any other button leaves the panel and its edits as they are.
            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, message, ok, cancel, delegate(SystemDialogManager.Button button)
            {
                if (button == SystemDialogManager.Button.Left)
                {
                    TopBarSceneWorker topWorker = SceneManager.FindWorker<TopBarSceneWorker>();
                    if (topWorker != null)
                    {
                        topWorker.HelpButton.Pop();
                    }
                    var playTween = CloseButton.gameObject.GetComponent<UIPlayTween>();
                    playTween.tweenTarget = gameObject;
                    playTween.tweenGroup = 4;
                    SeHandler.Instance.Play(SystemSeID.Click);
                    StartCoroutine(PanelClose(CloseButton.gameObject));
                }
            }, false, false);
        }
    }
}
