/*
 * Displays one effect row and counts down its remaining time. SetValue fills the labels from a
 * four-item list ordered by EffectValueOrder and starts the CountDownTimer on the same object from
 * the term text. When the timer finishes, EndCountDown lowers EventEffectPanel's shared count and
 * posts an end-of-countdown cue carrying this row's Number.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Zentenix
{
    //============================================================
    // イベントエフェクト画面で表示する、エフェクトのラベル情報
    //============================================================
    public class EventEffectValue : UIElement
    {
        /// <summary>EventEffectValueのオーダリングこの順番にデータが入っている</summary>
        public enum EffectValueOrder
        {
            /// <summary>有効期間</summary>
            Term = 0,
            /// <summary>対象エリア</summary>
            Subject = 1,
            /// <summary>エフェクトの種類</summary>
            Type = 2,
            /// <summary>エフェクト</summary>
            Effect = 3,
            /// <summary>要素の数</summary>
            Count = 4,
        }

        public UILabel SubjectLabel;
        public UILabel TypeLabel;
        public UILabel EffectLabel;
        public UILabel TermLabel;

        CountDownTimer timer;

        /// <summary>
        /// 何個目か判別するための番号
        /// </summary>
        [NonSerialized]
        public int Number;

        // Use this for initialization
        void Start()
        {
            Basic.AllowInput = true;
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// EventEffectListPrefab に値をセットする
        /// </summary>
        /// <param name="EffectList"> エフェクト情報のList</param>
        public void SetValue(List<string> EffectList)
        {
            // A list that is null or not exactly Count (4) items long leaves the labels and timer
            // unchanged.
            if (EffectList == null || EffectList.Count != (int)EffectValueOrder.Count)
                return;

            // The subject label shows the type text followed by the subject text, and TypeLabel is
            // left as a single space.
            SubjectLabel.text = EffectList[(int)EffectValueOrder.Type] + EffectList[(int)EffectValueOrder.Subject];
            TypeLabel.text = " ";
            EffectLabel.text = EffectList[(int)EffectValueOrder.Effect];
            TermLabel.text = EffectList[(int)EffectValueOrder.Term];
            // The CountDownTimer must be on the same GameObject. It starts from TermLabel's text,
            // the same text EventEffectPanel.UpdatePanel parses to decide removal.
            timer = GetComponent<CountDownTimer>();
            timer.SetEndTime(TermLabel.text, false, true, true);
            timer.SetFinishCallback(this.EndCountDown);
        }

        /// <summary>
        /// カウントダウンが終わったら行う動作をこちらに書いていく
        /// (カウント終了をキューで通知する)
        /// </summary>
        private void EndCountDown()
        {
            // The guard keeps the shared count from going below zero.
            if (EventEffectPanel.TemporaryEffectCount > 0)
            {
                EventEffectPanel.TemporaryEffectCount--;
            }

            //Panelにドドン！
            this.PostCueNR(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.EndContDown).With(this.Number));
        }
    }
}
