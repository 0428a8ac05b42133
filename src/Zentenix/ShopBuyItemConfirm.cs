/*
 * Shows a purchase confirmation for one shop item, lets the player change the quantity and sends
 * the purchase request. CoOpen takes the ShopItemList, resets the count to 1 and fills the labels.
 * The SelectNum button opens the count picker with a ceiling, and OnCloseFinish puts the int it
 * returns into buyItemNum and redraws. The BuyItem button runs CoBuyItem, which first checks
 * holding limits and opens the caution window if they would be exceeded; otherwise it requests the
 * purchase and opens the result panel on success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class ShopBuyItemConfirm : UIElement
    {
        [Serializable]
        public class ButtonGroup
        {
            public UIButton BuyItem;
            public UIButton SelectNum;
            public UIButton Cancel;
        }

        [Serializable]
        public class PanelGroup
        {
            public UIElement BuyItem;
            public UIElement SelectNum;
            public UIElement Caution;
        }

        [Serializable]
        public class ItemInfoGroup
        {
            public UILabel itemNameLabel;
            public UILabel explainLabel;
            public UILabel captionLabel;
            public UILabel confirmLabel;
            public UILabel countLabel;
            public UISprite itemIconSprite;
        }

        public ButtonGroup Buttons;
        public PanelGroup Panels;
        public ItemInfoGroup ItemInfo;

        private ShopItemList shopItemList;
        private int buyItemNum;

        private void Start()
        {
            EventDelegate.Add(Buttons.BuyItem.onClick, OnClick);
            EventDelegate.Add(Buttons.SelectNum.onClick, OnClick);
            EventDelegate.Add(Buttons.Cancel.onClick, OnClick);

            // Closing the count picker reports its result through this event, which is how the
            // chosen count gets back into this window.
            Panels.SelectNum.onCloseFinish += OnCloseFinish;
        }

        private void Update()
        {
        }

        public void OnClick()
        {
            if (UIButton.current == Buttons.BuyItem) {
                SeHandler.Instance.Play(SeHandler.Type.UIDecideSimple);

                StartCoroutine(CoBuyItem());
            }
            else if (UIButton.current == Buttons.SelectNum) {
                ShopBuySelectNum.Param param = new ShopBuySelectNum.Param();
                param.currentCount = this.buyItemNum;
                int ownTsukutama = ShopSceneWorker.AmountOfTsukutama;
                // The ceiling is the smallest of 10, what the balance can buy and the stock left,
                // and integer division drops the remainder: 35 owned at price 10 gives 3, and
                // numRemain 2 then lowers it to 2.
                param.maxCount = Mathf.Min(10, (ownTsukutama / shopItemList.price));
                param.maxCount = Mathf.Min(shopItemList.numRemain, param.maxCount);

                SeHandler.Instance.Play(SeHandler.Type.UIDecideSimple);

                Panels.SelectNum.Open(param);
            }
            else if (UIButton.current == Buttons.Cancel) {
                Basic.AllowInput = false;

                SeHandler.Instance.Play(SeHandler.Type.UICancel);

                Close();
            }
        }

        protected override IEnumerator CoOpen(object o)
        {
            shopItemList = o as ShopItemList;
            if (shopItemList != null) {
                UpdateWidgets(shopItemList);
            }

            if ((ShopSceneWorker.AmountOfTsukutama / shopItemList.price) > 1) {
                Buttons.SelectNum.isEnabled = true;
            } else {
                Buttons.SelectNum.isEnabled = false;
            }

            // The picker is enabled only when more than one unit remains in stock, so numRemain 3
            // enables it and numRemain 1 disables it.
            Buttons.SelectNum.isEnabled = (shopItemList.numRemain > 1);
            yield return StartCoroutine( base.CoOpen( o ) );
        }

        private void UpdateWidgets(ShopItemList shopItemList)
        {
            this.shopItemList = shopItemList;
            // Each fresh open starts the count at 1, so a count chosen during an earlier open is
            // dropped.
            this.buyItemNum = 1;
            UpdateWidgets(this.shopItemList, this.buyItemNum);
        }

        private void OnCloseFinish(UIElement element, System.Object arg)
        {
            // An int argument carries the chosen count; any other value leaves buyItemNum and the
            // labels as they were.
            if (arg is int) {
                this.buyItemNum = (int)arg;
                UpdateWidgets(this.shopItemList, this.buyItemNum);
            } else {
                // Cancel
            }
        }

        private void UpdateWidgets(ShopItemList shopItemList, int buyItemNum)
        {
            int remain = shopItemList.numRemain;
            // The total cost shown is the unit price times the count, so price 30 and count 3
            // gives 90.
            int price  = shopItemList.price * buyItemNum;

            ItemInfo.itemNameLabel.text = shopItemList.itemName;
            ItemInfo.explainLabel.text  = shopItemList.itemDetail;
            ItemInfo.confirmLabel.text  = GetText(TextId.SHOP_BUY_ITEM_CONFIRM, new Dictionary<TextWildCard, string>() {{ TextWildCard.PRICE, price.ToString() }});
            ItemInfo.countLabel.text    = GetText(TextId.SHOP_BUY_NUM, new Dictionary<TextWildCard, string>() {{ TextWildCard.NUM, buyItemNum.ToString() }});
            ShopSceneWorker.SetItemIcon(ItemInfo.itemIconSprite, shopItemList);
        }

        private IEnumerator CoBuyItem()
        {
            // Holding limits are checked here first, so an over-limit purchase never sends a
            // request.
            if (OutOfAmount()) {
                Panels.Caution.Open(ShopCautionWindow.WindowTypeAmountOver);
                yield break;
            }

            BuyShopItem service = new BuyShopItem();
            service.request.shopItemid = this.shopItemList.shopItemid;
            service.request.count = this.buyItemNum;
            // The handler is attached before the request is sent. Status OK opens the result panel
            // with the same item and count and pushes the returned point info to the top bar; any
            // other status shows the error dialog.
            service.onReceiveResponse += (s) => {
                BuyShopItem.Response response = s.responseObject as BuyShopItem.Response;
                if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.OK) {
                    ShopBuyResult.Param param = new ShopBuyResult.Param();
                    param.shopItemList = this.shopItemList;
                    param.buyItemNum = this.buyItemNum;
                    Panels.BuyItem.Open(param);

                    PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(response.pointInfo));
                } else {
                    SystemDialogManager.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status);
                }
            };

            yield return ProtocolManager.Request(service);

            // Runs after the request finishes whatever the status, so this window closes both on
            // success and on error.
            Close();
        }

        /// <summary>
        /// Returns true if buying buyItemNum bundles would push any contained item above its
        /// max_count. For example, own 95 plus item_count 5 times count 2 gives 105, which exceeds
        /// a max of 100.
        /// </summary>
        private bool OutOfAmount()
        {
            foreach (ShopItem item in shopItemList.itemList) {
                int own_count = item.own_count + (item.item_count * this.buyItemNum);
                if (item.max_count < own_count) {
                    return true;
                }
            }

            return false;
        }
    }
}
