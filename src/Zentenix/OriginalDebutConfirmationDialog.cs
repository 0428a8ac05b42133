/*
 * Shows the final confirmation before an original player debuts, with a mini card and a preview of
 * the stats after the chosen additions. SetParameter must run first: it deep-copies the player,
 * keeps both addition lists, builds the preview in playerEx and hands it to ParamDrawer. On
 * decide, ProDebutPlayerExec sends the additions through RequestDebutOriginalPlayer and waits for
 * the reply. Only on status zero does it open the pack-open panel with the same preview, switch
 * the side panel to Top and hide both this dialog and the debut panel. Cancel just tweens the
 * dialog closed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using DebutOriginalPlayer = Zentenix.ProtocolService.DebutOriginalPlayer;

namespace Zentenix
{
    public class OriginalDebutConfirmationDialog : UIElement
    {
        public GameObject MiniCardRoot;
        public GameObject MiniCard;
        public OriginalPlayerParamDrawer ParamDrawer;
        public UILabel DebutAlert;
        public UIButtonCustom DecideButton;
        public UIButtonCustom CancelButton;
        public GameObject PackOpenPanel;
        public GameObject DebutPanel;
        public OriginalSidePanel SidePanel;

        private OriginalPlayerDevelopmentInfo playerInfo;
        private OriginalPlayerInfoEx playerEx;
        /// <summary>
        /// Stat and aptitude additions are stored as passed in. Their order is fixed by the indexes
        /// that SetParameter and RequestDebutOriginalPlayer read.
        /// </summary>
        private List<int> addParameterList, addAbilityList;

        void Start()
        {
            EventDelegate.Add(DecideButton.onClick, OnDecide);
            EventDelegate.Add(CancelButton.onClick, OnCancel);
            Basic.AllowInput = true;
        }

        public override void OnDestroy()
        {
            var card = MiniCardRoot.GetComponentInChildren<Zentenix.MiniCardDrawer>();
            if (card != null)
            {
                Destroy(card.gameObject);
            }
            base.OnDestroy();
        }

        private IEnumerator PanelClose(GameObject obj)
        {
            yield return StartCoroutine(CoActionTween(obj, null));
            NGUITools.SetActive(gameObject, false);
            yield return new WaitForEndOfFrame();
        }

        private void OnDecide()
        {
            StartCoroutine(ProDebutPlayerExec());
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        private void OnCancel()
        {
            SeHandler.Instance.Play(SystemSeID.Cancel);
            StartCoroutine(PanelClose(CancelButton.gameObject));
        }

        private void OnDoubleClickMiniCard(GameObject obj, Zentenix.ProtocolService.Param.OriginalPlayerInfo player)
        {
            OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();

            if (sceneWorker != null)
            {
                // Hands the player to the worker with the Base display type before the big-card
                // scene is added.
                sceneWorker.SetBigCardOriginalPlayerInfo(player, false, Define.BigCard.BigCardDispType.Base);
            }
            SceneManager.AddScene(ScenePattern.BigCard);
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        public void SetParameter(OriginalPlayerDevelopmentInfo player, List<int> addParameters, List<int> addAbilitys)
        {
            // Works on a deep copy, so the preview changes made through playerEx below cannot
            // reach the caller's player object.
            playerInfo = (OriginalPlayerDevelopmentInfo)DeepCopyUtils.DeepCopy(player);
            addParameterList = addParameters;
            addAbilityList = addAbilitys;
            var card = MiniCardRoot.GetComponentInChildren<Zentenix.MiniCardDrawer>();
            // A card left from an earlier call is reused, so calling this again does not spawn a
            // second card.
            if (card == null)
            {
                var obj = NGUITools.AddChild(MiniCardRoot, MiniCard);
                NGUITools.SetLayer(obj, MiniCardRoot.layer);
                card = obj.GetComponent<Zentenix.MiniCardDrawer>();
            }
            card.OnDoubleClickAction = ((obj) => { OnDoubleClickMiniCard(MiniCardRoot, player.playerInfo); });
            card.SetOriginalPlayerInfo(playerInfo.playerInfo);
            card.SetOthersCard();
            // Registers the gainable-status coefficient as the MISC_PARAMETER wild card before the
            // alert text is fetched.
            SetWildCard(TextWildCard.MISC_PARAMETER, ApplicationModel.Instance.GetOriginalPlayerMiscParameterSpec(Zentenix.Define.Original.OriginalMiscParameter.GAINABLE_STATUS_COEF).Value.ToString());
            DebutAlert.text = GetText(TextId.ORIGINAL_DEBUT_FINAL_ALERT);

            playerEx = new OriginalPlayerInfoEx(playerInfo.playerInfo);
            // Adds each stat addition, index for index, to both the matching capability's
            // paramOther and its sum. For example, an addition of 5 to a capability whose sum is
            // 40 shows 45. playerCapabilities must have at least as many entries as
            // addParameterList.
            for (var i = 0; i < addParameterList.Count; i++)
            {
                playerEx.playerCapabilities[i].playerParam.paramOther += addParameters[i];
                playerEx.playerCapabilities[i].CapabilitySum += addParameters[i];
            }

            //適正は配合数値の操作と表示用の数値調整
            if (playerEx.playerInfo.type == Define.OriginalPlayer.PlayerType.BATTER)
            {
                // For batters, each of the first three ability additions is divided by the
                // AUGMENT_DEV_TO_APT_TRAN_COEF value, multiplied by the batter aptitude
                // coefficient and added to the top, cleanup and bottom order aptitudes. For
                // example, with an addition of 20, a base value of 10 and a coefficient of 3, 20 /
                // 10 * 3 adds 6.
                var paramCoef = ApplicationModel.Instance.GetOriginalPlayerMiscParameterSpec(Zentenix.Define.Original.OriginalMiscParameter.GAINABLE_APTITUDE_COEF).Value;
                var baseValue = ApplicationModel.Instance.GetOriginalPlayerMiscParameterSpec(Zentenix.Define.Original.OriginalMiscParameter.AUGMENT_DEV_TO_APT_TRAN_COEF).Value;
                playerEx.playerInfo.battingOrderAptitude.top.paramOther += addAbilityList[0] / baseValue * paramCoef;
                playerEx.playerInfo.battingOrderAptitude.cleanup.paramOther += addAbilityList[1] / baseValue * paramCoef;
                playerEx.playerInfo.battingOrderAptitude.bottom.paramOther += addAbilityList[2] / baseValue * paramCoef;
            }
            else
            {
                // A pitcher may arrive without an aptitude object, so an empty one is created on
                // the copy to receive the four additions below.
                if (playerEx.playerInfo.pitcherAptitude == null)
                {
                    playerEx.playerInfo.pitcherAptitude = new PitcherAptitude();
                }
                var paramCoef = ApplicationModel.Instance.GetOriginalPlayerMiscParameterSpec(Zentenix.Define.Original.OriginalMiscParameter.GAINABLE_PITCHER_APTITUDE_COEF).Value;
                var baseValue = ApplicationModel.Instance.GetOriginalPlayerMiscParameterSpec(Zentenix.Define.Original.OriginalMiscParameter.AUGMENT_DEV_TO_APT_TRAN_COEF).Value;
                // Pitchers read four ability entries, against three for batters, using the same
                // divide-then-multiply rule.
                playerEx.playerInfo.pitcherAptitude.forerunner.paramOther += addAbilityList[0] / baseValue * paramCoef;
                playerEx.playerInfo.pitcherAptitude.relay.paramOther += addAbilityList[1] / baseValue * paramCoef;
                playerEx.playerInfo.pitcherAptitude.setupper.paramOther += addAbilityList[2] / baseValue * paramCoef;
                playerEx.playerInfo.pitcherAptitude.prevention.paramOther += addAbilityList[3] / baseValue * paramCoef;
            }
            ParamDrawer.SetParameter(playerEx);
            Basic.AllowInput = true;
        }

        /// <summary>
        /// Polls every frame until the response callback runs; the callback runs on failure too, and
        /// the pack-open panel opens only when the response status is zero.
        /// </summary>
        private IEnumerator ProDebutPlayerExec()
        {
            var isLoaded = false;
            var isSuccess = false;
            RequestDebutOriginalPlayer(res =>
            {
                isSuccess = res.status == 0;
                isLoaded = true;
            });

            while (isLoaded == false)
            {
                yield return null;
            }

            if (isSuccess == false)
            {
                yield break;
            }

            // Reached only after a successful response. The preview built in SetParameter is
            // passed on, so the pack-open panel shows the same values.
            PackOpenPanel.SetActive(true);
            PackOpenPanel.GetComponent<OriginalPackOpenPanel>().SetParameter(playerEx);
            SidePanel.SetActivePanel(OriginalSidePanel.PanelType.Top);
            // The decide button's tween finishes before the debut panel and this dialog are
            // hidden.
            yield return StartCoroutine(CoActionTween(DecideButton.gameObject, null));
            DebutPanel.SetActive(false);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Stat additions are sent unchanged, but aptitude additions are sent divided by
        /// AUGMENT_DEV_TO_APT_TRAN_COEF only, without the gainable coefficient used in the preview.
        /// For example, an addition of 20 with a coefficient of 10 sends 2.
        /// </summary>
        private void RequestDebutOriginalPlayer(System.Action<DebutOriginalPlayer.Response> onAction)
        {
            var paramCoef = ApplicationModel.Instance.GetOriginalPlayerMiscParameterSpec(Zentenix.Define.Original.OriginalMiscParameter.AUGMENT_DEV_TO_APT_TRAN_COEF).Value;

            DebutOriginalPlayer serviceRequest = new DebutOriginalPlayer();
            serviceRequest.request.originalPlayerId = playerInfo.playerInfo.originalPlayerId;
            // Branches on the main position here, whereas SetParameter checks the player type; the
            // list layouts below assume both describe the same kind of player.
            if (Define.Original.OriginalDefines.isPitcher((Define.Player.MainPositionType)playerInfo.playerInfo.mainPosition))
            {
                //ピッチャー
                serviceRequest.request.ballSpeed = addParameterList[0];
                // Entries 0 to 5 become ball speed, power, control, breaking ball, physical and
                // emotional, in the same order the preview applied them to playerCapabilities.
                serviceRequest.request.ballPower = addParameterList[1];
                serviceRequest.request.ballControl = addParameterList[2];
                serviceRequest.request.breakingBall = addParameterList[3];
                serviceRequest.request.physical = addParameterList[4];
                serviceRequest.request.emotional = addParameterList[5];

                // The four pitcher aptitude entries follow the preview's order of forerunner,
                // relay, setupper and prevention.
                serviceRequest.request.pitcherProper = addAbilityList[0] / paramCoef;
                serviceRequest.request.middleProper = addAbilityList[1] / paramCoef;
                serviceRequest.request.setupperProper = addAbilityList[2] / paramCoef;
                serviceRequest.request.closerProper = addAbilityList[3] / paramCoef;
            }
            else
            {
                //バッター
                serviceRequest.request.niceHit = addParameterList[0];
                // Entries 0 to 5 become nice hit, long hit, running, bunt, defense and emotional.
                serviceRequest.request.longHit = addParameterList[1];
                serviceRequest.request.running = addParameterList[2];
                serviceRequest.request.bunt = addParameterList[3];
                serviceRequest.request.defense = addParameterList[4];
                serviceRequest.request.emotional = addParameterList[5];

                serviceRequest.request.battingOrderTopProper = addAbilityList[0] / paramCoef;
                serviceRequest.request.cleanupProper = addAbilityList[1] / paramCoef;
                serviceRequest.request.battingOrderBottomProper = addAbilityList[2] / paramCoef;
            }

            ProtocolManager.Request(serviceRequest);

            // On a nonzero status, a status error dialog is shown, but onAction still receives the
            // response, so the waiting coroutine can finish either way.
            serviceRequest.onReceiveResponse += (ServiceRequest) =>
            {
                DebutOriginalPlayer.Response response = ServiceRequest.responseObject as DebutOriginalPlayer.Response;
                if (response.status == 0)
                {
                    //OK
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status, null);
                }

                if (onAction != null)
                {
                    onAction(response);
                }
            };
        }
    }
}
