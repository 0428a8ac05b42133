/*
 * A Unity panel that offers a few BP spending choices, shows the player's current and maximum BP
 * with a recovery countdown, and shows an event period. Start wires each choice button to a
 * coroutine that posts a SelectUseBp cue carrying that button's BP value, and wires the recovery
 * and cancel buttons to their own cues. SetBpSelectPanel is called with fresh values to refresh
 * the labels, the time-limited choice and both countdowns. It uses the countdown that Start stored
 * in timer, so the bonus countdown is skipped until Start has run. OpenBpSelectPanel plays the
 * group-3 tweens and blocks input until the first of them finishes.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{
    public class OrderMatchBpSelectPanel : UIElement
    {
        [Serializable]
        public class BpSelectItem
        {
            public GameObject ItemObject;
            public UIButton   Button;
            public UILabel    BpCaptionLabel;
            public UISprite   BpCountSprite;
            public UILabel    TimeLabel;
            public GameObject MaskObject;
            public UILabel    MaskCaptionLabel;
            public int        Bp;
        }

        [Serializable]
        public class BpBar
        {
            public UILabel  TimeLabel;
            public UILabel  MaxBpLabel;
            public UILabel  CurrentBpLabel;    
            public UIButton BpRecoverButton;
        }

        public  List<BpSelectItem> SelectItems;
        public  BpBar              BpBarItems;
        public  UILabel            TermLabel;
        public  UIButton           CancelButton;

        /// <summary>
        /// BP values by position: the first button spends 1, the second 3 and the third 5. Items
        /// past the end of this list keep their inspector Bp and get no click handler or enabling.
        /// </summary>
        private List<int>          useBpList     = new List<int>() {
          1, 3, 5
        };

        /// <summary>
        /// Each item that has a TimeLabel overwrites this in Start, so it holds the CountDownTimer
        /// of the last such item, or null if that label has none. SetBpSelectPanel drives it as the
        /// bonus-time countdown.
        /// </summary>
        private CountDownTimer     timer;

        private Color32            NormalColor    = new Color32(255, 255, 255, 255);
        private Color32            PlatinumColor = new Color32(245, 133, 0, 255);

        /// <summary>
        /// Stays true while a selection cue is pending, so repeated taps start no second cue.
        /// </summary>
        private bool               isClick = false;

        void Start()
        {
            AllowInput = true;

            for (int i = 0; i < SelectItems.Count; i++)
            {
                if (i >= useBpList.Count) break;

                // ボタンの見た目を上書き
                SelectItems[i].Bp = useBpList[i];
                // Copied into a local so each lambda captures its own value. Capturing i would
                // make every button read the loop's final index.
                int bp = SelectItems[i].Bp;

                // ボタンが押せないマスクが被せてあり、
                // ボタンの見た目が透明なので、ボタンが押せるようにしておく
                SelectItems[i].Button.isEnabled = true;

                // ボタンの処理の追加
                EventDelegate.Add(
                  SelectItems[i].Button.onClick, () => StartCoroutine(CoSelectBp(bp))
                );

                if (SelectItems[i].TimeLabel != null) {
                    timer = SelectItems[i].TimeLabel.GetComponent<CountDownTimer>();
                }
            }

            // BP回復ボタンの処理を追加
            if (BpBarItems.BpRecoverButton != null) {
                EventDelegate.Add(
                  BpBarItems.BpRecoverButton.onClick, () => 
                  {
                      // SEを再生
                      SeHandler.Instance.Play(0);

                      // キャッションを表示するコール
                      PostCue(new ExciteMatchCue(Cue.Category.Data, ExciteMatchCue.Id.OpenTicketFreeCaption));
                  }
                );
            }

            //キャンセルボタンの処理を追加
            EventDelegate.Add(
              CancelButton.onClick, () => PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CancelBpSelect))
            );

            CancelButton.isEnabled = true;
        }

        void Update()
        {

        }

        // BP使用区分の表示を更新する
        public void SetBpSelectPanel(int userBp, int maxBp, TimeSpan bpRecover, int bonusSeconds, string startAt, string endAt, bool platinum) {
            // マスクを探す
            var item = SelectItems.Find(x => x.MaskObject != null);

            // Only the first item with a MaskObject is treated as the time-limited choice. It is
            // masked and disabled first, and is opened again below only when bonus time remains.
            if (item != null) {
                // マスクはボタンを隠してないと有効にならない
                NGUITools.SetActive(item.MaskObject, true);
                item.Button.isEnabled = false;
            }

            // ボーナス秒数の処理
            if (bonusSeconds > 0) {
                // 秒数からTimeSpanを作る
                var span = TimeSpan.FromSeconds(bonusSeconds);

                // 開催期間を過ぎると無効になる処理を追加する

                if (timer != null) {
                    // TimeSpanから文字列取得
                    timer.SetEndTime(span.ToString(), false, false, true);

                    // 追加を呼んだ時点で日付計算が入るので、時間切れを追加する前に呼ぶ
                    timer.SetFinishCallback(() => {
                        // Runs when the bonus countdown ends. It masks and disables the same
                        // choice again, then posts a cue so the team button is updated.
                        item.Button.isEnabled = false;
                        NGUITools.SetActive(item.MaskObject, true);

                        // 期間外になる通知をポストする
                        PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.UpdateTeamButton));
                    });
                }

                // Unmasks the choice only after the countdown and its finish callback have been
                // set up.
                if (item != null) {
                    // ボタンを表示して、押せるようにしておく
                    NGUITools.SetActive(item.MaskObject, false);
                    item.Button.isEnabled = true;
                }
            // ボーナス秒数が0なら
            // カウントダウンを文字を消去する
            } else {
                if (timer != null) {
                    timer.Clear();
                    // Overwrites whatever the timer last wrote with a blank.
                    timer.GetComponent<UILabel>().text = " ";
                }
            }

            // 確認用のテキスト
            var maxStr = (userBp <= maxBp) ? userBp.ToString() : string.Format ("[c][fea53c]{0}[-][/c]", userBp.ToString());

            // 白金バッジならヘッダーのBP所持数の色を黄色く変更してあげる
            BpBarItems.MaxBpLabel.color = (platinum) ? PlatinumColor : NormalColor;

            // 現在のBPの値を更新
            BpBarItems.MaxBpLabel.text     = maxBp.ToString();
            // The current value is highlighted only above the cap. With userBp 7 and maxBp 5 it
            // shows as [c][fea53c]7[-][/c] in NGUI color tags. With userBp 4 it shows plain 4.
            BpBarItems.CurrentBpLabel.text = maxStr;

            // ボタンを押せるように
            if (BpBarItems.BpRecoverButton != null) {
                // Recovery is offered only below the cap, so userBp 5 with maxBp 5 disables the
                // button.
                BpBarItems.BpRecoverButton.isEnabled = userBp < maxBp;
            }

            // カウントダウン
            var recoverLabel = BpBarItems.TimeLabel.GetComponent<CountDownTimer>();
            if (recoverLabel != null) {
                // 1個あたりの回復時間表示
                recoverLabel.SetCountDownWildCard(TextId.EXCITE_BP_RECOVER_CAPTION_WC, TextWildCard.TIME_LEFT);

                // A zero or negative recovery time clears the countdown instead of starting one.
                if (bpRecover.TotalSeconds > 0) {
                    recoverLabel.SetEndTime(bpRecover.ToString(), false, false, true);
                } else {
                    recoverLabel.Clear();
                    recoverLabel.GetComponent<UILabel>().text = " ";
                }
            }
            
            // Both dates must be non-null and non-empty, or the term label is blanked.
            if (startAt != null && startAt.Length > 0 && endAt != null && endAt.Length > 0) {
                TermLabel.text = GetText(TextId.EVENT_FIGHTING_PERIOD, new Dictionary<TextWildCard, string>() {
                        {TextWildCard.TIME_LEFT_DATE_LIMIT, DateTimeUtility.ToDiagonalWithoutSeconds(startAt, DateTimeUtility.Style.yyyyMMddHHmmss_diagonal)},
                        {TextWildCard.TIME_LEFT_FREE, DateTimeUtility.ToDiagonalWithoutSeconds(endAt, DateTimeUtility.Style.yyyyMMddHHmmss_diagonal)}
                });
            } else {
                TermLabel.text = string.Empty;
            }
        }

        // BPを使った閲覧を押した時に呼ばれる
        private IEnumerator CoSelectBp(int useBp) {

            // チカチカボタン防止
            if (isClick) yield break;

            isClick = true;

            // コールの送信
            yield return PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SelectUseBp).With(useBp));

            // Cleared only after the yielded PostCue result has finished, so the guard covers the
            // whole request.
            isClick = false;
        }

        public void OpenBpSelectPanel() {
            // アニメーション終わるまで、入力を無効化
            AllowInput = false;

            // フェードイン用のアニメーションを引っ張ってくる
            var tweens   = GetComponents<UITweener>();
            // Only the first group-3 tween marks the end of the fade. EventDelegate.Set replaces
            // its earlier finish handlers instead of adding another.
            var enterTweeen = Array.Find(tweens, x => x.tweenGroup == 3 );

            // フェードインアニメーションの終了処理登録
            if (enterTweeen != null) {
                EventDelegate.Set(enterTweeen.onFinished, () => {
                  AllowInput = true;
                });
            }

            // アニメーションの実行
            foreach (var tween in tweens) {
                // Every group-3 tween restarts from the beginning, so reopening the panel replays
                // the fade.
                if (tween.tweenGroup != 3) continue;
                // リセットして、アニメーション開始
                tween.ResetToBeginning();
                tween.PlayForward();
            }
        }
    }
}
