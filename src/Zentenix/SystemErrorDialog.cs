/*
 * Drives a modal message dialog built on UIElement. Callers choose one of four button layouts, set
 * the title and explanation, and register click, destroy and timer callbacks, then call Open. Open
 * turns each DicTimerWildCard entry into a CountDownTimer component and builds the explanation
 * text; Update then rebuilds it every frame while any countdown exists, filling constant and
 * remaining-time wildcards. A button click reports its ButtonType to the click callback and closes
 * the dialog. The close coroutine destroys the object, and OnDestroy runs the destroy callback
 * only when no button was clicked.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{
    public class SystemErrorDialog : UIElement
    {
        /// <summary>
        /// Scene references assigned in the inspector; each button area holds the labels of one
        /// layout, and the SetButton overloads and HideButton switch which area is active.
        /// </summary>
        [Serializable]
        public class WidgetsGroup
        {
            public UILabel Title;
            public UILabel Explanation;
            public UISprite Header;
            public GameObject Caution;

            public GameObject OneButtonArea;
            public UILabel OneButtonRed;

            public GameObject TwoButtonArea;
            public UILabel TwoButtonRed;
            public UILabel TwoButtonBlue;

            public GameObject ThreeButtonArea;
            public UILabel ThreeButtonLeft;
            public UILabel ThreeButtonCenter;
            public UILabel ThreeButtonRight;
        }
        /// <summary>
        /// Start registers OnClick on all six buttons at once, whichever area is visible, and
        /// OnClick maps the pressed one back to a ButtonType.
        /// </summary>
        [Serializable]
        public class ButtonGroup
        {
            public UIButton OneRed;
            public UIButton TwoRed;
            public UIButton TwoBlue;
            public UIButton ThreeLeft;
            public UIButton ThreeCenter;
            public UIButton ThreeRight;
        }
        /// <summary>
        /// Records which layout the most recent HideButton or SetButton call chose.
        /// </summary>
        public enum DialogType
        {
            NoButton,
            OneButton,
            TwoButton,
            ThreeButton,
        }
        /// <summary>
        /// OnClick only ever reports Red, Blue, Left, Center or Right.
        /// </summary>
        public enum ButtonType
        {
            None,
            Red,
            Blue,
            Left,
            Center,
            Right,
        }
        public WidgetsGroup Widgets;
        public ButtonGroup Buttons;

        public DialogType Type = DialogType.OneButton;

        public string Title
        {
            set
            {
                Widgets.Title.text = value;
            }
            get
            {
                return Widgets.Title.text;
            }
        }

        public string Explanation
        {
            set
            {
                Widgets.Explanation.text = value;
            }
            get
            {
                return Widgets.Explanation.text;
            }
        }

        /// <summary>
        /// When non-empty, Open builds Explanation from this text id through GetText, substituting
        /// the wildcard dictionaries below.
        /// </summary>
        public string ExplanationTextId = string.Empty;
        /// <summary>
        /// Copied into a fresh dictionary on each rebuild with Add, so its keys must not also
        /// appear in DicCountDownWildCard, or Add throws on the duplicate.
        /// </summary>
        public Dictionary<TextWildCard, string> DicWildCard = new Dictionary<TextWildCard, string>();
        /// <summary>
        /// Durations read only by Open, which turns each one into a running CountDownTimer; later
        /// changes have no effect once the dialog is open.
        /// </summary>
        public Dictionary<TextWildCard, TimeSpan> DicTimerWildCard = new Dictionary<TextWildCard, TimeSpan>();
        /// <summary>
        /// Filled by Open; a non-empty dictionary makes Update rebuild the explanation every frame.
        /// </summary>
        public Dictionary<TextWildCard, CountDownTimer> DicCountDownWildCard = new Dictionary<TextWildCard, CountDownTimer>();

        System.Action<ButtonType> clickAction;
        System.Action destroyAction;
        System.Action timerAction = null;
        /// <summary>
        /// Reset by Open and set by OnClick, so OnDestroy can tell a close caused by a button from
        /// any other destruction.
        /// </summary>
        bool isButtonClicked = false;

        void Start()
        {
            WindowManager.ManageGameObject(this.gameObject);

            UIButton[] buttons = { Buttons.OneRed, Buttons.TwoRed, Buttons.TwoBlue, Buttons.ThreeLeft, Buttons.ThreeCenter, Buttons.ThreeRight };
            UIButtonDelegater.DelegateAddAll(OnClick, buttons);
        }
        

        /// <summary>
        /// Runs destroyAction only for cancel-style destruction, for example the window's close
        /// button, and never after a button click.
        /// </summary>
        public override void OnDestroy()
        {
            // ウィンドウの「×」ボタン等、キャンセル的なタイミングで裏の処理を実行したいとき
            if (!isButtonClicked && destroyAction != null)
            {
                destroyAction.Call();
            }

            // 破棄
            base.OnDestroy();

            WindowManager.UnmanageGameObject(this.gameObject);
        }

        public void Update()
        {
            // Nothing is rebuilt per frame for dialogs without countdowns, so their explanation
            // stays as last set.
            if (null != DicCountDownWildCard && DicCountDownWildCard.Count > 0)
            {
                UpdateExplanation();
            }
        }

        void UpdateExplanation()
        {
            // 以下に説明欄更新処理を書く
            Dictionary<TextWildCard, string> dicWildCard = new Dictionary<TextWildCard, string>();
            // 定数の指定
            if (null != DicWildCard)
            {
                foreach (KeyValuePair<TextWildCard, string> data in DicWildCard)
                {
                    dicWildCard.Add(data.Key, data.Value);
                }
            }
            // カウントダウンタイマーの指定
            if (null != DicCountDownWildCard)
            {
                foreach(KeyValuePair<TextWildCard, CountDownTimer> data in DicCountDownWildCard)
                {
                    // A timer past its end yields a negative span, for example -3 seconds three
                    // seconds after expiry; that case shows a zero duration and resets the timer
                    // with the same zero string instead of a negative value.
                    TimeSpan timeSpan = data.Value.GetTimeSpan();
                    if (timeSpan.TotalSeconds < 0)
                    {
                        string str = TimeUtility.TimeSpanToStr(new TimeSpan(0, 0, 0), false, false, false);
                        data.Value.SetEndTime(str, false, true, true);
                        dicWildCard.Add(data.Key, str);
                    }
                    else
                    {
                        string str = TimeUtility.TimeSpanToStr(timeSpan, false, false, false);
                        dicWildCard.Add(data.Key, str);
                    }
                }
            }

            // The explanation label is rewritten in full on each rebuild from the text id and the
            // merged wildcards.
            Explanation = GetText(ExplanationTextId, dicWildCard);
        }

        /// <summary>
        /// ダイアログを開く
        /// </summary>
        public void Open()
        {
            isButtonClicked = false;

            // カウントダウンタイマーの追加
            if (null != DicTimerWildCard)
            {
                foreach(KeyValuePair<TextWildCard, TimeSpan> data in DicTimerWildCard)
                {
                    // Each timer is a separate component on the dialog's own object, so it is
                    // destroyed together with the dialog.
                    CountDownTimer target = gameObject.AddComponent<CountDownTimer>();
                    // TimeSpan.ToString gives the constant format, so five minutes becomes
                    // "00:05:00".
                    string time = data.Value.ToString();
                    target.SetEndTime(time, false, true, true);
                    // timerAction is read here, so SetTimerAction must be called before Open to
                    // reach the timers.
                    target.SetFinishCallback(timerAction);
                    DicCountDownWildCard.Add(data.Key, target);
                }
            }

            // Builds the text once immediately, so it is correct on the first frame even when no
            // countdowns exist.
            if (ExplanationTextId != string.Empty)
            {
                UpdateExplanation();
            }

            // Subscribes on each call, so calling Open again adds the handler again.
            onOpen += OnOpen;
            Open(this.gameObject);
        }

        /// <summary>
        /// 自動改行をONにする
        /// </summary>
        public void AutoNewLine()
        {
            // ResizeHeight keeps the label width and grows its height to fit long text.
            Widgets.Explanation.overflowMethod = UILabel.Overflow.ResizeHeight;
        }

        public void OnClick()
        {
            // Set before the callback and Close, so OnDestroy, which follows Close, skips
            // destroyAction.
            isButtonClicked = true;

            // The one-button and two-button red buttons both report Red, so callers need not know
            // which layout was shown.
            if (UIButton.current == Buttons.OneRed ||
                UIButton.current == Buttons.TwoRed)
            {
                clickAction.Call(ButtonType.Red);
            }
            else if (UIButton.current == Buttons.TwoBlue)
            {
                clickAction.Call(ButtonType.Blue);
            }
            else if (UIButton.current == Buttons.ThreeLeft)
            {
                clickAction.Call(ButtonType.Left);
            }
            else if (UIButton.current == Buttons.ThreeCenter)
            {
                clickAction.Call(ButtonType.Center);
            }
            else if (UIButton.current == Buttons.ThreeRight)
            {
                clickAction.Call(ButtonType.Right);
            }

            // The dialog closes after any click, whatever the callback did.
            Close();
        }

        public void OnOpen(UIElement element, object obj)
        {
            // Shows the optional Black_Out child and enables its BoxCollider if present; dialogs
            // without that child open unchanged.
            GameObject blackOut = this.gameObject.FindChild("Black_Out", true);
            if (blackOut != null)
            {
                blackOut.SetActive(true);
                BoxCollider blackOutCollider = blackOut.GetComponent<BoxCollider>();
                if (blackOutCollider != null)
                {
                    blackOutCollider.enabled = true;
                }
            }
        }

        protected override IEnumerator CoCloseProcess(object o)
        {
            // Destroy waits until the base close process finishes, and it in turn triggers
            // OnDestroy and the unmanage step.
            yield return StartCoroutine(base.CoCloseProcess(o));
            Destroy(this.gameObject);
        }

        /// <summary>
        /// ボタンを見えなくする。
        /// </summary>
        public void HideButton()
        {
            Type = DialogType.NoButton;
            NGUITools.SetActive(Widgets.OneButtonArea, false);
            NGUITools.SetActive(Widgets.TwoButtonArea, false);
            NGUITools.SetActive(Widgets.ThreeButtonArea, false);
        }

        /// <summary>
        /// OKボタン表示
        /// </summary>
        public void SetButton(string redText)
        {
            Type = DialogType.OneButton;

            NGUITools.SetActive(Widgets.OneButtonArea, true);
            NGUITools.SetActive(Widgets.TwoButtonArea, false);
            NGUITools.SetActive(Widgets.ThreeButtonArea, false);

            Widgets.OneButtonRed.text = redText;
        }

        /// <summary>
        /// OK・CANCELボタン表示
        /// </summary>
        public void SetButton(string redText, string blueText)
        {
            Type = DialogType.TwoButton;

            NGUITools.SetActive(Widgets.OneButtonArea, false);
            NGUITools.SetActive(Widgets.TwoButtonArea, true);
            NGUITools.SetActive(Widgets.ThreeButtonArea, false);

            Widgets.TwoButtonRed.text = redText;
            Widgets.TwoButtonBlue.text = blueText;
        }

        /// <summary>
        /// 3択ボタン表示
        /// </summary>
        public void SetButton(string leftText, string centerText, string rightText)
        {
            Type = DialogType.ThreeButton;

            NGUITools.SetActive(Widgets.OneButtonArea, false);
            NGUITools.SetActive(Widgets.TwoButtonArea, false);
            NGUITools.SetActive(Widgets.ThreeButtonArea, true);

            Widgets.ThreeButtonLeft.text = leftText;
            Widgets.ThreeButtonCenter.text = centerText;
            Widgets.ThreeButtonRight.text = rightText;
        }

        /// <summary>
        /// クリック時Callback設定
        /// </summary>
        public void SetClickAction(System.Action<ButtonType> action)
        {
            clickAction = action;
        }

        public void SetDestroyAction(System.Action action)
        {
            destroyAction = action;
        }

        public void SetTimerAction(System.Action action)
        {
            timerAction = action;
        }

        public void SetNormal()
        {
            if (Widgets.Header != null)
            {
                // Normal style uses a blue-grey header and hides the caution mark; both widgets
                // are optional, hence the null checks.
                Widgets.Header.color = new Color32(45, 69, 100, 255);
            }
            if (Widgets.Caution != null)
            {
                Widgets.Caution.SetActive(false);
            }
        }

        public void SetError()
        {
            if (Widgets.Header != null)
            {
                // Error style uses a dark red header and shows the caution mark.
                Widgets.Header.color = new Color32(153, 30, 17, 255);
            }
            if (Widgets.Caution != null)
            {
                Widgets.Caution.SetActive(true);
            }
        }
    }
}
