/*
 * Shows the result of a completed purchase: the item's name, detail, icon and bought count, taken
 * from the Param that the confirm window passes. The Close button asks ShopPanel to reopen the
 * item only when a Param was received, then clears it so that a later close does not repeat the
 * call.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Zentenix.Define;
using Zentenix.ProtocolService;

namespace Zentenix
{
    public class ShopBuyResult : UIElement
    {
        [Serializable]
        public class ButtonGroup
        {
            public UIButton Close;
        }

        [Serializable]
        public class ItemInfoGroup
        {
            public UILabel itemNameLabel;
            public UILabel explainLabel;
            public UILabel countLabel;
            public UISprite itemIconSprite;
        }

        [Serializable]
        public class Param
        {
            public Zentenix.ProtocolService.Param.ShopItemList shopItemList;
            public int buyItemNum;
        }

        public ButtonGroup Buttons;
        public ItemInfoGroup ItemInfo;

        /// <summary>
        /// Non-null only between an open that received a Param and the next close.
        /// </summary>
        private Param currentParam;

        private void Start()
        {
            EventDelegate.Add(Buttons.Close.onClick, OnClick);
        }

        private void Update()
        {
        }

        public void OnClick()
        {
            if (UIButton.current == Buttons.Close) {
                Basic.AllowInput = false;

                SeHandler.Instance.Play(SeHandler.Type.UICancel);

                Close();

                if (currentParam != null) {
                    ShopPanel.ReopenItem();
                    currentParam = null;
                }
            }
        }

        protected override IEnumerator CoOpen(object o)
        {
            Param param = o as Param;
            if (param != null) {
                ItemInfo.itemNameLabel.text = param.shopItemList.itemName;
                ItemInfo.explainLabel.text  = param.shopItemList.itemDetail;
                ItemInfo.countLabel.text    = GetText(TextId.SHOP_BUY_NUM, new Dictionary<TextWildCard, string>() {{ TextWildCard.NUM, param.buyItemNum.ToString() }});
                ShopSceneWorker.SetItemIcon(ItemInfo.itemIconSprite, param.shopItemList);

                currentParam = param;
            } else {
                // Without a Param, the labels keep their previous text and closing will not call
                // ReopenItem.
                currentParam = null;
            }

            yield return StartCoroutine( base.CoOpen( o ) );
        }

        /// <summary>
        /// Pushes the bought item and count into the first ShopItemPanel found in the scene;
        /// nothing happens if no such panel exists.
        /// </summary>
        private void UpdateItems(Param p)
        {
            var panel = GameObject.FindObjectOfType<ShopItemPanel>();
            if (panel != null) {
                panel.UpdateWidgets(p.shopItemList, p.buyItemNum);
            }
        }
    }
}
