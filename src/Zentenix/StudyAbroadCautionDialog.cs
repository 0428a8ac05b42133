/*
 * Dialog that listens on the StudyAbroad cue stream from Start until OnDestroy. On a DialogOpen
 * cue it hides every panel in Panel, stores the caller's result callback, and shows either the
 * facility-level error layout or the panel indexed by the dialog type. It then opens after a short
 * delay. DialogClose and PurchaseButtonClick both wait for the close animation and then report
 * false or true through the stored callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{
    public class StudyAbroadCautionDialog : UIElement, ICueReceiverBase, ICueReceiver<StudyAbroadCue>
    {
        /// <summary>
        /// パネルの配列。名前とは関係なく、何番目のパネルか、という番号が理解できれば良いです。
        /// </summary>
        public UnityEngine.GameObject[] Panel;

        //--------------------------------------------------
        /// <summary>
        /// Unity の Editor からコンポーネントを登録してください。
        /// </summary>
        [System.Serializable]
        public class PanelCollection
        {
            //--------------------------------------------------
            /// <summary>
            /// Panel の UI コンポーネント。
            /// </summary>
            public UnityEngine.GameObject Panel;

            //--------------------------------------------------
            /// <summary>
            /// Title の UI コンポーネント。
            /// </summary>
            public UILabel Title;

            //--------------------------------------------------
            /// <summary>
            /// Text の UI コンポーネント。
            /// </summary>
            public UILabel Text;

            //--------------------------------------------------
            /// <summary>
            /// CloseButton の UI コンポーネント。
            /// </summary>
            public UIButton CloseButton;
        }
        /// <summary>
        /// Used only for the OpenError layout; every other dialog type uses the Panel array.
        /// </summary>
        public StudyAbroadCautionDialog.PanelCollection panelCollection;

        /// <summary>
        /// Built on the first received cue; its only mapped id is DialogOpen.
        /// </summary>
        private Cue.CallBackTable<StudyAbroadCue> callBackTable;

        public virtual void OnReceivedCue(StudyAbroadCue cue)
        {
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<StudyAbroadCue>()
                {
                    { StudyAbroadCue.Id.DialogOpen , OnReceivedCue_DialogOpen },
                };
            }
            callBackTable.Execute(cue);
        }
        /// <summary>
        /// ダイアログを閉じた時に結果を渡す Callback。
        /// </summary>
        public System.Action<bool> callBack;

        //--------------------------------------------------
        // override MonoBehaviour

        /// <summary>
        /// MonoBehaviour.Start();
        /// </summary>
        private void Start()
        {
            // Paired with RemoveCueReceiver in OnDestroy.
            AddCueReceiver(Cue.Stream.StudyAbroad, this);
        }
        public override void OnDestroy()
        {
            RemoveCueReceiver(this);
            base.OnDestroy();
        }

        //--------------------------------------------------
        // 以下 Cue 受信イベント

        /// <summary>
        /// ダイアログを開くイベント
        /// </summary>
        /// <param name="c"></param>
        void OnReceivedCue_DialogOpen(StudyAbroadCue c)
        {
            // The cue parameter must be a DialogParam, or the cast throws InvalidCastException.
            var param = (StudyAbroadCue.DialogParam)c.parameter;

            /// Panel を全部非表示にして、
            foreach (UnityEngine.GameObject gameObj in Panel)
            {
                // Hides every panel first so that only the one chosen below ends up active.
                gameObj.SetActive(false);
            }

            //                             コールバックを憶えて、
            callBack = param.resultAction;

            // OpenError uses the separate panelCollection layout; any other type is treated as an
            // index into Panel.
            if (param.type == StudyAbroadCue.DialogType.OpenError)
            {
                LevelErrorDialogOpen(param);
            }
            else
            {
                //                             該当のパネルを Open する。
                PanelOpenType(param.type);
            }
        }

        /// <summary>
        /// 施設レベル不足のエラー画面を開く処理
        /// </summary>
        public void LevelErrorDialogOpen(StudyAbroadCue.DialogParam param)
        {
            //--------------------------------------------------
            // 値を入れる前に開いておかないと、UI が変な位置に動きます。
            panelCollection.Panel.SetActive(true);

            //--------------------------------------------------
            // UI.
            panelCollection.Title.text = GetText(TextId.COMM_STUDYABROAD_NAME);

            // The FacilityLevel wildcard is set before the GetText calls on the next line, so the
            // required level is in place when those texts are fetched.
            SetWildCard(TextWildCard.FacilityLevel, param.level.ToString());
            // The two texts are joined with a newline into one label.
            panelCollection.Text.text = GetText(TextId.ABROAD_BUILDING_YET) + "\n" + GetText(TextId.HOMETOWN_FACILITY_USABLE_LEVEL);

            base.StartCoroutine(CoOpen());

        }

        /// <summary>
        /// 指定の種類のパネルを開く
        /// </summary>
        /// <param name="type"></param>
        private void PanelOpenType(StudyAbroadCue.DialogType type) {
            // The enum's integer value is the array index, so a type with value 1 activates
            // Panel[1]. A value at or above Panel.Length throws IndexOutOfRangeException.
            Panel[(int)type].SetActive(true);

            base.StartCoroutine(CoOpen());
        }

        //--------------------------------------------------
        // Open / Close

        //--------------------------------------------------
        /// <summary>
        /// ダイアログが 0.2 秒待って、
        /// </summary>
        public IEnumerator CoOpen()
        {
            // WaitForSeconds uses scaled time, so the 0.2 s wait follows Time.timeScale; the sound
            // plays just before Open.
            yield return new UnityEngine.WaitForSeconds(0.2f);
            SeHandler.Instance.Play(2);
            Open();
        }

        //--------------------------------------------------
        /// <summary>
        /// 開かれたダイアログ要求者に結果報告した後に、ダイアログを閉じる。
        /// </summary>
        /// <param name="purchase"></param>
        public IEnumerator CoClose(bool purchase)
        {
            // Close アニメ終了まで待ってから、
            yield return Close(null);

            // 結果報告。
            callBack(purchase);
        }

        //--------------------------------------------------
        /// <summary>
        /// ×ボタンを含む、非購入処理を色々ひとまとめ
        /// </summary>
        public void DialogClose()
        {
            // Closes, then passes false to the callback stored by the last DialogOpen cue, so a
            // DialogOpen must have arrived first.
            StartCoroutine(CoClose(false));
        }

        //--------------------------------------------------
        /// <summary>
        /// 購入ボタンクリック処理
        /// </summary>
        public void PurchaseButtonClick()
        {
            // Same close path as DialogClose, but reports true.
            StartCoroutine(CoClose(true));
        }
    }
}
