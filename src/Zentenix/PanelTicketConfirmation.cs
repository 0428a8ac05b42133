/*
 * Confirmation window for using a stamina recovery ticket on an original player. SetData finds the
 * development info from the passed object or the scene data, shows the first panel with before and
 * after gauges and ticket counts, and enables OK only with a ticket in hand and stamina below the
 * maximum. Accept sends the recovery request; the response handler stores the reply, updates local
 * stamina and posts a refresh cue, and then the second panel shows the recovered stamina.
 * CloseWindow runs any registered close callback, plays the close animation and hides the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Original;
using Zentenix.Define.OriginalPlayer;
using Zentenix.Define.Player;

namespace Zentenix
{
    /// <summary>
    /// スタミナ回復チケット確認ウィンドウ。
    /// </summary>
    public class PanelTicketConfirmation : CommonWindowBase, OriginalPlayerSceneWorker.IDataRecievable
    {
       

        [Serializable]
        public class UIElements1
        {
            // スタミナゲージ
            public UIStaminaGaugeHelper gaugeBefore;
            public UIStaminaGaugeHelper gaugeAfter;

            // 残数
            public UILabel labelCountBefore;
            public UILabel labelCountAfter;

            // キャプション
            public UILabel labelCaption;

            // ボタン
            public UIButton btnOK;
            public UIButton btnCancell;
        }
        [Serializable]
        public class UIElements2
        {
            //スタミナゲージ
            public UIStaminaGaugeHelper gaugeAfter;
            // キャプション
            public UILabel labelCaption;
        }
        /// <summary>
        /// ui1 fills the confirmation view that SetData shows in panels[0], and ui2 the result view
        /// shown in panels[1] after a recovery.
        /// </summary>
        public UIElements1 ui1;
        public UIElements2 ui2;
        
        public List<GameObject> panels;

        [Serializable]
        public class CallbackResult
        {
        }
        

        /// <summary>
        /// 種別
        /// </summary>
        public static readonly string CALLBACK_TYPE_CLOSE = "close";

        /// <summary>
        /// アニメーションオブジェクト管理クラス。
        /// </summary>
        [Serializable]
        public class AnimationObjects
        {
            public GameObject close;
        }
        public AnimationObjects animations;

        public override void Awake()
        {
            base.Awake();
        }
        void Start()
        {
            
        }
        void OnDestroy()
        {
        }

        public OriginalPlayerItemHolder itemHolder;

        OriginalPlayerDevelopmentInfo _data;
        private RecoverOriginalPlayerStamina.Response recoverResponseData;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public IEnumerator SetData(System.Object data)
        {
            // Any other data type, or null, falls back to the scene's selected development data,
            // but only when _data is still null; otherwise the earlier value is kept.
            if (data is OriginalPlayerDevelopmentInfo)
            {
                _data = data as OriginalPlayerDevelopmentInfo;
            }
            else if (data is PlayerTopDrawerData)
            {
                _data = (data as PlayerTopDrawerData).opdevInfo;
            }

            if (_data == null)
            {
                _data = itemHolder.sceneData.SelectedDevelpmentData;
            }

            NGUITools.SetActive(panels[0], true);
            NGUITools.SetActive(panels[1], false);

            yield return new WaitForEndOfFrame();

            //　数値設定
            int valueBefore = _data.stamina;
            // The after value is the current stamina plus one ticket's amount, e.g. stamina s
            // shows s + STAMINA_PER_TICKET in the after gauge.
            int valueAfter = _data.stamina + OPTrainingDefines.STAMINA_PER_TICKET;

            if (ui1.gaugeBefore != null) ui1.gaugeBefore.SetGaugeValue(valueBefore);
            if (ui1.gaugeAfter != null) ui1.gaugeAfter.SetGaugeValue(valueAfter);
            if (ui1.labelCountBefore != null) ui1.labelCountBefore.text = itemHolder.sceneData.numTickets.ToString();
            // The remaining count never goes below 0, e.g. 3 tickets show 2 and 0 tickets show 0.
            if (ui1.labelCountAfter != null) ui1.labelCountAfter.text = Mathf.Max(itemHolder.sceneData.numTickets - 1, 0).ToString();

            // OK needs at least one ticket and stamina under MAX_STAMINA.
            ui1.btnOK.isEnabled = (itemHolder.sceneData.numTickets > 0 && _data.stamina < OPTrainingDefines.MAX_STAMINA);
            
            // Clears any previous reply so a new request starts from no response.
            recoverResponseData = null;

            yield return new WaitForEndOfFrame();

        }

        /// <summary>
        /// 閉じボタンを呼んだ時、
        /// </summary>
        public void CloseWindow()
        {
            StartCoroutine(closingPhase());
        }

        private IEnumerator closingPhase()
        {
            {
                // The close callback is optional and is waited for before the close animation
                // plays.
                Func<System.Object, IEnumerator> callback = getCallbackByType(CALLBACK_TYPE_CLOSE);
                if (callback != null)
                {
                    CallbackResult result = new CallbackResult();
                    yield return StartCoroutine(callback(result));
                }
            }
            yield return StartCoroutine(playAnimaion(animations.close));
            NGUITools.SetActive(this.gameObject, false);
            yield return new WaitForEndOfFrame();
        }

        public void Accept()
        {
            // Re-checks only the stamina limit; the ticket count is enforced by the OK button
            // state set in SetData.
            if(_data.stamina < OPTrainingDefines.MAX_STAMINA)
                StartCoroutine(_coAcceptPhase());
        }
        private IEnumerator _coAcceptPhase()
        {
            // The response handler sets recoverResponseData before this check reads it.
            yield return StartCoroutine(RecoverOriginalPlayerStaminaRequest());
            // An error status keeps the confirm view; only a recovery shows the result.
            if (recoverResponseData.status != 0)
            {
                yield break;
            }
            // recoveredStamina is used as the new absolute stamina, the same value the handler
            // writes into _data.
            ui2.gaugeAfter.SetGaugeValue(recoverResponseData.recoveredStamina);
            // ウィンドウ切り替え
            NGUITools.SetActive(panels[0], false);
            NGUITools.SetActive(panels[1], true);
            yield return null;
        }


         private IEnumerator RecoverOriginalPlayerStaminaRequest()
         {
             var service = new Zentenix.ProtocolService.RecoverOriginalPlayerStamina();
             service.request.originalPlayerId = _data.playerInfo.originalPlayerId;
             service.onReceiveResponse += onReceiveRecoverOriginalPlayerStaminaResponse;
             yield return ProtocolManager.Request(service);
         }
         private void onReceiveRecoverOriginalPlayerStaminaResponse(ProtocolServiceBase service)
         {
             // Unsubscribes first so this handler runs only once for each request.
             service.onReceiveResponse -= onReceiveRecoverOriginalPlayerStaminaResponse;
             var response = (Zentenix.ProtocolService.RecoverOriginalPlayerStamina.Response)service.responseObject;
            
             recoverResponseData = response;
             // On an error status only the error dialog is shown; local stamina is left unchanged
             // and no refresh cue is posted.
             if (response.status != 0)
             {
                 MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)response.status);
                 return;
             }
             
             // ローカルデータ更新 
             _data.stamina = response.recoveredStamina;

             // 表示を再度描画更新
             PostCue(new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.RefreshDevelopInfoList));
         }
         

    }
}
