/*
 * Runs the new login scene as an ordered chain of SequenceBase steps held in Sequences. Awake
 * destroys every other scene worker except ApplicationCore, disables any DebugLoginSequence and
 * subscribes to each step's Finished event. Start waits for asset bundle URLs, checks the account,
 * reads an optional starting index from the scene parameter, waits for assets, and stops if
 * another instance is running. After that, each finished step advances sequenceNo by one through
 * ChangeSequence, which resets the current step and enables the next. Error paths show a dialog
 * whose button quits the application, or quit at once when no dialog can be shown.
 */
using System;
using Zentenix.LoginNew.Sequence;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix.LoginNew
{
    public class LoginNewSceneWorker : SceneWorker
    {
        /// <summary>
        /// The index into Sequences of the active step. The inspector value is the default start,
        /// and the scene parameter can override it.
        /// </summary>
        public int sequenceNo;

        /// <summary>
        /// Array order is the flow order, because NextSequence always moves to index sequenceNo +
        /// 1.
        /// </summary>
        public SequenceBase[] Sequences;

        private static readonly string OldVersionText = TextId.TITLE_DOWNLOAD_INFO_Android;

        /// <summary>
        /// Shows a two-button dialog. The left button opens a store page, taken from master data
        /// when ApplicationCore.dataReady is set and from a fixed page otherwise.
        /// </summary>
        public static void ShowOldVersionErrorDialog()
        {
            var textManager = TextManager.Instance;
            SystemDialogManager.Instance.ShowDialog_TwoButton(textManager.GetText(TextId.TITLE_NEWVERSION_INFO),
                                                              textManager.GetText(OldVersionText),
                                                              textManager.GetText(TextId.TITLE_GO_STORE),
                                                              textManager.GetText(TextId.TITLE_GO_END),
                                                              (SystemDialogManager.Button id) =>
                                                              {
                                                                  // ストアを表示してアプリ終了
                                                                  if (id == SystemDialogManager.Button.Left)
                                                                  {
                                                                      if (ApplicationCore.dataReady)
                                                                      {
                                                                          // マスターで取得した最新バージョンページを表示
                                                                          WebViewHelper.Open(Zentenix.Define.UnifiedUrl.Id.GooglePlayAndroidMinimumVersionRedirect, null);
                                                                      }
                                                                      else
                                                                      {
                                                                          // マスターを取得できなかった場合はプラットフォームで
                                                                          // ハードコードしたバージョンページを表示
                                                                          WebViewHelper.Open("https://play.google.com/store/apps/details?id=com.example.game", false, null);
                                                                      }
                                                                  }
                                                                  // Quit runs for either button; when Left was
                                                                  // pressed, it runs after the page has been opened.
                                                                  ApplicationCore.Quit();
                                                              },
                                                              foreground: false
                                                              );
        }

        public override void Awake()
        {

            // Every worker whose GameObject is not named ApplicationCore is destroyed before
            // base.Awake. DestroyImmediate removes them within this call rather than at the end of
            // the frame.
            var workers = SceneManager.GetWorkerList();
            foreach (var worker in workers)
            {
                if (worker.gameObject.name == "ApplicationCore") { continue; }
                DestroyImmediate(worker.gameObject);
            }
            base.Awake();

            // Setting IsEnable to false deactivates the debug step's GameObject.
            var debug = FindObjectOfType<DebugLoginSequence>();
            if (debug != null)
            {
                debug.IsEnable = false;
            }

            // Every step reports completion to the same handler, which ignores which step finished
            // and simply advances by one.
            foreach (var sequence in Sequences)
            {
                sequence.Finished += OnSequenceFinished;
            }
        }

        private IEnumerator Start()
        {

            // Polls once per frame until ApplicationCore reports that the asset bundle URLs are
            // ready; this loop has no timeout.
            while (!ApplicationCore.assetbundleURLReady)
            {
                yield return null;
            }

            var accountInfo = ApplicationModel.Instance.AccountInfo;
            // A missing or uninitialised account ends the scene with an error dialog before any
            // step runs.
            if (accountInfo == null || !(accountInfo.Initialized))
            {
                ShowErrorAndQuit(TextManager.Instance.GetText(TextId.ERROR_PERMISSION_OUT));
                yield break;
            }

            object[] param = SceneManager.GetParameter(ScenePattern.Login);
            if (param != null && param.Length > 0)
            {
                // The first scene parameter, if present, must be a boxed int, because the unboxing
                // cast requires one. It replaces the starting index; for example, passing 2 starts
                // at Sequences[2].
                sequenceNo = (int)param[0];
            }

            yield return WaitForLoadAsset();

            // When a second instance is detected, a one-button dialog is shown and the coroutine
            // then yields forever, so ChangeSequence is never reached. Only the dialog's Quit ends
            // this state.
            if (ApplicationCore.Instance.applicationMutex.IsAlreadyRunning)
            {
                var title = GetText(TextId.FUNC_ERROR_CAPTION);
                var message = GetText(TextId.ERROR_MULTI_START);
                var buttonStr = GetText(TextId.COMM_OK);
                SystemDialogManager.Instance.ShowDialog_OneButton(title, message, buttonStr,
                    (SystemDialogManager.Button result) =>
                    {
                        ApplicationCore.Quit();
                    });

                while (true)
                    yield return null;
            }

            // Here no equals sequenceNo, so ChangeSequence resets the starting step and then
            // enables that same step.
            ChangeSequence(sequenceNo);
            yield break;
        }

        public override void OnDestroy()
        {
            Sequences = null;
            base.OnDestroy();
        }

        private void OnSequenceFinished(SequenceBase sequence)
        {
            NextSequence();
        }

        public void ChangeSequence(int no)
        {
            // The current step is reset before the range check: its coroutines stop, its tweens
            // and sound rewind and its object is deactivated. For an index past the end, for
            // example 5 with five steps, the current step is still reset, nothing new is enabled
            // and sequenceNo stays unchanged, so finishing the last step just shuts it down.
            Sequences[sequenceNo].Reset();
            if (no < Sequences.Length)
            {
                sequenceNo = no;
                Sequences[sequenceNo].IsEnable = true;
            }
        }
        public void ChangeSequence(Sequences sequence)
        {
            // Finds a step by its Id. An Id that is not present gives -1 and the call is ignored;
            // if several steps share an Id, the first one wins.
            var index = Array.FindIndex(Sequences, 0, Sequences.Length, s => s.Id == sequence);
            if (index >= 0)
            {
                ChangeSequence(index);
            }
        }

        public void NextSequence()
        {
            // Called for every Finished event, so the steps run strictly in array order.
            ChangeSequence(sequenceNo + 1);
        }

        private void ShowErrorAndQuit(Exception ex)
        {
            ShowErrorAndQuit(ex.Message);
        }

        /// <summary>
        /// Resolves a text id to a message, substituting wildcards when a dictionary is given. If
        /// TextManager is unavailable, the message stays null and ShowErrorAndQuit quits without a
        /// dialog.
        /// </summary>
        private void ShowErrorTextAndQuit(string textId, Dictionary<TextWildCard, string> wildCardDictionary = null)
        {
            string message = null;
            TextManager textManager = MonoBehaviourSingleton<TextManager>.Instance;
            if (textManager != null)
            {
                message = wildCardDictionary != null ? textManager.GetText(textId, wildCardDictionary) : textManager.GetText(textId);
            }
            ShowErrorAndQuit(message);
        }

        private void ShowErrorAndQuit(string message)
        {
            // A null message, or no dialog returned by the manager, leads straight to Quit.
            // Otherwise the application quits only when the player presses the dialog's single
            // button.
            if (message != null)
            {
                var errorDialog = SystemDialogManager.Instance.ShowErrorDialog();
                if (errorDialog != null)
                {
                    errorDialog.Title = GetText(TextId.ERROR_CRITICAL_DIALOG_CAPTION);
                    errorDialog.Explanation = message;
                    errorDialog.SetButton(GetText(TextId.COMM_END));
                    errorDialog.SetError();
                    errorDialog.SetClickAction((SystemErrorDialog.ButtonType type) =>
                    {
                        ApplicationCore.Quit();
                    });
                    errorDialog.Open();
                    // Returning here keeps the final Quit from running while the dialog is still
                    // open.
                    return;
                }
            }
            ApplicationCore.Quit();
        }

    }

    /// <summary>
    /// Maps protocol status codes to a title and a message, both looked up once when this object is
    /// built.
    /// </summary>
    public class ProtocolErrorDialog
    {
        /// <summary>
        /// Equality and the hash use only the status code, so two entries with the same code
        /// compare equal whatever their texts.
        /// </summary>
        class ProtocolErrorInfo : IEquatable<ProtocolErrorInfo>
        {
            ProtocolStatusCode statusCode;
            string titleText;
            string messageText;

            public ProtocolErrorInfo(ProtocolStatusCode statusCode, string titleTextId, string messageTextId)
            {
                this.statusCode = statusCode;
                // If TextManager is unavailable at construction, both texts become empty strings
                // and are never looked up again.
                var textManager = TextManager.Instance;
                if (textManager != null)
                {
                    this.titleText = textManager.GetText(titleTextId);
                    this.messageText = textManager.GetText(messageTextId);
                }
                else
                {
                    this.titleText = string.Empty;
                    this.messageText = string.Empty;
                }
            }

            public override int GetHashCode()
            {
                return (int)statusCode;
            }

            public override bool Equals(object obj)
            {
                if (obj is ProtocolErrorInfo) { return Equals((ProtocolErrorInfo)obj); }
                return false;
            }

            public bool Equals(ProtocolErrorInfo other)
            {
                return other.statusCode == this.statusCode;
            }
        }

        /// <summary>
        /// Each key matches the status code stored in its value. The four connection-failure codes
        /// share one title and one message.
        /// </summary>
        Dictionary<ProtocolStatusCode, ProtocolErrorInfo> errorInfos = new Dictionary<ProtocolStatusCode, ProtocolErrorInfo>()
        {
            { ProtocolStatusCode.Maintenance     , new ProtocolErrorInfo(ProtocolStatusCode.Maintenance     , TextId.TITLE_ERROR_TITLE         , TextId.TITLE_MAINTENANCE_NOW ) },
            { ProtocolStatusCode.NotConnect1     , new ProtocolErrorInfo(ProtocolStatusCode.NotConnect1     , TextId.TITLE_CONNECT_FAILED_TITLE, TextId.TITLE_CONNECT_FAILED_TEXT) },
            { ProtocolStatusCode.NotConnect2     , new ProtocolErrorInfo(ProtocolStatusCode.NotConnect2     , TextId.TITLE_CONNECT_FAILED_TITLE, TextId.TITLE_CONNECT_FAILED_TEXT) },
            { ProtocolStatusCode.NotConnect3     , new ProtocolErrorInfo(ProtocolStatusCode.NotConnect3     , TextId.TITLE_CONNECT_FAILED_TITLE, TextId.TITLE_CONNECT_FAILED_TEXT) },
            { ProtocolStatusCode.NotConnect4     , new ProtocolErrorInfo(ProtocolStatusCode.NotConnect4     , TextId.TITLE_CONNECT_FAILED_TITLE, TextId.TITLE_CONNECT_FAILED_TEXT) },
            { ProtocolStatusCode.NotSuspendingId , new ProtocolErrorInfo(ProtocolStatusCode.NotSuspendingId , TextId.TITLE_ERROR_TITLE         , TextId.TITLE_ID_BAN) },
            { ProtocolStatusCode.NotLinkingIdG   , new ProtocolErrorInfo(ProtocolStatusCode.NotLinkingIdG   , TextId.TITLE_ERROR_TITLE         , TextId.TITLE_NOT_USE_SEGAID) },
            { ProtocolStatusCode.NotLinkingIdDorbetor, new ProtocolErrorInfo(ProtocolStatusCode.NotLinkingIdDorbetor, TextId.TITLE_ERROR_TITLE         , TextId.TITLE_NOT_USE_SEGAID) },
            { ProtocolStatusCode.NotPassword     , new ProtocolErrorInfo(ProtocolStatusCode.NotPassword     , TextId.TITLE_ERROR_TITLE         , TextId.TITLE_INCORRECT_PW) }
        };
    }
}
