/*
 * Shows a caution dialog that turns on one explanation object chosen by PanelType and sends each
 * button press to the scene's OriginalSceneWorker before tweening itself closed. Callers set the
 * type with SetPanelType, which also clears OnDecideAction, so any decide callback has to be
 * assigned after that call. SetPlayerInfo supplies the player and ticket count that Update and
 * OnTicket read. Update polls the worker's countdown each frame and rewrites the rest-time label
 * only when the seconds change. Every button handler except OnTicket closes the panel through
 * PanelClose, which plays the pressed button's tween before deactivating the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class OriginalCautionPanel : UIElement
    {
        /// <summary>
        /// Each value's integer is used directly as an index into Explanations, so that list's
        /// order must match this enum: StaminaLack is 0 and DebutContinue is 5.
        /// </summary>
        public enum PanelType { StaminaLack, TrainingContinue, BannedWord, CountStop, OwnerLvLack, DebutContinue};
        /// <summary>
        /// Holds one object per PanelType, indexed by the enum value; a list shorter than the
        /// chosen index makes SetPanelType throw.
        /// </summary>
        public List<GameObject> Explanations;
        public UIButtonCustom TicketButton;
        public UIButtonCustom ContinueButton;
        public UIButtonCustom CancelButton;
        public UIButtonCustom DebutButton;
        public UIButtonCustom GoToMainButton;
        public UIButtonCustom StopCancelButton;
        /// <summary>
        /// Every entry is wired to the same OnClick handler, which tells the buttons apart through
        /// UIButton.current.
        /// </summary>
        public List<UIButtonCustom> DecideButtons;
        public UILabel RestTimeLabel;
        public GameObject StaminaRecoverConfirmationPanel;

        /// <summary>
        /// Receives this panel's GameObject when a DecideButtons entry is pressed.
        /// </summary>
        public System.Action<GameObject> OnDecideAction;

        private OriginalPlayerDevelopmentInfo playerInfo;
        private int staminaTicketNum;
        /// <summary>
        /// Holds the last countdown shown, in seconds, so Update can skip redrawing when the value
        /// has not changed.
        /// </summary>
        private double restTimer;

        void Start()
        {
            EventDelegate.Add(TicketButton.onClick, OnTicket);
            EventDelegate.Add(ContinueButton.onClick, OnContinue);
            EventDelegate.Add(CancelButton.onClick, OnCancel);
            EventDelegate.Add(DebutButton.onClick, OnDebut);
            EventDelegate.Add(GoToMainButton.onClick, OnGoToMain);
            EventDelegate.Add(StopCancelButton.onClick, OnStopCancel);
            foreach (var button in DecideButtons)
            {
                EventDelegate.Add(button.onClick, OnClick);
            }
            Basic.AllowInput = true;
        }

        void Update()
        {
            // Nothing is drawn until SetPlayerInfo has run.
            if (playerInfo != null)
            {
                var sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
                if (sceneWorker != null)
                {
                    // A training-player index above zero selects the rest-training countdown; zero
                    // or below selects the plain training countdown.
                    var type = (sceneWorker.GetTrainingPlayerIndex(playerInfo.developmentId) > 0) ? OriginalSceneWorker.TimerType.RestTraining : OriginalSceneWorker.TimerType.Training;
                    var ts = sceneWorker.GetCountDownTimeSpan(type);
                    // Negative spans are ignored, so the label keeps its last value once the
                    // countdown passes zero. For example, 90 then 89 seconds redraws the label,
                    // while a repeated 89 does not.
                    if (restTimer != ts.TotalSeconds && ts.TotalSeconds >= 0)
                    {
                        restTimer = ts.TotalSeconds;
                        RestTimeLabel.text = TimeUtility.TimeSpanToStr(ts, true, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// The pressed object's tween must finish before the whole panel is deactivated.
        /// </summary>
        private IEnumerator PanelClose(GameObject obj)
        {
            yield return StartCoroutine(CoActionTween(obj, null));
            NGUITools.SetActive(gameObject, false);
            yield return new WaitForEndOfFrame();
        }

        public void SetPanelType(PanelType type)
        {
            foreach (var ex in Explanations)
            {
                ex.SetActive(false);
            }
            // All explanations are hidden first, so only the chosen one stays visible.
            Explanations[(int)type].SetActive(true);
            SeHandler.Instance.Play(SystemSeID.Click);
            // Clears a callback left over from an earlier use of the panel.
            OnDecideAction = null;
        }

        public void SetPlayerInfo(OriginalPlayerDevelopmentInfo player, int ticketNum)
        {
            playerInfo = player;
            staminaTicketNum = ticketNum;
            // Seeds the timer from the player's recovery-time string; Update still redraws as soon
            // as the worker's countdown differs.
            restTimer = TimeUtility.StrToTimeSpan(player.recoverStaminaTime).TotalSeconds;
        }

        private void OnTicket()
        {
            OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
            // Takes the dialog from the scene worker on every press, replacing whatever the field
            // held before.
            StaminaRecoverConfirmationPanel = sceneWorker.StaminaRecoverDialog;
            StaminaRecoverConfirmationPanel.SetActive(true);
            var diag = StaminaRecoverConfirmationPanel.GetComponent<OriginalStaminaTicketDialog>();
            // When the player holds tickets, the dialog is given the count; with zero or fewer,
            // the variant without a count is opened.
            if (staminaTicketNum > 0)
            {
                diag.HoldTicketDialog(playerInfo.playerInfo.originalPlayerId, playerInfo.stamina, staminaTicketNum, playerInfo.restTrainingNum);
            }
            else
            {
                diag.AnHoldTicketDialog(playerInfo.playerInfo.originalPlayerId, playerInfo.stamina, playerInfo.restTrainingNum);
            }
            // Plays the dialog's "Open" child tween; this panel itself stays open.
            var obj = UnityExtention.FindChild(StaminaRecoverConfirmationPanel, "Open", true);
            StartCoroutine(CoActionTween(obj, null));
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        private void OnGoToMain()
        {
            OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
            if (sceneWorker != null)
            {
                sceneWorker.GoToMain();
            }
            SeHandler.Instance.Play(SystemSeID.Click);
            StartCoroutine(PanelClose(GoToMainButton.gameObject));
        }

        private void OnContinue()
        {
            OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
            if (sceneWorker != null)
            {
                sceneWorker.TrainingContinueExec();
            }
            SeHandler.Instance.Play(SystemSeID.Click);
            StartCoroutine(PanelClose(ContinueButton.gameObject));
        }

        private void OnCancel()
        {
            SeHandler.Instance.Play(SystemSeID.Cancel);
            StartCoroutine(CoCancel());
        }

        /// <summary>
        /// Waits for the worker's abort coroutine to finish before closing; with no worker, the
        /// panel closes at once.
        /// </summary>
        private IEnumerator CoCancel()
        {
            OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
            if (sceneWorker != null)
            {
                yield return StartCoroutine(sceneWorker.TrainingAborted());
            }
            StartCoroutine(PanelClose(CancelButton.gameObject));
        }

        private void OnDebut()
        {
            OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
            if (sceneWorker != null)
            {
                sceneWorker.DebutContinueExec();
            }
            SeHandler.Instance.Play(SystemSeID.Click);
            StartCoroutine(PanelClose(DebutButton.gameObject));
        }

        private void OnStopCancel()
        {
            SeHandler.Instance.Play(SystemSeID.Cancel);
            StartCoroutine(PanelClose(StopCancelButton.gameObject));
        }

        private void OnClick()
        {
            foreach (var button in DecideButtons)
            {
                // Only the button that raised the click matches. The callback runs right after the
                // close coroutine starts, not after the tween ends.
                if (UIButton.current == button)
                {
                    SeHandler.Instance.Play(SystemSeID.Click);
                    StartCoroutine(PanelClose(button.gameObject));
                    if (OnDecideAction != null)
                    {
                        OnDecideAction.Call(gameObject);
                    }
                }
            }
        }

        /// <summary>
        /// Restarts, from their start values, only the alpha and scale tweens on this object whose
        /// tweenGroup is 3, so each opening replays the appearance.
        /// </summary>
        public void Open()
        {
            SeHandler.Instance.Play(SystemSeID.ErrorDialogOpen);
            TweenAlpha[] alpha = gameObject.GetComponents<TweenAlpha>();
            foreach (TweenAlpha tween in alpha)
            {
                if (tween.tweenGroup == 3)
                {
                    tween.ResetToBeginning();
                    tween.PlayForward();
                }
            }

            TweenScale[] scale = gameObject.GetComponents<TweenScale>();
            foreach (TweenScale tween in scale)
            {
                if (tween.tweenGroup == 3)
                {
                    tween.ResetToBeginning();
                    tween.PlayForward();
                }
            }
        }
    }
}
