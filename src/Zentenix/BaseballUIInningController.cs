/*
 * Runs the playback control panel. It labels and wires the panel's buttons, slides the panel away
 * after five seconds without mouse or touch input, and slides it back on the next input. Button
 * clicks become scene-layer messages sent through BaseballMessageManager. Update advances an idle
 * timer and checks for input each frame, while PlayOpenTween and PlayCloseTween share the
 * isAnimation lock that the tween-finished callbacks release. The speed toggle cycles through a
 * fixed list of rates, stores the chosen index in BaseballPlaybackEngine.gameSpeedIndex and
 * broadcasts it through SetSpeed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Collections.ObjectModel;
using Zentenix;

namespace Zentenix
{
    public class BaseballUIInningController : BaseballUIMonoBehavior
    {
        public enum ButtonType
        {
            Speed,
            NextInning,
            Prev,
            Next,
            Score,
            Name,
        };

        private const float closeSecond = 5.0f;

        /// <summary>
        /// Mouse position from the previous IsInput call; it starts at zero, so on the first check
        /// any pointer away from the screen origin counts as movement.
        /// </summary>
        private Vector2 oldMousePosition = new Vector2(0f, 0f);

        private GameObject toggleSpeed = null;
        private GameObject buttonNextInning = null;
        private GameObject buttonNext = null;
        private GameObject buttonPrev = null;
        private GameObject buttonScore = null;
        private GameObject toggleName = null;

        /// <summary>
        /// Playback rates the speed toggle steps through in order; the stored state is the index
        /// into this list, not the rate itself.
        /// </summary>
        private static readonly ReadOnlyCollection<float> gameSpeedList =
            new List<float>{ 1.0f, 1.5f, 2.0f, 3.0f }.AsReadOnly();

        private float gameSpeed;
        private UILabel gameSpeedLabel;
        private GameObject gameSpeedBackSprite;
        private int currentGameSpeedIndex;

        /// <summary>
        /// Seconds since the last input or since the panel closed; ShowUI resets it on every input,
        /// so any activity restarts the five-second countdown.
        /// </summary>
        private float countSecond = 0f;
        private bool isClose = false;

        [SerializeField] private TweenPosition openTween = null;
        [SerializeField] private TweenPosition closeTween = null;
        /// <summary>
        /// Lock shared by both tweens: set when either one starts and cleared by its onFinished
        /// callback, so an open and a close never overlap.
        /// </summary>
        private bool isAnimation = false;
        /// <summary>
        /// While true, OnClickSpeed and ChangeToggleName play no sound effect; Start sets both
        /// flags, so the controls stay silent until something clears them.
        /// </summary>
        private bool toggleSpeedSoundMute;
        private bool toggleNameSoundMute;

        // Use this for initialization
        void Start()
        {
            buttonNextInning = UnityExtention.FindChild(gameObject, "Button_Next_Inning", true);
            buttonPrev = UnityExtention.FindChild(gameObject, "Button_Prev", true);
            buttonNext = UnityExtention.FindChild(gameObject, "Button_Next", true);
            buttonScore = UnityExtention.FindChild(gameObject, "Button_Score", true);
            toggleName = UnityExtention.FindChild(gameObject, "Toggle_Name", true);
            SetText("Label_Next_Inning", MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_3D_NEXT_INNING, false));
            SetText("Label_Prev", MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_3D_BACK, false));
            SetText("Label_Next", MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_3D_NEXT, false));
            SetText("Label_Score", MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_3D_RETURN, false));
            SetText("Label_Name", MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_3D_PLAYER_NAME, false));
            InitGameSpeedButton();

            this.toggleSpeedSoundMute = true;
            this.toggleNameSoundMute = true;

            isClose = false;
            oldMousePosition = Vector2.zero;
            // The callbacks are bound by method name, so renaming OnFinishedOpenAnimation or
            // OnFinishedCloseAnimation would break the link without a compile error.
            openTween.onFinished.Add(new EventDelegate(this, "OnFinishedOpenAnimation"));
            closeTween.onFinished.Add(new EventDelegate(this, "OnFinishedCloseAnimation"));
            isAnimation = false;
        }

        /// <summary>
        /// Writes text into a descendant UILabel found by name; a missing object or a missing
        /// UILabel leaves the UI unchanged instead of throwing.
        /// </summary>
        private void SetText(string objectName, string text)
        {
            GameObject obj = UnityExtention.FindChild(gameObject, objectName, true);
            if (obj != null)
            {
                UILabel label = obj.GetComponent<UILabel>();
                if (label != null)
                {
                    label.text = text;
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (isClose == false)
            {
                countSecond += Yto3Time.deltaTime;
                if (countSecond >= BaseballUIInningController.closeSecond)
                {
                    // If the open tween is still playing, PlayCloseTween returns false and isClose
                    // stays false, so the close is retried every frame until the lock frees.
                    if (PlayCloseTween() == true)
                    {
                        countSecond = 0f;
                        isClose = true;
                    }
                }
            }

            // Input is checked after the timer, so input in the same frame as an auto-close resets
            // the timer but cannot reopen the panel, because the close tween holds the lock; the
            // first input after that tween finishes reopens it.
            if (IsInput() == true)
            {
                ShowUI();
            }
        }

        /// <summary>
        /// Counts as activity a press of any of the three mouse buttons, a touch at index 0 that
        /// has just begun, or pointer movement of more than 0.1 pixels since the last call.
        /// Example: moving from (100, 200) to (100, 200.05) is a distance of 0.05 and is ignored,
        /// while moving to (101, 200) is 1.0 and counts.
        /// </summary>
        private bool IsInput()
        {
            if (Input.GetMouseButtonDown(0) == true || Input.GetMouseButtonDown(1) == true || Input.GetMouseButtonDown(2) == true)
            {
                return true;
            }
            if(Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began)
                {
                    return true;
                }
            }
            Vector2 t1 = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            float mouseDiffMagnitude = (oldMousePosition - t1).magnitude;
            oldMousePosition = t1;
            if (mouseDiffMagnitude > 0.1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Restarts the idle countdown and, if the panel is closed, tries to open it; isClose
        /// changes only when the open tween actually starts.
        /// </summary>
        public void ShowUI()
        {
            countSecond = 0f;
            if (isClose == true)
            {
                if (PlayOpenTween() == true)
                {
                    isClose = false;
                }
            }
        }

        /// <summary>
        /// Returns whether the tween started; it refuses when no tween is assigned or when either
        /// tween is playing, and callers flip isClose only on true.
        /// </summary>
        public bool PlayOpenTween()
        {
            if (openTween != null && isAnimation == false)
            {
                isAnimation = true;
                openTween.PlayForward();
                return true;
            }
            return false;
        }

        public bool PlayCloseTween()
        {
            if (closeTween != null && isAnimation == false)
            {
                isAnimation = true;
                closeTween.PlayForward();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both tweens only ever play forward, so each finish rewinds the other tween, letting it
        /// start from its beginning the next time.
        /// </summary>
        void OnFinishedOpenAnimation()
        {
            isAnimation = false;
            closeTween.ResetToBeginning();
        }

        void OnFinishedCloseAnimation()
        {
            isAnimation = false;
            openTween.ResetToBeginning();
        }

        /// <summary>
        /// Shared click handler that dispatches on the name of the UIButton that fired. The click
        /// sound plays even when the request is then dropped, and unknown names do nothing.
        /// </summary>
        public void OnClickUIButton()
        {
            SeHandler.Instance.Play(1009);
            BaseballSceneData sceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
            string name = UIButton.current.name;
            switch (name)
            {
                case "Button_Next_Inning":
                    if (IsLastInning(sceneData) == false)
                    {
                        BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene,
                            new BaseballEventMessage(BaseballEventMessage.MessageType.SceneNextInning, null));
                    }
                    break;

                case "Button_Score":
                    BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene,
                            new BaseballEventMessage(BaseballEventMessage.MessageType.SceneStop, null));
                    break;

                // Prev is sent with no boundary check here; IsFirstScene is used in OnShowUI to
                // disable the Prev button instead.
                case "Button_Prev":
                    BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene,
                            new BaseballEventMessage(BaseballEventMessage.MessageType.ScenePrev, null));
                    break;

                case "Button_Next":
                    if (IsLastScene(sceneData) == false)
                    {
                        BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene,
                                new BaseballEventMessage(BaseballEventMessage.MessageType.SceneNext, null));
                    }
                    break;
            }
        }

        /// <summary>
        /// Resets the speed to the first list entry (1.0), caches the speed label and the Checkmark
        /// under Toggle_Speed, and hides the checkmark. The message argument is not read, and
        /// neither a speed message nor gameSpeedIndex is touched.
        /// </summary>
        public void InitGameSpeedButton(BaseballEventMessage message = null)
        {
            this.currentGameSpeedIndex = 0;
            this.gameSpeed = gameSpeedList[this.currentGameSpeedIndex];
            toggleSpeed = UnityExtention.FindChild(gameObject, "Toggle_Speed", true);
            if (this.toggleSpeed != null)
            {
                this.gameSpeedBackSprite = UnityExtention.FindChild(this.toggleSpeed, "Checkmark", true);
                if (this.gameSpeedBackSprite != null)
                {
                    this.gameSpeedBackSprite.SetActive(false);
                }
            }
            GameObject label = UnityExtention.FindChild(gameObject, "Label_Speed", true);
            if (label != null)
            {
                gameSpeedLabel = label.GetComponent<UILabel>();
                if (gameSpeedLabel != null)
                {
                    gameSpeedLabel.text = this.gameSpeed.ToString("0.0");
                }
            }
        }

        /// <summary>
        /// Advances the rate with wrap-around, records the index in the static
        /// BaseballPlaybackEngine.gameSpeedIndex and applies the new rate. Example: from index 3
        /// (3.0) the increment gives 4, which equals Count, so the index wraps to 0 and the rate
        /// becomes 1.0.
        /// </summary>
        public void OnClickSpeed()
        {
            if (!this.toggleSpeedSoundMute)
            {
                SeHandler.Instance.Play(1009);
            }
            this.currentGameSpeedIndex++;
            if (this.currentGameSpeedIndex>=gameSpeedList.Count)
            {
                this.currentGameSpeedIndex = 0;
            }
            this.gameSpeed = gameSpeedList[this.currentGameSpeedIndex];
            BaseballPlaybackEngine.gameSpeedIndex = this.currentGameSpeedIndex;
            SetSpeed(this.gameSpeed);
        }

        /// <summary>
        /// Sends the rate to the scene layer, shows it with one decimal ("1.5", "3.0"), and shows
        /// the Checkmark for any rate above 1.0; without a message manager nothing is updated, not
        /// even the label.
        /// </summary>
        private void SetSpeed(float gameSpeed)
        {
            BaseballMessageManager playbackManager = BaseballMessageManager.Instance;
            if (playbackManager != null)
            {
                playbackManager.SendEventMessage(BaseballMessageManager.Layer.Scene,
                        new BaseballGameSpeedEventMessage(gameSpeed));

                if (this.gameSpeedLabel != null)
                {
                    this.gameSpeedLabel.text = gameSpeed.ToString("0.0");
                }
                if (gameSpeed > 1.0f)
                {
                    this.gameSpeedBackSprite.SetActive(true);
                }
                else
                {
                    this.gameSpeedBackSprite.SetActive(false);
                }
            }
        }

        /// <summary>
        /// BaseballUINamePlate reads this static flag every frame to show or hide the name plates.
        /// </summary>
        public void ChangeToggleName()
        {
            if (!this.toggleNameSoundMute)
            {
                SeHandler.Instance.Play(1009);
            }
            BaseballPlaybackEngine.nameDisplay = UIToggle.current.value;
        }

        private void OnShowUI()
        {
            if (BaseballPlaybackEngine.Instance != null)
            {
                BaseballSceneData sceneData = BaseballPlaybackEngine.Instance.baseballSceneData;

                if (sceneData.CurrentPlaybackMode == BaseballSceneData.PlaybackMode.All)
                {
                    SetButtonActivate(ButtonType.NextInning, true);
                }
                else
                {
                    SetButtonActivate(ButtonType.NextInning, false);
                }

                SetButtonActivate(ButtonType.Prev, !IsFirstScene(sceneData));
                SetButtonActivate(ButtonType.Next, true);
                // Both mute flags are raised while the toggle value is assigned, so any change
                // callback it fires plays no sound; they are lowered afterwards so later clicks by
                // the user do play it.
                this.toggleNameSoundMute = true;
                this.toggleSpeedSoundMute = true;
                toggleName.GetComponent<UIToggle>().value = BaseballPlaybackEngine.nameDisplay;
                this.toggleNameSoundMute = false;
                this.toggleSpeedSoundMute = false;
                BaseballMessageManager playbackManager = BaseballMessageManager.Instance;
                if (playbackManager != null)
                {
                    this.currentGameSpeedIndex = BaseballPlaybackEngine.gameSpeedIndex;
                    this.SetSpeed(gameSpeedList[BaseballPlaybackEngine.gameSpeedIndex]);
                }
            }
        }

        /// <summary>
        ///  押下状態に応じてボタンを操作する
        /// </summary>
        /// <param name="type"></param>
        /// <param name="activate"></param>
        public void SetButtonActivate(ButtonType type, bool activate)
        {
            GameObject obj = null;

            switch (type) 
            {
                case ButtonType.Speed:
                    obj = toggleSpeed;
                    break;
                case ButtonType.NextInning:
                    obj = buttonNextInning;
                    break;
                case ButtonType.Prev:
                    obj = buttonPrev;
                    break;
                case ButtonType.Next:
                    obj = buttonNext;
                    break;
                case ButtonType.Score:
                    obj = buttonScore;
                    break;
                case ButtonType.Name:
                    obj = toggleName;
                    break;
            }

            if (obj != null)
            {
                UIButton button = obj.GetComponent<UIButton>();
                obj.GetComponent<BoxCollider>().enabled = activate;
                if (activate)
                {
                    button.SetState(UIButtonColor.State.Normal, true);
                }
                else
                {
                    button.SetState(UIButtonColor.State.Disabled, true);
                }
            }
        }

        /// <summary>
        /// True when the current at-bat has the same inning number and inning side as the last
        /// at-bat in the data, so there is no later half-inning to jump to. Example: inning 9 on
        /// both with the same side gives true, while a current inning of 8 gives false.
        /// </summary>
        private bool IsLastInning(BaseballSceneData sceneData)
        {
            BaseballSceneAtBatData currentAtBat = sceneData.CurrentAtBatData;
            BaseballSceneAtBatData lastAtBat = sceneData.GetAtBatData(sceneData.LastAtBatIndex);
            if (currentAtBat.InningNo == lastAtBat.InningNo && currentAtBat.InningSide == lastAtBat.InningSide)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// In Inning mode the current at-bat counts as first when the previous at-bat is on a
        /// different inning side, so Prev stops at the start of the half-inning; in any mode the
        /// data's IsFirst flag also counts.
        /// </summary>
        private bool IsFirstScene(BaseballSceneData sceneData)
        {
            if (sceneData.CurrentPlaybackMode == BaseballSceneData.PlaybackMode.Inning)
            {
                BaseballSceneAtBatData current_atbat = sceneData.CurrentAtBatData;
                BaseballSceneAtBatData previous_atbat = sceneData.GetAtBatData(sceneData.PreviousAtBatIndex);

                if (current_atbat.InningSide != previous_atbat.InningSide)
                {
                    return true;
                }
            }

            if (sceneData.IsFirst == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same rule going forward: in Inning mode a change of side at the next at-bat ends the
        /// range, and IsLast ends it in every mode.
        /// </summary>
        private bool IsLastScene(BaseballSceneData sceneData)
        {
            if (sceneData.CurrentPlaybackMode == BaseballSceneData.PlaybackMode.Inning)
            {
                BaseballSceneAtBatData current_atbat = sceneData.CurrentAtBatData;
                BaseballSceneAtBatData next_atbat = sceneData.GetAtBatData(sceneData.NextAtBatIndex);

                if (current_atbat.InningSide != next_atbat.InningSide)
                {
                    return true;
                }
            }

            if (sceneData.IsLast == true)
            {
                return true;
            }

            return false;
        }
    }
}
