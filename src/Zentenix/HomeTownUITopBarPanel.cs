/*
 * Drives the hometown top bar, which shows the town's five parameters, the MP value with its bar
 * and full-recovery countdown, and a static or scrolling line of town quest progress. Start
 * subscribes the panel to the HomeTownUI and HomeTown cue streams, and incoming cues pass through
 * lazily built callback tables to handlers that refresh the parameters and quest text or animate a
 * point change. Update polls the shared ApplicationModel every frame for MP and recovery time. It
 * steps aside while an MP tween is registered in changePointTweens, so the coroutine that owns the
 * tween controls the MP label until it clears its slot.
 */
namespace Zentenix
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using Zentenix.Define;
    using Zentenix.ProtocolService.Param;

    public class HomeTownUITopBarPanel : UIElement, ICueReceiverBase, ICueReceiver<HomeTownUICue>, ICueReceiver<HomeTownCue>
    {
        /// <summary>
        /// Maps HomeTownUICue ids to handlers; it is built when the first cue arrives, not at
        /// construction.
        /// </summary>
        private Cue.CallBackTable<HomeTownUICue> callBackTable;
        /// <summary>
        /// Same lazy table for the HomeTown stream, which routes only ChangeHomeTownView.
        /// </summary>
        private Cue.CallBackTable<HomeTownCue> callBackTableHT;

        public UILabel Population;

        public UILabel Life;

        public UILabel Traffic;

        public UILabel Economy;

        public UILabel Amusement;

        public UILabel MP;

        public GameObject MPRecoveryTimeParent;

        public UILabel MPRecoveryTime;

        public GameObject MPMax;

        public UIProgressBarExtension MPBar;

        public GameObject MPBarParent;

        public UILabel AchievementLabel;

        public UIMarquee marquee;
        public UIButtonCustom GoToAchive;

        private ApplicationModel model;
        private IEnumerator FlashMpCo;

        //ポイント変動時のやつ
        private UITweener[] changePointTweens = new UITweener[4];
        /// <summary>
        /// Host GameObjects for the point tweens, indexed by PointType; Awake fills only the MP
        /// slot. A non-null entry in changePointTweens for a type means a change animation owns
        /// that point's display.
        /// </summary>
        private GameObject[] changePointObjects = new GameObject[4];

        /// <summary>
        /// Quest ids whose remaining count gets a unit word appended in UpdateHomeTownQuest; other
        /// quests show the bare number.
        /// </summary>
        private const int HOMETOWN_QUEST_PROP_UNIT = 84;
        private const int HOMETOWN_QUEST_POPULATION_UNIT = 89;

        /// <summary>
        /// Payload carried in HomeTownUICue.parameter for FixUITopBarPoint; the animation runs from
        /// pointStart to pointEnd for the given point type.
        /// </summary>
        public class SendUpdatePoint
        {
            public TopBarSceneWorker.PointType type;
            public int pointStart;
            public int pointEnd;

            public SendUpdatePoint(TopBarSceneWorker.PointType type, int pointStart, int pointEnd)
            {
                this.type = type;
                this.pointStart = pointStart;
                this.pointEnd = pointEnd;
            }
        }


        public override void Awake()
        {
            base.Awake();

            // The MP label's object hosts the TweenValue that CoChangePointAnimation starts for
            // MP; Awake runs before Start, so this slot is set before the panel subscribes to
            // cues.
            changePointObjects[(int)TopBarSceneWorker.PointType.MP] = MP.gameObject;
        }

        /// <summary>
        /// Stays true until UpdateHomeTownQuest finishes a full pass; while it is true, each call
        /// first blanks the achievement label.
        /// </summary>
        private bool isFirstUpdate = true;

        // Use this for initialization
        void Start()
        {
            // Both streams deliver to this object; OnDestroy removes the receiver.
            AddCueReceiver(Cue.Stream.HomeTownUI, this);
            AddCueReceiver(Cue.Stream.HomeTown, this);
            this.model = MonoBehaviourSingleton<ApplicationModel>.Instance;
            EventDelegate.Add(GoToAchive.onClick, OnClick);


        }

        // Update is called once per frame
        void Update()
        {
            // Read fresh every frame; nothing is drawn from it while it is null.
            ProtocolService.Param.PointInfo pointInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo;

            // アニメーション中はUIの更新はしない
            if (null == changePointTweens[(int)TopBarSceneWorker.PointType.MP] && (null != pointInfo))
            {
                MP.text = pointInfo.mp.CommaStyle() + GetText(TextId.COMM_SLASH) + pointInfo.maxmp.CommaStyle();
                // The bar fill is the MP fraction: 30 of 120 gives 0.25, and mp above maxmp gives
                // more than 1.
                MPBar.extentionValue = (float)pointInfo.mp / pointInfo.maxmp;

                {
                    // The max marker shows when mp reaches or exceeds maxmp; SetActive is called
                    // only when the state differs, so the object is not toggled every frame.
                    var isMax = pointInfo.mp >= pointInfo.maxmp;
                    if (MPMax != null && MPMax.activeSelf != isMax)
                    {
                        NGUITools.SetActive(MPMax, isMax);
                    }
                }
            }


            // The countdown is also frozen during an MP animation, and it is skipped entirely when
            // no parent object is assigned.
            if (MPRecoveryTimeParent != null
                && null == changePointTweens[(int)TopBarSceneWorker.PointType.MP]
                )
            {
                var time = MonoBehaviourSingleton<ApplicationModel>.Instance.MpFullRecoveryRemainTime;
                // A remaining time of zero or less hides the countdown, though the label text
                // below is still rewritten.
                var isShow = time > 0;
                if (MPRecoveryTimeParent.gameObject.activeSelf != isShow)
                {
                    NGUITools.SetActive(MPRecoveryTimeParent.gameObject, isShow);
                }

                // One second is added before formatting, so 59.5 seconds remaining becomes a 60.5
                // second span.
                var timeSpan = TimeSpan.FromSeconds(time + 1.0f); //+1sec
                MPRecoveryTime.text = TimeUtility.TimeSpanToStr(timeSpan, forceHour: true);
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            RemoveCueReceiver(this);
        }

        /// <summary>
        /// One click handler for the panel; UIButton.current identifies which button was pressed.
        /// </summary>
        private void OnClick()
        {
            if (UIButton.current == GoToAchive)
            {
                // The sound plays even when the click is then ignored.
                SeHandler.Instance.Play((int)Zentenix.Define.SE_LABEL.UI_2021_SE_02_BUTTON_1);
                // The achievement scene cue is posted only while the menu panel reports itself
                // open.
                if (!HomeTownUIMenuPanel.IsOpen)
                {
                    return;
                }
                PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.GoToAchiveScene));
            }
        }

        /// <summary>
        /// Builds the table on first use, then dispatches the cue by its id.
        /// </summary>
        public void OnReceivedCue(HomeTownUICue cue)
        {
            if (callBackTable == null) {
                callBackTable = new Cue.CallBackTable<HomeTownUICue>() {
                    { HomeTownUICue.Id.FixUITopBar, FixUITopBar },					//< UIキューを受け取ると、HomeTownUITopBarPanelはHomeTownUICueを受け取り、自体を更新します。
                    { HomeTownUICue.Id.FixUITopBarPoint, FixUITopBarPoint },
                };
            }
            callBackTable.Execute(cue);
        }

        public void OnReceivedCue(HomeTownCue cue)
        {
            if (callBackTableHT == null) {
                callBackTableHT = new Cue.CallBackTable<HomeTownCue>() {
                    { HomeTownCue.Id.ChangeHomeTownView, ChangeHomeTownView },
                };
            }
            callBackTableHT.Execute(cue);
        }

        /// <summary>
        /// Runs when the view switches between the player's own town and a followed one. The
        /// achievement button and MP bar appear only for the own town, and the five parameters come
        /// from hometownInfo or followHometownInfo to match.
        /// </summary>
        private void ChangeHomeTownView(HomeTownCue cue)
        {
            var isMyHometown = HomeTownSceneWorker.IsHomeTownViewTypeOwn();
            NGUITools.SetActive(GoToAchive.gameObject, isMyHometown);
            NGUITools.SetActive(MPBarParent, isMyHometown);

            if (isMyHometown)
            {
                FixUIParameter(model.hometownInfo.population, model.hometownInfo.life, model.hometownInfo.traffic, model.hometownInfo.economy, model.hometownInfo.amusement);
            }
            else
            {
                FixUIParameter(model.followHometownInfo.population, model.followHometownInfo.life, model.followHometownInfo.traffic, model.followHometownInfo.economy, model.followHometownInfo.amusement);
            }
        }

        /// <summary>
        /// UIキューを受けて、トップバーの表示を更新する
        /// </summary>
        /// <param name="cue">Cue.</param>
        private void FixUITopBar(HomeTownUICue cue)
        {
            // Refresh cues are ignored while another player's town is shown, so the followed
            // town's values stay on screen.
            var isMyHometown = HomeTownSceneWorker.IsHomeTownViewTypeOwn();
            if (!isMyHometown)
            {
                return;
            }
            FixUIParameter(model.hometownInfo.population, model.hometownInfo.life, model.hometownInfo.traffic, model.hometownInfo.economy, model.hometownInfo.amusement);
            // The quest text is rebuilt on every refresh, after the parameters.
            UpdateHomeTownQuest();
        }

        /// <summary>
        /// パラメータ表示を修正します
        /// </summary>
        private void FixUIParameter(int pop, int life, int traffic, int economy, int amusement)
        {
            Population.text = pop.CommaStyle();
            Life.text = life.CommaStyle();
            Traffic.text = traffic.CommaStyle();
            Economy.text = economy.CommaStyle();
            Amusement.text = amusement.CommaStyle();
        }

        //ポイント変動時のキュー受信
        private void FixUITopBarPoint(HomeTownUICue cue)
        {
            // The cue's parameter must be a SendUpdatePoint; the cast fails for any other type.
            SendUpdatePoint param = (SendUpdatePoint)cue.parameter;
            // Each cue starts its own coroutine; CoChangePointAnimation makes changes for the same
            // point play one after another.
            StartCoroutine(CoChangePointAnimation(param.type, param.pointStart, param.pointEnd));
        }

        /// <summary>
        /// ポイント増減のアニメーション
        /// </summary>
        private IEnumerator CoChangePointAnimation(TopBarSceneWorker.PointType type, int start, int end)
        {
            // 他の変動アニメーション中の場合は先にアニメーションしてもらう
            while (null != changePointTweens[(int)type])
            {
                // Waits frame by frame until the earlier animation of this point type clears its
                // slot.
                yield return null;
            }

            // Tweens from start to end over 1.2 seconds on the point's host object.
            TweenValue tween = TweenValue.Begin(changePointObjects[(int)type], start, end, 1.2f);
            // Registering the tween stops Update from writing MP until the slot is cleared below.
            changePointTweens[(int)type] = tween;

            // Loops until the tween value equals end exactly, pushing the truncated integer to the
            // label each frame; for example, going from 100 to 40 shows the falling values between
            // them.
            while (tween.value != end)
            {
                UpdatePoint(type, (int)tween.value);
                yield return null;
            }

            // 最終的なポイントを描画に反映しておく
            UpdatePoint(type, end);
            // Clearing the slot hands the MP display back to Update and releases any coroutine
            // waiting above.
            changePointTweens[(int)type] = null;
        }

        /// <summary>
        /// Only the MP case draws anything; the other point types are accepted and ignored. The MP
        /// text and bar use maxmp from the current pointInfo, not a value captured when the
        /// animation began.
        /// </summary>
        private void UpdatePoint(TopBarSceneWorker.PointType type, int value)
        {
            switch (type)
            {
                case TopBarSceneWorker.PointType.Exp:
                    break;
                case TopBarSceneWorker.PointType.YP:
                    break;
                case TopBarSceneWorker.PointType.MP:
                    MP.text = value.CommaStyle() + GetText(TextId.COMM_SLASH) + MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.maxmp.CommaStyle();
                    MPBar.extentionValue = (float)value / (float)MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.maxmp;
                    break;
                case TopBarSceneWorker.PointType.YC:
                    break;
            }
        }

        /// <summary>
        /// 月のお知らせの更新
        /// </summary>
        private void UpdateHomeTownQuest()
        {
            if (isFirstUpdate)
            {
                // On the first call the label is blanked, so no stale text shows before the label
                // or the marquee is filled.
                AchievementLabel.text = string.Empty;
            }

            // With no quests the achievement button is hidden, and both the label text and
            // isFirstUpdate stay unchanged.
            var showAchive = model.hometownInfo.showTownQuests.Count != 0;
            NGUITools.SetActive(GoToAchive.gameObject, showAchive);
            if (!showAchive)
            {
                return;
            }

            List<string> achiveStrList = new List<string>();
            foreach (ShowTownQuest currQ in model.hometownInfo.showTownQuests)
            {
                // Quests without a spec are dropped from the text.
                QuestAchievementsSpec data = model.GetQuestAchievementsSpec(currQ.questId);
                if (null == data)
                {
                    continue;
                }
                // Value0 is set before GetText so that the detail text picks up the target count.
                SetWildCard(TextWildCard.Value0, currQ.condValue.ToString());   //まとめてセットしておく
                var achiveStr = GetText(data.QuestDetail);
                var remainStr = string.Empty;
                // Remaining-count text is appended only while the target is not yet reached; for
                // quest 84 with condValue 10 and currentValue 7, Remain0 becomes "3" followed by
                // the prop unit text.
                if (currQ.condValue - currQ.currentValue > 0)
                {
                    switch (currQ.questId)
                    {
                        case HOMETOWN_QUEST_PROP_UNIT: //小道具の単位さんだったら文章単位まで変える
                            SetWildCard(TextWildCard.Remain0, (currQ.condValue - currQ.currentValue).ToString() + GetText(TextId.HOMETOWN_PROP_UNIT));
                            remainStr = GetText(TextId.HOMETOWN_QUEST_REMAIN);
                            break;
                        case HOMETOWN_QUEST_POPULATION_UNIT:
                            SetWildCard(TextWildCard.Remain0, (currQ.condValue - currQ.currentValue).ToString() + GetText(TextId.HOMETOWN_POPULATION_UNIT));
                            remainStr = GetText(TextId.HOMETOWN_QUEST_REMAIN);
                            break;
                        default:
                            SetWildCard(TextWildCard.Remain0, (currQ.condValue - currQ.currentValue).ToString());
                            remainStr = GetText(TextId.HOMETOWN_QUEST_REMAIN);
                            break;
                    }
                    achiveStr += remainStr;
                }
                achiveStrList.Add(achiveStr);
            }

            // If every quest lacked a spec, nothing is drawn and the label keeps its previous
            // content.
            if (achiveStrList.Count == 0)
            {
                return;
            }
            // The text starts with the HOMETOWN_QUEST_NEXT prefix, and each quest after the first
            // is preceded by six spaces and a tab.
            string achiveFText = GetText(TextId.HOMETOWN_QUEST_NEXT);
            int index = 0;
            foreach (string currStr in achiveStrList)
            {
                if (index != 0)
                {
                    achiveFText += "      \t";
                }
                achiveFText += currStr;
                index++;
            }

            //フォントサイズ * 文字数をパネル幅で割って、MarQueeで描画するかどうか
            if (achiveFText.Length * AchievementLabel.fontSize >= (int)marquee.Widgets.Panel.width)
            {
                //MarQueeはSetText時点でループ設定はOFF（描画はするがスクロールはしない）
                marquee.SetText(achiveFText, false, true);
                // Example: 40 characters at font size 24 give 960, which is at least a panel width
                // of 720, so the marquee is used; 20 characters give 480 and the label draws the
                // text itself.
                marquee.StartMarquee(); //ループ設定がONならキューにセットして表示する
            }
            else
            {
                marquee.StopMarquee();  //ここで描画を止めてしまえば
                marquee.ResetPositionLeft();    //マーカーを左端に戻しておく
                AchievementLabel.text = achiveFText;    //自分で描く
            }

            // Reached only after the text has been drawn; the early returns leave the flag set.
            isFirstUpdate = false;//一応更新完了したのでFirstUpdateを解放
        }

        /// <summary>
        /// Shows flashObject for flashTime seconds, rewinding its TweenAlpha (if it has one) both
        /// on show and on hide; a null object ends the coroutine immediately.
        /// </summary>
        private IEnumerator FlashMpBar(float flashTime, GameObject flashObject)
        {
            if (flashObject == null)
            {
                yield break;
            }

            var tween = flashObject.GetComponent<TweenAlpha>();
            if(tween != null)
            {
                tween.ResetToBeginning();
            }

            NGUITools.SetActive(flashObject, true);
            yield return new WaitForSeconds(flashTime);

            if(tween != null)
            {
				tween.ResetToBeginning();
			}
            NGUITools.SetActive(flashObject, false);
        }
    }
}
