/*
 * Builds and drives the game's modal system dialogs: generic one-, two- and three-button prompts,
 * server status errors, countdown prompts, a communication retry prompt, critical-error notices,
 * tips and a few typed prefabs. Each dialog is a fresh prefab instance placed under the UI root
 * that FindTargetRoot picks. The coroutine paths raise WindowManager's input guard and fill in a
 * SystemErrorDialog. They then poll once per frame until the dialog reports a click or its
 * destruction through the callbacks registered on it, and turn the dialog's button type into this
 * class's Button value for the caller. Status error dialogs also keep the looked-up error spec and
 * the caller's close callback in fields, so OnCloseErrorDialog can run the spec's special
 * operation after the callback. The synchronous Show* methods instead open a dialog and return it
 * at once, without waiting.
 */
namespace Zentenix
{
    using UnityEngine;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// システムダイアログ管理.
    /// </summary>
    public class SystemDialogManager : MonoBehaviourSingleton<SystemDialogManager>
    {
        /// <summary>
        /// エラーダイアログ
        /// </summary>
        public GameObject ErrorDialog;

        /// <summary>
        /// Tipsダイアログ
        /// </summary>
        public GameObject TipsDialog;



        /// <summary>
        /// how it close the dialog.
        /// </summary>
        public enum Button
        {
            /// <summary>
            /// None is the enum's default value; none of the dialog flows in this class passes it
            /// to a callback.
            /// </summary>
            None,
            /// <summary>
            /// Center is reported for the middle button of a three-button dialog, and for any click
            /// at all on a one-button dialog.
            /// </summary>
            Center,
            /// <summary>
            /// Left is reported for the left button of a three-button dialog, and for a
            /// ButtonType.Red click on a two-button dialog.
            /// </summary>
            Left,
            /// <summary>
            /// Right is reported for the right button of a three-button dialog, and for any click
            /// other than ButtonType.Red on a two-button dialog.
            /// </summary>
            Right,
            /// <summary>
            /// Never is what the destroy action set in CoShowDialog passes to the callback when the
            /// dialog object is destroyed.
            /// </summary>
            Never,
        }

        /// <summary>
        /// ステータスエラーダイアログのエラーコード仕様.
        /// </summary>
        private static ErrorCodeSpec m_errorCodeSpecOfStatusErrorDialog = null;
        /// <summary>
        /// 閉じる時に実行するコールバック.
        /// </summary>
        private Action<Button> m_closeActionOfStatusErrorDialog = null;

        /// <summary>
        /// 初期化.
        /// </summary>
        public override void Awake()
        {
            // The base setup runs before the object is marked to persist.
            base.Awake();
            // Every dialog coroutine is started on this object with StartCoroutine, so persisting
            // it across scene loads keeps those coroutines and the status-dialog fields alive.
            DontDestroyOnLoad(this.gameObject);
        }

        /// <summary>
        /// 1ボタンダイアログの表示
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="message">メッセージ</param>
        /// <param name="buttonStr">ボタンの文字列</param>
        /// <param name="clickAction">クリック時処理</param>
        /// <param name="foreground">前面に表示するか</param>
        /// <param name="auto_new_line">説明文の折り返し狭幅</param>
        public Coroutine ShowDialog_OneButton(string title, string message, string buttonStr, Action<Button> clickAction = null, bool foreground = false, bool auto_new_line = false)
        {
            // The single label goes into the left-button slot and the right slot gets an empty
            // string, because CoShowDialog's OneButton branch reads only the left label. Passing
            // is_error_dialog as false gives the system-window sound and normal styling.
            return this.StartCoroutine(this.CoShowDialog(SystemErrorDialog.DialogType.OneButton, title, message, buttonStr, string.Empty, clickAction, foreground, false, auto_new_line));
        }

        /// <summary>
        /// 2ボタンダイアログの表示
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="message">メッセージ</param>
        /// <param name="leftButtonStr">左ボタンの文字列</param>
        /// <param name="rightButtonStr">右ボタンの文字列</param>
        /// <param name="clickAction">クリック時処理</param>
        /// <param name="foreground">前面に表示するか</param>
        /// <param name="auto_new_line">説明文の折り返し狭幅</param>
        public Coroutine ShowDialog_TwoButton(string title, string message, string leftButtonStr, string rightButtonStr, Action<Button> clickAction = null, bool foreground = false, bool auto_new_line = false)
        {
            // Same flow with two labels. A ButtonType.Red click reaches clickAction as Left, and
            // any other click reaches it as Right with the cancel sound.
            return this.StartCoroutine(this.CoShowDialog(SystemErrorDialog.DialogType.TwoButton, title, message, leftButtonStr, rightButtonStr, clickAction, foreground, false, auto_new_line));
        }

        /// <summary>
        /// 1ボタンのエラーダイアログの表示
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="message">メッセージ</param>
        /// <param name="buttonStr">ボタンの文字列</param>
        /// <param name="clickAction">クリック時処理</param>
        /// <param name="foreground">前面に表示するか</param>
        /// <param name="auto_new_line">説明文の折り返し狭幅</param>
        public Coroutine ShowErrorDialog_OneButton(string title, string message, string buttonStr, Action<Button> clickAction = null, bool foreground = false, bool auto_new_line = false)
        {
            // Identical to ShowDialog_OneButton except that is_error_dialog is true, which gives
            // the error sound and error styling.
            return this.StartCoroutine(this.CoShowDialog(SystemErrorDialog.DialogType.OneButton, title, message, buttonStr, string.Empty, clickAction, foreground, true, auto_new_line));
        }

        /// <summary>
        /// 2ボタンのエラーダイアログの表示
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="message">メッセージ</param>
        /// <param name="leftButtonStr">左ボタンの文字列</param>
        /// <param name="rightButtonStr">右ボタンの文字列</param>
        /// <param name="clickAction">クリック時処理</param>
        /// <param name="foreground">前面に表示するか</param>
        /// <param name="auto_new_line">説明文の折り返し狭幅</param>
        public Coroutine ShowErrorDialog_TwoButton(string title, string message, string leftButtonStr, string rightButtonStr, Action<Button> clickAction = null, bool foreground = false, bool auto_new_line = false)
        {
            // Identical to ShowDialog_TwoButton except for the error sound and error styling.
            return this.StartCoroutine(this.CoShowDialog(SystemErrorDialog.DialogType.TwoButton, title, message, leftButtonStr, rightButtonStr, clickAction, foreground, true, auto_new_line));
        }

        /// <summary>
        /// サービス提供時間外ダイアログ
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="message">メッセージ</param>
        /// <param name="leftButtonStr">左ボタンの文字列</param>
        /// <param name="centerButtonStr">中央ボタンの文字列</param>
        /// <param name="rightButtonStr">右ボタンの文字列</param>
        /// <param name="clickAction">クリック時処理</param>
        public Coroutine ShowNotServiceDialog(string title, string message, string leftButtonStr, string centerButtonStr, string rightButtonStr, Action<Button> clickAction = null)
        {
            // With six string arguments before clickAction, this call binds to the three-button
            // CoShowDialog overload. The dialog is error-styled, is never raised to the foreground
            // and never uses the narrow wrap.
            return this.StartCoroutine(this.CoShowDialog(SystemErrorDialog.DialogType.ThreeButton, title, message, leftButtonStr, centerButtonStr, rightButtonStr, clickAction, false, true, false));
        }

        /// <summary>
        /// ステータスダイアログの表示.
        /// </summary>
        /// <param name="statusCode">ステータスコード</param>
        /// <param name="closeAction">閉じる際のアクション</param>
        /// <param name="foreground">前面に表示するか</param>
        public Coroutine ShowStatusErrorDialog(Define.ErrorCode.StatusCode statusCode, Action<Button> closeAction = null, bool foreground = false)
        {
            ErrorCodeManager errorCodeManager = ApplicationCore.Instance.ErrorCodeManager;
            // The spec and the close callback are stored in shared fields rather than captured,
            // and only one pair is held. If a second status dialog opens before the first closes,
            // it replaces the pair, and whichever dialog closes first runs and clears it.
            m_errorCodeSpecOfStatusErrorDialog = errorCodeManager.GetErrorCodeSpec(statusCode);
            m_closeActionOfStatusErrorDialog = closeAction;

            // The dialog type only decides the styling below: Notice gets normal styling, and
            // every other type gets error styling and the error sound.
            Define.ErrorCode.DialogType dialogType = errorCodeManager.GetDialogType(statusCode);
            var dialogTitle = errorCodeManager.GetErrorDialogCaption(statusCode);
            var dialogMsg = errorCodeManager.GetErrorMessage(statusCode);
            // The button label is always the COMM_OK text, whatever the status code.
            var dialogBtn = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OK);
            bool isErrorDialog = (dialogType != Define.ErrorCode.DialogType.Notice);//致命的なエラー又は通常エラーの場合はエラー用のダイアログを出す
            // OnCloseErrorDialog is passed in place of closeAction. That way the stored callback
            // runs first and the spec's special operation follows. auto_new_line stays at its
            // default of false.
            return this.StartCoroutine(this.CoShowDialog(SystemErrorDialog.DialogType.OneButton, dialogTitle, dialogMsg, dialogBtn, string.Empty, this.OnCloseErrorDialog, foreground, isErrorDialog));
        }

        /// <summary>
        /// ステータスダイアログの致命的なエラーダイアログ専用の表示.
        /// </summary>
        /// <param name="statusCode">ステータスコード</param>
        /// <param name="closeAction">閉じる際のアクション</param>
        /// <param name="foreground">前面に表示するか</param>
        public Coroutine ShowStatusErrorDialogCritical(Define.ErrorCode.StatusCode statusCode, Action<Button> closeAction = null, bool foreground = false)
        {
            ErrorCodeManager errorCodeManager = ApplicationCore.Instance.ErrorCodeManager;
            Define.ErrorCode.DialogType dialogType = errorCodeManager.GetDialogType(statusCode);
            // The caption always comes from the Critical status code, while the message still
            // comes from the given statusCode.
            var dialogTitle = errorCodeManager.GetErrorDialogCaption(Define.ErrorCode.StatusCode.Critical);
            var dialogMsg = errorCodeManager.GetErrorMessage(statusCode);
            var dialogBtn = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OK);
            bool isErrorDialog = (dialogType != Define.ErrorCode.DialogType.Notice);//致命的なエラー又は通常エラーの場合はエラー用のダイアログを出す
            // Whatever button is reported, including Never on destroy, this callback sends the
            // game back to the login scene. This path does not touch the shared status-dialog
            // fields.
            return this.StartCoroutine(this.CoShowDialog(SystemErrorDialog.DialogType.OneButton, dialogTitle, dialogMsg, dialogBtn, string.Empty, (button) => {
                //致命的なエラーはログイン画面に強制的に戻す
                SceneManager.ResetScene(ScenePattern.Login);
            }, foreground, isErrorDialog));
        }

        /// <summary>
        /// ステータスダイアログの表示.
        /// </summary>
        /// <param name="statusCode">ステータスコード</param>
        /// <param name="closeAction">閉じる際のアクション</param>
        /// <param name="foreground">前面に表示するか</param>
        public Coroutine ShowStatusErrorDialog(Define.ClientInnerErrorCode.StatusCode statusCode, Action<Button> closeAction = null, bool foreground = false)
        {
            // The cast keeps the numeric value, so the lookup uses whichever ErrorCode status code
            // has that same number.
            return ShowStatusErrorDialog((Define.ErrorCode.StatusCode)statusCode, closeAction, foreground);
        }

        /// <summary>
        /// エラーダイアログを閉じる際の独自処理.
        /// ステータスに応じた特殊操作を行う
        /// </summary>
        /// <param name="button">閉じた際にたボタンの種別</param>
        private void OnCloseErrorDialog(Button button)
        {
            // The caller's callback runs before anything below, so it sees the button before any
            // scene reset happens.
            if (m_closeActionOfStatusErrorDialog != null) {
                m_closeActionOfStatusErrorDialog.Call(button);
            }
            // A null spec skips the special operation. The spec is null when no status dialog
            // stored one, or when an earlier close already consumed it.
            if (m_errorCodeSpecOfStatusErrorDialog != null) {
                // SpecificOperation is cast to the enum. Only ResetScene has an effect; any other
                // value falls through with no action.
                switch ((Define.ErrorCode.SpecificOperation)m_errorCodeSpecOfStatusErrorDialog.SpecificOperation) {
                    case Define.ErrorCode.SpecificOperation.ResetScene:
                        //ログイン画面に強制的に戻す
                        SceneManager.ResetScene(ScenePattern.Login);
                        break;
                }
            }
            // Both fields are cleared after every close, so a later dialog that reuses this
            // handler cannot act on a stale spec or callback.
            m_errorCodeSpecOfStatusErrorDialog = null;
            m_closeActionOfStatusErrorDialog = null;
        }

        /// <summary>
        /// カウントダウンダイアログ1ボタン
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="explanationTextId">ダイアログの説明文のtextID</param>
        /// <param name="dicWildCard">ワイルドカード辞書/param>
        /// <param name="dicTimerWildCard">タイマー形式のカウントダウン表示を行いたいワイルドカード辞書</param>
        /// <param name="buttonStr">OKボタン名</param>
        /// <param name="clickAction">タップ時の処理</param>
        /// <param name="timerkAction">タイマー終了時の処理</param>
        /// <returns></returns>
        public Coroutine ShowCountDownDialog_OneButton(string title, string explanationTextId,
        Dictionary<TextWildCard, string> dicWildCard,
        Dictionary<TextWildCard, TimeSpan> dicTimerWildCard,
        string buttonStr,
        Action<Button> clickAction = null,
        Action timerkAction = null)
        {
            // Countdown dialogs are never error-styled or raised to the foreground. Their labels
            // go through the wildcard overload, and timerkAction is handed to the dialog as its
            // timer action.
            return this.StartCoroutine(this.CoShowDialog(
                SystemErrorDialog.DialogType.OneButton,
                title,
                explanationTextId,
                dicWildCard,
                dicTimerWildCard,
                buttonStr,
                string.Empty,
                clickAction,
                timerkAction,
                false,
                false));
        }

        /// <summary>
        /// カウントダウンダイアログ2ボタン
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="explanationTextId">ダイアログの説明文のtextID</param>
        /// <param name="dicWildCard">ワイルドカード辞書/param>
        /// <param name="dicTimerWildCard">タイマー形式のカウントダウン表示を行いたいワイルドカード辞書</param>
        /// <param name="leftButtonStr">左ボタンの文字列</param>
        /// <param name="rightButtonStr">右ボタンの文字列</param>
        /// <param name="clickAction">タップ時の処理</param>
        /// <param name="timerkAction">タイマー終了時の処理</param>
        /// <returns></returns>
        public Coroutine ShowCountDownDialog_TwoButton(string title, string explanationTextId,
        Dictionary<TextWildCard, string> dicWildCard,
        Dictionary<TextWildCard, TimeSpan> dicTimerWildCard,
        string leftButtonStr,
        string rightButtonStr,
        Action<Button> clickAction = null,
        Action timerkAction = null)
        {
            // Same as the one-button countdown, except that both labels are passed and the click
            // mapping is the two-button one.
            return this.StartCoroutine(this.CoShowDialog(
                SystemErrorDialog.DialogType.TwoButton,
                title,
                explanationTextId,
                dicWildCard,
                dicTimerWildCard,
                leftButtonStr,
                rightButtonStr,
                clickAction,
                timerkAction,
                false,
                false));
        }

        /// <summary>
        /// ダイアログの表示.
        /// </summary>
        /// <param name="buttonType">ボタンの種別</param>
        /// <param name="title">タイトル</param>
        /// <param name="message">メッセージ</param>
        /// <param name="leftButtonStr">左ボタンの文字列</param>
        /// <param name="rightButtonStr">右ボタンの文字列</param>
        /// <param name="clickAction">クリック時処理</param>
        /// <param name="foreground">前面に表示するか</param>
        /// <param name="is_error_dialog">エラーダイアログか</param>
        /// <param name="auto_new_line">説明文の折り返し狭幅</param>
        private IEnumerator CoShowDialog(SystemErrorDialog.DialogType buttonType, string title, string message, string leftButtonStr, string rightButtonStr, Action<Button> clickAction, bool foreground, bool is_error_dialog, bool auto_new_line = false)
        {
            // The guard is raised before the dialog exists. It is lowered again when the open
            // animation completes, or at once if no dialog could be created.
            WindowManager.InputGuard(true);

            // A null dialog means no UI root was found, or the prefab has no SystemErrorDialog
            // component. The guard raised above is dropped here so input does not stay blocked.
            SystemErrorDialog dialog = this.ShowErrorDialog();
            if (dialog == null)
            {
                WindowManager.InputGuard(false);
                yield break;
            }

            // The narrow wrap is applied before the title and message are assigned.
            if (auto_new_line)
            {
                dialog.AutoNewLine();
            }
            dialog.Title = title;
            dialog.Explanation = message;

            // The center label is empty and there is no timer action. Waiting on the inner
            // coroutine makes the Coroutine returned to callers finish only after the click has
            // been handled.
            yield return StartCoroutine(this.CoShowDialog(dialog, buttonType, leftButtonStr, string.Empty, rightButtonStr, clickAction, null, foreground, is_error_dialog, auto_new_line));
        }

        /// <summary>
        /// ダイアログの表示（3ボタン対応）.
        /// </summary>
        /// <param name="buttonType">ボタンの種別</param>
        /// <param name="title">タイトル</param>
        /// <param name="message">メッセージ</param>
        /// <param name="leftButtonStr">左ボタンの文字列</param>
        /// <param name="centerButtonStr">中央ボタンの文字列</param>
        /// <param name="rightButtonStr">右ボタンの文字列</param>
        /// <param name="clickAction">クリック時処理</param>
        /// <param name="foreground">前面に表示するか</param>
        /// <param name="is_error_dialog">エラーダイアログか</param>
        /// <param name="auto_new_line">説明文の折り返し狭幅</param>
        private IEnumerator CoShowDialog(SystemErrorDialog.DialogType buttonType, string title, string message, string leftButtonStr, string centerButtonStr, string rightButtonStr, Action<Button> clickAction, bool foreground, bool is_error_dialog, bool auto_new_line = false)
        {
            // Same flow as the two-label wrapper, except that a real center label is passed
            // through to the inner coroutine.
            WindowManager.InputGuard(true);

            SystemErrorDialog dialog = this.ShowErrorDialog();
            if (dialog == null)
            {
                WindowManager.InputGuard(false);
                yield break;
            }

            if (auto_new_line)
            {
                dialog.AutoNewLine();
            }
            dialog.Title = title;
            dialog.Explanation = message;

            yield return StartCoroutine(this.CoShowDialog(dialog, buttonType, leftButtonStr, centerButtonStr, rightButtonStr, clickAction, null, foreground, is_error_dialog, auto_new_line));
        }

        /// <summary>
        /// ダイアログの表示（固定文言ダイアログ用）.
        /// </summary>
        /// <param name="buttonType"></param>
        /// <param name="title">タイトル</param>
        /// <param name="explanationTextId">プレースホルダつきの説明文のtextID</param>
        /// <param name="dicWildCard">ワイルドカード辞書</param>
        /// <param name="dicTimerWildCard">タイマー形式のカウントダウン表示を行いたいワイルドカード辞書</param>
        /// <param name="leftButtonStr">左ボタンの文字列</param>
        /// <param name="rightButtonStr">右ボタンの文字列</param>
        /// <param name="clickAction">クリック時処理</param>
        /// <param name="timerkAction">タイマー終了時の処理</param>
        /// <param name="foreground">前面に表示するか</param>
        /// <param name="is_error_dialog">エラーダイアログか</param>
        /// <param name="auto_new_line">説明文の折り返し狭幅</param>
        private IEnumerator CoShowDialog(SystemErrorDialog.DialogType buttonType, string title, string explanationTextId,
        Dictionary<TextWildCard, string> dicWildCard,
        Dictionary<TextWildCard, TimeSpan> dicTimerWildCard,
        string leftButtonStr,
        string rightButtonStr,
        Action<Button> clickAction,
        Action timerkAction,
        bool foreground, bool is_error_dialog, bool auto_new_line = false)
        {
            WindowManager.InputGuard(true);

            SystemErrorDialog dialog = this.ShowErrorDialog();
            if (dialog == null)
            {
                WindowManager.InputGuard(false);
                yield break;
            }

            if (auto_new_line)
            {
                dialog.AutoNewLine();
            }
            dialog.Title = title;
            // Instead of a finished message, the dialog receives a text id and two wildcard
            // dictionaries. The TimeSpan values in dicTimerWildCard are stored on the dialog for
            // its countdown display.
            dialog.ExplanationTextId = explanationTextId;
            dialog.DicWildCard = dicWildCard;
            dialog.DicTimerWildCard = dicTimerWildCard;

            // This is the only wrapper that forwards a timer action; the other two pass null.
            yield return StartCoroutine(this.CoShowDialog(dialog, buttonType, leftButtonStr, string.Empty, rightButtonStr, clickAction, timerkAction, foreground, is_error_dialog, auto_new_line));
        }

        /// <summary>
        /// ダイアログの表示.
        /// </summary>
        /// <param name="dialog">ダイアログ</param>
        /// <param name="buttonType">ボタンの種別</param>
        /// <param name="leftButtonStr">左ボタンの文字列</param>
        /// <param name="rightButtonStr">右ボタンの文字列</param>
        /// <param name="clickAction">クリック時処理</param>
        /// <param name="timerkAction">タイマー終了時の処理</param>
        /// <param name="foreground">前面に表示するか</param>
        /// <param name="is_error_dialog">エラーダイアログか</param>
        /// <param name="auto_new_line">説明文の折り返し狭幅</param>
        private IEnumerator CoShowDialog(SystemErrorDialog dialog, SystemErrorDialog.DialogType buttonType, string leftButtonStr, string centerButtonStr, string rightButtonStr, Action<Button> clickAction, Action timerkAction, bool foreground, bool is_error_dialog, bool auto_new_line = false)
        {
            // clicked and destroy are locals captured by the lambdas registered below. The dialog
            // writes them from its callbacks, and the polling loop reads them each frame.
            SystemErrorDialog.ButtonType clicked = SystemErrorDialog.ButtonType.None;

            bool destroy = false;

            // ボタン文言の指定
            if (buttonType == SystemErrorDialog.DialogType.ThreeButton)
            {
                // Only the ThreeButton type uses the center label.
                dialog.SetButton(leftButtonStr, centerButtonStr, rightButtonStr);
            }
            else if (buttonType == SystemErrorDialog.DialogType.OneButton)
            {
                // 一つだけ呼べばボタンは一つになるはず
                dialog.SetButton(leftButtonStr);
            }
            else
            {
                // TwoButton, and any type other than OneButton and ThreeButton, takes the left and
                // right labels.
                dialog.SetButton(leftButtonStr, rightButtonStr);
            }

            // The sound plays while the dialog is being prepared, before Open is called.
            if (is_error_dialog)
            {
                SeHandler.Instance.Play(SystemSeID.System_Error);
                dialog.SetError();
            }
            else
            {
                SeHandler.Instance.Play(SystemSeID.System_SystemnWindow);
                dialog.SetNormal();
            }

            // Only the most recent button is kept, and the loop below exits on the first frame it
            // sees a value other than None.
            dialog.SetClickAction((SystemErrorDialog.ButtonType type) => {
                clicked = type;
            });

            // Destruction reports Never to clickAction at once and then ends the loop. The loop
            // can therefore end with clicked still None, in which case no click handling follows.
            dialog.SetDestroyAction(() => {
                clickAction.Call(Button.Never);
                destroy = true;
            });

            // Non-countdown dialogs pass null here.
            dialog.SetTimerAction(timerkAction);

            // Example: a panel at depth 10 becomes 100010, so it draws above NGUI panels with a
            // lower depth. A dialog without a UIPanel is left unchanged.
            if (foreground) {
                UIPanel panel = dialog.gameObject.GetComponent<UIPanel>();
                if (panel) {
                    panel.depth += 100000;
                }
            }

            // Three-button dialogs sit one depth lower. A non-foreground panel at depth 10 ends at
            // 9, and a foreground one ends at 100009.
            if (buttonType == SystemErrorDialog.DialogType.ThreeButton)
            {
                UIPanel panel = dialog.gameObject.GetComponent<UIPanel>();
                if (panel) {
                    panel.depth--;
                }
            }

            // The handler is subscribed before Open, so the input guard raised by the calling
            // wrapper is lowered when the open animation finishes.
            dialog.onOpenFinish += OnOpenDialog;
            dialog.Open();

            // Polled once per frame. This loop keeps the returned Coroutine running until the user
            // acts or the dialog is destroyed.
            while (clicked == SystemErrorDialog.ButtonType.None && !destroy)
            {
                yield return null;
            }

            // Click handling runs only when a button was actually seen; an exit caused by
            // destruction has already reported Never.
            if (clicked != SystemErrorDialog.ButtonType.None)
            {
                if (clickAction != null)
                {
                    // Three-button mapping: Left stays Left, Center stays Center, and every other
                    // button type is reported as Right. All three play the click sound.
                    if (buttonType == SystemErrorDialog.DialogType.ThreeButton)
                    {
                        if (clicked == SystemErrorDialog.ButtonType.Left)
                        {
                            SeHandler.Instance.Play(SystemSeID.Click);
                            clickAction.Call(Button.Left);
                        }
                        else if (clicked == SystemErrorDialog.ButtonType.Center)
                        {
                            SeHandler.Instance.Play(SystemSeID.Click);
                            clickAction.Call(Button.Center);
                        }
                        else
                        {
                            SeHandler.Instance.Play(SystemSeID.Click);
                            clickAction.Call(Button.Right);
                        }
                    }
                    else if (buttonType == SystemErrorDialog.DialogType.OneButton)
                    {
                        // On a one-button dialog, any button type is reported as Center.
                        SeHandler.Instance.Play(SystemSeID.Click);
                        clickAction.Call(Button.Center);
                    }
                    else
                    {
                        // Two-button mapping: ButtonType.Red becomes Left with the click sound,
                        // and every other type becomes Right with the cancel sound.
                        if (clicked == SystemErrorDialog.ButtonType.Red)
                        {
                            SeHandler.Instance.Play(SystemSeID.Click);
                            clickAction.Call(Button.Left);
                        }
                        else
                        {
                            SeHandler.Instance.Play(SystemSeID.Cancel);
                            clickAction.Call(Button.Right);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ダイアログ表示終了後
        /// </summary>
        /// <param name="element"></param>
        /// <param name="arg"></param>
        private void OnOpenDialog(UIElement element, object arg) {
            // Lowers the guard raised in the CoShowDialog wrappers once the dialog's open
            // animation has finished.
            WindowManager.InputGuard(false);
        }

        /// <summary>
        /// 通信リトライダイアログ
        /// </summary>
        /// <param name="resultCode">リザルトコード</param>
        /// <param name="clickAction">クリック時のアクション</param>
        /// <returns></returns>
        public Coroutine ShowRetryDialog(int resultCode, Action<bool> clickAction)
        {
            // Unlike the other coroutine paths, this one neither raises the input guard nor
            // subscribes OnOpenDialog. Its callback receives a bool rather than a Button.
            return this.StartCoroutine(this.CoShowRetryDialog(resultCode, clickAction));
        }

        /// <summary>
        /// 通信リトライダイアログ.
        /// </summary>
        /// <param name="resultCode">リザルトコード</param>
        /// <param name="clickAction">クリック時のアクション</param>
        private IEnumerator CoShowRetryDialog(int resultCode, Action<bool> clickAction)
        {
            SystemErrorDialog.ButtonType clicked = SystemErrorDialog.ButtonType.None;

            SystemErrorDialog dialog = this.ShowErrorDialog();

            dialog.Title = GetText(TextId.ERROR_PROTOCOL_RETRY_CAPTION);
            // The result code is registered as the Errorcode wildcard before the explanation text
            // is looked up.
            SetWildCard(TextWildCard.Errorcode, resultCode.ToString());
            // Code 100000 or 200000 selects one explanation text, 100007 selects a second, and
            // every other code falls back to the generic retry text.
            if(resultCode == 100000 || resultCode == 200000)
            {
                dialog.Explanation = GetText(TextId.ERROR_PROTOCOL_RETRY_EXPLANATION_NOT_REACHABLE);
            }
            else if(resultCode == 100007)
            {
                dialog.Explanation = GetText(TextId.E_INNER_API_ZLIB_EXCEPTION);
            }
            else
            {
                //不明のエラーについては接続状態が不明なので通信環境のよい場所での再実行を案内
                dialog.Explanation = GetText(TextId.ERROR_PROTOCOL_RETRY_EXPLANATION);
            }
            // The left label is the go-to-title text and the right label is the retry text. The
            // switch below treats ButtonType.Red as the go-to-title choice.
            dialog.SetButton(GetText(TextId.ERROR_BUTTON_GOTO_TITLE), GetText(TextId.ERROR_BUTTON_RETRY));
            dialog.SetError();

            dialog.SetClickAction((SystemErrorDialog.ButtonType type) => {
                clicked = type;
            });

            dialog.Open();

            // Unlike CoShowDialog, there is no destroy exit here: the loop ends only when a click
            // is reported.
            while (clicked == SystemErrorDialog.ButtonType.None) {
                yield return null;
            }

            // Both branches close the dialog, wait until it leaves the Closing state, pause for
            // 0.1 seconds and then report. They report false for going to the title and true for a
            // retry, so the callback runs only after the dialog has fully closed.
            switch (clicked) {
                case SystemErrorDialog.ButtonType.Red:
                    // タイトルへ帰る
                    SeHandler.Instance.Play(SystemSeID.Cancel);
                    dialog.Close();
                    while (dialog.State == UIElement.ElementState.Closing) {
                        yield return null;
                    }
                    yield return new WaitForSeconds(0.1f);
                    clickAction.Call(false);
                    break;

                default:
                    // リトライ
                    SeHandler.Instance.Play(SystemSeID.Click);
                    dialog.Close();
                    while (dialog.State == UIElement.ElementState.Closing) {
                        yield return null;
                    }
                    yield return new WaitForSeconds(0.1f);
                    clickAction.Call(true);
                    break;
            }
        }

        /// <summary>
        /// ダイアログを表示.
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <returns></returns>
        public SystemErrorDialog Show(string message)
        {
            // Synchronous: the dialog is built and opened, then returned without waiting for a
            // click.
            SystemErrorDialog dialog = this.ShowErrorDialog();

            if (dialog == null)
            {
                return null;
            }

            // The title is cleared and the single button gets the TITLE_BACK label. A click only
            // closes the dialog; no callback runs and the input guard is not involved.
            dialog.Title = string.Empty;
            dialog.Explanation = message;

            dialog.SetButton(GetText(TextId.TITLE_BACK));
            dialog.SetError();

            dialog.SetClickAction((SystemErrorDialog.ButtonType type) => {
                dialog.Close();
            });

            dialog.Open();

            // Returned so the caller can keep track of or close the dialog; a null return means no
            // dialog could be created.
            return dialog;
        }

        /// <summary>
        /// ボタンなしのダイアログを表示
        /// </summary>
        public SystemErrorDialog ShowButtonlessDialog(string message, string title = null)
        {
            SystemErrorDialog dialog = this.ShowErrorDialog();

            if (dialog == null)
            {
                return null;
            }

            // A null title keeps whatever the prefab already shows, while an empty string clears
            // it.
            if (title != null)
            {
                dialog.Title = title;
            }
            dialog.Explanation = message;
            // With its buttons hidden and no click action set, the dialog stays open until the
            // caller closes or destroys the returned instance.
            dialog.HideButton();
            dialog.Open();

            return dialog;
        }

        /// <summary>
        /// 致命的エラーの旨を表示する.
        /// </summary>
        /// <param name="message">メッセージ</param>
        public SystemErrorDialog ShowCriticalError(string message)
        {
            SystemErrorDialog dialog = ShowErrorDialog();

            if (dialog == null) {
                return null;
            }

            // The caption always uses the critical-dialog text, and the single button is labelled
            // with the go-to-title text.
            dialog.Title = GetText(TextId.ERROR_CRITICAL_DIALOG_CAPTION);
            dialog.Explanation = message;
            dialog.SetButton(GetText(TextId.ERROR_BUTTON_GOTO_TITLE));
            dialog.SetError();

            // Any button resets to the login scene. The dialog is not closed here, and no caller
            // callback exists on this path.
            dialog.SetClickAction((SystemErrorDialog.ButtonType type) => {
                SceneManager.ResetScene(ScenePattern.Login);
            });

            dialog.Open();

            return dialog;
        }

        /// <summary>
        /// 致命的エラーの旨を表示してゲーム終了ボタン付きにする.
        /// </summary>
        /// <param name="message">メッセージ</param>
        public SystemErrorDialog ShowCriticalErrorEnd(string message)
        {
            SystemErrorDialog dialog = ShowErrorDialog();
            if (dialog == null)
            {
                return null;
            }

            dialog.Title = GetText(TextId.ERROR_CRITICAL_DIALOG_CAPTION);
            dialog.Explanation = message;
            // The button carries the end-of-game label, but a click performs the same login-scene
            // reset as ShowCriticalError.
            dialog.SetButton(GetText(TextId.TITLE_GO_END));
            dialog.SetError();

            dialog.SetClickAction((SystemErrorDialog.ButtonType type) => {
                SceneManager.ResetScene(ScenePattern.Login);
            });

            dialog.Open();
            return dialog;
        }

        /// <summary>
        /// エラーダイアログを表示
        /// </summary>
        public SystemErrorDialog ShowErrorDialog()
        {
            // Each call creates a new instance and nothing is reused or limited, so overlapping
            // calls stack several dialogs under the same root.
            GameObject targetRoot = FindTargetRoot();

            if (targetRoot)
            {
                // NGUITools.AddChild instantiates the prefab as a child of the root, with a reset
                // local transform and the root's layer.
                GameObject go = NGUITools.AddChild(targetRoot, this.ErrorDialog);
                // The result is null if the prefab has no SystemErrorDialog component. The
                // callers' null checks treat this the same as a missing root.
                SystemErrorDialog dialog = go.GetComponent<SystemErrorDialog>();

                return dialog;
            }

            return null;
        }

        /// <summary>
        /// 種類別ダイアログのプレハブ (DialogType の順).
        /// </summary>
        public GameObject[] DialogPrefabs;

        /// <summary>
        /// The values 0, 1 and 2 are the indices into DialogPrefabs that OpenDialog receives as an
        /// int.
        /// </summary>
        public enum DialogType
        {
            DIALOG_PREFAB_LOGINBONUS_NORMALINFO,
            DIALOG_PREFAB_LOGINBONUS_EVENTINFO,
            DIALOG_PREFAB_LOGINBONUS_PLATINUMINFO,
        }

        /// <summary>
        /// Opens the dialog of the given DialogType under the dialog root, as ShowErrorDialog does;
        /// null when there is no root or no prefab for it.
        /// </summary>
        public GameObject OpenDialog(int type)
        {
            GameObject targetRoot = FindTargetRoot();
            // Example: with three prefabs, a type of 3 or -1 returns null, and so does an index
            // whose slot is empty.
            if (targetRoot == null || DialogPrefabs == null || type < 0 || type >= DialogPrefabs.Length || DialogPrefabs[type] == null)
            {
                return null;
            }
            // The new instance is returned unopened; any further setup is left to the caller.
            return NGUITools.AddChild(targetRoot, DialogPrefabs[type]);
        }

        /// <summary>
        /// 表示させるキャンバスを探して返す.
        /// </summary>
        private static GameObject FindTargetRoot()
        {
            // FindObjectsOfType returns only the active UIRoot objects in the loaded scenes.
            UIRoot[] roots = FindObjectsOfType<UIRoot>();
            if (roots != null && roots.Length == 0)
            {
                return null;
            }

            GameObject targetRoot = null;

            foreach (UIRoot root in roots)
            {
                // Prefer a UI layer root sitting at the origin. Only if there is none, take the
                // first UITop layer root. If neither is found, the result is null.
                if (root.gameObject.layer == WindowManager.UILayer && root.transform.localPosition == Vector3.zero)
                {
                    targetRoot = root.gameObject;
                    break;
                }
            }

            // This second pass runs only when the first pass found no matching root.
            if (targetRoot == null)
            {
                foreach (UIRoot root in roots)
                {
                    if (root.gameObject.layer == WindowManager.UITopLayer)
                    {
                        targetRoot = root.gameObject;
                        break;
                    }
                }
            }

            // The result may be null, and every caller checks for that before instantiating.
            return targetRoot;
        }

        /// <summary>
        /// サーバーエラーを表示.
        /// </summary>
        public void ShowServerError(int status)
        {
            // The int is cast straight to StatusCode, so the lookup uses the code with the same
            // number. closeAction stays null and foreground stays false.
            this.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)status);
        }

        public void ShowServerError(ProtocolStatusCode status)
        {
            // Converts through int, so ProtocolStatusCode values are looked up by their numeric
            // value.
            ShowServerError((int)status);
        }

        /// <summary>
        /// 通信中プログレスを表示.
        /// </summary>
        /// <param name="isBackground">バックグラウンド状態か</param>
        /// <param name="message">メッセージ</param>
        public void ShowCommunicationProgress(bool isBackground, string message)
        {
            // Delegates to ProgressHelper's ShowConnecting; the connecting display is handled
            // there.
            MonoBehaviourSingleton<ProgressHelper>.Instance.ShowConnecting();
        }

        /// <summary>
        /// 通信中プログレスを消す.
        /// </summary>
        public void HideCommunicationProgress()
        {
            // Delegates to ProgressHelper's HideConnecting, the counterpart of
            // ShowCommunicationProgress.
            MonoBehaviourSingleton<ProgressHelper>.Instance.HideConnecting();
        }

        /// <summary>
        /// TIPSダイアログ表示
        /// </summary>
        /// <param name="property">表示するTIPSのプロパティ</param>
        public void ShowTips(TipsDialog.TipsProperty property)
        {
            // When no root is found, nothing is created and nothing is reported.
            GameObject targetRoot = FindTargetRoot();

            if (targetRoot)
            {
                // The Tips prefab is instantiated under the root the same way the error dialog is.
                GameObject instance = NGUITools.AddChild(targetRoot, this.TipsDialog);

                instance.RenameWithoutClone(string.Empty);

                // A new TipsDialog component is added at runtime, and it receives the property
                // before Open is called, so the dialog opens with that property already set.
                TipsDialog tipsDialog = instance.AddComponent<TipsDialog>();
                tipsDialog.SetTipsProperty(property);
                tipsDialog.Open();
            }
        }
    }
}
