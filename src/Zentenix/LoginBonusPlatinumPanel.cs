/*
 * Shows the platinum login bonus popup. SetParameter builds one reward row per item from the
 * RewardItem template, sorts items into today, tomorrow and later lists by their states, and fills
 * the platinum end date. StartAnimation must be called afterwards. It sends the receive request,
 * plays the receive effect over the first row, closes the popup, and then shows the
 * LoginBonusRewardInfoPanel once for today and tomorrow and once more when later rewards exist. A
 * tap sets isSkip, which the skippable tween helper reads every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Zentenix.ProtocolService.CommonConstant;

namespace Zentenix
{
    /// <summary>
    /// ログインボーナス、プラチナログインボーナス.
    /// </summary>
    public class LoginBonusPlatinumPanel : UIElement
    {

        /// <summary> ログインボーナスのタイトル用ラベルオブジェクト.</summary>
        public UILabel BonusTitle;

        /// <summary> 今月のログイン日数用ラベルオブジェクト.</summary>
        public UILabel LoginDays;

        /// <summary> プラチナ状態終了時刻範囲オブジェクト.</summary>
        public GameObject PlatinumEndTimeRoot;

        /// <summary> プラチナ状態終了時刻用ラベルオブジェクト.</summary>
        public UILabel PlatinumEndTime;

        /// <summary> プラチナログボの報酬オブジェクト.</summary>
        public GameObject RewardItem;

        /// <summary> プラチナログボの報酬の親オブジェクト.</summary>
        public GameObject RewardItemRoot;

        /// <summary> プラチナ報酬受け取りアニメーションの親オブジェクト.</summary>
        public GameObject RewardGetEffectRoot;

        /// <summary> 入力受付用ボタンオブジェクト.</summary>
        public UIButtonCustom TouchButton;

        /// <summary> 報酬リストの親オブジェクト.</summary>
        public GameObject RewardPanelRoot;

        /// <summary> パネルオープンアニメーション.</summary>
        public GameObject OpenPanelAnime;

        /// <summary> パネルクローズアニメーション.</summary>
        public GameObject ClosePanelAnime;

        /// <summary>ポップアップ表示開始後、報酬受け取り演出開始までの待機秒数.</summary>
        [BigHeader("アニメーションウェイトタイム")]
        public float BasePanelOpenAfterWait = 2.0f;

        /// <summary>プラチナログボの報酬アニメーション再生後の待機秒数.</summary>
        public float PlatinumRewardGetAfterWait = 0.1f;

        /// <summary> ログインボーナス情報.</summary>
        private ProtocolService.Param.LoginBonusinfo bonusInfo = null;
        /// <summary> 今日のログインボーナス情報.</summary>
        private List<ProtocolService.Param.LoginItemInfo> todayRewardList = null;
        /// <summary> 明日のログインボーナス情報.</summary>
        private List<ProtocolService.Param.LoginItemInfo> nextdayRewardList = null;
        /// <summary> 明後日のログインボーナス情報.</summary>
        private List<ProtocolService.Param.LoginItemInfo> afterdayRewardList = null;
        /// <summary> ログインボーナスアイテム情報.</summary>
        private List<GameObject> itemObjList = null;

        /// <summary> ヘルプ後に使用.</summary>
        private bool isSkip = false;

        /// <summary>
        /// 初期化.
        /// </summary>
        private void Start()
        {
            // A tap only marks the current run as skipped; it does not close the popup.
            EventDelegate.Add(TouchButton.onClick, OnTouch);
            // Input stays off until SetParameter turns it on.
            Basic.AllowInput = false;
        }

        /// <summary>
        /// スキップボタンが押されたときの挙動.
        /// </summary>
        private void OnTouch()
        {
            // タップ音
            SeHandler.Instance.Play(Zentenix.SystemSeID.Click);
            // StartAnimation clears this only at its start, so after a tap the receive effect
            // returns early and its follow-up wait is left out.
            isSkip = true;
        }

        /// <summary>
        /// ポップアップを閉じる.
        /// </summary>
        /// <param name="obj">閉じるオブジェクト.</param>
        /// <returns>The enumerator.</returns>
        private IEnumerator PanelClose(GameObject obj)
        {
            // 閉じる演出
            yield return StartCoroutine(CoActionTween(obj));
            // 消してみる
            NGUITools.SetActive(gameObject, false);
            yield return new WaitForEndOfFrame();
        }

        /// <summary>
        /// アニメーション再生.
        /// SKIP可能.
        /// </summary>
        /// <param name="animations">再生するアニメーションオブジェクト.</param>
        /// <returns>The enumerator.</returns>
        private IEnumerator CoActionTweenUsableSkip(GameObject animations)
        {
            var tweens = new List<UIPlayTween>();
            // Only tweens on the given object itself are collected; with none, the coroutine ends
            // at once.
            animations.GetComponents(tweens);

            if (tweens.Count > 0)
            {
                var tHelper = new TweenListHelper(tweens);
                // The helper's coroutine is not stopped on a skip; this loop only stops waiting
                // for it.
                StartCoroutine(tHelper.Play(true));

                while (tHelper.isPlaying == true)
                {
                    // スキップフラグ.
                    if (isSkip == true)
                    {
                        yield break;
                    }

                    yield return null;
                }
            }
        }

        /// <summary>
        /// アニメーションの処理が設定されていないオブジェクトでもアニメーションを停止.
        /// </summary>
        /// <param name="animations">再生するアニメーションオブジェクト.</param>
        private void StopActionTween(GameObject animations)
        {
            var tweens = new List<UIPlayTween>();
            // Each tween on the object is reset to its beginning, whether or not it is playing; an
            // object with no UIPlayTween is left as it is.
            animations.GetComponents(tweens);

            foreach (var twn in tweens)
            {
                twn.ResetToBeginning();
            }
        }

        /// <summary>
        /// オブジェクトを破棄する前に呼び出される.
        /// </summary>
        public override void OnDestroy()
        {
            if (itemObjList.IsNullOrEmpty() == false)
            {
                // Only the list of references is emptied. The row objects are children of
                // RewardItemRoot and are not destroyed by this call.
                itemObjList.Clear();
            }

            base.OnDestroy();
        }

        /// <summary>
        /// パラメータなどの初期化.
        /// </summary>
        /// <param name="info">プラチナログインボーナス情報.</param>
        public void SetParameter(ProtocolService.Param.LoginBonusinfo info)
        {
            // Must run before StartAnimation, which reads bonusInfo, the three lists and
            // itemObjList[0]. Unlike the normal panel, this method does not start the animation
            // itself.
            bonusInfo = info;
            // ログインボーナスタイトル.
            BonusTitle.text = GetText(info.titleId);

            // ○日以上ログイン報酬受け取りプラチナ（wildcard合成で置き換えるタイプ）.
            SetWildCard(TextWildCard.INT_6, bonusInfo.totalCount.ToString());
            LoginDays.text = GetText(TextId.LOGINBONUS_PLATINUM_LOGINDATE);

            // 初期化.
            todayRewardList = new List<ProtocolService.Param.LoginItemInfo>();
            nextdayRewardList = new List<ProtocolService.Param.LoginItemInfo>();
            afterdayRewardList = new List<ProtocolService.Param.LoginItemInfo>();

            var platinumFlag = false;
            var getFlag = false;
            var color = Color.white;

            itemObjList = new List<GameObject>();

            // Rows are created in item order, and the grid lays them out after the loop.
            foreach (var bonus in bonusInfo.items)
            {
                if (bonusInfo.totalCount > bonus.count)
                {
                    // The check runs before the row is filled, so the first item whose count is
                    // below totalCount is already yellow, and every row after it stays yellow.
                    color = Color.yellow;
                }

                var obj = NGUITools.AddChild(RewardItemRoot, RewardItem);
                obj.GetComponent<LoginBonusRewardItem>().SetData(bonusInfo, bonus, color, true);
                itemObjList.Add(obj);

                // ''受取済'の場合
                if (bonus.state == (int)LoginBonus.State.Get)
                {
                    todayRewardList.Add(bonus);
                    // getFlag records that the previous item was received. Only the item directly
                    // after a received one is sorted into tomorrow's or the later list.
                    getFlag = true;
                }
                else if (getFlag == true)
                {
                    // For states Get, then another state, then NotGet: the first goes to today,
                    // the second to tomorrow, and the third to no list. For Get followed by
                    // NotGet, the second goes to the later list.
                    if (bonus.state != (int)LoginBonus.State.NotGet)
                    {
                        // 報酬情報に明日の報酬
                        nextdayRewardList.Add(bonus);
                    }
                    else
                    {
                        // 現在の値が‘未受取’なら、明後日以降の報酬
                        afterdayRewardList.Add(bonus);
                    }

                    getFlag = false;
                }

                // ''未受取'の場合、プラチナ状態終了時刻範囲を表示
                if (bonus.state == (int)LoginBonus.State.NotGet)
                {
                    // Any NotGet item makes the end-time area visible.
                    platinumFlag = true;
                }
                else if (bonus.count == 1 && itemObjList.Count > 1)
                {
                    // 2日目以降の報酬に、プラチナ状態開始時間表示を設定.
                    var strBuilder = new StringBuilder();
                    // The start-date text goes only on rows that are not NotGet, have count 1 and
                    // are not the first row. The new row is already in itemObjList, so a count
                    // above 1 means at least one row came before it.
                    strBuilder.Append(bonusInfo.startPlatinumDateTime);
                    strBuilder.Append(GetText(TextId.COMM_FROM));

                    obj.GetComponent<LoginBonusRewardItem>().RewardDate.text
                         = StringConversion.JPHyphenation(10, 2, strBuilder.ToString());
                    obj.GetComponent<LoginBonusRewardItem>().PlatinumDateIcon.SetActive(true);
                }
            }

            // RewardItemRoot must carry a UIGrid.
            RewardItemRoot.GetComponent<UIGrid>().Reposition();

            var userInfo = MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.userInfo;
            // DateTime.Parse uses the current culture and throws if platinumEndAt cannot be
            // parsed. It runs even when the end-time area stays hidden.
            var endAtDate = DateTime.Parse(userInfo.platinumEndAt);

            // プラチナ状態終了時刻範囲を表示.
            PlatinumEndTimeRoot.SetActive(platinumFlag);
            // In a custom date format, "/" is written as the current culture's date separator.
            SetWildCard(TextWildCard.INT_0, endAtDate.ToString("yyyy/MM/dd"));
            PlatinumEndTime.text = GetText(TextId.LOGINBONUS_PLATINUM_STATUS_DATE);

            Basic.AllowInput = true;
        }

        /// <summary>
        /// アニメーション処理.
        /// </summary>
        /// <param name="onAction">終了時のコールバック.</param>
        /// <returns>アニメーションの処理.</returns>
        public IEnumerator StartAnimation(Action onAction = null)
        {
            var sceneWorker = SceneManager.FindWorker<LoginBonusSceneWorker>();

            if (sceneWorker != null)
            {
                // Unlike the normal panel, the exit button is shown here without a help check.
                sceneWorker.ExitButton.gameObject.SetActive(true);
            }

            isSkip = false;

            // 受け取りボタン効果音.
            if (SeHandler.Instance != null)
            {
                SeHandler.Instance.Play(Zentenix.SystemSeID.L_PopupIn);
            }

            // ポップアップを開く.
            yield return StartCoroutine(CoActionTween(OpenPanelAnime));

            // 受け取りボタン押下後演出までの待機秒数.
            yield return new WaitForSeconds(BasePanelOpenAfterWait);

            // サーバーに受け取り申請.
            var types = new List<int>();
            // Only this bonus's own type is sent.
            types.Add(bonusInfo.type);
            // This is sent without waiting, and the reply is ignored; it is skipped when no
            // sceneWorker is found.
            if (sceneWorker != null)
            {
                sceneWorker.RequestPresentLoginBonus(types, (ProtocolService.PresentLoginBonus.Response res) =>
                {
                });
            }

            // 報酬受け取りアニメーションの再生位置調整.
            var scrpos = RewardItemRoot.gameObject.transform.localPosition;
            var pos = itemObjList[0].transform.localPosition;
            // Needs at least one row. The effect target is placed at the first row's local
            // position shifted by RewardItemRoot's vertical offset; for example, a row at y -40
            // under a root at y 120 gives y 80.
            pos.y += scrpos.y;

            // RewardGetEffectRoot must carry a UIPlayTween whose tweenTarget is set.
            RewardGetEffectRoot.GetComponent<UIPlayTween>().tweenTarget.transform.localPosition = pos;

            // 報酬受け取りアニメーション.
            StartCoroutine(itemObjList[0].GetComponent<LoginBonusRewardItem>().PlayGetAnime());

            SeHandler.Instance.Play(Zentenix.SystemSeID.ReceiveOk);
            // The row's own get animation, started just above, runs alongside this and is neither
            // awaited nor stopped by a skip.
            yield return StartCoroutine(CoActionTweenUsableSkip(RewardGetEffectRoot));

            // 演出終了後の待機秒数.
            if (!isSkip)
            {
                // 演出終了後の待機秒数.
                yield return new WaitForSeconds(PlatinumRewardGetAfterWait);
            }

            // アニメーション停止.
            StopActionTween(RewardGetEffectRoot);

            // 閉じる場合のボタン効果音.
            if (SeHandler.Instance != null)
            {
                SeHandler.Instance.Play(Zentenix.SystemSeID.L_PopupOut);
            }

            // ポップアップを閉じる.
            yield return StartCoroutine(CoActionTween(ClosePanelAnime));

            if (sceneWorker != null)
            {
                // The exit button is hidden before the info panel is shown.
                sceneWorker.ExitButton.gameObject.SetActive(false);
            }

            // 獲得報酬の説明ポップアップ表示
            NGUITools.SetActive(RewardPanelRoot, true);
            // First pass of the info panel, covering today's and tomorrow's rewards, using the
            // title set in SetParameter.
            RewardPanelRoot.GetComponent<LoginBonusRewardInfoPanel>().SetParameter(LoginBonusRewardInfoPanel.RewardType.Platinum, todayRewardList, nextdayRewardList, BonusTitle.text);
            yield return StartCoroutine(RewardPanelRoot.GetComponent<LoginBonusRewardInfoPanel>().StartAnimation());

            // 明後日以降の報酬がある場合
            if (afterdayRewardList.IsNullOrEmpty() == false)
            {
                NGUITools.SetActive(RewardPanelRoot, true);
                // The same panel is reused for a second pass with the later rewards and an empty
                // tomorrow list. It starts only after the first pass's animation has ended.
                RewardPanelRoot.GetComponent<LoginBonusRewardInfoPanel>().SetParameter(LoginBonusRewardInfoPanel.RewardType.Platinum, afterdayRewardList, new List<ProtocolService.Param.LoginItemInfo>(), BonusTitle.text);
                yield return StartCoroutine(RewardPanelRoot.GetComponent<LoginBonusRewardInfoPanel>().StartAnimation());
            }

            Basic.AllowInput = false;

            if (onAction != null)
            {
                // The callback runs only after every info panel pass has finished.
                onAction.Call();
            }
        }

        /// <summary>
        /// ポップアップを閉じる.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator ClosePanel()
        {
            // ポップアップを閉じる.
            yield return StartCoroutine(CoActionTween(ClosePanelAnime));
        }
    }
}
