/*
 * Shows a confirmation dialog that aborts an original player's ongoing development. SetParameter
 * stores the development info and shows its player on a mini card. It also writes the remaining
 * and maximum training counts as a slash-separated pair. Decide sends an abort request carrying
 * only the player id and waits for the reply. Then, if a scene worker exists, it refreshes
 * development info; that refresh's callback switches the side panel to top and hides the dialog.
 * Cancel plays the close tween and hides the dialog.
 */
using Zentenix;
using Zentenix.Define;
using Zentenix.Define.Support;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

using System.Text;
using System.Collections;

using UnityEngine;

namespace Zentenix
{
public class OriginalTrainingStopConfirmationDialog : UIElement
{

    public GameObject MiniCardRoot;
    public GameObject MiniCard;

    public UILabel TrainingNum;

    public UIButtonCustom DecideButton;
    public UIButtonCustom CancelButton;

    public OriginalSidePanel SidePanel;

    /// <summary>
    /// Holds the development info set by SetParameter. The abort request reads its nested player
    /// id, so SetParameter must run before decide.
    /// </summary>
    OriginalPlayerDevelopmentInfo playerInfo;

    public OriginalTrainingStopConfirmationDialog()
    {
    }

#region unity methods
    /// <summary>
    /// 初期化
    /// </summary>
    void Start()
    {
        EventDelegate.Add(DecideButton.onClick, OnDecide);
        EventDelegate.Add(CancelButton.onClick, OnCancel);
        Basic.AllowInput = true;
    }

    public override void OnDestroy()
    {
        // Removes the mini card that SetParameter added under MiniCardRoot before the base cleanup
        // runs.
        MiniCardDrawer drawer = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
        if (drawer != null)
        {
            Destroy(drawer.gameObject);
        }
        base.OnDestroy();
    }
    #endregion

    #region coroutine methods
    /// <summary>
    /// 非表示にする
    /// </summary>
    /// <returns>The out.</returns>
    IEnumerator PanelClose(GameObject obj)
    {
        // Waits for the tween on the pressed button to finish, so the dialog deactivates only
        // after the animation.
        yield return StartCoroutine(CoActionTween(obj));

        NGUITools.SetActive(this.gameObject, false);
        yield return new WaitForEndOfFrame();
    }
    #endregion

    #region private methods
    void OnDecide()
    {
        StartCoroutine(StopPlayerTraining());
        SeHandler.Instance.Play(SystemSeID.Click);
    }

    void OnCancel()
    {
        StartCoroutine(PanelClose(CancelButton.gameObject));
        SeHandler.Instance.Play(SystemSeID.Cancel);
    }

    void OnDoubleClickMiniCard(GameObject obj, OriginalPlayerInfo player)
    {
        OriginalSceneWorker worker = SceneManager.FindWorker<OriginalSceneWorker>();
        if (worker != null)
        {
            worker.SetBigCardOriginalPlayerInfo(player, false);
        }

        // The big card scene is added even when no worker is found; in that case no player is
        // handed to it.
        SceneManager.AddScene(ScenePattern.BigCard);
    }
    #endregion

    #region public methods
    public void SetParameter(OriginalPlayerDevelopmentInfo player)
    {
        playerInfo = player;

        // Reuses a drawer from an earlier call, so repeated SetParameter calls keep a single mini
        // card.
        MiniCardDrawer drawer = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
        if (drawer == null)
        {
            GameObject newCard = NGUITools.AddChild(MiniCardRoot, MiniCard);
            NGUITools.SetLayer(newCard, MiniCardRoot.layer);
            drawer = newCard.GetComponent<MiniCardDrawer>();
        }
        // This lambda captures the method parameter rather than the field, so each card keeps the
        // player it was built with.
        drawer.OnDoubleClickAction = (GameObject obj) => { OnDoubleClickMiniCard(MiniCardRoot, player.playerInfo); };
        drawer.SetOriginalPlayerInfo(playerInfo.playerInfo, null);
        drawer.SetOthersCard();

        SupportCenterInfo supportCenterInfo = new SupportCenterInfo();
        supportCenterInfo.spec = new SupportCenterLevelSpec();

        OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
        if (sceneWorker != null)
        {
            supportCenterInfo = sceneWorker.GetSupportCenterInfomation();
        }

        StringBuilder buffer = new StringBuilder();
        // For example, restTrainingNum 3 and maxTrainingNum 10 give "3", the slash text, then
        // "10".
        buffer.Append(playerInfo.restTrainingNum);
        buffer.Append(GetText(TextId.COMM_SLASH));
        buffer.Append(playerInfo.maxTrainingNum);
        TrainingNum.text = buffer.ToString();
    }

    IEnumerator StopPlayerTraining()
    {
        // The response callback sets this flag even after an error dialog, so the loop below ends
        // once any reply arrives.
        bool isLoaded = false;
        RequestAbortOriginalPlayerDevelopment(
            (res) => {
                isLoaded = true;
            }
        );
        while (!isLoaded)
        {
            yield return null;
        }

        // リザルト取得
        OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
        if (sceneWorker != null)
        {
            // Waits for the whole refresh coroutine. The panel switch and the close run from
            // inside its callback, so both need a scene worker.
            yield return StartCoroutine(
                sceneWorker.RefleshOriginalPlayerDevelopmentInfo(
                    (res) => {
                        SidePanel.SetActivePanel(OriginalSidePanel.PanelType.Top);
                        StartCoroutine(PanelClose(DecideButton.gameObject));
                    }
                )
            );
        }
    }

    // リクエスト
    void RequestAbortOriginalPlayerDevelopment(System.Action<AbortOriginalPlayerDevelopment.Response> onAction)
    {
        AbortOriginalPlayerDevelopment rt = new AbortOriginalPlayerDevelopment();
        rt.request.originalPlayerId = playerInfo.playerInfo.originalPlayerId;
        ProtocolManager.Request(rt);

        rt.onReceiveResponse += (delegate(ProtocolServiceBase s)
            {
                AbortOriginalPlayerDevelopment.Response response = s.responseObject as AbortOriginalPlayerDevelopment.Response;

                if (response.status != (int)Define.ErrorCode.StatusCode.Ok)
                {
                    // The error dialog is shown, but onAction still runs, so the waiting coroutine
                    // resumes.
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
