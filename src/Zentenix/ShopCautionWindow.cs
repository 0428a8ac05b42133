/*
 * A shop caution window that shows one of four message panels, chosen by an int window type passed
 * to Open. CoOpen activates the matching panel and hides the other three. For every type except
 * gacha it also sets countLabel from a text id, and for the Tsukutama type that text includes the
 * current AmountOfTsukutama. Each button closes the window, and Shortcut first opens the
 * ShopTsukutamaHelper window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Zentenix.Define;
using Zentenix.ProtocolService;

namespace Zentenix
{
    public class ShopCautionWindow : UIElement
    {
        /// <summary>
        /// These values are passed to Open to pick the panel; ShopBuyItemConfirm opens with
        /// WindowTypeAmountOver when a purchase would exceed holding limits.
        /// </summary>
        public const int WindowTypeGacha = 0;
        public const int WindowTypeTimeOver = 1;
        public const int WindowTypeAmountOver = 2;
        public const int WindowTypeTsukutama = 3;

        [Serializable]
        public class ButtonGroup
        {
            public UIButton Close1;
            public UIButton Close2;
            public UIButton Close3;
            public UIButton Shortcut;
            public UIButton Cancel;
        }

        [Serializable]
        public class PanelGroup
        {
            public GameObject Gacha;

            // [TimeOver]
            // もう時間オーバーやで

            public GameObject TimeOver;
            
            // [ItemOver]
            // 持てる数限られているんやで

            public GameObject ItemOver;
            
            // [Shortcut]
            // 球足りない

            public GameObject Shortcut;
        }

        public ButtonGroup Buttons;
        public PanelGroup Panels;
        /// <summary>
        /// A shared message label whose text is replaced for every type except gacha.
        /// </summary>
        public UILabel countLabel;

        private void Start()
        {
            EventDelegate.Add(Buttons.Close1.onClick, OnClick);
            EventDelegate.Add(Buttons.Close2.onClick, OnClick);
            EventDelegate.Add(Buttons.Close3.onClick, OnClick);
            EventDelegate.Add(Buttons.Shortcut.onClick, OnClick);
            EventDelegate.Add(Buttons.Cancel.onClick, OnClick);
        }

        private void Update()
        {
        }

        public void OnClick()
        {
            // The three Close buttons and Cancel behave identically: each plays the cancel sound
            // and closes.
            if (UIButton.current == Buttons.Close1) {
                SeHandler.Instance.Play(SeHandler.Type.UICancel);

                Close();
            }
            else if (UIButton.current == Buttons.Close2) {
                SeHandler.Instance.Play(SeHandler.Type.UICancel);

                Close();
            }
            else if (UIButton.current == Buttons.Close3) {
                SeHandler.Instance.Play(SeHandler.Type.UICancel);

                Close();
            }
            else if (UIButton.current == Buttons.Shortcut) {
                // Opens the helper window if the singleton exists, with a callback that ignores
                // its result. It then plays the decide sound and closes this window either way.
                var window = MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance;
                if (window != null) {
                    window.Open(resultOk=>{
                    });
                }

                SeHandler.Instance.Play(SeHandler.Type.UIDecideSimple);

                Close();
            }
            else if (UIButton.current == Buttons.Cancel) {
                SeHandler.Instance.Play(SeHandler.Type.UICancel);

                Close();
            }
        }

        protected override IEnumerator CoOpen(object o)
        {
            // The argument is unboxed to int, so opening with anything other than a boxed int
            // throws InvalidCastException.
            int windowType = (int)o;
            if (windowType == WindowTypeGacha) {
                // Gachaのカウント制限です
                Panels.Gacha.SetActive(true);
                Panels.TimeOver.SetActive(false);
                Panels.ItemOver.SetActive(false);
                Panels.Shortcut.SetActive(false);
            } else
            if (windowType == WindowTypeTimeOver) {
                // 期限でかえません
                Panels.Gacha.SetActive(false);
                Panels.TimeOver.SetActive(true);   
                Panels.ItemOver.SetActive(false);
                Panels.Shortcut.SetActive(false);
                countLabel.text = GetText(TextId.SHOP_BUY_ITEM_TIMELIMIT);
            } else
            if (windowType == WindowTypeAmountOver) {
                // 買い過ぎ
                Panels.Gacha.SetActive(false);
                Panels.TimeOver.SetActive(false);                
                Panels.ItemOver.SetActive(true);
                Panels.Shortcut.SetActive(false);
                countLabel.text = GetText(TextId.SHOP_BUY_ITEM_NUMLIMIT);
            } else
            if (windowType == WindowTypeTsukutama) {
                // 球が足りません
                Panels.Gacha.SetActive(false);
                Panels.TimeOver.SetActive(false);
                Panels.ItemOver.SetActive(false);
                Panels.Shortcut.SetActive(true);
                countLabel.text = GetText(TextId.SHOP_BALL_SHORTAGE_CONFIRM_BALL_NUM, new Dictionary<TextWildCard, string>() {{ TextWildCard.BALL, ShopSceneWorker.AmountOfTsukutama.ToString() }});
            }

            // An unknown type matches no branch, so panel activity and label text stay as the
            // previous open left them.
            yield return StartCoroutine( base.CoOpen( o ) );
        }
    }
}
