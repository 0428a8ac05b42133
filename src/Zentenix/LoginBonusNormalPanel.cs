/*
 * Shows the daily (NORMAL) and cumulative (TOTAL) login bonus popup and then plays a timed
 * sequence of open, receive and close tweens that a tap can cut short. SetParameter is the entry
 * point. It sends each bonus entry to SetNormalLoginBonusInfo or SetTotalLoginBonusInfo, which
 * fill the labels and collect today's and tomorrow's rewards into two lists, and then it runs
 * StartAnimation. StartAnimation sends the receive request, plays the effects, and finally hands
 * both lists to the LoginBonusRewardInfoPanel under RewardPanelRoot and waits for it.
 * Basic.AllowInput is off after Start, on during SetParameter's run, and off again when the
 * sequence ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.LoginBonus;

namespace Zentenix
{
    /// <summary>
    /// ログインボーナス、通常ログインボーナス.
    /// </summary>
    public class LoginBonusNormalPanel : UIElement
    {
        /// <summary>
        /// 通常ログインボーナスの報酬情報.
        /// </summary>
        [System.Serializable]
        public class RewardItem
        {
            /// <summary> アイテムアイコン.</summary>
            public UISprite icon;
            /// <summary> ○日目ログボ用のラベルオブジェクト.</summary>
            public UILabel day;
            /// <summary> アイテム数用のラベルオブジェクト.</summary>
            public UILabel num;
        }

        /// <summary> ログインボーナスのタイトル用ラベルオブジェクト.</summary>
        public UILabel BonusTitle;

        /// <summary> 今月のログイン日数用ラベルオブジェクト.</summary>
        public UILabel MonthlyTotalDay;

        /// <summary> 通常ログボの報酬リスト.</summary>
        public List<RewardItem> NormalRewards;

        /// <summary> 通常報酬受け取りアニメーション.</summary>
        public GameObject NormalGetAnime;

        /// <summary> トータルログボの報酬情報.</summary>
        public RewardItem TotalReward;

        /// <summary> 累計ログイン日数用ラベルオブジェクト.</summary>
        public UILabel TotalDay;

        /// <summary> 次回報酬までの日数用ラベルオブジェクト.</summary>
        public UILabel RestTotalDay;

        /// <summary> トータル報酬受け取りアニメーション.</summary>
        public GameObject TotalGetAnime;

        /// <summary> 入力受付用ボタンオブジェクト.</summary>
        public UIButtonCustom TouchButton;

        /// <summary> バナー画像オブジェクト.</summary>
        public BannerPanel BannerIcon;

        /// <summary> 報酬リストの親オブジェクト.</summary>
        public GameObject RewardPanelRoot;

        /// <summary> パネルオープンアニメーション.</summary>
        public GameObject OpenPanelAnime;

        /// <summary> パネルクローズアニメーション.</summary>
        public GameObject ClosePanelAnime;

        /// <summary>ポップアップ表示開始後、報酬受け取り演出開始までの待機秒数.</summary>
        [BigHeader("アニメーションウェイトタイム")]
        public float BasePanelOpenAfterWait = 2.0f;

        /// <summary>通常ログボの報酬アニメーション再生後の待機秒数.</summary>
        public float NormalRewardGetAfterWait = 0.1f;

        /// <summary>トータルログボの報酬アニメーション再生後の待機秒数.</summary>
        public float TotalRewardGetAfterWait = 0.1f;

        /// <summary> ログインボーナス情報.</summary>
        private List<ProtocolService.Param.LoginBonusinfo> loginBonusList = null;

        /// <summary> 今日のログインボーナス情報.</summary>
        private List<ProtocolService.Param.LoginItemInfo> todayRewardList = null;

        /// <summary> 明日のログインボーナス情報.</summary>
        private List<ProtocolService.Param.LoginItemInfo> nextdayRewardList = null;

        /// <summary> ヘルプ後に使用.</summary>
        private bool isSkip = false;

        /// <summary>
        /// 初期化.
        /// </summary>
        private void Start()
        {
            // A tap only marks the current animation run as skipped; it does not close the popup
            // by itself.
            EventDelegate.Add(TouchButton.onClick, OnTouch);
            // Input stays off until SetParameter turns it on, right before the animation starts.
            Basic.AllowInput = false;
        }

        /// <summary>
        /// スキップボタンが押されたときの挙動.
        /// </summary>
        private void OnTouch()
        {
            // タップ音
            SeHandler.Instance.Play(Zentenix.SystemSeID.Click);
            // StartAnimation clears the flag only at its start, so once it is set it stays set for
            // the rest of that run. Every later skippable tween then returns at once, and the
            // short waits after the receive effects are left out.
            isSkip = true;
        }

        /// <summary>
        /// アニメーション再生.
        /// </summary>
        /// <param name="animations">アニメーションを再生するオブジェクト.</param>
        /// <returns>The enumerator.</returns>
        private IEnumerator CoActionTweenUsableSkip(GameObject animations)
        {
            // Only UIPlayTween components on the given object itself are gathered; an object with
            // none makes this coroutine end at once without waiting.
            var tweens = new List<UIPlayTween>();
            animations.GetComponents(tweens);

            if (tweens.Count > 0)
            {
                var tHelper = new TweenListHelper(tweens);
                // The tween helper runs as its own coroutine and this loop only polls its
                // isPlaying flag each frame, so returning early on a skip does not stop the tweens
                // that were started.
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
        /// パラメータなどの初期化.
        /// </summary>
        /// <param name="list">通常ログインボーナス情報のリスト.</param>
        /// <param name="onAction">終了時のコールバック.</param>
        /// <returns>The enumerator.</returns>
        public IEnumerator SetParameter(List<ProtocolService.Param.LoginBonusinfo> list, System.Action onAction = null)
        {
            // The full list is kept because StartAnimation sends the type of every entry to the
            // server, including types that the switch below does not display.
            loginBonusList = list;

            // 初期化.
            todayRewardList = new List<ProtocolService.Param.LoginItemInfo>();
            // Both lists are rebuilt on every call, so rewards from an earlier call are not
            // carried over; the two Set methods append to them.
            nextdayRewardList = new List<ProtocolService.Param.LoginItemInfo>();

            // Entries are handled in list order. If there is more than one NORMAL entry, the
            // labels show the last one, while each entry still adds its first item to
            // todayRewardList.
            foreach (var item in loginBonusList)
            {
                switch ((CommonDefine.LoginBonusType)item.type)
                {
                    case CommonDefine.LoginBonusType.NORMAL:
                        {
                            SetNormalLoginBonusInfo(item);
                            break;
                        }
                    case CommonDefine.LoginBonusType.TOTAL:
                        {
                            SetTotalLoginBonusInfo(item);
                            break;
                        }
                    default:
                        {
                            // Other types get no labels here but are still included in the receive
                            // request.
                            continue;
                        }
                }
            }

            Basic.AllowInput = true;

            // The callback runs only after the whole sequence has finished, including the reward
            // info panel's animation.
            yield return StartCoroutine(StartAnimation());

            if (onAction != null)
            {
                onAction.Call();
            }
        }

        /// <summary>
        /// アニメーション処理.
        /// </summary>
        /// <returns>アニメーションの処理.</returns>
        public IEnumerator StartAnimation()
        {
            // sceneWorker may be null, so the exit-button checks and the server request further
            // down both check it.
            var sceneWorker = SceneManager.FindWorker<LoginBonusSceneWorker>();

            // The exit button is hidden whenever the login bonus tip is still due. This is the
            // same check that later starts the help.
            if (sceneWorker != null)
            {
                // WorkerのヘルプフラグがあったらExitボタン非表示
                if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.LOGIN_BONUS_TIP) == true)
                {
                    sceneWorker.ExitButton.gameObject.SetActive(false);
                }
                else
                {
                    sceneWorker.ExitButton.gameObject.SetActive(true);
                }
            }

            // Clearing the flag here means a tap made earlier, for example during a previous run,
            // does not skip this run's receive effects.
            isSkip = false;


            // 開始音
            if (SeHandler.Instance != null)
            {
                SeHandler.Instance.Play(Zentenix.SystemSeID.L_PopupIn);
            }
            // ポップアップを開く
            yield return StartCoroutine(CoActionTween(OpenPanelAnime));

            // 受け取りボタン押下後演出までの待機秒数.
            yield return new WaitForSeconds(BasePanelOpenAfterWait);

            // ヘルプ表示が必要かどうかのチェック
            if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.LOGIN_BONUS_TIP) == true)
            {
                // ヘルプ表示が終わったかどうかのフラグ
                bool isHelperView = false;
                // ヘルプ表示をする 引数2はヘルプが終わった時のコールバック（ヘルプが終わったらフラグを立てる）
                FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.LOGIN_BONUS_TIP, () => isHelperView = true);

                // ヘルプが終わるまで待つ
                while (!isHelperView)
                {
                    // Polls once per frame until the help's completion callback sets the local
                    // flag; if that callback never fires, the sequence stays here.
                    yield return null;
                }
            }

            // サーバーに受け取り申請.
            var types = new List<int>();
            foreach (var info in loginBonusList)
            {
                // One type per entry whatever its kind. For example, NORMAL, TOTAL and one other
                // entry give three types.
                types.Add(info.type);
            }
            if (sceneWorker != null)
            {
                // The request is not awaited and its reply is discarded, so the receive effects
                // below play whether or not it succeeds.
                sceneWorker.RequestPresentLoginBonus(types, (ProtocolService.PresentLoginBonus.Response res) =>
                {
                });
            }

            // 通常報酬受け取りアニメーション.
            SeHandler.Instance.Play(Zentenix.SystemSeID.ReceiveOk);
            yield return StartCoroutine(CoActionTweenUsableSkip(NormalGetAnime));

            // After a skip the pause is left out, so the popup moves straight on to the next step.
            if (!isSkip)
            {
                // 演出終了後の待機秒数.
                yield return new WaitForSeconds(NormalRewardGetAfterWait);
            }

            // todayRewardList holds the NORMAL entry's first item, plus the TOTAL item when its
            // state is Get. A count above one, such as 2 for that pair, means the total reward is
            // received today, so its effect is played.
            if (todayRewardList.Count > 1)
            {
                // トータル報酬受け取りアニメーション.
                SeHandler.Instance.Play(Zentenix.SystemSeID.ReceiveOk);
                yield return StartCoroutine(CoActionTweenUsableSkip(TotalGetAnime));

                if (!isSkip)
                {
                    // 演出終了後の待機秒数.
                    yield return new WaitForSeconds(TotalRewardGetAfterWait);
                }
            }

            // 閉じる音
            if (SeHandler.Instance != null)
            {
                SeHandler.Instance.Play(Zentenix.SystemSeID.L_PopupOut);
            }

            // ポップアップを閉じる.
            yield return StartCoroutine(CoActionTween(ClosePanelAnime));

            if (sceneWorker != null)
            {
                sceneWorker.ExitButton.gameObject.SetActive(false);
            }

            // The info panel is activated and filled only after this popup has closed. It gets
            // today's list, tomorrow's list and the title set from the NORMAL entry, and this
            // coroutine waits for its animation to end.
            NGUITools.SetActive(RewardPanelRoot, true);
            RewardPanelRoot.GetComponent<LoginBonusRewardInfoPanel>().SetParameter(LoginBonusRewardInfoPanel.RewardType.Normal, todayRewardList, nextdayRewardList, BonusTitle.text);
            yield return StartCoroutine(RewardPanelRoot.GetComponent<LoginBonusRewardInfoPanel>().StartAnimation());

            // Input goes off again, matching the state Start left it in.
            Basic.AllowInput = false;
        }

        /// <summary>
        /// ポップアップを閉じる.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator ClosePanel()
        {
            // 閉じる音
            if (SeHandler.Instance != null)
            {
                // ClosePanel only plays the close sound and tween. It does not touch the exit
                // button, the info panel or Basic.AllowInput.
                SeHandler.Instance.Play(Zentenix.SystemSeID.L_PopupOut);
            }

            // ポップアップを閉じる.
            yield return StartCoroutine(CoActionTween(ClosePanelAnime));
        }

        /// <summary>
        /// 通常ログインボーナスの情報設定.
        /// </summary>
        /// <param name="info">ログインボーナス情報.</param>
        private void SetNormalLoginBonusInfo(ProtocolService.Param.LoginBonusinfo info)
        {
            // ログインボーナスタイトル.
            BonusTitle.text = GetText(info.titleId);

            // ○日以上のログイン報酬受取可能（wildcard合成で置き換えるタイプ）.
            SetWildCard(TextWildCard.INT_1, info.totalCount.ToString());
            // Each wildcard value is set immediately before the GetText call it goes with, and the
            // same slots are set again for other labels further down.
            MonthlyTotalDay.text = GetText(TextId.LOGINBONUS_MAIN_LOGINDATE);

            // 報酬情報.
            var ite = 0;
            Color color = Color.white;

            // Each item fills the NormalRewards slot at the same index, so info.items must not
            // hold more entries than NormalRewards has.
            foreach (var item in info.items)
            {
                SetWildCard(TextWildCard.INT_0, item.count.ToString());
                NormalRewards[ite].day.text = GetText(TextId.LOGINBONUS_MAIN_DAY);
                // The color is applied before this item's own check, so the first label is always
                // white and each later label takes the color left by the items before it. The
                // color never returns to white: with totalCount 3 and counts 1, 2, 3, 4 the labels
                // are white, yellow, yellow, yellow.
                NormalRewards[ite].day.color = color;

                if (info.totalCount > item.count)
                {
                    color = Color.yellow;
                }

                ItemImageUtility.SetSprite(NormalRewards[ite].icon, LoginBonusDefines.GetRewardIconSpriteName(item.itemType, item.itemId));

                SetWildCard(TextWildCard.INT_2, item.itemCount.ToString());
                NormalRewards[ite].num.text = GetText(TextId.LOGINBONUS_MAIN_ITEMNUM);
                ite++;
            }

            // Needs at least one item. The first item is taken as today's reward and the second,
            // when present, as tomorrow's.
            todayRewardList.Add(info.items[0]);
            if (info.items.Count > 1)
            {
                nextdayRewardList.Add(info.items[1]);
            }
        }

        /// <summary>
        /// トータルログインボーナスの情報設定.
        /// </summary>
        /// <param name="info">ログインボーナス情報.</param>
        private void SetTotalLoginBonusInfo(ProtocolService.Param.LoginBonusinfo info)
        {
            // items[0] is read before the null check and again in the state test below, so a TOTAL
            // entry needs at least one item. A null first item only skips the icon labels and then
            // fails at that state test.
            var itemData = info.items[0];

            if (itemData != null)
            {
                // ○日以上ログインした場合の報酬.
                SetWildCard(TextWildCard.INT_4, info.items[0].count.ToString());
                TotalReward.day.text = GetText(TextId.LOGINBONUS_MAIN_TOTAL_ICON_LOGINDATE);

                ItemImageUtility.SetSprite(TotalReward.icon, LoginBonusDefines.GetRewardIconSpriteName(itemData.itemType, itemData.itemId));

                SetWildCard(TextWildCard.INT_2, itemData.itemCount.ToString());
                TotalReward.num.text = GetText(TextId.LOGINBONUS_MAIN_TOTAL_ICON_ITEMNUM);
            }

            // 累計ログイン日数.
            SetWildCard(TextWildCard.INT_0, info.totalCount.ToString());
            // INT_0 and INT_1 are reused here with the total entry's values, right before each
            // label reads them.
            TotalDay.text = GetText(TextId.LOGINBONUS_MAIN_TOTAL_LOGINDATE);

            // N日後にもらえる場合は残り日数.
            SetWildCard(TextWildCard.INT_1, info.nextRemainCount.ToString());
            RestTotalDay.text = GetText(TextId.LOGINBONUS_MAIN_TOTAL_NEXT_DATE);

            // The total reward goes into at most one list: a Get state puts it in today's list;
            // otherwise it counts as tomorrow's only when nextRemainCount is 1. For example, a
            // remaining count of 3 puts it in neither list.
            if (info.items[0].state == (int)ProtocolService.CommonConstant.LoginBonus.State.Get)
            {
                // 今日がログインボーナス受取日だったら
                todayRewardList.Add(info.items[0]);
            }
            else if (info.nextRemainCount == 1)
            {
                // 残り日数が1日だったら
                nextdayRewardList.Add(info.items[0]);
            }
        }
    }
}
