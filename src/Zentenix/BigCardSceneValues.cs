/*
 * Fills a large player-card view from a PlayerInfoExtends and its PlayerSpec. SetViewData is the
 * main entry point. It picks the fielder or pitcher layout and writes three rows of season stats,
 * the aptitude icons, each parameter's labels, rank icon and stacked gauge, the profile labels,
 * the team background and the player picture. It finishes with SetSkillItems, which fills skill
 * names, effects and slot locks. SetViewData reads the player texture and the boost flag from
 * fields, so SetPlayerImage and SetSpEffectBoot only affect the card when they are called before
 * it. Pitch types are sorted into five direction groups by JournalTypeOfPitch and placed into free
 * slots by SetTypeOfPitchView, and the StopExpansion methods later remove scale tweens from
 * sprites whose values are empty.
 */
using Zentenix;
using Zentenix.Define;
using Zentenix.Define.BigCard;
using Zentenix.Define.Original;
using Zentenix.Define.Player;
using Zentenix.Define.Skill;
using Zentenix.ProtocolService.Param;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// A Unity component whose serialized fields point at the card's widgets. It also keeps state
    /// between calls: the stored texture, the boost flag, the info URL and the five pitch-direction
    /// lists. Each SetViewData call therefore replaces only the values it actually writes and
    /// leaves everything else as it was.
    /// </summary>
    public class BigCardSceneValues : MonoBehaviourExtends
    {
        /// <summary>
        /// Holds the widgets that both layouts share: parameter rows, profile labels, picture
        /// slots, skill details and the event block. Awake reads SpEffect.InfoButton and barthDay
        /// from it, so it has to be assigned in the inspector before the component wakes.
        /// </summary>
        public CapabilityValues capabilityValues;

        /// <summary>
        /// 投手詳細用のクラス
        /// </summary>
        public PitcherDetail pitcherDetail;

        /// <summary>他人の選手を表示する場合に非表示にするオブジェクト</summary>
        public List<GameObject> hideGameObjects;

        /// <summary>Base表示の場合に非表示にするオブジェクト</summary>
        public List<GameObject> hideGameObjects_Base;

        /// <summary>
        /// スキルのアイコン
        /// </summary>
        public List<UISprite> skillIconList;

        /// <summary>このカードが所持しているスキル数</summary>
        public UILabel skillCount;

        /// <summary>
        /// 野手詳細
        /// </summary>
        public FielderDetail fielderDetail;


        /// <summary>
        /// 球団ごとの背景色。
        /// </summary>
        public List<PropertyReference> teamColorBackground;

        /// <summary>能力値アイコンの画像を格納するデータ。</summary>
        public SpriteStocker paramIconStocker;

        /// <summary>調子アイコンの画像を格納するデータ。</summary>
        public SpriteStocker conditionMiniStocker;

        /// <summary>自在選手の画像を保持しているデータ。</summary>
        public SpriteStocker originalPlayerImageStoker;


        /// <summary>自在カードの場合だけ使われる情報を含むデータ。</summary>
        private OriginalPlayerInfo originalInfo;

        /// <summary>選手画像</summary>
        private Texture2D playerImage;

        /// <summary>選手画像が見つかった</summary>
        private bool isFoundPlayerImage;

        /// <summary>効果詳細を開くためのURL</summary>
        private string infoUrl;

        ///<summary>effectBoost領域を表示</summary>
        private bool spEffectBoostParameter = false;

        /// <summary>
        /// イベントパワーボーナスの能力値の色を設定
        /// </summary>
        public Color studyingColor = new Color32(0, 153, 0, 255);

        /// <summary>
        /// イベントパワーボーナスの能力値の色を設定
        /// </summary>
        public Color successColor = new Color32(255, 0, 0, 255);

        /// <summary>
        /// 右投げ投手の球種情報_左用
        /// </summary>
        private List<TypeOfPitchInfo> pitchInfoLeft = new List<TypeOfPitchInfo>();

        /// <summary>
        /// 右投げ投手の球種情報_左下用
        /// </summary>
        private List<TypeOfPitchInfo> pitchInfoLeftDown = new List<TypeOfPitchInfo>();

        /// <summary>
        /// 右投げ投手の球種情報_右用
        /// </summary>
        private List<TypeOfPitchInfo> pitchInfoRight = new List<TypeOfPitchInfo>();

        /// <summary>
        /// 右投げ投手の球種情報_右下用
        /// </summary>
        private List<TypeOfPitchInfo> pitchInfoRightDown = new List<TypeOfPitchInfo>();

        /// <summary>
        /// 右投げ投手の球種情報_下用
        /// </summary>
        private List<TypeOfPitchInfo> pitchInfoDown = new List<TypeOfPitchInfo>();


        /// <summary>閉じる </summary>
        public UIButton closeButton;

        /// <summary>パワー総合値 </summary>
        [SerializeField]
        private UILabel totalPowerLabel;

        /// <summary>
        /// Attaches the event-block info button to OnClickInfo and looks up the age label next to
        /// the birthday label. capabilityValues.SpEffect.InfoButton is dereferenced directly, so it
        /// must be assigned.
        /// </summary>
        void Awake()
        {
            if (closeButton != null)
            {
            }

            // The info button handler is added in Awake, so it is attached once per component.
            EventDelegate.Add(capabilityValues.SpEffect.InfoButton.onClick, this.OnClickInfo);

            // When barthDay is unassigned, the lookup is skipped and ageLabel stays null.
            // SetViewData checks for that null before writing the age.
            if (capabilityValues.barthDay != null)
            {

                // The age label is found as a sibling under the birthday label's parent. If it is
                // not found, the age is not shown.
                GameObject labelAge = capabilityValues.barthDay.target.transform.parent.gameObject.FindChild("Label_Age", true);
                if (labelAge != null)
                {
                    // The UILabel is taken from the object that was found. If that object has no
                    // UILabel, ageLabel is null and the age text is never written.
                    this.ageLabel = labelAge.GetComponent<UILabel>();
                }
            }
        }

        /// <summary>
        /// 年齢ラベル
        /// </summary>
        private UILabel ageLabel;

        /// <summary>
        /// NGUI sets UIButton.current to the button whose click is being handled. Comparing it with
        /// closeButton is how the close action is told apart from other clicks that reach this
        /// handler.
        /// </summary>
        void OnClick()
        {
            // Clicks from other buttons are ignored, and only the close button posts the close
            // cue.
            if (closeButton != null && (UIButton.current == closeButton))
            {
                // The close request goes out as a BigCardCue in the UI category through PostCue.
                // This component does not close or hide anything itself.
                this.PostCue(new BigCardCue(Cue.Category.UI, BigCardCue.Id.CloseAct));
            }
        }

        /// <summary>
        /// This is the handler attached in Awake. It reads infoUrl when the click happens, so it
        /// opens whatever URL was stored most recently by SetViewData.
        /// </summary>
        void OnClickInfo()
        {
            if (!string.IsNullOrEmpty(this.infoUrl))
            {
                // Nothing opens when there is no URL. infoUrl is only set while the event block is
                // showing.
                WebViewHelper.Open(this.infoUrl, true, null, false);
            }
        }


        #region public Methods

        /// <summary>イベントパワーブースト効果の取得と設定</summary>
        /// <param name="isEnable"></param>
        public void SetSpEffectBoot(bool isEnable)
        {
            // Only stores the flag. Nothing on screen changes until the next SetViewData call,
            // which reads spEffectBoostParameter for the defence sums, the parameter totals, the
            // gauges and the pitch ranks.
            this.spEffectBoostParameter = isEnable;
        }

        /// <summary>選手の画像を設定する。</summary>
        /// <param name="texture"></param>
        /// <param name="dispTYpe"></param>
        public void SetPlayerImage(Texture2D texture, BigCardDispType dispTYpe, bool isImageFound = true)
        {
            // Images for Other display are ignored, and playerImage keeps whatever value it had
            // before.
            if (dispTYpe == BigCardDispType.Other)
            {
                return;
            }

            // The texture is only kept here. SetViewData later places it into one of the
            // BackgroundTexture slots and activates that slot.
            this.playerImage = texture;
            // isImageFound defaults to true, so a caller that passes only a texture and a type
            // gets the picture slot chosen from the spec's BigImagePosition.
            this.isFoundPlayerImage = isImageFound;
        }

        /// <summary>値を表示する。</summary>
        /// <param name="playerInfoExtends"> 選手データのクラス </param>
        /// <param name="spec"> データがなく、仮に作る場合はnull </param>
        /// <param name="dispTYpe"> 現在自分の選手なのか相手の選手なのか </param>
        public void SetViewData(PlayerInfoExtends playerInfoExtends, PlayerSpec spec, BigCardDispType dispTYpe)
        {
            //通常か。
            if (dispTYpe == BigCardDispType.Other)
            {
                // The Other display hides these objects and returns early, so none of the values
                // below are set for another user's player.
                if (this.hideGameObjects != null && this.hideGameObjects.Count > 0)
                {
                    // Each listed object is deactivated directly. Nothing in this class turns
                    // these objects back on, so a later call with another display type leaves them
                    // hidden.
                    foreach (GameObject item in this.hideGameObjects)
                    {
                        item.SetActive(false);
                    }
                }
                return;
            }
            else
            {
                // Base display hides its own objects but goes on to fill all values.
                if (dispTYpe == BigCardDispType.Base && this.hideGameObjects_Base != null && this.hideGameObjects_Base.Count > 0)
                {
                    foreach (GameObject item in this.hideGameObjects_Base)
                    {
                        item.SetActive(false);
                    }
                }
            }

            // A spec passed in by the caller is used as it is. Only a null spec is replaced with
            // the lookup from playerInfo.
            if (spec == null)
            {
                spec = PlayerInfoExtends.GetPlayerSpec(playerInfoExtends.playerInfo);
            }

            // originalInfo is only set when originalPlayerId is positive, so a value from an
            // earlier call stays in the field when a later player has none.
            if (playerInfoExtends.playerInfo.originalPlayerId > 0)
            {
                // The second argument is true when spec is still null after the lookup, and this
                // call reads spec before the null check. The fielder and pitcher branches, and the
                // common part after them, read spec without checking it, so a missing spec makes
                // them fail.
                originalInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerInfo(playerInfoExtends.playerInfo.originalPlayerId, spec == null);
            }

            //野手と投手の処理を分岐 
            //野手の処理
            if (playerInfoExtends.IsPitcher() == false)
            {
                // Both layouts live on one card. Each branch turns its own root and stats parent
                // on and the other layout's off, so switching from a pitcher to a fielder needs no
                // separate reset.
                NGUITools.SetActive(fielderDetail.parent.target.gameObject, true);
                NGUITools.SetActive(fielderDetail.stats.parent, true);
                NGUITools.SetActive(pitcherDetail.parent.target.gameObject, false);
                NGUITools.SetActive(pitcherDetail.stats.parent, false);
                // COMM_HYPHEN is the placeholder text for every stat cell that has no data, in all
                // three rows of both layouts.
                string emptyText = GetText(TextId.COMM_HYPHEN);
                // Eight placeholders, one for each cell of the real-season row. The filled list
                // below has eight entries in the same cell order, so either list overwrites the
                // same cells.
                var realStatus = new List<string>() { emptyText, emptyText, emptyText, emptyText, emptyText, emptyText, emptyText, emptyText };

                //　天使は取得できない。
                if (spec.Games != 0 && !(playerInfoExtends is OriginalPlayerInfoEx))
                {
                    // The fiscal year comes first, then games and the counting stats. The #.000
                    // format drops the leading zero, so an average of 0.312 prints as .312 and an
                    // average of 0 prints as .000.
                    realStatus = new List<string>()
                    {
                        spec.ResultsFiscalYear.ToString(),
                        spec.Games.ToString(), String.Format("{0:#.000}", spec.BattingAvg),
                        spec.Hit.ToString(),
                        spec.HomeRun.ToString(),
                        spec.Rbi.ToString(),
                        spec.StealHome.ToString(),
                        String.Format("{0:#.000}", spec.OnBasePer)
                    };
                }

                // SetPlayerStats writes entry i into cell i, so this call replaces the first eight
                // cells and clears any values left from the previous player.
                SetPlayerStats(fielderDetail.stats.realRecord, realStatus);

                // The in-game season row also starts as eight hyphens. An empty resultList, or one
                // whose first value is 0, leaves every cell as a hyphen.
                var ytoStatus = new List<string>() { emptyText, emptyText, emptyText, emptyText, emptyText, emptyText, emptyText, emptyText };

                // resultList is read at indices 0 to 6, so any list with at least one entry and a
                // non-zero first entry must have seven entries. The first cell is filled with the
                // pennant-count text, and its wildcard is set just before.
                if (playerInfoExtends.playerInfo.resultList.Count > 0
                    && playerInfoExtends.playerInfo.resultList[0] != 0.0f)
                {
                    // The pennant count comes from the global team info, not from this player, so
                    // every card shows the same number in that header.
                    SetWildCard(TextWildCard.FLOAT_0, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt.ToString());

                    // The header cell pushes the values one place to the right, so resultList[0]
                    // lands in cell 1. Indices 1 and 6 go through GameScoreUtility.ToHalfAdjust
                    // with 4 and then the #.000 format. The other entries are printed with float
                    // ToString.
                    ytoStatus = new List<string>()
                    {
                        GetText(TextId.PENNANT_COUNT_WC),
                        playerInfoExtends.playerInfo.resultList[0].ToString(),
                        String.Format("{0:#.000}",GameScoreUtility.ToHalfAdjust( playerInfoExtends.playerInfo.resultList[1],4)),
                        playerInfoExtends.playerInfo.resultList[2].ToString(),
                        playerInfoExtends.playerInfo.resultList[3].ToString(),
                        playerInfoExtends.playerInfo.resultList[4].ToString(),
                        playerInfoExtends.playerInfo.resultList[5].ToString(),
                        String.Format("{0:#.000}",GameScoreUtility.ToHalfAdjust( playerInfoExtends.playerInfo.resultList[6],4))
                    };
                }

                SetPlayerStats(fielderDetail.stats.YTORecord, ytoStatus);

                var currentYearStatus = new List<string>() { emptyText, emptyText, emptyText, emptyText, emptyText, emptyText, emptyText };


                // latestResultList needs seven entries in the same way. The first entry is not
                // shown as its own cell; it goes into the wildcard of the header text, which is
                // why this row has seven cells instead of eight.
                if (playerInfoExtends.playerInfo.latestResultList.Count > 0
                    && playerInfoExtends.playerInfo.latestResultList[0] != 0.0f)
                {
                    // SetWildCard must run before the list below is built, because GetText for
                    // BIG_CARD_LATEST_GAME_RESULT resolves the header text at that point.
                    SetWildCard(TextWildCard.FLOAT_4, playerInfoExtends.playerInfo.latestResultList[0].ToString());

                    currentYearStatus = new List<string>()
                    {
                        GetText(TextId.BIG_CARD_LATEST_GAME_RESULT),
                        String.Format("{0:#.000}",GameScoreUtility.ToHalfAdjust( playerInfoExtends.playerInfo.latestResultList[1],4)),
                        playerInfoExtends.playerInfo.latestResultList[2].ToString(),
                        playerInfoExtends.playerInfo.latestResultList[3].ToString(),
                        playerInfoExtends.playerInfo.latestResultList[4].ToString(),
                        playerInfoExtends.playerInfo.latestResultList[5].ToString(),
                        String.Format("{0:#.000}",GameScoreUtility.ToHalfAdjust( playerInfoExtends.playerInfo.latestResultList[6],4))
                    };
                }

                SetPlayerStats(fielderDetail.stats.latestRecord, currentYearStatus);

                //　次は、能力値を登録
                foreach (PropertyReference item in capabilityValues.fielderLabels)
                {
                    // The side labels are switched per layout: fielder labels on and pitcher
                    // labels off here, and the reverse in the pitcher branch. This way a reused
                    // card never shows both sets.
                    NGUITools.SetActive(item.target.gameObject, true);
                }
                foreach (PropertyReference item in capabilityValues.pitcherLabels)
                {
                    NGUITools.SetActive(item.target.gameObject, false);
                }
                //打順適正

                SpriteLocation paramSpriteLocation;
                SpriteLocation paramSpriteLocationCL;
                SpriteLocation paramSpriteLocationBot;

                //top
                paramSpriteLocation = paramIconStocker.GetSpriteLocation(CardDefines.GetBattingSenseId((playerInfoExtends.playerInfo.battingOrderAptitude.top)));
                // Each batting-order icon is chosen by passing the aptitude value through
                // CardDefines.GetBattingSenseId and using the returned id as the sprite key in
                // paramIconStocker. Cleanup and bottom use the same pattern with their own
                // aptitude values.
                SpriteLocation.SetSprite(fielderDetail.orderLevelTop, paramSpriteLocation);

                //クリーンナップ
                paramSpriteLocationCL = paramIconStocker.GetSpriteLocation(CardDefines.GetBattingSenseId(playerInfoExtends.playerInfo.battingOrderAptitude.cleanup));
                SpriteLocation.SetSprite(fielderDetail.orderLevelCleanup, paramSpriteLocationCL);

                //ボトム
                paramSpriteLocationBot = paramIconStocker.GetSpriteLocation(CardDefines.GetBattingSenseId(playerInfoExtends.playerInfo.battingOrderAptitude.bottom));
                SpriteLocation.SetSprite(fielderDetail.orderLevelBottom, paramSpriteLocationBot);

                //ここから守備適正
                fielderDetail.position1B.spriteName = string.Empty;
                // All six defence icons are blanked first, because each one below is set only when
                // its threshold is met. Without this, a position that qualified for the previous
                // player would keep its old icon.
                fielderDetail.position2B.spriteName = string.Empty;
                fielderDetail.position3B.spriteName = string.Empty;
                fielderDetail.positionSS.spriteName = string.Empty;
                fielderDetail.positionOF.spriteName = string.Empty;
                fielderDetail.positionC.spriteName = string.Empty;


                int defenceParamId = 0;

                // reactionLevel holds one parameter set per position. Each set is totalled with
                // PlayerParamSum in the tests below.
                ReactionLevel level = playerInfoExtends.playerInfo.reactionLevel;

                // The spec's main position lowers the icon threshold for that one position only.
                MainPositionType mainPosition = spec.MainPosition;

                //主ポジションは100を超えた場合、それ以外は400以上の場合に表示する。

                int paramGameEventPower = spEffectBoostParameter ? level.firstBase.paramGameEventPower : 0;
                int sum = PlayerInfoExtends.PlayerParamSum(level.firstBase) + paramGameEventPower;

                // The main position shows an icon once its sum passes 100, and any other position
                // needs 400 or more. When the boost is on, the event power is counted before the
                // threshold test.
                if ((sum > 100 && mainPosition == MainPositionType.FirstBaseman) || sum >= 400)
                {
                    // Example: a first baseman whose firstBase total is 150 gets the icon for
                    // GetDefenceSenseId(150). A shortstop with the same 150 at first base gets
                    // none, because 150 is below 400.
                    defenceParamId = CardDefines.GetDefenceSenseId(sum);
                    SpriteLocation.SetSprite(fielderDetail.position1B, paramIconStocker.GetSpriteLocation(defenceParamId));
                }

                // The same sum-and-threshold test repeats for second base, third base, shortstop,
                // outfield and catcher, each checked against its own MainPositionType.
                // paramGameEventPower is recomputed for each position, so one position's event
                // power never carries into the next.
                paramGameEventPower = spEffectBoostParameter ? level.secondBase.paramGameEventPower : 0;
                sum = PlayerInfoExtends.PlayerParamSum(level.secondBase) + paramGameEventPower;
                if ((sum > 100 && mainPosition == MainPositionType.SecondBaseman) || sum >= 400)
                {
                    defenceParamId = CardDefines.GetDefenceSenseId(sum);
                    SpriteLocation.SetSprite(fielderDetail.position2B, paramIconStocker.GetSpriteLocation(defenceParamId));
                }

                paramGameEventPower = spEffectBoostParameter ? level.thirdBase.paramGameEventPower : 0;
                sum = PlayerInfoExtends.PlayerParamSum(level.thirdBase) + paramGameEventPower;
                if ((sum > 100 && mainPosition == MainPositionType.ThirdBaseman) || sum >= 400)
                {
                    defenceParamId = CardDefines.GetDefenceSenseId(sum);
                    SpriteLocation.SetSprite(fielderDetail.position3B, paramIconStocker.GetSpriteLocation(defenceParamId));
                }

                paramGameEventPower = spEffectBoostParameter ? level.shortBase.paramGameEventPower : 0;
                sum = PlayerInfoExtends.PlayerParamSum(level.shortBase) + paramGameEventPower;
                if ((sum > 100 && mainPosition == MainPositionType.Shortstop) || sum >= 400)
                {

                    defenceParamId = CardDefines.GetDefenceSenseId(sum);
                    SpriteLocation.SetSprite(fielderDetail.positionSS, paramIconStocker.GetSpriteLocation(defenceParamId));
                }

                paramGameEventPower = spEffectBoostParameter ? level.outfield.paramGameEventPower : 0;
                sum = PlayerInfoExtends.PlayerParamSum(level.outfield) + paramGameEventPower;
                if ((sum > 100 && mainPosition == MainPositionType.Outfielder) || sum >= 400)
                {
                    defenceParamId = CardDefines.GetDefenceSenseId(sum);
                    SpriteLocation.SetSprite(fielderDetail.positionOF, paramIconStocker.GetSpriteLocation(defenceParamId));
                }

                paramGameEventPower = spEffectBoostParameter ? level.catcher.paramGameEventPower : 0;
                sum = PlayerInfoExtends.PlayerParamSum(level.catcher) + paramGameEventPower;
                if ((sum > 100 && mainPosition == MainPositionType.Catcher) || sum >= 400)

                {
                    defenceParamId = CardDefines.GetDefenceSenseId(sum);

                    SpriteLocation.SetSprite(fielderDetail.positionC, paramIconStocker.GetSpriteLocation(defenceParamId));
                }
            }
            //投手の処理
            else if (playerInfoExtends.playerInfo.type == 2)
            {
                // This branch needs playerInfo.type to be 2. A player that IsPitcher reports as a
                // pitcher but whose type is different skips both branches, so only the common part
                // below runs for it.
                NGUITools.SetActive(fielderDetail.parent.target.gameObject, false);
                NGUITools.SetActive(fielderDetail.stats.parent, false);
                NGUITools.SetActive(pitcherDetail.parent.target.gameObject, true);
                NGUITools.SetActive(pitcherDetail.stats.parent, true);

                // The displayed speed comes from PlayerDefines.GetDisplayedBallSpeed, not from the
                // raw pitching speed.
                pitcherDetail.maxSpeed.Set
                (
                    PlayerDefines.GetDisplayedBallSpeed(playerInfoExtends.GetPitchingSpeed())
                );

                // Each of the four role icons is optional, and an unassigned sprite skips its
                // lookup. The aptitude names differ from the sprite names: forerunner feeds the
                // starter icon, relay the middle icon, setupper the setupper icon and prevention
                // the closer icon.
                if (pitcherDetail.pitchingLevelStarter != null)
                {
				    SpriteLocation level = paramIconStocker.GetSpriteLocation(CardDefines.GetPitchingSenseId(playerInfoExtends.playerInfo.pitcherAptitude.forerunner));
                    SpriteLocation.SetSprite(pitcherDetail.pitchingLevelStarter, level);
				}

                if (pitcherDetail.pitchingLevelMiddle != null)
                {
    				SpriteLocation level = paramIconStocker.GetSpriteLocation(CardDefines.GetPitchingSenseId(playerInfoExtends.playerInfo.pitcherAptitude.relay));
	    			SpriteLocation.SetSprite(pitcherDetail.pitchingLevelMiddle, level);
				}
                if (pitcherDetail.pitchingLevelSetupper != null)
                {
    				SpriteLocation level = paramIconStocker.GetSpriteLocation(CardDefines.GetPitchingSenseId(playerInfoExtends.playerInfo.pitcherAptitude.setupper));
	    			SpriteLocation.SetSprite(pitcherDetail.pitchingLevelSetupper, level);
				}
                if (pitcherDetail.pitchingLevelCloser != null)
                {
    				SpriteLocation level = paramIconStocker.GetSpriteLocation(CardDefines.GetPitchingSenseId(playerInfoExtends.playerInfo.pitcherAptitude.prevention));
	    			SpriteLocation.SetSprite(pitcherDetail.pitchingLevelCloser, level);
				}

                // Pitcher rows use the same hyphen placeholder as the fielder rows.
                string emptyText = GetText(TextId.COMM_HYPHEN);

                //投球スタッツ
                var realStatus = new List<string>() { emptyText, emptyText, emptyText, emptyText, emptyText, emptyText, emptyText, emptyText };

                //天使は取得できない。
                if (spec.Games != 0 && !(playerInfoExtends is OriginalPlayerInfoEx))
                {
                    // ERA uses #.00, so 3.456 prints as 3.46 and 0.5 prints as .50. The comma
                    // after Strikeout is allowed in a collection initializer and adds no entry, so
                    // the row has eight values.
                    realStatus = new List<string>()
                    {
                        spec.ResultsFiscalYear.ToString(),

                        spec.Games.ToString(),
                        String.Format("{0:#.00}", spec.EarnedRunAvg),
                        spec.Victory.ToString(),
                        spec.Defeat.ToString(),
                        spec.Save.ToString(),
                        spec.InningsPitched.ToString(),
                        spec.Strikeout.ToString(),
                    };
                }

                SetPlayerStats(pitcherDetail.stats.realRecord, realStatus);

                var ytoStatus = new List<string>() { emptyText, emptyText, emptyText, emptyText, emptyText, emptyText, emptyText, emptyText };
                // This is the same guard as the fielder row: an empty list, or a first value of 0,
                // keeps all eight hyphens.
                if (playerInfoExtends.playerInfo.resultList.Count > 0
                    && playerInfoExtends.playerInfo.resultList[0] != 0.0f)
                {
                    SetWildCard(TextWildCard.FLOAT_0, MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt.ToString());

                    // Unlike the fielder row, index 1 is formatted by
                    // GameScoreUtility.FixPitcherDefense with true, and index 6 is printed with
                    // plain ToString instead of a fixed decimal format.
                    ytoStatus = new List<string>()
                    {
                        GetText(TextId.PENNANT_COUNT_WC),
                        playerInfoExtends.playerInfo.resultList[0].ToString(),
                        GameScoreUtility.FixPitcherDefense(playerInfoExtends.playerInfo.resultList[1],true),
                        playerInfoExtends.playerInfo.resultList[2].ToString(),
                        playerInfoExtends.playerInfo.resultList[3].ToString(),
                        playerInfoExtends.playerInfo.resultList[4].ToString(),
                        playerInfoExtends.playerInfo.resultList[5].ToString(),
                        playerInfoExtends.playerInfo.resultList[6].ToString()
                    };
                }

                SetPlayerStats(pitcherDetail.stats.YTORecord, ytoStatus);

                var currentYearStatus = new List<string>() { emptyText, emptyText, emptyText, emptyText, emptyText, emptyText, emptyText };
                if (playerInfoExtends.playerInfo.latestResultList.Count > 0
                    && playerInfoExtends.playerInfo.latestResultList[0] != 0.0f)
                {
                    SetWildCard(TextWildCard.FLOAT_4, playerInfoExtends.playerInfo.latestResultList[0].ToString());

                    // This mirrors the fielder's latest row. There are seven cells with the header
                    // first, and index 1 is formatted by FixPitcherDefense.
                    currentYearStatus = new List<string>()
                    {
                        GetText(TextId.BIG_CARD_LATEST_GAME_RESULT),
                        GameScoreUtility.FixPitcherDefense(playerInfoExtends.playerInfo.latestResultList[1],true),
                        playerInfoExtends.playerInfo.latestResultList[2].ToString(),
                        playerInfoExtends.playerInfo.latestResultList[3].ToString(),
                        playerInfoExtends.playerInfo.latestResultList[4].ToString(),
                        playerInfoExtends.playerInfo.latestResultList[5].ToString(),
                        playerInfoExtends.playerInfo.latestResultList[6].ToString()
                    };
                }
                SetPlayerStats(pitcherDetail.stats.latestRecord, currentYearStatus);

                // This is the reverse of the fielder branch: fielder side labels off, pitcher side
                // labels on.
                foreach (PropertyReference item in capabilityValues.fielderLabels)
                {
                    NGUITools.SetActive(item.target.gameObject, false);
                }
                foreach (PropertyReference item in capabilityValues.pitcherLabels)
                {
                    NGUITools.SetActive(item.target.gameObject, true);
                }

                // typeOfPitcheisDown is cleared twice, and the second call has no further effect.
                // All five groups must be empty before SetTypeOfPitchView runs, because it fills
                // only slots whose label text is empty.
                ClearTypeOfPitchView(pitcherDetail.typeOfPitcheisDown);
                ClearTypeOfPitchView(pitcherDetail.typeOfPitcheisLeft);
                ClearTypeOfPitchView(pitcherDetail.typeOfPitcheisLeftDown);
                ClearTypeOfPitchView(pitcherDetail.typeOfPitcheisRightDown);
                ClearTypeOfPitchView(pitcherDetail.typeOfPitcheisRight);
                ClearTypeOfPitchView(pitcherDetail.typeOfPitcheisDown);

                // The per-direction lists are fields, so they must be cleared before journaling.
                // Otherwise pitches from an earlier call would be added again.
                pitchInfoLeft.Clear();
                pitchInfoLeftDown.Clear();
                pitchInfoRight.Clear();
                pitchInfoRightDown.Clear();
                pitchInfoDown.Clear();

                // JournalTypeOfPitch only appends each pitch to one of the five direction lists.
                // Nothing reaches the screen until the sorted loops below.
                foreach (TypeOfPitchInfo info in playerInfoExtends.typeOfPtichInfoList)
                {
                    this.JournalTypeOfPitch(info, spec.ThrowsType);
                }
                //左	listに格納して、排序し球種表示
                pitchInfoLeft.Sort((x, y) => { return x.value - y.value; });
                // The comparison x.value - y.value sorts in ascending order, and Reverse then puts
                // the highest value first, so the strongest pitch of a group takes the group's
                // first free slot. Example: values 3, 7 and 5 end up as 7, 5, 3. List.Sort is not
                // stable, so pitches with equal values can come out in either order.
                pitchInfoLeft.Reverse();
                foreach (var info in pitchInfoLeft)
                {
                    // The boost flag is passed so SetTypeOfPitchView can add each pitch's
                    // eventPower to its value before the rank lookup.
                    SetTypeOfPitchView(info, spec.ThrowsType, this.spEffectBoostParameter);
                }
                //左下	listに格納して、排序し球種表示
                pitchInfoLeftDown.Sort((x, y) => { return x.value - y.value; });
                // Groups are filled in the order left, left-down, down, right, right-down. Each
                // pitch goes only to its own group's slots, so this order does not change which
                // slot any pitch gets.
                pitchInfoLeftDown.Reverse();
                foreach (var info in pitchInfoLeftDown)
                {
                    SetTypeOfPitchView(info, spec.ThrowsType, this.spEffectBoostParameter);
                }
                //下　listに格納して、排序し球種表示
                pitchInfoDown.Sort((x, y) => { return x.value - y.value; });
                pitchInfoDown.Reverse();
                foreach (var info in pitchInfoDown)
                {
                    SetTypeOfPitchView(info, spec.ThrowsType, this.spEffectBoostParameter);
                }
                //右　listに格納して、排序し球種表示
                pitchInfoRight.Sort((x, y) => { return x.value - y.value; });
                pitchInfoRight.Reverse();
                foreach (var info in pitchInfoRight)
                {
                    SetTypeOfPitchView(info, spec.ThrowsType, this.spEffectBoostParameter);
                }
                //右下　listに格納して、排序し球種表示
                pitchInfoRightDown.Sort((x, y) => { return x.value - y.value; });
                pitchInfoRightDown.Reverse();
                foreach (var info in pitchInfoRightDown)
                {
                    SetTypeOfPitchView(info, spec.ThrowsType, this.spEffectBoostParameter);
                }
            }

            //以降、野手、投手共通の処理
            int popularityParamId = CardDefines.GetPopularityId(playerInfoExtends.playerInfo.popularity);

            // Popularity is shown three ways from one value: a rank icon chosen through
            // GetPopularityId, an optional slider and an optional number.
            SpriteLocation.SetSprite(capabilityValues.popularity,
                            paramIconStocker.GetSpriteLocation(popularityParamId));
            if (capabilityValues.popularitySlider != null)
            {
                // Example: popularity 300 falls in the band that ends at 349, so the slider is set
                // to 300/349, about 0.86.
                capabilityValues.popularitySlider.value = GetPopularitySliderValue(playerInfoExtends.playerInfo.popularity);
            }

            if (capabilityValues.popularityLabel != null)
            {
                capabilityValues.popularityLabel.text = playerInfoExtends.playerInfo.popularity.ToString();
            }


            //パワー総合値
            int totalPower = 0;

            // The loop runs over the label count, so playerCapabilities must hold at least as many
            // entries as paramertersSum or the index read fails. paramertersSumDiff,
            // paramertersDifference, paramerters and paramerterGages are indexed the same way and
            // must be at least as long. parameterupDetail is the only list whose length is
            // checked.
            for (int i = 0; i < capabilityValues.paramertersSum.Count; ++i)
            {
                // Entry i of playerCapabilities feeds row i of every widget list below, so both
                // sides must use the same parameter order.
                PlayerInfoExtends.PlayerCapability capability = playerInfoExtends.playerCapabilities[i];

                // For OriginalPlayerInfoEx cards the displayed sum is checked against
                // OriginalDefines.ParameterMax. That limit is chosen by the fielder-or-pitcher
                // flag and the row index i.
                if (playerInfoExtends is OriginalPlayerInfoEx)
                {
                    //自在
                    var sum = PlayerInfoExtends.PlayerParamSum(capability.playerParam);
                    var max = OriginalDefines.ParameterMax(playerInfoExtends.playerInfo.IsPitcher() == false, i);
                    if (sum > max)
                    {
                        // The parameter is deep-copied before paramOther is trimmed, so the shared
                        // capability data keeps its values. Only the displayed copy is capped.
                        PlayerParam displayParam = (PlayerParam)DeepCopyUtils.DeepCopy(capability.playerParam);
                        //上限を超えた分の補正用。
                        var diff = sum - max;

                        // The excess is taken only from paramOther, and only when paramOther can
                        // absorb all of it. Otherwise the uncapped sum is shown. Example: with sum
                        // 520, max 500 and paramOther 30, paramOther becomes 10 and the display
                        // shows 500.
                        if (displayParam.paramOther >= diff)
                        {
                            displayParam.paramOther = displayParam.paramOther - diff;
                            // A new PlayerCapability is built around the trimmed copy with the
                            // same type. It replaces the local variable only for this iteration,
                            // so the next row starts again from the player's own data.
                            capability = new PlayerInfoExtends.PlayerCapability(displayParam, capability.type);
                        }
                    }
                }

                // playerParam is taken after the cap, so the gauge and the adjustment labels also
                // use the trimmed paramOther.
                var playerParam = capability.playerParam;

                //野手用カード用能力値数値
                var capabilitySum = capability.CapabilitySum;
                // With the boost on, the event power counts toward the label, the rank icon and
                // the total power. This must agree with SetGageView, which gets the same flag.
                if (this.spEffectBoostParameter)
                {
                    capabilitySum += playerParam.paramGameEventPower;
                }

                // totalPower adds up the same boosted values that appear in the row labels. It is
                // written to totalPowerLabel after the loop.
                totalPower += capabilitySum;

                CardDefines.SetLabelValue(capabilityValues.paramertersSum[i], capabilitySum);
                // Both label sets always get the same value. Which one is visible is decided
                // elsewhere.
                CardDefines.SetLabelValue(capabilityValues.paramertersSumDiff[i], capabilitySum);


                //変化量表示
                if (capability.CapabilityDifference > 0)
                {
                    // A positive difference shows COMM_ADDITION followed by the number, for
                    // example COMM_ADDITION then 12. Zero and negative differences both show a
                    // hyphen.
                    capabilityValues.paramertersDifference[i]
                        .Set(GetText(TextId.COMM_ADDITION) + capability.CapabilityDifference.ToString());
                }
                else
                {
                    capabilityValues.paramertersDifference[i].Set(GetText(TextId.COMM_HYPHEN));
                }

                //パラメータレベル表示
                int result = CardDefines.GetBasicParamerterRank(capabilitySum);

                // GetBasicParamerterRank turns the boosted sum into a rank id, and
                // paramIconStocker turns that id into the row's rank icon.
                SpriteLocation spriteLocation = paramIconStocker.GetSpriteLocation(result);

                SpriteLocation.SetSprite(capabilityValues.paramerters[i], spriteLocation);

                //能力分表示	
                SetGageView(capabilityValues.paramerterGages[i], playerParam, capabilitySum, this.spEffectBoostParameter);


                if (capabilityValues.parameterupDetail.Count > i)
                {
                    // SetParamupDetailView is called without the boost flag, so the adjustment
                    // label never includes event power here.
                    SetParamupDetailView(capabilityValues.parameterupDetail[i], playerParam);
                }
            }

            // The total is written only when the label is assigned. Whether it is visible is
            // controlled separately by SetActiveTotalPower through the label's parent.
            if (totalPowerLabel != null)
            {
                totalPowerLabel.text = totalPower.ToString();
            }

            // IsMyself is passed to the name, kana, birthday and age helpers, so their output can
            // depend on whose player is shown.
            capabilityValues.name.Set(spec.GetFullName(playerInfoExtends.IsMyself));

            capabilityValues.kana.Set(spec.GetFullKanaName(playerInfoExtends.IsMyself));

            // The handedness text is built from two spec values: the throwing hand and the batting
            // hand.
            capabilityValues.handedness.Set(PlayerDefines.GetRightAndLeft(spec.ThrowsType, spec.StrikesType));

            capabilityValues.barthDay.Set(PlayerSpecExtension.GetDayOfBirth(spec, playerInfoExtends.IsMyself));

            capabilityValues.town.Set(PlayerDefines.GetHometown(spec.Hometown));


            // All team backgrounds are turned off first, and then only the current team's one is
            // turned on.
            foreach (PropertyReference item in teamColorBackground)
            {
                NGUITools.SetActive(item.target.gameObject, false);
            }

            if (this.ageLabel != null)
            {
                this.ageLabel.text = PlayerSpecExtension.GetAge(spec, playerInfoExtends.IsMyself);
            }

            // The event block is shown when gameEventType is positive or when the event power is
            // enabled. Only the EventName entry at the index equal to gameEventType is made
            // active.
            if (!(playerInfoExtends.playerInfo.gameEventType <= 0) || playerInfoExtends.playerInfo.isEnabledEventPower == 1)
            {
                // The root's visibility is decided on every call, either here or in the else
                // branch below.
                NGUITools.SetActive(capabilityValues.SpEffect.Root, true);
                // infoUrl is stored for OnClickInfo. When a later card hides the block, this field
                // keeps the old value, but the block and its button are hidden with it.
                this.infoUrl = playerInfoExtends.playerInfo.eventPowerInfoUrl;
                // Example: with gameEventType 2, EventName[2] is shown and every other name is
                // hidden. With gameEventType 0 and the event power enabled, only entry 0 is shown.
                // Null entries are skipped.
                for (int i = 0, labelNum = capabilityValues.SpEffect.EventName.Length; i < labelNum; i++)
                {
                    var spEffectLabel = capabilityValues.SpEffect.EventName[i];
                    if (spEffectLabel == null)
                    {
                        continue;
                    }
                    if (i == playerInfoExtends.playerInfo.gameEventType)
                    {
                        NGUITools.SetActive(capabilityValues.SpEffect.EventName[i].gameObject, true);
                    }
                    else
                    {
                        NGUITools.SetActive(capabilityValues.SpEffect.EventName[i].gameObject, false);
                    }
                }

                // Index 1 of the area and label arrays holds the percent view and index 0 holds
                // the not-applicable view, so each array needs at least two entries.
                if (playerInfoExtends.playerInfo.isEnabledEventPower == 1 && playerInfoExtends.playerInfo.parameterEventPower > 0)
                {
                    NGUITools.SetActive(capabilityValues.SpEffect.AbilityArea[0], false);
                    NGUITools.SetActive(capabilityValues.SpEffect.AbilityArea[1], true);
                    // The percent value is passed as the KOU_KA_PERCENT wildcard, so
                    // parameterEventPower 10 fills that wildcard with "10" in the
                    // BIG_CARD_EFFECT_PERCENT text.
                    capabilityValues.SpEffect.AbilityLabel[1].text = GetText(TextId.BIG_CARD_EFFECT_PERCENT, new WildCardValue { { TextWildCard.KOU_KA_PERCENT, playerInfoExtends.playerInfo.parameterEventPower.ToString() } });
                }
                else
                {
                    NGUITools.SetActive(capabilityValues.SpEffect.AbilityArea[0], true);
                    NGUITools.SetActive(capabilityValues.SpEffect.AbilityArea[1], false);
                    capabilityValues.SpEffect.AbilityLabel[0].text = GetText(TextId.BIG_CARD_EFFECT_NOT);
                }

                // The support-point pair works the same way with pointEventPower, PointArea and
                // PointLabel, and does not depend on the ability pair.
                if (playerInfoExtends.playerInfo.isEnabledEventPower == 1 && playerInfoExtends.playerInfo.pointEventPower > 0)
                {
                    NGUITools.SetActive(capabilityValues.SpEffect.PointArea[0], false);
                    NGUITools.SetActive(capabilityValues.SpEffect.PointArea[1], true);
                    capabilityValues.SpEffect.PointLabel[1].text = GetText(TextId.BIG_CARD_EFFECT_PERCENT, new WildCardValue { { TextWildCard.KOU_KA_PERCENT, playerInfoExtends.playerInfo.pointEventPower.ToString() } });
                }
                else
                {
                    NGUITools.SetActive(capabilityValues.SpEffect.PointArea[0], true);
                    NGUITools.SetActive(capabilityValues.SpEffect.PointArea[1], false);
                    capabilityValues.SpEffect.PointLabel[0].text = GetText(TextId.BIG_CARD_EFFECT_NOT);
                }

                // The info button is shown only when the player has a non-empty URL, which is the
                // same test OnClickInfo makes before opening it.
                NGUITools.SetActive(capabilityValues.SpEffect.InfoButton.gameObject, !String.IsNullOrEmpty(playerInfoExtends.playerInfo.eventPowerInfoUrl));
            }
            else
            {
                // When the block is hidden, the areas and labels inside it keep whatever they
                // showed for the earlier card.
                NGUITools.SetActive(capabilityValues.SpEffect.Root, false);
            }


            // 球団色表示
            TeamNo teamNo = spec.TeamNumber;

            if (playerInfoExtends is OriginalPlayerInfoEx)
            {
                // OriginalPlayerInfoEx cards take the colour of the user's fan team instead of the
                // spec team. Both values are used directly as the index into teamColorBackground.
                teamNo = (TeamNo)MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.fanTeamId;
            }

            // Every entry was switched off above, so only the entry at this index is on
            // afterwards. teamColorBackground needs an entry for every team number a card can
            // carry.
            NGUITools.SetActive(teamColorBackground[(int)teamNo].target.gameObject, true);

            // This uses Unity's object bool conversion, so a destroyed texture counts as missing.
            if ((bool)playerImage)
            {

                // BigImagePosition, cast to int, selects which BackgroundTexture slot holds the
                // picture. When playerImage is missing, this whole block is skipped and the slots
                // keep their earlier state.
                int showObjectIndex = (int)spec.BigImagePosition;

                if (!this.isFoundPlayerImage)
                {
                    // If the image was not found, the picture always goes in slot 0, whatever
                    // BigImagePosition says.
                    showObjectIndex = 0;
                }

                // Only the chosen slot gets the texture and is activated, and every other slot is
                // hidden, so a slot used by an earlier card does not stay visible. If the index is
                // outside the array, all slots end up hidden.
                for (int i = 0; i < capabilityValues.BackgroundTexture.Length; ++i)
                {
                    if (i == showObjectIndex)
                    {
                        capabilityValues.BackgroundTexture[i].mainTexture = playerImage;
                        NGUITools.SetActive(capabilityValues.BackgroundTexture[i].gameObject, true);
                    }
                    else
                    {
                        NGUITools.SetActive(capabilityValues.BackgroundTexture[i].gameObject, false);
                    }
                }

            }

            // Skills are filled last and can change playerInfo.extendSkillList.
            SetSkillItems(playerInfoExtends);
        }


        /// <summary>
        /// 表示するスキルを選定し表示する。
        /// スキルスロット番号のデータがあるかどうかでロックされているかどうかを判断する。
        /// </summary>
        /// <param name="exPlayer"></param>
        private void SetSkillItems(PlayerInfoExtends exPlayer)
        {
            // 表示するスキルを選定する
            List<SkillDataProperty> skillList = SkillSlotUtility.GetSkillDataProperty(exPlayer);
            // iconList collects, in detail order, the icons of details that have a skillName.
            // After the loop it is passed with skillList to SkillSlotUtility.SetSkillSlotInfo.
            List<SkillSlotUtility.SkillItem> iconList = new List<SkillSlotUtility.SkillItem>();

            // 表示を初期化して有効化する
            int skillIconIdx = 0;
            // A detail with no skillName is skipped before its icon is collected, so iconList and
            // the skill list can go out of step for the details after it.
            foreach (SkillDetail skillDetail in capabilityValues.SkillDetails)
            {
                // Every effect label in every detail is cleared and its name label shown before
                // any skill is assigned. A detail that receives no skill therefore ends up with
                // empty text, not text from a previous card. A null name or param label is left
                // untouched.
                foreach (SkillEffectLabel effectLabel in skillDetail.effectLabel)
                {
                    if (effectLabel.name != null)
                    {
                        effectLabel.name.text = string.Empty;
                        NGUITools.SetActive(effectLabel.name.gameObject, true);
                    }
                    if (effectLabel.param != null)
                    {
                        effectLabel.param.text = string.Empty;
                    }
                }

                if (skillDetail.skillName == null)
                {
                    continue;
                }
                // The name label is activated even when no skill is left for this detail. In that
                // case it just stays empty.
                NGUITools.SetActive(skillDetail.skillName.gameObject, true);
                skillDetail.skillName.text = string.Empty;

                if (skillDetail.icon != null)
                {
                    iconList.Add(skillDetail.icon);
                }

                // Skills are matched to details in order, and only details with a skillName use up
                // a skill. Details left over keep empty text.
                if (skillList.Count <= skillIconIdx)
                {
                    continue;
                }

                // skillIconIdx counts the skills that have been assigned, not the details visited.
                // It moves on only after a skill's name and effects have been written.
                SkillDataProperty skillData = skillList[skillIconIdx];
                skillDetail.skillName.text = skillData.name;

                // Effects go through the pitcher or the fielder routine. Each routine turns a
                // different set of effect types into rank text.
                if (exPlayer.IsPitcher())
                {
                    SetPitcherSkillEffect(skillDetail.effectLabel, skillData.upParameters);
                }
                else
                {
                    SetFielderSkillEffect(skillDetail.effectLabel, skillData.upParameters);
                }
                skillIconIdx++;
            }
            // The slot type depends on the player. It selects rows of the slot-type spec, which
            // are used both to build the fallback slots and to word the lock messages.
            int skillSlotType = SkillSlotUtility.GetSkillSlotType(exPlayer.playerInfo);

            // APIからスキルスロット情報が取れなかった場合は既存のデータで作成
            if (exPlayer.playerInfo.extendSkillList == null)
            {
                // The fallback writes four slots back into playerInfo, so later calls find a
                // non-null list and skip this block.
                exPlayer.playerInfo.extendSkillList = new List<SkillSlot>();
                for (int i = 0; i < 4; i++)
                {
                    SkillSlot skillSlot = new SkillSlot();
                    // slotNo runs from 5 to 8. The same slot i is drawn later in detail 4 + i.
                    skillSlot.slotNo = i + 5;
                    // The slot's condition is read from the GetSkillSlotTypeSpec row for this slot
                    // type and slot number.
                    SkillSlotTypeSpec specdata = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillSlotTypeSpec(skillSlotType, skillSlot.slotNo);

                    skillSlot.condition = specdata.SlotCond;
                    // A slot starts closed. It opens when its condition is NONE, when it is
                    // RARITY_SS and rare is 5 or more, or when it is PLATINUM and the user's
                    // isPlatinum is 1. Any other condition leaves it closed.
                    skillSlot.openSlot = 0;
                    if (skillSlot.condition == (int)Zentenix.Define.SkillSlotType.Type.NONE)
                    {
                        skillSlot.openSlot = 1;
                    }
                    else if (skillSlot.condition == (int)Zentenix.Define.SkillSlotType.Type.RARITY_SS && exPlayer.playerInfo.rare >= 5)
                    {
                        skillSlot.openSlot = 1;
                    }
                    else if (skillSlot.condition == (int)Zentenix.Define.SkillSlotType.Type.PLATINUM && MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.isPlatinum == 1)
                    {
                        skillSlot.openSlot = 1;
                    }
                    exPlayer.playerInfo.extendSkillList.Add(skillSlot);
                }
            }

            // スキルアイコン表示
            SkillSlotUtility.SetSkillSlotInfo(exPlayer.playerInfo, skillList, iconList);

            // レアリティスロット数でスロットが開放済みかを確認して、ロック中は文字を変更
            SkillRaritySlotNumSpec skillRaritySlotNumSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillRaritySlotNumSpec(exPlayer.playerInfo.rare);
            int raritySlotNum = skillRaritySlotNumSpec.OpenNum;
            // The first four details show their lock message when their index is at or above the
            // open count for the card's rarity. Example: with OpenNum 2, details 2 and 3 show it.
            // SkillDetails must hold at least four entries.
            for (int i = 0; i < 4; i++)
            {

                if (capabilityValues.SkillDetails[i].lockMess != null)
                {
                    NGUITools.SetActive(capabilityValues.SkillDetails[i].lockMess.gameObject, i >= raritySlotNum);
                }
            }
            // ロックされているスロットに開放を促す表示を行う
            Dictionary<TextWildCard, string> wildCardTable9999 = new Dictionary<TextWildCard, string>();
            // wildCardTable9999 is shared by every slot in this loop. Each message sets only its
            // own key before GetText, so keys written for earlier slots stay in the table.
            for (int i = 0; i < exPlayer.playerInfo.extendSkillList.Count; i++)
            {
                // Extended slot i is drawn in detail 4 + i, so SkillDetails needs four entries
                // more than extendSkillList.
                int skillSlotIndex = 4 + i;
                // The condition is stored on the slot as an int and cast back to
                // SkillSlotType.Type for the comparisons below.
                Zentenix.Define.SkillSlotType.Type openCond = (Zentenix.Define.SkillSlotType.Type)exPlayer.playerInfo.extendSkillList[i].condition;

                // Yスロットは表示しない
                bool isActive = openCond != Zentenix.Define.SkillSlotType.Type.YENDA_SLAB;

                // アクティブ非アクティブの描画切り替え
                if (capabilityValues.SkillDetails[skillSlotIndex].caption != null)
                {
                    // caption is optional. When it is set, it follows isActive like the other
                    // parts of the slot.
                    capabilityValues.SkillDetails[skillSlotIndex].caption.SetActive(isActive);
                }
                // lockMess and icon are used here without a null check, but the check further down
                // is made after this line.
                capabilityValues.SkillDetails[skillSlotIndex].lockMess.transform.parent.gameObject.SetActive(isActive);
                // For a YENDA_SLAB slot, the lock message's parent, the icon's LockObj parent, the
                // name and the first effect row's parent are all hidden, which removes the whole
                // slot from view. These lines need lockMess, icon and effectLabel[0] on every
                // extended detail.
                capabilityValues.SkillDetails[skillSlotIndex].icon.LockObj.transform.parent.gameObject.SetActive(isActive);
                capabilityValues.SkillDetails[skillSlotIndex].skillName.gameObject.SetActive(isActive);
                capabilityValues.SkillDetails[skillSlotIndex].effectLabel[0].name.transform.parent.gameObject.SetActive(isActive);

                if (isActive == false)
                {
                    // Yスロット時表示しない
                    continue;
                }

                if (capabilityValues.SkillDetails[skillSlotIndex].lockMess != null)
                {
                    // The child named Icon under lockMess is found first, so it can be hidden
                    // below for closed slots that are not ticket slots.
                    GameObject IconObject = null;

                    if (capabilityValues.SkillDetails[skillSlotIndex].lockMess.gameObject.transform.FindChild("Icon") != null)
                        IconObject = capabilityValues.SkillDetails[skillSlotIndex].lockMess.gameObject.transform.FindChild("Icon").gameObject;

                    // The message is hidden and put back to centre, and is shown again below only
                    // when the slot is closed.
                    NGUITools.SetActive(capabilityValues.SkillDetails[skillSlotIndex].lockMess.gameObject, false);

                    // アイコンの位置調整
                    UnityExtention.SetLocalPositionX(capabilityValues.SkillDetails[skillSlotIndex].lockMess.gameObject.GetComponent<Transform>(), 0.0f);
                    // Resetting the pivot and x position on every call means a slot that used the
                    // x 18 left-pivot layout for an earlier ticket card returns to the centred
                    // layout.
                    capabilityValues.SkillDetails[skillSlotIndex].lockMess.pivot = UIWidget.Pivot.Center;
                    // Only closed slots, with openSlot 0, get a lock message. Open slots keep the
                    // message hidden after the reset above.
                    if (exPlayer.playerInfo.extendSkillList[i].openSlot == 0)
                    {

                        // slotTypespec supplies SlotVal. Depending on the condition, the branches
                        // below use it as the gift-count wildcard, as the study-count test, or as
                        // the key for the ticket cost spec.
                        SkillSlotTypeSpec slotTypespec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillSlotTypeSpec(skillSlotType, exPlayer.playerInfo.extendSkillList[i].slotNo);

                        bool isPossibleExtraSlot = false; // 増設可能なスロットフラグ
                                                          // 開放条件によって処理を分ける
                        if (openCond == Zentenix.Define.SkillSlotType.Type.RARITY_SS)
                        {
                            // SS以上をゲットしてください
                            capabilityValues.SkillDetails[skillSlotIndex].lockMess.text = GetText(TextId.SKILL_UNLOCK_RARITY_SS);
                        }
                        else if (openCond == Zentenix.Define.SkillSlotType.Type.LIMIT_BREAK)
                        {
                            // ギフト{0}投げをゲットしたら開放
                            wildCardTable9999[TextWildCard.GIFT_NUM] = slotTypespec.SlotVal.ToString();
                            // GIFT_NUM is filled from SlotVal before the text lookup, so a SlotVal
                            // of 3 puts "3" into the message.
                            capabilityValues.SkillDetails[skillSlotIndex].lockMess.text = GetText(TextId.SKILL_UNLOCK_LIMIT_BREAK_1, wildCardTable9999);
                        }
                        else if (openCond == Zentenix.Define.SkillSlotType.Type.FOREIGN_STUDY)
                        {
                            // 留学回数によって文言変更
                            if (slotTypespec.SlotVal == 1)
                            {
                                // 留学経験者限定
                                capabilityValues.SkillDetails[skillSlotIndex].lockMess.text = GetText(TextId.SKILL_UNLOCK_ABROAD_COUNT_1);
                            }
                            else
                            {
                                // 海外留学2回経験者限定
                                capabilityValues.SkillDetails[skillSlotIndex].lockMess.text = GetText(TextId.SKILL_UNLOCK_ABROAD_COUNT_2);
                            }
                        }
                        else if (openCond == Zentenix.Define.SkillSlotType.Type.ENTRY_PURCHASE)
                        {
                            // 獲得に必要なチケットの種類と枚数
                            string GetTicketNum = "5";  // 枚数（テーブル値）
                            // The text falls back to the count "5" when there is no cost spec for
                            // this value.
                            SkillCostTypeSpec skillCostTypeSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillCostTypeSpec(slotTypespec.SlotVal);
                            if (skillCostTypeSpec != null)
                                GetTicketNum = skillCostTypeSpec.TicketNum.ToString();

                            // チケット{0}枚で獲得可能
                            wildCardTable9999[TextWildCard.TICKET_NUM] = GetTicketNum;
                            capabilityValues.SkillDetails[skillSlotIndex].lockMess.text = GetText(TextId.SKILL_UNLOCK_TICKET, wildCardTable9999);

                            // アイコンの位置調整
                            UnityExtention.SetLocalPositionX(capabilityValues.SkillDetails[skillSlotIndex].lockMess.gameObject.GetComponent<Transform>(), 18.0f);
                            capabilityValues.SkillDetails[skillSlotIndex].lockMess.pivot = UIWidget.Pivot.Left;
                            // isPossibleExtraSlot keeps the Icon child visible. Only the ticket
                            // branch sets it.
                            isPossibleExtraSlot = true;
                        }
                        else if (openCond == Zentenix.Define.SkillSlotType.Type.PLATINUM)
                        {
                            // プラチナ限定
                            if (exPlayer.playerInfo.skillList != null && exPlayer.playerInfo.skillList.Count > skillSlotIndex && exPlayer.playerInfo.skillList[skillSlotIndex] > 0)
                            {
                                // すでにスキルがセットされている
                                continue;
                            }
                            else
                            {
                                // This text is shown only when skillList has no id above 0 at
                                // skillSlotIndex. Otherwise the continue above leaves the message
                                // hidden.
                                capabilityValues.SkillDetails[skillSlotIndex].lockMess.text = GetText(TextId.SKILL_UNLOCK_PLATINUM);
                            }
                        }
                        // This is reached for every closed slot except a platinum slot that
                        // already holds a skill. A condition with none of the branches above shows
                        // whatever text the label already had.
                        NGUITools.SetActive(capabilityValues.SkillDetails[skillSlotIndex].lockMess.gameObject, true);

                        // チケット解放まだの場合は？表示オブジェクトを非表示
                        if (IconObject != null && !isPossibleExtraSlot)
                        {
                            IconObject.SetActive(false);
                        }
                    }
                }
            }
        }


        //投手スキル効果の表示
        private void SetPitcherSkillEffect(List<SkillEffectLabel> labels, List<SkillUpParam> effectParams)
        {
            // labelIndex moves on only after both the name and the param have been written, so
            // labels fill from the top without gaps.
            int labelIndex = 0;
            foreach (var effectParam in effectParams)
            {
                // Labels are used in order, and effects past the last label are dropped.
                if (labels.Count <= labelIndex)
                {
                    break;
                }
                SkillTypeNameSpec nameSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillTypeNameSpec((int)effectParam.type);
                if (nameSpec == null)
                {
                    continue;
                }
                if (labels[labelIndex].name == null)
                {
                    continue;
                }
                // Entries with no name spec, no name label or a zero value are skipped without
                // using up a label. When the param label is missing, the name is written but the
                // index does not move on, so the next effect overwrites that name.
                if (effectParam.param == 0)
                {
                    continue;
                }
                labels[labelIndex].name.text = GetText(nameSpec.NameId);
                if (labels[labelIndex].param == null)
                {
                    continue;
                }

                // The default text is the addition sign followed by the number. For example, a
                // param of 15 gives COMM_ADDITION followed by 15.
                string text = GetText(TextId.COMM_ADDITION) + effectParam.param.ToString();
                // Order-aptitude effects show a rank text in place of "+value". Break-ball effects
                // show a rank from the pitching parameter value.
                if (SkillDefines.IsPitcherOrderAptitude(effectParam.type))
                {
                    // GetPitchingSenseId turns the param into a Rank that is used as the key into
                    // AptitudeRankTable. The role icons in SetViewData are chosen with the same
                    // function.
                    text = GetText(SkillDefines.AptitudeRankTable[(Rank)CardDefines.GetPitchingSenseId(effectParam.param)]);
                } else if(SkillDefines.IsPitcherBreakBallLearning(effectParam.type))
                {
                    // Break-ball effects use GetPitchingParameterId, the same function that
                    // chooses the pitch icons in SetTypeOfPitchView.
                    text = GetText(SkillDefines.AptitudeRankTable[(Rank)CardDefines.GetPitchingParameterId(effectParam.param)]);
                }
                labels[labelIndex].param.text = text;
                labelIndex++;
            }
        }

        //野手スキル効果の表示
        private void SetFielderSkillEffect(List<SkillEffectLabel> labels, List<SkillUpParam> effectParams)
        {
            // The label rules are the same as in SetPitcherSkillEffect. Effects past the last
            // label are dropped, and a zero value, a missing name spec or a missing name label
            // uses up no label.
            int labelIndex = 0;
            foreach (var effectParam in effectParams)
            {
                if (labels.Count <= labelIndex)
                {
                    break;
                }
                SkillTypeNameSpec nameSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillTypeNameSpec((int)effectParam.type);
                if (nameSpec == null)
                {
                    continue;
                }
                if (labels[labelIndex].name == null)
                {
                    continue;
                }
                if (effectParam.param == 0)
                {
                    continue;
                }
                labels[labelIndex].name.text = GetText(nameSpec.NameId);

                if (labels[labelIndex].param == null)
                {
                    continue;
                }

                string text = GetText(TextId.COMM_ADDITION) + effectParam.param.ToString();
                // Batting-order and defence effects are shown as rank text, looked up with the
                // same sense-id functions used by the icons in SetViewData.
                if (SkillDefines.IsBatterOrderAptitude(effectParam.type))
                {
                    text = GetText(SkillDefines.AptitudeRankTable[(Rank)CardDefines.GetBattingSenseId(effectParam.param)]);
                } else if(SkillDefines.IsBatterDefenceAptitude(effectParam.type))
                {
                    text = GetText(SkillDefines.AptitudeRankTable[(Rank)CardDefines.GetDefenceSenseId(effectParam.param)]);
                }
                labels[labelIndex].param.text = text;

                labelIndex++;
            }
        }


        /// <summary>
        /// A static helper that uses no instance state. SetViewData calls it for each of the three
        /// stat rows in both layouts.
        /// </summary>
        public static void SetPlayerStats(List<PropertyReference> prop, List<string> statsList)
        {
            // Cells beyond the end of statsList keep their old text.
            for (int i = 0; i < prop.Count; i++)
            {
                if (i >= statsList.Count)
                {
                    break;
                }

                prop[i].Set(statsList[i]);
            }
        }

        /// <summary>
        /// 球種をクリア
        /// </summary>
        /// <param name="dataList"></param>
        private void ClearTypeOfPitchView(List<TypeOfPitcheViewData> dataList)
        {
            // An empty label text is how SetTypeOfPitchView recognises a free slot, so clearing
            // the text frees every slot in the group. Clearing spriteName removes the old rank
            // icon.
            foreach (var data in dataList)
            {
                data.label.text = string.Empty;
                data.sprite.spriteName = string.Empty;
            }
        }

        /// <summary>
        /// 画像付きレベルゲージを設定する。
        /// </summary>
        /// <param name="gage"></param>
        /// <param name="param"></param>
        /// <param name="paramSum"></param>
        /// <param name="eventPowerBoost"></param>
        public void SetGageView(ParamerterGage gage, PlayerParam param, int paramSum, bool eventPowerBoost = false)
        {
            // The gauge scale is at least 1000, so totals below 1000 fill only part of the bar. A
            // total above 1000 becomes the scale instead, which keeps the last segment at or under
            // 1.0. Example: with paramSum 1200 and paramBase 600, the base segment ends at 0.5.
            float maxParamSum = Mathf.Max(1000f, paramSum);

            // The event boost is folded into the base segment here, not given its own bar. This
            // matches SetViewData, which adds paramGameEventPower to capabilitySum only when the
            // boost is on.
            float capabilityRate = param.paramBase / maxParamSum;
            if (eventPowerBoost)
            {
                // Example: paramBase 400 and event power 100 on a scale of 1000 give 0.5 here with
                // the boost and 0.4 without it.
                capabilityRate += param.paramGameEventPower / maxParamSum;
            }

            // The rate is passed to PropertyReference.Set as text produced by float ToString.
            gage.paramBase.Set(capabilityRate.ToString());

            // Each segment gets the running total, not its own share, so every bar ends where the
            // next one starts. The order is base, then skill, then study abroad, then other, then
            // event, and changing it changes what each bar shows.
            capabilityRate += param.paramSkill / maxParamSum;
            // Example, continued: an end point of 0.5 plus paramSkill 100 on a scale of 1000 puts
            // the skill end at 0.6.
            gage.skill.Set(capabilityRate.ToString());

            capabilityRate += param.paramStudyAbroad / maxParamSum;
            // Example, continued: paramStudyAbroad 50 moves the study end to 0.65.
            gage.study.Set(capabilityRate.ToString());

            // The other share is still added when gage.other is null, so the events segment always
            // ends at the full stacked rate.
            capabilityRate += param.paramOther / maxParamSum;

            if (gage.other != null)
            {
                // other is the only gauge segment whose widget may be left unassigned.
                gage.other.Set(capabilityRate.ToString());
            }

            // paramEventValue is the last share, so events marks the end of the full stack.
            // paramGameEventPower was already counted in the base segment when the boost is on.
            capabilityRate += param.paramEventValue / maxParamSum;
            gage.events.Set(capabilityRate.ToString());
        }

        /// <summary>
        /// 能力値のラベルを設定する
        /// </summary>
        /// <param name="detail"></param>
        /// <param name="param"></param>
        /// <param name="eventPowerBoost">イベントパワーブースト</param>
        private void SetParamupDetailView(ParamerterupDetail detail, PlayerParam param, bool eventPowerBoost = false)
        {
            //パワー領域 スキル
            if (detail.skill != null)
            {
                // Non-negative values get the addition text as a prefix, negative values keep
                // their own minus sign, and zero shows a hyphen.
                string skillValue = param.paramSkill < 0 ? param.paramSkill.ToString() : GetText(TextId.COMM_ADDITION) + param.paramSkill.ToString();
                // Example: paramSkill 30 shows COMM_ADDITION then 30, paramSkill -10 shows -10,
                // and 0 shows the hyphen.
                detail.skill.text = param.paramSkill == 0 ? GetText(TextId.COMM_HYPHEN) : skillValue;
            }

            //パワー領域 留学
            if (detail.study != null)
            {
                // The study-abroad and event rows follow the same three-way rule, each with its
                // own field.
                string studyValue = param.paramStudyAbroad < 0 ? param.paramStudyAbroad.ToString() : GetText(TextId.COMM_ADDITION) + param.paramStudyAbroad.ToString();
                detail.study.text = param.paramStudyAbroad == 0 ? GetText(TextId.COMM_HYPHEN) : studyValue;
            }

            //パワー領域 記念カード
            if (detail.events != null)
            {
                string evenValue = param.paramEventValue < 0 ? param.paramEventValue.ToString() : GetText(TextId.COMM_ADDITION) + param.paramEventValue.ToString();
                detail.events.text = param.paramEventValue == 0 ? GetText(TextId.COMM_HYPHEN) : evenValue;
            }

            //パワー領域 調整
            if (detail.other != null)
            {
                // Only the adjustment row can take in the event power, and only when
                // eventPowerBoost is true.
                var valueOther = param.paramOther;
                if (eventPowerBoost)
                {
                    // Example: paramOther 20 and event power 30 with the boost show COMM_ADDITION
                    // then 50. paramOther -30 and event power 30 add up to 0 and show the hyphen.
                    valueOther += param.paramGameEventPower;
                }

                string otherValue = valueOther < 0 ? valueOther.ToString() : GetText(TextId.COMM_ADDITION) + valueOther.ToString();
                detail.other.text = valueOther == 0 ? GetText(TextId.COMM_HYPHEN) : otherValue;
            }
        }

        /// <summary>
        /// 球種別に、左左下下右右下で分類する。
        /// </summary>
        /// <param name="info"></param>
        /// <param name="type"></param>
        public void JournalTypeOfPitch(TypeOfPitchInfo info, RightAndLeft type)
        {
            // Breaking direction is mirrored by throwing hand: a right-hander's slider goes to the
            // left group and a left-hander's to the right. The Down group is the same for both
            // hands. Types with no case here, and any hand other than Right or Left, are not
            // shown.
            if (type == RightAndLeft.Right)
            {
                // Right-handed mapping: the slider family goes left, the curve family left-down,
                // the fork family down, the straight family right, and the change-up family
                // right-down.
                switch (info.typeId)
                {
                    //スライダー左用
                    case PitchesVarietyType.Slider:
                    case PitchesVarietyType.Swing:
                    case PitchesVarietyType.Sweeper:
                        // Pitches are appended without a duplicate check, so a pitch listed twice
                        // takes two slots in its group.
                        pitchInfoLeft.Add(info);
                        break;
                    //カーブ左下用
                    case PitchesVarietyType.Curve:
                    case PitchesVarietyType.Loop:
                    case PitchesVarietyType.Save:
                        pitchInfoLeftDown.Add(info);
                        break;
                    //フォーク、カットボール
                    case PitchesVarietyType.Fork:
                    case PitchesVarietyType.CruveSlash:
                    case PitchesVarietyType.CutBall:
                    case PitchesVarietyType.Split:
                    case PitchesVarietyType.TwoSeam:
                    case PitchesVarietyType.Circle:
                        // The down group is the same for both hands, so these cases match the Left
                        // branch exactly.
                        pitchInfoDown.Add(info);
                        break;
                    //ストレートシュートパーム右
                    case PitchesVarietyType.Straight:
                    case PitchesVarietyType.Sinker:
                    case PitchesVarietyType.Shoot:
                    case PitchesVarietyType.Palm:
                        pitchInfoRight.Add(info);
                        break;
                    //スクリュー、チェンジアップ
                    case PitchesVarietyType.ChangeUp:
                    case PitchesVarietyType.Screw:
                        pitchInfoRightDown.Add(info);
                        break;
                }
            }
            else if (type == RightAndLeft.Left)
            {
                switch (info.typeId)
                {
                    //スライダー右用
                    case PitchesVarietyType.Slider:
                    case PitchesVarietyType.Swing:
                    case PitchesVarietyType.Sweeper:
                        pitchInfoRight.Add(info);
                        break;
                    //カーブ右下用
                    case PitchesVarietyType.Curve:
                    case PitchesVarietyType.Loop:
                    case PitchesVarietyType.Save:
                        pitchInfoRightDown.Add(info);
                        break;
                    //フォーク、カットボール
                    case PitchesVarietyType.Fork:
                    case PitchesVarietyType.CruveSlash:
                    case PitchesVarietyType.CutBall:
                    case PitchesVarietyType.Split:
                    case PitchesVarietyType.TwoSeam:
                    case PitchesVarietyType.Circle:
                        pitchInfoDown.Add(info);
                        break;
                    //ストレートシュートパーム左
                    case PitchesVarietyType.Straight:
                    case PitchesVarietyType.Sinker:
                    case PitchesVarietyType.Shoot:
                    case PitchesVarietyType.Palm:
                        pitchInfoLeft.Add(info);
                        break;
                    //スクリュー、チェンジアップ
                    case PitchesVarietyType.ChangeUp:
                    case PitchesVarietyType.Screw:
                        pitchInfoLeftDown.Add(info);
                        break;
                }
            }
        }

        /// <summary>
        /// 適正が無い打順・守備位置の拡縮演出を止める。
        /// </summary>
        /// <param name="playerInfoExtends"></param>
        /// <param name="battingOrderAptitude"></param>
        /// <param name="level"></param>
        public void SetTypeOfFielderViewStopExpansion(PlayerInfoExtends playerInfoExtends, BattingOrderAptitude battingOrderAptitude, ReactionLevel level)
        {
            PlayerSpec spec = PlayerInfoExtends.GetPlayerSpec(playerInfoExtends.playerInfo);

            // Collects the sprites whose scale tween is to be removed. DeleteTweenScale removes
            // them all together at the end.
            List<UISprite> paramSprites = new List<UISprite>();
            if (PlayerInfoExtends.PlayerParamSum(battingOrderAptitude.top) <= 0)
            {
                paramSprites.Add(this.fielderDetail.orderLevelTop);
            }
            if (PlayerInfoExtends.PlayerParamSum(battingOrderAptitude.cleanup) <= 0)
            {
                paramSprites.Add(this.fielderDetail.orderLevelCleanup);
            }
            if (PlayerInfoExtends.PlayerParamSum(battingOrderAptitude.bottom) <= 0)
            {
                paramSprites.Add(this.fielderDetail.orderLevelBottom);
            }
            // Positions are tested on paramBase only, while batting orders are tested on the full
            // sum. A position with bonuses but a base of zero still loses its tween.
            if (level.firstBase.paramBase == 0)
            {
                paramSprites.Add(this.fielderDetail.position1B);
            }
            if (level.secondBase.paramBase == 0)
            {
                paramSprites.Add(this.fielderDetail.position2B);
            }
            if (level.thirdBase.paramBase == 0)
            {
                paramSprites.Add(this.fielderDetail.position3B);
            }
            if (level.shortBase.paramBase == 0)
            {
                paramSprites.Add(this.fielderDetail.positionSS);
            }
            if (level.outfield.paramBase == 0)
            {
                paramSprites.Add(this.fielderDetail.positionOF);
            }
            if (level.catcher.paramBase == 0)
            {
                paramSprites.Add(this.fielderDetail.positionC);
            }

            DeleteTweenScale(paramSprites);
        }

        /// <summary>
        /// Removes every TweenScale on each sprite, not only the first, because GetComponents
        /// returns all of them.
        /// </summary>
        private void DeleteTweenScale(List<UISprite> paramSprites)
        {
            foreach (UISprite paramSprite in paramSprites)
            {

                // Destroy is deferred until the end of the frame, so the tween components still
                // exist for the rest of this frame.
                TweenScale[] tweenScales = paramSprite.GetComponents<TweenScale>();
                foreach (var tweenScale in tweenScales)
                {
                    UnityEngine.Object.Destroy(tweenScale);
                }
            }
        }

        /// <summary>
        /// 能力値の無い球種の拡縮演出を止める
        /// </summary>
        /// <param name="playerInfoExtends"></param>
        public void SetTypeOfPitchViewStopExpansion(PlayerInfoExtends playerInfoExtends)
        {
            PlayerSpec spec = PlayerInfoExtends.GetPlayerSpec(playerInfoExtends.playerInfo);

            foreach (TypeOfPitchInfo info in playerInfoExtends.typeOfPtichInfoList)
            {
                // Pitches with a value of zero or less have their group's scale tween removed. The
                // event boost is not counted in this check.
                if (info.value <= 0)
                {

                    StopExpansionTween(info, spec.ThrowsType);
                    continue;
                }
            }
        }

        /// <summary>
        /// UISpriteから拡大縮小要素を取り除く
        /// </summary>
        /// <param name="info"></param>
        /// <param name="type"></param>
        public void StopExpansionTween(TypeOfPitchInfo info, RightAndLeft type)
        {
            // This must use the same hand-to-direction mapping as JournalTypeOfPitch, or the wrong
            // group would lose its tween. The tween is removed from every sprite in the group, not
            // only from the slot this pitch uses.
            List<UISprite> paramSprites = new List<UISprite>();
            if (type == RightAndLeft.Right)
            {
                switch (info.typeId)
                {
                    //スライダー左用
                    case PitchesVarietyType.Slider:
                    case PitchesVarietyType.Swing:
                    case PitchesVarietyType.Sweeper:
                        foreach (var data in pitcherDetail.typeOfPitcheisLeft)
                        {
                            paramSprites.Add(data.sprite);
                        }
                        break;
                    //カーブ左下用  
                    case PitchesVarietyType.Curve:
                    case PitchesVarietyType.Loop:
                    case PitchesVarietyType.Save:
                        foreach (var data in pitcherDetail.typeOfPitcheisLeftDown)
                        {
                            paramSprites.Add(data.sprite);
                        }
                        break;
                    //フォーク、カットボール
                    case PitchesVarietyType.Fork:
                    case PitchesVarietyType.CruveSlash:
                    case PitchesVarietyType.CutBall:
                    case PitchesVarietyType.Split:
                    case PitchesVarietyType.TwoSeam:
                    case PitchesVarietyType.Circle:
                        foreach (var data in pitcherDetail.typeOfPitcheisDown)
                        {
                            paramSprites.Add(data.sprite);
                        }
                        break;
                    //ストレートシュートパーム右 
                    case PitchesVarietyType.Straight:
                    case PitchesVarietyType.Sinker:
                    case PitchesVarietyType.Shoot:
                    case PitchesVarietyType.Palm:
                        foreach (var data in pitcherDetail.typeOfPitcheisRight)
                        {
                            paramSprites.Add(data.sprite);
                        }
                        break;
                    //スクリュー、チェンジアップ
                    case PitchesVarietyType.ChangeUp:
                    case PitchesVarietyType.Screw:
                        foreach (var data in pitcherDetail.typeOfPitcheisRightDown)
                        {
                            paramSprites.Add(data.sprite);
                        }
                        break;
                }
            }
            else if (type == RightAndLeft.Left)
            {
                switch (info.typeId)
                {
                    //スライダー右用
                    case PitchesVarietyType.Slider:
                    case PitchesVarietyType.Swing:
                    case PitchesVarietyType.Sweeper:
                        foreach (var data in pitcherDetail.typeOfPitcheisRight)
                        {
                            paramSprites.Add(data.sprite);
                        }
                        break;
                    //カーブ右下用  
                    case PitchesVarietyType.Curve:
                    case PitchesVarietyType.Loop:
                    case PitchesVarietyType.Save:
                        foreach (var data in pitcherDetail.typeOfPitcheisRightDown)
                        {
                            paramSprites.Add(data.sprite);
                        }
                        break;
                    //フォーク、カットボール
                    case PitchesVarietyType.Fork:
                    case PitchesVarietyType.CruveSlash:
                    case PitchesVarietyType.CutBall:
                    case PitchesVarietyType.Split:
                    case PitchesVarietyType.TwoSeam:
                    case PitchesVarietyType.Circle:
                        foreach (var data in pitcherDetail.typeOfPitcheisDown)
                        {
                            paramSprites.Add(data.sprite);
                        }
                        break;
                    //ストレートシュートパーム左 
                    case PitchesVarietyType.Straight:
                    case PitchesVarietyType.Sinker:
                    case PitchesVarietyType.Shoot:
                    case PitchesVarietyType.Palm:
                        foreach (var data in pitcherDetail.typeOfPitcheisLeft)
                        {
                            paramSprites.Add(data.sprite);
                        }
                        break;
                    //スクリュー、チェンジアップ
                    case PitchesVarietyType.ChangeUp:
                    case PitchesVarietyType.Screw:
                        foreach (var data in pitcherDetail.typeOfPitcheisLeftDown)
                        {
                            paramSprites.Add(data.sprite);
                        }
                        break;
                }
            }

            DeleteTweenScale(paramSprites);
        }

        /// <summary>
        /// Places one pitch into the first free slot of its direction group. The slot's label gets
        /// the pitch name, and its sprite gets a rank icon from GetPitchingParameterId of the
        /// value, plus eventPower when eventPowerBoost is true. It relies on the groups having been
        /// cleared and on pitches arriving strongest first.
        /// </summary>
        public void SetTypeOfPitchView(TypeOfPitchInfo info, RightAndLeft type, bool eventPowerBoost = false)
        {
            // Declared once for the whole call. Each case sets it only when boosting, so without
            // the boost it stays 0.
            int paramGameEventPower = 0;

            if (type == RightAndLeft.Right)
            {
                // This right-handed mapping must match the one in JournalTypeOfPitch and
                // StopExpansionTween.
                switch (info.typeId)
                {
                    //スライダー左用
                    case PitchesVarietyType.Slider:
                    case PitchesVarietyType.Swing:
                    case PitchesVarietyType.Sweeper:
                        {
                            foreach (var data in pitcherDetail.typeOfPitcheisLeft)
                            {
                                // A slot with a label already set counts as taken, and the pitch
                                // goes into the next free one. If every slot in the group is
                                // filled, the pitch is dropped.
                                if (data.label.text != string.Empty)
                                {
                                    continue;
                                }
                                // The name text comes from PlayerDefines.GetPitchesVariety for the
                                // pitch type. Writing it also marks this slot as taken for later
                                // pitches.
                                data.label.text = PlayerDefines.GetPitchesVariety(info.typeId);
                                if (eventPowerBoost)
                                {
                                    paramGameEventPower = info.eventPower;
                                }

                                // Example: value 60 and eventPower 10 with the boost look up
                                // GetPitchingParameterId(70). Without the boost, the lookup is
                                // GetPitchingParameterId(60).
                                SpriteLocation spriteLocation =
                                    paramIconStocker.GetSpriteLocation(
                                        CardDefines.GetPitchingParameterId(info.value + paramGameEventPower));
                                SpriteLocation.SetSprite(data.sprite, spriteLocation);

                                // The break leaves the slot loop after the first free slot, so one
                                // pitch never fills two slots.
                                break;
                            }
                        }
                        break;
                    //カーブ左下用  
                    case PitchesVarietyType.Curve:
                    case PitchesVarietyType.Loop:
                    case PitchesVarietyType.Save:
                        {
                            foreach (var data in pitcherDetail.typeOfPitcheisLeftDown)
                            {
                                if (data.label.text != string.Empty)
                                {
                                    continue;
                                }
                                data.label.text = PlayerDefines.GetPitchesVariety(info.typeId);
                                if (eventPowerBoost)
                                {
                                    paramGameEventPower = info.eventPower;
                                }

                                SpriteLocation spriteLocation =
                                    paramIconStocker.GetSpriteLocation(
                                        CardDefines.GetPitchingParameterId(info.value + paramGameEventPower));
                                SpriteLocation.SetSprite(data.sprite, spriteLocation);

                                break;
                            }
                        }
                        break;
                    //フォーク、カットボール
                    case PitchesVarietyType.Fork:
                    case PitchesVarietyType.CruveSlash:
                    case PitchesVarietyType.CutBall:
                    case PitchesVarietyType.Split:
                    case PitchesVarietyType.TwoSeam:
                    case PitchesVarietyType.Circle:
                        {
                            foreach (var data in pitcherDetail.typeOfPitcheisDown)
                            {
                                if (data.label.text != string.Empty)
                                {
                                    continue;
                                }
                                data.label.text = PlayerDefines.GetPitchesVariety(info.typeId);
                                if (eventPowerBoost)
                                {
                                    paramGameEventPower = info.eventPower;
                                }

                                SpriteLocation spriteLocation =
                                    paramIconStocker.GetSpriteLocation(
                                        CardDefines.GetPitchingParameterId(info.value + paramGameEventPower));
                                SpriteLocation.SetSprite(data.sprite, spriteLocation);

                                break;
                            }
                        }
                        break;
                    //ストレートシュートパーム右 
                    case PitchesVarietyType.Straight:
                    case PitchesVarietyType.Sinker:
                    case PitchesVarietyType.Shoot:
                    case PitchesVarietyType.Palm:
                        {
                            foreach (var data in pitcherDetail.typeOfPitcheisRight)
                            {
                                if (data.label.text != string.Empty)
                                {
                                    continue;
                                }
                                data.label.text = PlayerDefines.GetPitchesVariety(info.typeId);
                                if (eventPowerBoost)
                                {
                                    paramGameEventPower = info.eventPower;
                                }

                                SpriteLocation spriteLocation =
                                    paramIconStocker.GetSpriteLocation(
                                        CardDefines.GetPitchingParameterId(info.value + paramGameEventPower));
                                SpriteLocation.SetSprite(data.sprite, spriteLocation);

                                break;
                            }
                        }
                        break;
                    //スクリュー、チェンジアップ
                    case PitchesVarietyType.ChangeUp:
                    case PitchesVarietyType.Screw:
                        {
                            foreach (var data in pitcherDetail.typeOfPitcheisRightDown)
                            {
                                if (data.label.text != string.Empty)
                                {
                                    continue;
                                }
                                data.label.text = PlayerDefines.GetPitchesVariety(info.typeId);
                                if (eventPowerBoost)
                                {
                                    paramGameEventPower = info.eventPower;
                                }

                                SpriteLocation spriteLocation =
                                    paramIconStocker.GetSpriteLocation(
                                        CardDefines.GetPitchingParameterId(info.value + paramGameEventPower));
                                SpriteLocation.SetSprite(data.sprite, spriteLocation);

                                break;
                            }
                        }
                        break;
                }
            }
            else if (type == RightAndLeft.Left)
            {
                // Left-handed mirror: the slider family goes right, the curve family right-down,
                // the straight family left and the change-up family left-down. The down group is
                // the same as for a right-hander.
                switch (info.typeId)
                {
                    //スライダー右用
                    case PitchesVarietyType.Slider:
                    case PitchesVarietyType.Swing:
                    case PitchesVarietyType.Sweeper:
                        {
                            foreach (var data in pitcherDetail.typeOfPitcheisRight)
                            {
                                if (data.label.text != string.Empty)
                                {
                                    continue;
                                }
                                data.label.text = PlayerDefines.GetPitchesVariety(info.typeId);
                                if (eventPowerBoost)
                                {
                                    paramGameEventPower = info.eventPower;
                                }

                                SpriteLocation spriteLocation =
                                    paramIconStocker.GetSpriteLocation(
                                        CardDefines.GetPitchingParameterId(info.value + paramGameEventPower));
                                SpriteLocation.SetSprite(data.sprite, spriteLocation);

                                break;
                            }
                        }
                        break;
                    //カーブ右下用  
                    case PitchesVarietyType.Curve:
                    case PitchesVarietyType.Loop:
                    case PitchesVarietyType.Save:
                        {
                            foreach (var data in pitcherDetail.typeOfPitcheisRightDown)
                            {
                                if (data.label.text != string.Empty)
                                {
                                    continue;
                                }
                                data.label.text = PlayerDefines.GetPitchesVariety(info.typeId);
                                if (eventPowerBoost)
                                {
                                    paramGameEventPower = info.eventPower;
                                }

                                SpriteLocation spriteLocation =
                                    paramIconStocker.GetSpriteLocation(
                                        CardDefines.GetPitchingParameterId(info.value + paramGameEventPower));
                                SpriteLocation.SetSprite(data.sprite, spriteLocation);

                                break;
                            }
                        }
                        break;
                    //フォーク、カットボール
                    case PitchesVarietyType.Fork:
                    case PitchesVarietyType.CruveSlash:
                    case PitchesVarietyType.CutBall:
                    case PitchesVarietyType.Split:
                    case PitchesVarietyType.TwoSeam:
                    case PitchesVarietyType.Circle:
                        {
                            foreach (var data in pitcherDetail.typeOfPitcheisDown)
                            {
                                if (data.label.text != string.Empty)
                                {
                                    continue;
                                }
                                data.label.text = PlayerDefines.GetPitchesVariety(info.typeId);
                                if (eventPowerBoost)
                                {
                                    paramGameEventPower = info.eventPower;
                                }

                                SpriteLocation spriteLocation =
                                    paramIconStocker.GetSpriteLocation(
                                        CardDefines.GetPitchingParameterId(info.value + paramGameEventPower));
                                SpriteLocation.SetSprite(data.sprite, spriteLocation);

                                break;
                            }
                        }
                        break;
                    //ストレートシュートパーム左 
                    case PitchesVarietyType.Straight:
                    case PitchesVarietyType.Sinker:
                    case PitchesVarietyType.Shoot:
                    case PitchesVarietyType.Palm:
                        {
                            foreach (var data in pitcherDetail.typeOfPitcheisLeft)
                            {
                                if (data.label.text != string.Empty)
                                {
                                    continue;
                                }
                                data.label.text = PlayerDefines.GetPitchesVariety(info.typeId);
                                if (eventPowerBoost)
                                {
                                    paramGameEventPower = info.eventPower;
                                }

                                SpriteLocation spriteLocation =
                                    paramIconStocker.GetSpriteLocation(
                                        CardDefines.GetPitchingParameterId(info.value + paramGameEventPower));
                                SpriteLocation.SetSprite(data.sprite, spriteLocation);

                                break;
                            }
                        }
                        break;
                    //スクリュー、チェンジアップ
                    case PitchesVarietyType.ChangeUp:
                    case PitchesVarietyType.Screw:
                        {
                            foreach (var data in pitcherDetail.typeOfPitcheisLeftDown)
                            {
                                if (data.label.text != string.Empty)
                                {
                                    continue;
                                }
                                data.label.text = PlayerDefines.GetPitchesVariety(info.typeId);
                                if (eventPowerBoost)
                                {
                                    paramGameEventPower = info.eventPower;
                                }

                                SpriteLocation spriteLocation =
                                    paramIconStocker.GetSpriteLocation(
                                        CardDefines.GetPitchingParameterId(info.value + paramGameEventPower));
                                SpriteLocation.SetSprite(data.sprite, spriteLocation);

                                break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 人気度を区間ごとに分けて、スライダー用の0～1の値に変換して返す関数
        /// </summary>
        /// <param name="poplularity"></param>
        /// <returns></returns>
        private float GetPopularitySliderValue(int poplularity)
        {
            // WorkMax becomes the upper bound of the band that contains the popularity, and it is
            // used as the divisor.
            int WorkMax = 0;
            int dispValue = poplularity;
            // Negative popularity and zero both give an empty slider.
            if (dispValue < 0)
            {
                return 0;
            }

            // Each popularity band fills the slider up to its own upper bound, so the slider
            // restarts at every band. Example: 100 falls in the 50–149 band and gives 100/149 ≈
            // 0.67, while 150 gives 150/249 ≈ 0.60. Values of 1000 and above are clamped to 1.0.
            if (poplularity < 50)
            {
                // The bands end at 49, 149, 249, 349, 499, 649, 799 and 999. Popularity 49 gives
                // 49/49 = 1.0, and 50 drops to 50/149, about 0.34.
                WorkMax = 49;
            }
            else if (poplularity < 150)
            {
                WorkMax = 149;
            }
            else if (poplularity < 250)
            {
                WorkMax = 249;
            }
            else if (poplularity < 350)
            {
                WorkMax = 349;
            }
            else if (poplularity < 500)
            {
                WorkMax = 499;
            }
            else if (poplularity < 650)
            {
                WorkMax = 649;
            }
            else if (poplularity < 800)
            {
                WorkMax = 799;
            }
            else if (poplularity < 1000)
            {
                WorkMax = 999;
            }
            else
            {
                dispValue = 1000;
                WorkMax = 1000;
            }

            if (WorkMax == 0)
            {
                return 0;
            }

            if (dispValue == 0)
            {
                return 0;
            }
            // Integer division would give 0, so both values are cast to float first.
            return ((float)dispValue) / ((float)WorkMax);
        }

        /// <summary>
        /// パワー総合値表示の有効無効設定
        /// </summary>
        /// <param name="enable"></param>
        public void SetActiveTotalPower(bool enable)
        {
            // totalPowerLabel is used without a null check here, although SetViewData checks it.
            Transform parent = totalPowerLabel.transform.parent;

            // 本来であればtotalPowerLabelは有効にしておきたいが、テクスチャに設定されているタグが"UI"ではない関係で表示されない為、親を無効化/有効化で対応
            if (parent != null)
            {
                // The parent is toggled instead of the label, so every sibling under that parent
                // is shown or hidden along with it.
                parent.gameObject.SetActive(enable);
            }
        }
        #endregion

        /// <summary>能力値の表示に使われるオブジェクトをまとめたクラス</summary>
        [System.Serializable]
        public class CapabilityValues
        {
            /// <summary>
            /// The rank icon for each parameter row, set from GetBasicParamerterRank. It uses the
            /// same row index as paramertersSum.
            /// </summary>
            public List<UISprite> paramerters;

            /// <summary>能力値の数値（スペック詳細を表示しない場合）</summary>
            public List<UILabel> paramertersSum;

            /// <summary>能力値の数値（スペック詳細を表示した場合）</summary>
            public List<UILabel> paramertersSumDiff;

            /// <summary>能力値の変化量の文字列</summary>
            public List<PropertyReference> paramertersDifference;

            /// <summary>投手の傍ラベル</summary>
            public List<PropertyReference> pitcherLabels;

            /// <summary>野手の傍ラベル</summary>
            public List<PropertyReference> fielderLabels;

            /// <summary>
            /// One stacked gauge per parameter row, filled by SetGageView with cumulative end
            /// points.
            /// </summary>
            public List<ParamerterGage> paramerterGages;

            /// <summary>
            /// The adjustment labels for each row. This list may be shorter than the other row
            /// lists, and rows past its end get no adjustment labels.
            /// </summary>
            public List<ParamerterupDetail> parameterupDetail;

            /// <summary>
            /// The popularity rank icon, chosen through GetPopularityId.
            /// </summary>
            public UISprite popularity;
            /// <summary>
            /// Optional. Its fill comes from GetPopularitySliderValue.
            /// </summary>
            public UISlider popularitySlider;

            /// <summary>
            /// Optional. Shows the raw popularity number.
            /// </summary>
            public UILabel popularityLabel;

            /// <summary>
            /// Set from spec.GetFullKanaName.
            /// </summary>
            public PropertyReference kana;

            public PropertyReference name;
            public PropertyReference handedness;
            /// <summary>
            /// Also used in Awake to find the sibling named Label_Age.
            /// </summary>
            public PropertyReference barthDay;
            public PropertyReference town;


            /// <summary>
            /// Candidate slots for the player picture. SetViewData activates only the slot indexed
            /// by BigImagePosition, or slot 0 when the image was not found.
            /// </summary>
            public UITexture[] BackgroundTexture;


            /// <summary>スキルの表示</summary>
            public List<SkillDetail> SkillDetails;

            /// <summary>ゲームイベント情報の表示</summary>
            public SpEffectGroup SpEffect;


            /// <summary>ゲームイベント情報</summary>
            [System.Serializable]
            public class SpEffectGroup
            {
                /// <summary>ゲームイベント情報の親オブジェクト</summary>
                public GameObject Root;

                /// <summary>ゲームイベント名</summary>
                public UILabel[] EventName;

                /// <summary>能力値補正の表示領域</summary>
                public GameObject[] AbilityArea;

                /// <summary>能力値補正のラベル</summary>
                public UILabel[] AbilityLabel;

                /// <summary>応援ポイント補正の表示領域</summary>
                public GameObject[] PointArea;

                /// <summary>応援ポイント補正のラベル</summary>
                public UILabel[] PointLabel;

                /// <summary>情報ボタン</summary>
                public UIButton InfoButton;
            }
        }

        /// <summary>スキル枠の表示</summary>
        [System.Serializable]
        public class SkillDetail
        {
            /// <summary>スロットの見出し</summary>
            public GameObject caption = null;

            /// <summary> スキルの効果表示 </summary>
            public List<SkillEffectLabel> effectLabel;

            /// <summary>スキル名 </summary>
            public UILabel skillName;

            /// <summary>スキルのアイコン表示</summary>
            public SkillSlotUtility.SkillItem icon;

            /// <summary>ロック表示</summary>
            public UILabel lockMess;
        }

        /// <summary>スキル効果ラベルの設定 </summary>
        [System.Serializable]
        public class SkillEffectLabel
        {
            /// <summary>
            /// The effect name label. When it is null, the effect routines skip the effect without
            /// using up the label.
            /// </summary>
            public UILabel name;
            /// <summary>
            /// The effect value or rank text. When it is null, the name is still written but the
            /// label index does not move on.
            /// </summary>
            public UILabel param;
        }

        /// <summary>
        /// Widgets of the pitcher layout. Its five typeOfPitcheis lists are the direction groups
        /// that the pitch routines clear, fill and strip of tweens.
        /// </summary>
        [System.Serializable]
        public class PitcherDetail
        {
            /// <summary>投手用オブジェクトの親階層</summary>
            public PropertyReference parent;

            /// <summary>最速球速</summary>
            public PropertyReference maxSpeed;

            /// <summary>
            /// 球種表示_左
            /// </summary>
            public List<TypeOfPitcheViewData> typeOfPitcheisLeft;

            /// <summary>
            /// 球種表示_左下
            /// </summary>
            public List<TypeOfPitcheViewData> typeOfPitcheisLeftDown;

            /// <summary>
            /// 球種表示_右
            /// </summary>
            public List<TypeOfPitcheViewData> typeOfPitcheisRight;

            /// <summary>
            /// 球種表示_右下
            /// </summary>
            public List<TypeOfPitcheViewData> typeOfPitcheisRightDown;

            /// <summary>
            /// 球種表示_下
            /// </summary>
            public List<TypeOfPitcheViewData> typeOfPitcheisDown;

            /// <summary>
            /// The pitcher's three stat rows. Its parent is switched on or off opposite the fielder
            /// stats.
            /// </summary>
            public PlayerStats stats;


            /// <summary>先発適正の画像</summary>
            public UISprite pitchingLevelStarter;

            /// <summary>中継ぎ適正の画像</summary>
            public UISprite pitchingLevelMiddle;

            /// <summary>セットアッパー適正の画像</summary>
            public UISprite pitchingLevelSetupper;

            /// <summary>クローザー適正の画像</summary>
            public UISprite pitchingLevelCloser;
        }

        /// <summary>球種表示用のラベルと画像</summary>
        [System.Serializable]
        public class TypeOfPitcheViewData
        {
            /// <summary>
            /// An empty text marks this slot as free for SetTypeOfPitchView.
            /// </summary>
            public UILabel label;
            /// <summary>
            /// The rank icon for the pitch. ClearTypeOfPitchView clears it together with the label.
            /// </summary>
            public UISprite sprite;
        }

        /// <summary>野手詳細用のクラス</summary>
        [System.Serializable]
        public class FielderDetail
        {
            /// <summary>野手用オブジェクトの親階層</summary>
            public PropertyReference parent;

            /// <summary>打順_上位打線タイプ</summary>
            public UISprite orderLevelTop;
            /// <summary>打順_クリーンナップタイプ</summary>
            public UISprite orderLevelCleanup;
            /// <summary>打順_下位打線タイプ</summary>
            public UISprite orderLevelBottom;

            /// <summary>守備指数_ファースト</summary>
            public UISprite position1B;
            /// <summary>守備指数_セカンド</summary>
            public UISprite position2B;
            /// <summary>守備指数_サード</summary>
            public UISprite position3B;
            /// <summary>
            /// The shortstop defence icon, tested against MainPositionType.Shortstop.
            /// </summary>
            public UISprite positionSS;
            /// <summary>
            /// The outfield defence icon, tested against MainPositionType.Outfielder.
            /// </summary>
            public UISprite positionOF;
            /// <summary>
            /// The catcher defence icon, tested against MainPositionType.Catcher.
            /// </summary>
            public UISprite positionC;


            /// <summary>
            /// The fielder's three stat rows, filled with eight, eight and seven strings
            /// respectively.
            /// </summary>
            public PlayerStats stats;
        }

        /// <summary>
        /// Each field receives a cumulative end point from SetGageView, in the order base, skill,
        /// study, other, events. Only other may be left unassigned.
        /// </summary>
        [System.Serializable]
        public class ParamerterGage
        {
            /// <summary>能力値ゲージの値_ベース値</summary>
            public PropertyReference paramBase;

            /// <summary>能力値ゲージの値_スキル値</summary>
            public PropertyReference skill;

            /// <summary>能力値ゲージの値_海外留学</summary>
            public PropertyReference study;

            /// <summary>能力値ゲージの値_イベント値</summary>
            public PropertyReference events;

            /// <summary>能力値ゲージの値_調整値</summary>
            public PropertyReference other;
        }

        /// <summary>
        /// Each label is optional and shows a signed value, or a hyphen when the value is zero.
        /// </summary>
        [System.Serializable]
        public class ParamerterupDetail
        {
            /// <summary>ボーナス値表示_スキルパワー</summary>
            public UILabel skill;

            /// <summary>ボーナス値表示_留学パワー</summary>
            public UILabel study;

            /// <summary>ボーナス値表示_記念パワー</summary>
            public UILabel events;

            /// <summary>ボーナス値表示_調整パワー</summary>
            public UILabel other;
        }

        /// <summary>
        /// Each row is a list of PropertyReference that SetPlayerStats writes in order, stopping at
        /// the end of the supplied strings.
        /// </summary>
        [System.Serializable]
        public class PlayerStats
        {
            /// <summary>成績関係の要素をまとめて入れる親フォルダ</summary>
            public GameObject parent;

            /// <summary>実際のシーズンの成績</summary>
            public List<PropertyReference> realRecord;

            /// <summary>YTOのシーズンの成績</summary>
            public List<PropertyReference> YTORecord;

            /// <summary>現行年度の成績</summary>
            public List<PropertyReference> latestRecord;
        }

        /// <summary>バイオリズム</summary>
        [System.Serializable]
        public class Biorhythm
        {
            public List<UISprite> conditions;

            public PropertyReference line;
        }

        /// <summary>
        /// Groups the widgets of a study-abroad display: a parent object, the league name, a type
        /// label, a background sprite and its colour.
        /// </summary>
        [System.Serializable]
        public class StudyAbroadParameter
        {
            /// <summary>留学表示を格納する親オブジェクト</summary>
            public GameObject studyObject;

            /// <summary>留学先名</summary>
            public UILabel leagueName;

            /// <summary>海外、国内、育成かのラベル</summary>
            public UILabel typeLabel;

            /// <summary>背景画像</summary>
            public UISprite BG;

            /// <summary>背景色</summary>
            public Color BGColor;
        }
    }
}
