/*
 * Drives the login confirmation dialogs. Each DialogType selects a DialogPanel: OpenDialog or
 * OpenCodeDialog shows its root, and CloseDialog hides it. The panel's UIPlayTween is switched to
 * group 3 for entry and to group 4 for exit. Awake caches caption labels and the data button's
 * starting position by child path, and SetupDialogWidgets uses them on every OpenDialog to swap
 * text and layout by platform. Start wires every dialog button to OnButton with its index inside
 * its own panel, and OnButton forwards that index to the callback given by the latest open call.
 * The code entry dialog keeps its first button disabled until both text fields hold text.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{
    public class LoginConfirmationPanel : UIElement
    {
        /// <summary>
        /// Serializable so the inspector can fill a list of these. A button's index in buttons is
        /// the id that reaches OnActionClick.
        /// </summary>
        [System.Serializable]
        public class DialogPanel
        {
            public GameObject rootObject;
            public List<UIButtonCustom> buttons;
        }

        /// <summary>
        /// Pairs an input field with a separate label that mirrors its text; OnChange copies the
        /// value across on every edit.
        /// </summary>
        [System.Serializable]
        public class StringInput
        {
            public UIInput input;
            public UILabel label;
        }

        //OpenDialogに与えるパラメータ
        public enum DialogType
        {
            /// <summary>
            /// These values index DialogPanels directly, so DialogPanels must list the panels in
            /// this order, from LoginType at 0 to SuccessionComplite at 6.
            /// </summary>
            LoginType,					//起動時ログイン方法選択画面
            TermsOfUse,					//利用規約
            Succession,					//データ継承確認
            CautionPc,					//注意画面PC
            CautionMobile,				//注意画面Mobile
            InputCode,					//お客様コード入力
            SuccessionComplite,			//継承完了画面
        }

        public List<DialogPanel> DialogPanels;
        public UIButtonCustom LoginTypeDataButton;
        public StringInput CustomerCode;
        public StringInput DataPassword;
        /// <summary>
        /// Holds the callback from the most recent OpenDialog or OpenCodeDialog. Each open call
        /// replaces it, and the default null argument makes button clicks do nothing.
        /// </summary>
        public Action<int> OnActionClick;

        private UILabel dataInheritCaption = null;
        private UILabel dataInheritCaptionM = null;
        private GameObject buttonHelp = null;
        private GameObject buttonData = null;
        /// <summary>
        /// Captured in Awake so the Apple layout, which moves the data button to x = 0, can be
        /// undone on a later open.
        /// </summary>
        private Vector3 buttonDataOrigin = Vector3.zero;

        //----------------------------------------------------------------------------------------
        //Initialize
        //----------------------------------------------------------------------------------------
        private void Awake()
        {
            base.Awake();

            //文言を取るためにデータ継承文言を取得
            GameObject captionObject = UnityExtention.FindChildPath(this.gameObject, "Data_Inherit/Label_Caption_1");
            // A missing child leaves its field null. Every later use in SetupDialogWidgets checks
            // for null, so a layout without these children still opens.
            if (captionObject != null)
            {
                dataInheritCaption = captionObject.GetComponent<UILabel>();
            }
            GameObject mobileCaptionObject = UnityExtention.FindChildPath(this.gameObject, "Data_Inherit_Mobile/Label_Caption_1");
            if (mobileCaptionObject != null)
            {
                dataInheritCaptionM = mobileCaptionObject.GetComponent<UILabel>();
            }
            buttonHelp = UnityExtention.FindChildPath(this.gameObject, "Data_Inherit/Button_Help");

            buttonData = UnityExtention.FindChildPath(this.gameObject, "Data_Inherit/Button_Data");
            if (buttonData != null)
            {
                // Recorded here, before SetupDialogWidgets can move the button, so the position
                // restored later is the original one.
                buttonDataOrigin = buttonData.transform.localPosition;
            }
        }

        //----------------------------------------------------------------------------------------
        //Initialize
        //----------------------------------------------------------------------------------------
        void Start()
        {

            foreach (DialogPanel panel in DialogPanels)
            {
                for (int cnt = 0; cnt < panel.buttons.Count; cnt++)
                {
                    // Copying cnt into a fresh local gives each lambda its own id; capturing the
                    // loop variable directly would make every button report the final count. Ids
                    // restart at 0 for each panel, so the callback receives a button's position
                    // within its own panel, not a global index.
                    int id = cnt;
                    EventDelegate.Add(panel.buttons[cnt].onClick, () => OnButton(id));
                }
            }

            EventDelegate.Add(CustomerCode.input.onChange, OnChange);
            EventDelegate.Add(DataPassword.input.onChange, OnChange);
            CustomerCode.input.value = string.Empty;
            DataPassword.input.value = string.Empty;

            //最初だけ操作を有効化する
            Basic.AllowInput = true;

            // In the CBT build the data button is disabled in three ways: input is turned off, its
            // BoxCollider is destroyed so clicks cannot reach it, and every child sprite is tinted
            // grey with all three colour channels at 0.5.
            if (SystemSetting.IsCBTVersion)
            {
                //CBT版はログイン起動画面のデータ引き継ぎを押せなくする
                LoginTypeDataButton.AllowInput = false;

                //BoxCollidorも除去しちゃう…グレーアウトするボタンなのでデータ継承ボタンはグレーアウトしてロードした
                BoxCollider bCol = LoginTypeDataButton.GetComponent<BoxCollider>();
                if (bCol != null)
                {
                    // Unity's Destroy takes effect at the end of the frame, not immediately.
                    Destroy(bCol);
                    bCol = null;
                }

                //グレーアウトする色合い設定
                Color ClGrayOut = new Color(0.5f, 0.5f, 0.5f);

                //子にあるUISpriteに対しすべて色を設定
                UISprite[] sprties = LoginTypeDataButton.GetComponentsInChildren<UISprite>();
                foreach (UISprite sprt in sprties)
                {
                    sprt.color = ClGrayOut;
                }
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        //----------------------------------------------------------------------------------------
        //入れ替わり用の文言を設定
        //----------------------------------------------------------------------------------------
        private void SetupDialogWidgets()
        {
            // This runs on every OpenDialog rather than once, so the captions and layout follow
            // the current platform flag each time. The mobile caption is the same on every
            // platform.
            if (SystemSetting.IsAppleVersion)
            {
                if (dataInheritCaption != null)
                {
                    dataInheritCaption.text = GetText(TextId.TITLE_CONTINUE_INFO_IOS);
                }
            }
            else
            {
                if (dataInheritCaption != null)
                {
                    dataInheritCaption.text = GetText(TextId.TITLE_CONTINUE_INFO);
                }
            }

            if (dataInheritCaptionM != null)
            {
                dataInheritCaptionM.text = GetText(TextId.TITLE_CONTINUE_MOBILE);
            }

            // On Apple the help button is hidden and the data button is recentred to x = 0,
            // keeping its y and setting z to 0; on other platforms both are restored. For example,
            // an origin of (120, -40, 0) becomes (0, -40, 0) on Apple and goes back to (120, -40,
            // 0) elsewhere.
            if (SystemSetting.IsAppleVersion)
            {
                if (buttonHelp != null)
                {
                    //非表示にする
                    buttonHelp.SetActive(false);
                }
                if (buttonData != null)
                {
                    //X座標を0へ移動する
                    buttonData.transform.localPosition = new Vector3(0, buttonDataOrigin.y, 0);
                }
            }
            else
            {
                if (buttonHelp != null)
                {
                    //表示にする
                    buttonHelp.SetActive(true);
                }
                if (buttonData != null)
                {
                    //元の位置へ戻す
                    buttonData.transform.localPosition = buttonDataOrigin;
                }
            }

        }

        //----------------------------------------------------------------------------------------
        //tween位置・サイズが指定情報となるようにする
        //----------------------------------------------------------------------------------------
        public IEnumerator OpenDialog(DialogType type, Action<int> onAction = null)
        {
            SetupDialogWidgets();

            this.OnActionClick = onAction;
            // The chosen root is activated before the entry tween so it is visible while
            // animating. Other dialog roots are not touched here.
            DialogPanels[(int)type].rootObject.SetActive(true);

            //表示ボタン（自分のGameObjectにあるUIPlayTweenを探し出す
            UIPlayTween tween = this.gameObject.GetComponent<UIPlayTween>();
            // The entry animation uses group 3 and CloseDialog sets group 4, so one UIPlayTween
            // serves both directions and its group must be set before each run. This object must
            // carry a UIPlayTween.
            tween.tweenGroup = 3;

            yield return StartCoroutine(CoActionTween(this.gameObject));

            //保険で入力許可状態を作る
            Open();
        }

        //----------------------------------------------------------------------------------------
        //お客様コード入力画面への遷移
        //----------------------------------------------------------------------------------------
        public IEnumerator OpenCodeDialog(Action<int> onAction = null)
        {
            // Unlike OpenDialog, this skips SetupDialogWidgets and always shows the InputCode
            // panel.
            this.OnActionClick = onAction;
            DialogPanels[(int)DialogType.InputCode].rootObject.SetActive(true);

            // The chained assignment clears the value, the placeholder text and the mirror label
            // together, so nothing from an earlier visit remains.
            CustomerCode.label.text = CustomerCode.input.value = CustomerCode.input.defaultText = string.Empty;
            DataPassword.label.text = DataPassword.input.value = DataPassword.input.defaultText = string.Empty;
            // The confirm button, index 0 of the InputCode panel, starts disabled; OnChange
            // enables it once both fields hold text.
            DialogPanels[(int)DialogType.InputCode].buttons[0].isEnabled = false;

            //表示ボタン（自分のGameObjectにあるUIPlayTweenを探し出す
            UIPlayTween tween = this.gameObject.GetComponent<UIPlayTween>();
            tween.tweenGroup = 3;

            yield return StartCoroutine(CoActionTween(this.gameObject));

            //保険で入力許可状態を作る
            Open();
        }

        //----------------------------------------------------------------------------------------
        //次に移る前に専用メソッドを使ってCloseさせてね（ダイアログ類に適用）
        //----------------------------------------------------------------------------------------
        public IEnumerator CloseDialog(DialogType type)
        {
            //退場時の演出が発生するGroupIdを設定し演出開始
            UIPlayTween tween = this.gameObject.GetComponent<UIPlayTween>();
            // The dialog root is hidden only after the group 4 exit tween has completed.
            tween.tweenGroup = 4;
            yield return StartCoroutine(CoActionTween(this.gameObject));

            DialogPanels[(int)type].rootObject.SetActive(false);

            //保険で入力禁止状態を作る
            Close();
        }

        //----------------------------------------------------------------------------------------
        //アクション終了処理
        //----------------------------------------------------------------------------------------
        private IEnumerator PanelClose(GameObject obj)
        {
            //既存の名称でtweenグループ設定したもので動かしたあとPanel閉じつつ処理を渡す
            yield return StartCoroutine(CoActionTween(obj));
            // As in the caution panel, deactivation waits for the tween coroutine to finish.
            NGUITools.SetActive(this.gameObject, false);
            //画面を一回すべて更新
            yield return new WaitForEndOfFrame();
        }

        //以下呼ばれる系列

        //----------------------------------------------------------------------------------------
        //ボタンがおされた時
        //----------------------------------------------------------------------------------------
        private void OnButton(int id)
        {
            // Clicks that come before any open call, or after an open call made without a
            // callback, are ignored.
            if (OnActionClick != null)
            {
                this.OnActionClick(id);
            }
        }

        //----------------------------------------------------------------------------------------
        //入力欄に文字列がいれられたとき
        //----------------------------------------------------------------------------------------
        private void OnChange()
        {
            // The labels are refreshed from the inputs first, so the enable test reads the current
            // text of both fields.
            CustomerCode.label.text = CustomerCode.input.value;
            DataPassword.label.text = DataPassword.input.value;

            //両方に一文字以上入っていたら有効にする
            if (CustomerCode.label.text.Length > 0 && DataPassword.label.text.Length > 0)
            {
                // For example, a code of 12345 with an empty password keeps button 0 disabled.
                // Typing one password character enables it, and deleting that character disables
                // it again.
                DialogPanels[(int)DialogType.InputCode].buttons[0].isEnabled = true;
            }
            else
            {
                DialogPanels[(int)DialogType.InputCode].buttons[0].isEnabled = false;
            }
        }

        //----------------------------------------------------------------------------------------
        //入力判定
        //----------------------------------------------------------------------------------------
        char OnValidateInput(string text, int charIndex, char addedChar)
        {
            //入力可能な文字かを判定し返す
            if ((addedChar >= '0' && addedChar <= '9'))
            {
                // Only the digits 0 to 9 pass. Any other character returns '\0', which under
                // NGUI's UIInput validator convention means the character is dropped.
                return addedChar;
            }
            else
            {
                return '\0';
            }
        }
    }
}
