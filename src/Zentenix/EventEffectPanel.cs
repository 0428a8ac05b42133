/*
 * Lists the active event effects in a scroll view with their remaining time and keeps an effect
 * count that EventEffectValue also changes. Start clears the view, wires the close button and runs
 * SetData with the app model's effect info. SetData builds one row for each effect whose end time
 * is still ahead and numbers the rows. It counts them in the static TemporaryEffectCount, stores
 * that count in the main icon info and posts an icon update cue. UpdatePanel removes a numbered
 * row once its term label reads zero, relays out the grid, shows the empty caption if no rows
 * remain and posts the count again.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    //============================================================
    // イベントプレイヤーで表示するパネル
    //============================================================
    public class EventEffectPanel : UIElement
    {
        public GameObject EventEffectListPrefab;
        public GameObject ScrollView;
        public GameObject NoEffectCaption;
        public UIButton CloseButton;

        /// <summary>
        /// 表示用EventEffectValueリスト
        /// </summary>
        List<EventEffectValue> valueList;
        /// <summary>
        /// テンポラリリストの数を数える
        /// </summary>
        public static int TemporaryEffectCount = 0;

        public override void Awake()
        {
            base.Awake();
            Basic.AllowInput = true;
        }

        private void Start()
        {
            UnityExtention.DestroyChildren(ScrollView);
            UIScrollView scrollView = ScrollView.GetComponent<UIScrollView>();
            scrollView.ResetPosition();
            scrollView.UpdateScrollbars();

            // The close button only switches the top bar mode; see onClickClose.
            EventDelegate.Add(CloseButton.onClick, this.onClickClose);

            NGUITools.SetActive(NoEffectCaption, false);

            //Append Prefab
            StartCoroutine(SetData(MonoBehaviourSingleton<ApplicationModel>.Instance.effectInfo));
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            EventEffectListPrefab = null;
        }

        private void onClickClose()
        {
            // Returns the top bar to Main mode; if no TopBarSceneWorker is found, nothing happens.
            TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (worker != null)
                worker.ChangeMode(TopBarSceneWorker.Mode.Main, false);
        }

        // ECエフェクトパネルをセットするコルーチン
        public IEnumerator SetData(List<EffectInfo> effectInfo)
        {
            // get current time
            var currentTime = RealServerTime.GetCurrentRealTime();

            // Old rows are removed first, so running SetData again rebuilds the list instead of
            // adding to it.
            UnityExtention.DestroyChildren(ScrollView);
            ScrollView.GetComponent<UIScrollView>().ResetPosition();
            ScrollView.GetComponent<UIScrollView>().UpdateScrollbars();
            NGUITools.SetActive(ScrollView.GetComponent<UIScrollView>().verticalScrollBar.gameObject, false);

            //ECエフェクト用リストの初期化
            valueList = new List<EventEffectValue>();
            //テンポラリカウントの初期化
            TemporaryEffectCount = 0;

            //もしかエフェクトが発動していない時のメッセージ変更
            if (effectInfo != null && effectInfo.Count != 0)
            {
                NGUITools.SetActive(NoEffectCaption, false);
                // rowNumber counts only rows that were added, so Number runs 0, 1, 2 with no gaps
                // even when effects are skipped; UpdatePanel finds rows by this Number.
                int rowNumber = 0;
                foreach (var data in effectInfo)
                {
                    // Effects with no end time get no row. The end time must be in the form
                    // yyyy/MM/dd HH:mm; ParseExact throws FormatException on any other form, which
                    // stops the coroutine.
                    if (!string.IsNullOrEmpty(data.effectSet.endTime))
                    {
                        //終了時刻までの残り時間を計算
                        var endTime = DateTime.ParseExact(data.effectSet.endTime, "yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
                        // remainTimeSpan is rebuilt from whole hours, minutes and seconds, which
                        // drops fractions of a second: 2 h 5 min 30.7 s prints as 02:05:30.
                        var timeSpan = endTime - currentTime;
                        // 全体の時間
                        var remainTimeSpan =
                            new TimeSpan((int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);

                        // 時間切れならスキップします
                        if (timeSpan.TotalSeconds <= 0)
                        {
                            continue;
                        }

                        List<string> effectValue = new List<string>();
                        // The row is added before its caption is built and destroyed again if
                        // CreateEffectCaption gives a null list.
                        GameObject childPrefab = NGUITools.AddChild(ScrollView, EventEffectListPrefab);
                        EventPlayerSceneWorker.CreateEffectCaption(data.effectSet, remainTimeSpan.ToString(), out effectValue);
                        if (effectValue == null)
                        {
                            //イベントエフェクトを表示できませんでした。
                            GameObject.DestroyImmediate(childPrefab);
                        }
                        else
                        {
                            EventEffectValue prefabValue = childPrefab.GetComponent<EventEffectValue>();
                            // A row whose prefab lacks EventEffectValue stays in the view but is
                            // not numbered, listed or counted.
                            if (prefabValue != null)
                            {
                                prefabValue.SetValue(effectValue);
                                this.valueList.Add(prefabValue);

                                //ナンバリングを行う
                                prefabValue.Number = rowNumber;
                                rowNumber++;
                                TemporaryEffectCount++;
                            }
                        }
                    }
                }
                ScrollView.GetComponent<UIGrid>().Reposition();
                ScrollView.GetComponent<UIScrollView>().ResetPosition();
                NGUITools.SetActive(ScrollView.GetComponent<UIScrollView>().verticalScrollBar.gameObject, true);
                // The caption can show even when effectInfo was not empty, if every effect was
                // skipped or failed.
                if (TemporaryEffectCount <= 0)
                {
                    NGUITools.SetActive(NoEffectCaption, true);
                }

                NGUITools.SetActive(ScrollView.GetComponent<UIScrollView>().verticalScrollBar.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(NoEffectCaption, true);
                NGUITools.SetActive(ScrollView.GetComponent<UIScrollView>().verticalScrollBar.gameObject, false);
            }
            // エフェクト件数を更新
            MonoBehaviourSingleton<ApplicationModel>.Instance.mainIconInfo.effectInvokeNum = TemporaryEffectCount;
            // Sends the main menu the count that was just written to mainIconInfo.
            this.PostCueNR(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.UpdateInfoIcon));
            ScrollView.GetComponent<UIScrollView>().UpdateScrollbars();

            // All the work happens in the first step of the coroutine; yield break only ends it.
            yield break;
        }

        /// <summary>
        /// EventEffectValueが終わった時、持っているリストから削除する
        /// </summary>
        public void UpdatePanel(int number)
        {
            // Rows are looked up by the Number set in SetData; an unknown number does nothing.
            var value = valueList.Find((x) => { return x.Number == number; });
            if (value == null)
                return;

            var timeSpan = new TimeSpan();
            // sec stays -1 if the term label does not parse as a TimeSpan, so that row is never
            // removed; only a label worth exactly zero seconds, such as 00:00:00, removes it.
            double sec = -1;
            if (TimeSpan.TryParse(value.TermLabel.text, out timeSpan))
                sec = timeSpan.TotalSeconds;
            if (sec == 0)
            {
                //カウント終了が来たEventEffectValueをリストから削除する
                valueList.Remove(value);
                //オブジェクトも削除する
                GameObject.DestroyImmediate(value.gameObject);

                // The grid is laid out again so the remaining rows close the gap.
                ScrollView.GetComponent<UIGrid>().Reposition();
                ScrollView.GetComponent<UIScrollView>().ResetPosition();
                ScrollView.GetComponent<UIScrollView>().UpdateScrollbars();

                //リストに何も残っていなかったら、表示を変える
                if (valueList.Count <= 0)
                {
                    NGUITools.SetActive(NoEffectCaption, true);
                    NGUITools.SetActive(ScrollView.GetComponent<UIScrollView>().verticalScrollBar.gameObject, false);
                }

                // エフェクト件数を更新
                MonoBehaviourSingleton<ApplicationModel>.Instance.mainIconInfo.effectInvokeNum = TemporaryEffectCount;
                // UpdatePanel itself never changes TemporaryEffectCount;
                // EventEffectValue.EndCountDown lowers it, and this posts whatever value it holds
                // now.
                this.PostCueNR(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.UpdateInfoIcon));
            }
        }

    }
}
