/*
 * Shows a dialog for raising an original player's training count limit with a ticket. It has three
 * child views, named "1", "2" and "3", for holding a ticket, not holding one, and the result.
 * HoldTicketDialog, AnHoldTicketDialog and ResultDialog each activate one view, hide the other
 * two, fill its labels and rebind the buttons to that view's buttons, so one of them must run
 * before any button works. In the holding view, decide sends a recover request. On success it
 * stores the new counts, refreshes development info, then plays the close and open tweens around
 * the switch to the result view.
 */
using Zentenix;
using Zentenix.Define.Original;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
/// <summary>
/// オリジナル 練習回数ダイアログ
/// </summary>
public class OriginalTrainingTicketDialog : UIElement 
{
    #region private variables
    GameObject dialogPrefab;

    /// <summary> 確定ボタン </summary>
    UIButtonCustom DecideButton;
    /// <summary> キャンセルボタン </summary>
    UIButtonCustom CancelButton;

    /// <summary>
    /// Chooses what OnDecide does. It is set by whichever view method ran last.
    /// </summary>
    DialogType dialogType;

    long originalPlayerId = 0;

    /// <summary>
    /// beforeValue is the count shown before a raise. afterValue is filled from the server reply,
    /// and maxValue is overwritten by both.
    /// </summary>
    int beforeValue = 0;
    int afterValue = 0;
    int maxValue = 0;

    // チケット所持時に利用できる数
    int ticketValue = 0;
    // 使用数
    int useValue = 0;
    #endregion

    #region enum

    /// <summary>
    /// The members follow the order of the child views "1", "2" and "3".
    /// </summary>
    public enum DialogType : int
    {
        HoldTicket = 0,
        AnHoldTicket = 1,
        Result = 2,
    }
    #endregion

    #region unity methods
    /// <summary>
    /// 初期化
    /// </summary>
    void Start()
    {
        Basic.AllowInput = true;
    }
    #endregion

    #region coroutine methods
    /// <summary>
    /// 非表示にする
    /// </summary>
    /// <returns>The out.</returns>
    IEnumerator PanelClose(GameObject obj)
    {
        yield return StartCoroutine(CoActionTween(obj));

        // Re-enables decide on close, because the no-ticket view disables it and a later view may
        // reuse the same button.
        DecideButton.isEnabled = true;
        NGUITools.SetActive(this.gameObject, false);
        yield return new WaitForEndOfFrame();
    }

    #endregion

    #region UI Callbacks
    /// <summary>
    /// 決定処理
    /// </summary>
    void OnDecide()
    {
        SeHandler.Instance.Play(SystemSeID.Click);

        switch(dialogType)
        {
            case DialogType.HoldTicket:
                StartCoroutine(OnUseTrainingTicket());
                break;
            case DialogType.AnHoldTicket:
                // Nothing happens here; that view disables its decide button anyway.
                break;
            case DialogType.Result:
                // The close tween is taken from a child named "Close", found by name under this
                // dialog.
                StartCoroutine(PanelClose(UnityExtention.FindChild(this.gameObject, "Close", true)));
                break;
            default:
                break;
        }
    }
    #endregion

    /// <summary>
    /// キャンセル処理
    /// </summary>
    void OnCancel()
    {
        SeHandler.Instance.Play(SystemSeID.Cancel);
        StartCoroutine(PanelClose(UnityExtention.FindChild(this.gameObject, "Close", true)));
    }

    /// <summary>
    /// 【調整数上限】チケットを持っている場合
    /// </summary>
    public void HoldTicketDialog(long playerId, int nowTraining, int maxTraining, int restTicket)
    {
        dialogType = DialogType.HoldTicket;

        originalPlayerId = playerId;

        beforeValue = nowTraining;
        maxValue = maxTraining;
        ticketValue = restTicket;
        int constMiscId = ApplicationModel.Instance.GetOriginalPlayerMiscParameterSpec((int)Zentenix.Define.Original.OriginalPlayerMisc.RECOVER_TRAINING_TICKET_USE_NUM).Value;
        // Integer division truncates. The result drops by one for each full TrainingRecoverNum by
        // which the max exceeds TrainingDefaultMax. For example, with a spec value of 5, a default
        // max of 10 and a recover number of 5, a max of 20 gives 5 - (20 - 10) / 5 = 3.
        useValue = constMiscId - ((maxValue - OriginalDefines.TrainingDefaultMax) / OriginalDefines.TrainingRecoverNum);

        GameObject holdObj = UnityExtention.FindChild(this.gameObject, "1", true);
        // The view must be active before the GameObject.Find calls below, because Unity's
        // GameObject.Find returns only active objects and searches by scene path rather than under
        // this dialog.
        holdObj.SetActive(true);
        UnityExtention.FindChild(this.gameObject, "2", true).SetActive(false);
        UnityExtention.FindChild(this.gameObject, "3", true).SetActive(false);

        UILabel label_count = UnityExtention.FindChild(holdObj, "Label_Count", true).GetComponent<UILabel>();
        // Each SetWildCard call is placed just before the GetText call whose text it fills, so
        // that order must be kept.
        SetWildCard(TextWildCard.KEEP_NUM, restTicket.ToString());
        label_count.text = GetText(TextId.TICKET_ORIGINAL_RECOVER_TICKET_NUM);
        UILabel use_count = UnityExtention.FindChild(holdObj, "Label_Use_Num", true).GetComponent<UILabel>();
        SetWildCard(TextWildCard.ITEM_COUNT, useValue.ToString());
        use_count.text = GetText(TextId.ORIGINAL_TRAINING_TICKET_USE_NUM);

        UILabel before = GameObject.Find("1/Ticket_Use/Stamina_Gauge_Before/Label_Count").GetComponent<UILabel>();
        StringBuilder textLabel = new StringBuilder();
        textLabel.Append(beforeValue);
        textLabel.Append(GetText(TextId.COMM_SLASH));
        textLabel.Append(maxValue);
        before.text = textLabel.ToString();

        UILabel after = GameObject.Find("1/Ticket_Use/Stamina_Gauge_After/Label_Count").GetComponent<UILabel>();
        StringBuilder textLabel2 = new StringBuilder();
        // The preview raises both the count and the max by TrainingRecoverNum. For example, 4/10
        // with a recover number of 5 shows 9/15.
        textLabel2.Append(beforeValue+OriginalDefines.TrainingRecoverNum);
        textLabel2.Append(GetText(TextId.COMM_SLASH));
        textLabel2.Append(maxValue+OriginalDefines.TrainingRecoverNum);
        after.text = textLabel2.ToString();
        
        DecideButton = UnityExtention.FindChild(holdObj, "Button_OK", true).GetComponent<UIButtonCustom>();
        CancelButton = UnityExtention.FindChild(holdObj, "Button_Cancel", true).GetComponent<UIButtonCustom>();

        // In NGUI, Set replaces any earlier handler instead of adding one, so calling the view
        // methods repeatedly does not stack OnDecide calls.
        EventDelegate.Set(DecideButton.onClick, OnDecide);
        EventDelegate.Set(CancelButton.onClick, OnCancel);

        // Decide needs at least one ticket and a positive useValue. For example, 2 tickets with
        // useValue 0 leaves it disabled.
        DecideButton.isEnabled = restTicket > 0 && (useValue > 0);
    }

    /// <summary>
    /// 【調整数上限】チケットを持っていない場合
    /// </summary>
    public void AnHoldTicketDialog(long playerId, int nowTraining, int maxTraining)
    {
        dialogType = DialogType.AnHoldTicket;

        originalPlayerId = playerId;

        beforeValue = nowTraining;
        maxValue = maxTraining;
        int constMiscId = ApplicationModel.Instance.GetOriginalPlayerMiscParameterSpec((int)Zentenix.Define.Original.OriginalPlayerMisc.RECOVER_TRAINING_TICKET_USE_NUM).Value;
        useValue = constMiscId - ((maxValue - OriginalDefines.TrainingDefaultMax) / OriginalDefines.TrainingRecoverNum);

        GameObject anHoldObj = UnityExtention.FindChild(this.gameObject, "2", true);
        anHoldObj.SetActive(true);
        UnityExtention.FindChild(this.gameObject, "1", true).SetActive(false);
        UnityExtention.FindChild(this.gameObject, "3", true).SetActive(false);

        UILabel use_count = UnityExtention.FindChild(anHoldObj, "Label_Use_Num", true).GetComponent<UILabel>();
        SetWildCard(TextWildCard.ITEM_COUNT, useValue.ToString());
        use_count.text = GetText(TextId.ORIGINAL_TRAINING_TICKET_USE_NUM);

        UILabel before = GameObject.Find("2/Ticket_Use/Stamina_Gauge_Before/Label_Count").GetComponent<UILabel>();
        StringBuilder textLabel = new StringBuilder();
        textLabel.Append(beforeValue);
        textLabel.Append(GetText(TextId.COMM_SLASH));
        textLabel.Append(maxValue);
        before.text = textLabel.ToString();

        UILabel after = GameObject.Find("2/Ticket_Use/Stamina_Gauge_After/Label_Count").GetComponent<UILabel>();
        StringBuilder textLabel2 = new StringBuilder();
        textLabel2.Append(beforeValue+OriginalDefines.TrainingRecoverNum);
        textLabel2.Append(GetText(TextId.COMM_SLASH));
        textLabel2.Append(maxValue+OriginalDefines.TrainingRecoverNum);
        after.text = textLabel2.ToString();

        DecideButton = UnityExtention.FindChild(anHoldObj, "Button_OK", true).GetComponent<UIButtonCustom>();
        CancelButton = UnityExtention.FindChild(anHoldObj, "Button_Cancel", true).GetComponent<UIButtonCustom>();

        EventDelegate.Set(DecideButton.onClick, OnDecide);
        EventDelegate.Set(CancelButton.onClick, OnCancel);

        // In the no-ticket view, decide is always disabled and only cancel can close it.
        DecideButton.isEnabled = false;
    }

    /// <summary>
    /// 【調整数上限】Result表示
    /// </summary>
    public void ResultDialog(long playerId, int newTraining, int maxTraining, int useMax)
    {

        dialogType = DialogType.Result;

        originalPlayerId = playerId;

        afterValue = newTraining;
        maxValue = maxTraining;
        int constMiscId = ApplicationModel.Instance.GetOriginalPlayerMiscParameterSpec((int)Zentenix.Define.Original.OriginalPlayerMisc.RECOVER_TRAINING_TICKET_USE_NUM).Value;
        // This is recomputed from the new max, so after a raise the displayed use count is usually
        // one lower than before.
        useValue = constMiscId - ((maxValue - OriginalDefines.TrainingDefaultMax) / OriginalDefines.TrainingRecoverNum);

        GameObject resultObj = UnityExtention.FindChild(this.gameObject, "3", true);
        resultObj.SetActive(true);
        UnityExtention.FindChild(this.gameObject, "1", true).SetActive(false);
        UnityExtention.FindChild(this.gameObject, "2", true).SetActive(false);

        UILabel use_count = UnityExtention.FindChild(resultObj, "Label_Use_Num", true).GetComponent<UILabel>();
        SetWildCard(TextWildCard.ITEM_COUNT, useValue.ToString());
        use_count.text = GetText(TextId.ORIGINAL_TRAINING_TICKET_USE_NUM);

        // Shows the counts that the recover reply stored in afterValue and maxValue.
        UILabel label = GameObject.Find("3/Label_Count").GetComponent<UILabel>();
        StringBuilder textLabel = new StringBuilder();
        textLabel.Append(afterValue);
        textLabel.Append(GetText(TextId.COMM_SLASH));
        textLabel.Append(maxValue);
        label.text = textLabel.ToString();

        // Only the OK button is rebound here; CancelButton still refers to the previous view's
        // button.
        DecideButton = UnityExtention.FindChild(resultObj, "Button_OK", true).GetComponent<UIButtonCustom>();

        EventDelegate.Set(DecideButton.onClick, OnDecide);
    }
    #region private methods
    
    private IEnumerator OnUseTrainingTicket()
    {
        bool isLoaded = false;
        bool isSuccess = false;
        // On an error status afterValue and maxValue keep their previous values, so the result
        // view is not shown.
        RequestRecoverOriginalPlayerTrainingCount(originalPlayerId,
            (res) =>
            {
                isSuccess = res.status == (int)Define.ErrorCode.StatusCode.Ok;
                isLoaded = true;
            }
        );
        while (!isLoaded)
        {
            yield return null;
        }
        // On failure the holding view stays open, and the error dialog has already been shown by
        // the request handler.
        if (!isSuccess)
        {
            yield break;
        }

        OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
        if (sceneWorker != null)
        {
            // The result view opens from this refresh callback, so it appears only when a scene
            // worker exists.
            StartCoroutine(
            sceneWorker.RefleshOriginalPlayerDevelopmentInfo(
                (res) =>
                {
                    StartCoroutine(OnResultDialog());
                }
            )
            );
        }
    }

    private IEnumerator OnResultDialog()
    {
        // The view switch and the open tween run only after the close tween has completed.
        yield return StartCoroutine(CoActionTween(UnityExtention.FindChild(this.gameObject, "Close", true)));

        this.ResultDialog(originalPlayerId, afterValue, maxValue, useValue);
        StartCoroutine(CoActionTween(UnityExtention.FindChild(this.gameObject, "Open", true)));
        SeHandler.Instance.Play(SystemSeID.DialogOpen);
    }


    private void RequestRecoverOriginalPlayerTrainingCount(long playerId, System.Action<RecoverOriginalPlayerTrainingCount.Response> onAction)
    {
        RecoverOriginalPlayerTrainingCount rt = new RecoverOriginalPlayerTrainingCount();
        rt.request.originalPlayerId = playerId;
        ProtocolManager.Request(rt);

        // On success the handler stores the new counts before calling onAction, so
        // OnUseTrainingTicket sees the updated values when it resumes.
        rt.onReceiveResponse += (delegate(ProtocolServiceBase s)
        {
            RecoverOriginalPlayerTrainingCount.Response response = s.responseObject as RecoverOriginalPlayerTrainingCount.Response;
            if (response.status == (int)Define.ErrorCode.StatusCode.Ok)
            {
                afterValue = response.recoveredTrainingCount;
                maxValue = response.maxTrainingCount;
            }
            else
            {
                // The error dialog is shown, but onAction below still runs, so the waiting
                // coroutine always resumes.
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status);
            }
            if(onAction != null)
            {
                onAction(response);
            }
        });


    }
    #endregion
}
}
