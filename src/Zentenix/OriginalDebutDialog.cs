/*
 * Shows the first debut prompt for an original player, with a mini card and alert text. Deciding
 * activates ProDebutPanel, fills it with the same player and tweens this dialog closed; cancelling
 * only closes it. SetParameter must be called before the dialog is used, because OnDecide forwards
 * the player stored there.
 */
using UnityEngine;
using System.Collections;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    public class OriginalDebutDialog : UIElement
    {
        public GameObject MiniCardRoot;
        public GameObject MiniCard;
        public UILabel DebutAlert;
        public UIButtonCustom DecideButton;
        public UIButtonCustom CancelButton;
        public GameObject ProDebutPanel;

        private OriginalPlayerDevelopmentInfo playerInfo;

        // Use this for initialization
        void Start()
        {
            EventDelegate.Add(DecideButton.onClick, OnDecide);
            EventDelegate.Add(CancelButton.onClick, OnCancel);
            Basic.AllowInput = true;
        }

        public override void OnDestroy()
        {
            // Destroys the mini card spawned by SetParameter, if there is one, before the base
            // cleanup runs.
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
            // The next panel is activated and filled before this dialog's close tween starts.
            ProDebutPanel.SetActive(true);
            ProDebutPanel.GetComponent<OriginalDebutPanel>().SetParameter(playerInfo);
            StartCoroutine(PanelClose(DecideButton.gameObject));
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
                sceneWorker.SetBigCardOriginalPlayerInfo(player, false, Define.BigCard.BigCardDispType.Base);
            }
            SceneManager.AddScene(ScenePattern.BigCard);
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        public void SetParameter(OriginalPlayerDevelopmentInfo player)
        {
            // The player is kept as given, without copying, and forwarded unchanged on decide.
            playerInfo = player;
            // Registers the gainable-status coefficient as the MISC_PARAMETER wild card before the
            // alert text is fetched.
            SetWildCard(TextWildCard.MISC_PARAMETER, ApplicationModel.Instance.GetOriginalPlayerMiscParameterSpec(Zentenix.Define.Original.OriginalMiscParameter.GAINABLE_STATUS_COEF).Value.ToString());

            DebutAlert.text = GetText(TextId.ORIGINAL_DEBUT_ALERT);
            var card = MiniCardRoot.GetComponentInChildren<Zentenix.MiniCardDrawer>();
            // A card left from an earlier call is reused, so calling this again does not spawn a
            // second card.
            if (card == null)
            {
                var obj = NGUITools.AddChild(MiniCardRoot, MiniCard);
                NGUITools.SetLayer(obj, MiniCardRoot.layer);
                card = obj.GetComponent<Zentenix.MiniCardDrawer>();
            }
            // A double-click on the card passes this player to the scene worker and then adds the
            // big-card scene.
            card.OnDoubleClickAction = ((obj) => { OnDoubleClickMiniCard(MiniCardRoot, player.playerInfo); });
            card.SetOriginalPlayerInfo(playerInfo.playerInfo);
            card.SetOthersCard();
        }
    }
}
