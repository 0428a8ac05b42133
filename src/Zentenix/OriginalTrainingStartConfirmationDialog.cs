/*
 * Shows a confirmation dialog that starts development for one original player and sends the start
 * request when confirmed. SetParameter must run before the decide button is used. It stores the
 * player, shows it on a mini card, fills the parameter drawer and scout comment, and takes a free
 * development slot id from the scene worker. Decide sends the slot id and player id, waits for the
 * reply, then refreshes development info and cadets at the same time. After both finish, it hides
 * the dialog and switches the side panel to training. Cancel plays the close tween and hides the
 * dialog.
 */
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

using System.Text;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Zentenix
{
public class OriginalTrainingStartConfirmationDialog : UIElement
{

    public GameObject MiniCardRoot;
    public GameObject MiniCard;

    public OriginalPlayerParamDrawer ParamDrawer;
    public UILabel ScoutComment;

    public UIButtonCustom DecideButton;
    public UIButtonCustom CancelButton;

    public OriginalSidePanel SidePanel;

    OriginalPlayerInfo playerInfo;

    /// <summary>
    /// Starts at -1 and is replaced only when a scene worker is found, so otherwise it keeps its
    /// previous value. The decide button is enabled only for positive ids.
    /// </summary>
    long developmentId = -1;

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
        StartCoroutine(StartPlayerDevelopment());
        SeHandler.Instance.Play(SystemSeID.Click);
    }

    void OnCancel()
    {
        SeHandler.Instance.Play(SystemSeID.Cancel);
        StartCoroutine(PanelClose(CancelButton.gameObject));
    }

    void OnDoubleClickMiniCard(GameObject obj, OriginalPlayerInfo player)
    {
        // The big card scene is added even when no worker is found; in that case no player is
        // handed to it.
        OriginalSceneWorker worker = SceneManager.FindWorker<OriginalSceneWorker>();
        if (worker != null)
        {
            worker.SetBigCardOriginalPlayerInfo(player, false);
        }

        SceneManager.AddScene(ScenePattern.BigCard);
    }
    #endregion

    #region public methods
    public void SetParameter(OriginalPlayerInfo player)
    {
        playerInfo = player;

        // Reuses a drawer from an earlier SetParameter call, so repeated calls keep a single mini
        // card.
        MiniCardDrawer drawer = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
        if (drawer == null)
        {
            GameObject newCard = NGUITools.AddChild(MiniCardRoot, MiniCard);
            NGUITools.SetLayer(newCard, MiniCardRoot.layer);
            drawer = newCard.GetComponent<MiniCardDrawer>();
        }
        // The lambda reads the playerInfo field at click time, so a later SetParameter call
        // changes which player the double-click opens.
        drawer.OnDoubleClickAction = (GameObject obj) => { OnDoubleClickMiniCard(MiniCardRoot, playerInfo); };
        drawer.SetOriginalPlayerInfo(playerInfo, null);
        drawer.SetOthersCard();

        OriginalPlayerInfoEx playerInfoEx = new OriginalPlayerInfoEx(playerInfo, null);
        ParamDrawer.SetParameter(playerInfoEx);

        GiftCommentSpec giftCommentSpec = ApplicationModel.Instance.GetOriginalPlayerGiftComment(playerInfo.giftCommentId);
        GrowthTypeCommentSpec growthTypeCommentSpec = ApplicationModel.Instance.GetOriginalPlayerGrowthTypeComment(playerInfo.growthTypeCommentId);
        // Produces the gift comment and then the growth type comment, with a line break between
        // them.
        StringBuilder comment = new StringBuilder();
        comment.AppendLineFeed(giftCommentSpec.Comment);
        comment.Append(growthTypeCommentSpec.Comment);
        ScoutComment.text = comment.ToString();

        OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
        if (sceneWorker != null)
        {
            developmentId = sceneWorker.GetFreeDevelopmentId();
        }

        // For example, a free id of 3 enables the button, while 0 or -1 leaves it disabled.
        DecideButton.isEnabled = developmentId > 0;
    }

    IEnumerator StartPlayerDevelopment()
    {
        // The response callback sets this flag even after an error dialog, so the polling loop
        // below always ends once a reply arrives.
        bool isLoaded = false;
        RequestStartOriginalPlayerDevelopment(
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
            bool isRefleshDevelop = false;
            // Both refreshes run at once; the loop below waits until both callbacks have set their
            // flags.
            StartCoroutine(
                sceneWorker.RefleshOriginalPlayerDevelopmentInfo(
                    (response) => {
                        isRefleshDevelop = true;
                    }
                )
            );

            bool isRefleshCadets = false;
            StartCoroutine(
                sceneWorker.RefleshGetOriginalPlayerCadets(
                    (response) => {
                        isRefleshCadets = true;
                    }
                )
            );

            while ((!isRefleshDevelop) || (!isRefleshCadets))
            {
                yield return null;
            }

            // The close and the panel switch happen only inside the worker branch.
            StartCoroutine(PanelClose(DecideButton.gameObject));

            SidePanel.SetActivePanel(OriginalSidePanel.PanelType.Training);
        }
    }

    // リクエスト
    void RequestStartOriginalPlayerDevelopment(System.Action<StartOriginalPlayerDevelopment.Response> onAction)
    {
        StartOriginalPlayerDevelopment rt = new StartOriginalPlayerDevelopment();
        rt.request.developmentId = this.developmentId;
        rt.request.originalPlayerId = playerInfo.originalPlayerId;
        ProtocolManager.Request(rt);

        rt.onReceiveResponse += (delegate(ProtocolServiceBase s)
            {
                StartOriginalPlayerDevelopment.Response response = s.responseObject as StartOriginalPlayerDevelopment.Response;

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
