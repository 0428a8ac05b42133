/*
 * Confirms a YC purchase for study abroad. A PurchaseConfirm cue stores the cost and the result
 * callback, fills the labels and opens the dialog after a short delay. On OK, the balance is
 * rechecked: if it covers the cost, the dialog closes and reports true; otherwise the shop opens
 * and the labels refresh after a successful purchase. DialogClose reports false. The callback runs
 * only after the close animation has finished.
 */
using System;
using System.Collections;
using Zentenix;

namespace Zentenix
{
    /// <summary>
    /// 購入確認ダイアログ
    /// </summary>
    public class StudyAbroadPurchaseConfirmPanel : UIElement, ICueReceiverBase, ICueReceiver<StudyAbroadCue>
    {

        /// <summary>
        /// アイテム情報表示
        /// </summary>
        [System.Serializable]
        public class ConfirmItem
        {
            /// <summary>確認文ラベル</summary>
            public UILabel ConfirmLabel;
            /// <summary>所持YC</summary>
            public UILabel YcNumberOwned;
            /// <summary>ボタン文言</summary>
            public UILabel ButtonLabel;
            /// <summary>OKボタン</summary>
            public UIButton OkButton;
        }
        /// <summary>
        /// ConfirmItem表示クラス
        /// </summary>
        public ConfirmItem item;


        /// <summary>Callback処理テーブル Streamごとに1つ作る</summary>
        private Cue.CallBackTable<StudyAbroadCue> callBackTable;

        /// <summary>
        /// Replaced by each PurchaseConfirm cue and invoked by CoClose.
        /// </summary>
        public System.Action<bool> callBack;
        private int costYC;

        /// <summary>
        /// Start
        /// </summary>
        private void Start()
        {
            AddCueReceiver(Cue.Stream.StudyAbroad, this);
            EventDelegate.Add(item.OkButton.onClick, OnClickYcOKButton);
        }

        public override void OnDestroy()
        {
            RemoveCueReceiver(this);
            base.OnDestroy();
        }
        /// <summary>
        /// Cueを受ける
        /// </summary>
        public void OnReceivedCue(StudyAbroadCue cue)
        {
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<StudyAbroadCue>
                {
                    { StudyAbroadCue.Id.PurchaseConfirm, OnReceivedCue_PurchaseConfirm }
                };
            }
            callBackTable.Execute(cue);
        }

        private void OnReceivedCue_PurchaseConfirm(StudyAbroadCue cue)
        {
            // The cue parameter must be a PurchaseConfirmDialogParam, or the cast throws.
            StudyAbroadCue.PurchaseConfirmDialogParam param = (StudyAbroadCue.PurchaseConfirmDialogParam)cue.parameter;
            costYC = param.costYC;
            callBack = param.resultAction;
            ConfirmPanelSet();
            StartCoroutine(CoOpen());
        }


        private void ConfirmPanelSet()
        {
            // Wildcards are set before each GetText so the cost and the balance appear in the
            // texts.
            SetWildCard(TextWildCard.TotalYc, costYC.ToString());
            item.ConfirmLabel.text = GetText(TextId.ABROAD_LA_ERR_FIRST);

            SetWildCard(TextWildCard.AmountOfYC, ApplicationModel.Instance.pointInfo.vm.ToString());
            item.YcNumberOwned.text = GetText(TextId.SHOP_GACHA_CONFIRM_BALL_NUM);

            // With a balance of 100 and a cost of 150, the button shows the buy-ball text instead
            // of OK.
            if (ApplicationModel.Instance.pointInfo.vm >= costYC)
            {
                item.ButtonLabel.text = GetText(TextId.COMM_OK);
            }
            else
            {
                item.ButtonLabel.text = GetText(TextId.SHOP_BUY_BALL);
            }
        }
        public void ShopTsukutamaPanelOpen()
        {
            // The dialog stays open while the shop runs. A successful purchase re-runs
            // ConfirmPanelSet so the balance and the button text match the new amount.
            ShopTsukutamaHelper.Instance.Open((bool resultOk) =>
                    {
                        if (resultOk)
                        {
                            ConfirmPanelSet();
                        }
                    }
                    );
        }

        public IEnumerator CoOpen()
        {
            yield return new UnityEngine.WaitForSeconds(0.2f);
            SeHandler.Instance.Play((int)SoundDefines.SE.CURTAIN);
            Open();
        }

        /// <summary>ボタン連打による不具合を回避するためにCloseアニメーションを待つ処理</summary>
        public IEnumerator CoClose(bool purchase)
        {
            // Waiting for Close before the callback means the caller only acts once the dialog is
            // fully closed.
            yield return Close();
            callBack(purchase);
        }

        public void DialogClose()
        {
            StartCoroutine(CoClose(false));
        }

        public void OnClickYcOKButton()
        {
            // The balance is checked again at click time, so a balance that changed since the
            // labels were set is still handled correctly.
            if (ApplicationModel.Instance.pointInfo.vm >= costYC)
            {
                StartCoroutine(CoClose(true));
            }
            else
            {
                ShopTsukutamaPanelOpen();
            }
        }
    }
}
