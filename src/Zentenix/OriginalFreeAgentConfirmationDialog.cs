/*
 * Runs a two-step retire confirmation for one original player, whose data SetParameter stores in
 * playerInfo and shows on a mini card, so SetParameter has to run before the buttons are used. The
 * confirm decide only swaps to the final caption. The final decide sends the free agent request
 * and polls local flags set by its callbacks. On success it plays the retire scene and reloads the
 * retired and active lists through the scene worker before hiding the dialog. Either cancel plays
 * its button tween and then hides the dialog.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using Zentenix.Define;
using Zentenix.Define.Original;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
	/// <summary>
	/// Two-step retire dialog: a confirm caption and then a final caption; the final decision sends
	/// the request, plays the retire scene and reloads both player lists.
	/// </summary>
	public class OriginalFreeAgentConfirmationDialog : UIElement
	{
        /// <summary>
        /// Parent for the mini card, which SetParameter creates at runtime and OnDestroy removes
        /// again.
        /// </summary>
        public GameObject MiniCardRoot;
        public GameObject MiniCard;
        public UILabel ConfirmMsg;

        /// <summary>
        /// The confirm and final captions are swapped by ChangePanel; nothing here shows the
        /// confirm caption again.
        /// </summary>
        public GameObject ConfirmCaption;
        public UIButtonCustom ConfirmDeciceButton;
        public UIButtonCustom ConfirmCancelButton;

        public GameObject FinalCaption;
        public UIButtonCustom FinalDecideButton;
        public UIButtonCustom FinalCancelButton;

        public GameObject EventPlayer;

        /// <summary>
        /// Set by SetParameter and read later by the mini card double-click handler and by the
        /// request, so it must be set before either runs.
        /// </summary>
        OriginalPlayerInfo playerInfo;

        void Start()
        {
            // The handlers are added once in Start, so each button press calls its handler a
            // single time even when the dialog is shown again.
            EventDelegate.Add( this.ConfirmDeciceButton.onClick , this.OnConfirmDecide );
            EventDelegate.Add( this.ConfirmCancelButton.onClick , this.OnConfirmCancel );
            EventDelegate.Add( this.FinalDecideButton.onClick , this.OnFinalDecede );
            EventDelegate.Add( this.FinalCancelButton.onClick , this.OnFinalCancel );
            AllowInput = true;
        }

        public override void OnDestroy()
        {
            var drawer = this.MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
            if ( drawer != null )
            {
                GameObject.Destroy( drawer.gameObject );
            }
            base.OnDestroy();
        }

        /// <summary>
        /// The button's tween is awaited first so the press animation finishes before the whole
        /// dialog is hidden.
        /// </summary>
        IEnumerator PanelClose( GameObject obj )
        {
            yield return StartCoroutine( CoActionTween( obj ) );
            NGUITools.SetActive( this.gameObject, false );

            yield return new WaitForEndOfFrame();
        }

        /// <summary>
        /// The first decision only swaps captions; nothing is sent until the final decide.
        /// </summary>
        void OnConfirmDecide()
        {
            // The sound plays at once, while the caption swap runs over the following frames.
            StartCoroutine( ChangePanel() );
            SeHandler.Instance.Play( SystemSeID.DialogOpen );
        }

        IEnumerator ChangePanel()
        {
            // Order inside the coroutine: the button tween ends, then the captions swap, then the
            // final caption plays its own tween.
            yield return StartCoroutine( CoActionTween( this.ConfirmDeciceButton.gameObject ) );
            ConfirmCaption.SetActive( false );
            FinalCaption.SetActive( true );
            yield return StartCoroutine( CoActionTween( FinalCaption ) );
        }

        void OnConfirmCancel()
        {
            SeHandler.Instance.Play( SystemSeID.Cancel );
            StartCoroutine( PanelClose( this.ConfirmCancelButton.gameObject ) );
        }

        //引退選手決定
        void OnFinalDecede()
        {
            StartCoroutine( FreeAgentPlayerExec() );
            SeHandler.Instance.Play( SystemSeID.Click );
        }

        void OnFinalCancel()
        {
            SeHandler.Instance.Play( SystemSeID.Cancel );
            StartCoroutine( PanelClose( this.FinalCancelButton.gameObject ) );
        }

        /// <summary>
        /// The big card scene is added even when no scene worker is found; the worker is only told
        /// which player to show when it exists.
        /// </summary>
        void OnDoubleClickMiniCard( GameObject obj, OriginalPlayerInfo player )
        {
            OriginalSceneWorker worker = SceneManager.FindWorker<OriginalSceneWorker>();
            if ( worker != null )
            {
                worker.SetBigCardOriginalPlayerInfo( player, true, Define.BigCard.BigCardDispType.Base, null );
            }
            SceneManager.AddScene( ScenePattern.BigCard );
            SeHandler.Instance.Play( SystemSeID.Click );
        }

        /// <summary>
        /// Must be called before the final decision, since the request reads
        /// playerInfo.originalPlayerId.
        /// </summary>
        public void SetParameter( OriginalPlayerInfo player )
        {
            this.playerInfo = player;
            var drawer = this.MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
            // The same dialog is reused for every retire press, so the card is created only on the
            // first call and repainted afterwards.
            if ( drawer == null )
            {
                GameObject card = NGUITools.AddChild( this.MiniCardRoot, this.MiniCard );
                NGUITools.SetLayer( card, MiniCardRoot.layer );
                drawer = card.GetComponent<MiniCardDrawer>();
            }
            // The handler reads this.playerInfo when clicked, so it always shows the player from
            // the most recent SetParameter call.
            drawer.OnDoubleClickAction = ( GameObject obj ) =>
            {
                OnDoubleClickMiniCard( this.MiniCardRoot, this.playerInfo );
            };
            // Unlike the list rows, no positions are passed, so the card draws only the player
            // info.
            drawer.SetPastOriginalPlayerInfo( this.playerInfo, null, null );

            // The name is the family name, a space, then the first name; for example family "A"
            // and first "B" give "A B".
            var strBuild = new StringBuilder();
            strBuild.Append( player.familyName );
            strBuild.Append( " " );
            strBuild.Append( player.firstName );
            // The wildcard has to be set before GetText so that the name is substituted into the
            // message.
            SetWildCard( TextWildCard.CommPlayerName , strBuild.ToString() );
            ConfirmMsg.text = GetText( TextId.ORIGINAL_RETIRE_RECOMMEND_INFO_WC );
        }

        IEnumerator FreeAgentPlayerExec()
        {
            //オリジナル選手の引退処理
            bool isLoaded = false;
            // isLoaded ends the wait loop below and isError picks the exit path; only the response
            // callback or the error dialog's callback changes them.
            bool isError = false;
            RequestChangeOriginalPlayerToFreeAgent( ( response ) =>
                {
                    // On success isLoaded is set at once, so the coroutine moves on without
                    // waiting for the button tween started here.
                    if ( response.status == (int)StatusCode.OK )
                    {
                        // The soul wildcards are set here while the response is at hand.
                        SetWildCard( TextWildCard.CommonParameter, GetText(TextId.COMM_PARAMETER_SOUL) );
                        SetWildCard( TextWildCard.CommonParameterValue, response.baseballSoul.ToString());
                        isError = false;
                        isLoaded = true;
                        StartCoroutine( CoActionTween( this.FinalDecideButton.gameObject ) );
                    }
                    else
                    {
                        //Dialogを開いたら、ボタンを放す
                        StartCoroutine( CoActionTween( this.FinalDecideButton.gameObject ) );
                        // On failure isLoaded stays false until the error dialog's callback runs,
                        // so the coroutine waits until the player closes that dialog.
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog
                        (
                            (StatusCode)response.status,
                            ( b ) =>
                            {
                                isError = true;
                                isLoaded = true;
                            }
                        );
                    }
                }
            );
            // Checked once per frame; the coroutine stays here until one of the two callbacks sets
            // the flag.
            while ( isLoaded == false )
            {
                yield return null;
            }

            // On a failed request the dialog closes without the scene or a reload, so the lists
            // stay as they were.
            if ( isError )
            {
                NGUITools.SetActive( this.gameObject, false );
                yield break;
            }

            //✿引退演出✿

            //演出の再生
            GameObject evt = NGUITools.AddChild( this.gameObject, this.EventPlayer );
            // The event player is created as a child of this dialog, so it lives inside the
            // dialog's object.
            SimpleEventPlayer eventPlayer = evt.GetComponent<SimpleEventPlayer>();
            eventPlayer.SetImageId( 24003 );
            eventPlayer.SetEventTitle( GetText( TextId.ORIGINAL_EVENT_RETIRE_CAPTION ) ); //タイトル文字列設定
            SecretarySerifSet[] serifs = TextSecretaryTable.GetSerifSet( 24003 );

            // The scene runs before the lists reload, so the lists update only after it ends.
            SeHandler.Instance.Play( 110 );
            yield return eventPlayer.Play( serifs );

            //✿演出✿===============


            //引退選手の読込・・・引退選手からオリジナル選手を選んだ時の処理
            OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
            if ( sceneWorker != null )
            {
                bool isRetire = false;
                // Both reloads run together; the loop waits until both callbacks have fired.
                // Without a scene worker the dialog closes without reloading.
                StartCoroutine( sceneWorker.RefleshGetRetireOriginalPlayers( ( res ) =>
                    {
                        // Each flag is set only by its own callback, so the order in which the two
                        // reloads finish does not matter.
                        isRetire = true;
                    }
                ) );

                bool isActive = false;
                StartCoroutine( sceneWorker.RefleshGetActiveOriginalPlayers( ( res ) =>
                    {
                        isActive = true;
                    }
                ) );

                while ( isRetire == false || isActive == false )
                {
                    yield return null;
                }
            }

            // The dialog is hidden here only after the scene and any reloads have finished.
            NGUITools.SetActive( this.gameObject, false );
        }

        void RequestChangeOriginalPlayerToFreeAgent( Action<ChangeOriginalPlayerToFreeAgent.Response> onAction )
        {
            var service = new ChangeOriginalPlayerToFreeAgent();
            // The request carries only the player's id, taken from the playerInfo stored by
            // SetParameter.
            service.request.originalPlayerId = playerInfo.originalPlayerId;

            // The handler is attached after Request, so this relies on the response never arriving
            // inside the Request call itself.
            ProtocolManager.Request( service );
            service.onReceiveResponse += delegate ( ProtocolService.ProtocolServiceBase s )
            {
                // The as cast gives null when responseObject is not this service's Response type,
                // and that value is passed on to onAction unchanged.
                var response = s.responseObject as ChangeOriginalPlayerToFreeAgent.Response;
                if ( onAction != null )
                {
                    onAction( response );
                }
            };
        }
    }
}
