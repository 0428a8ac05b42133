/*
 * Turns event effect data into on-screen text and images, and drives the coroutine playback of
 * event dialogue and special event scenes. The effect helpers walk each detail of an
 * EventEffectSet in two passes. The first pass describes the target: an item, a player, a player
 * group or a discount currency. The second describes the effect value, either by appending strings
 * to a caption list or by setting the text wildcards that the secretary dialogue is built from.
 * The playback coroutines share the secretaryPanel field, speakCount, currentEvent and SkipMode:
 * CoSpeakSlide creates the panel on demand and then polls it through CoWaitForSecretaryPanel,
 * while CoSceneSlide sends currentEvent to at most one scene coroutine, chosen by its specific
 * operation.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Event;
using CommonDefine = Zentenix.Define.CommonDefine;

/** イベント再生クラスの関数定義ファイル */
namespace Zentenix
{
    public partial class EventPlayerSceneWorker : SceneWorker, ICueReceiver<EventPlayerCue>
    {
        //------------------------------------------------------
#region 施策効果テキスト情報取得

        // エフェクト説明用の文字列リストを生成する
        public static void CreateEffectCaption(EventEffectSet effect, string endTime, out List<string> EffectList)
        {
            // The list is positional: entry 0 holds the end time, then each detail appends a
            // target entry followed by an effect label and an effect value.
            EffectList = new List<string>();

            // A null or empty end time falls back to the literal "00:00:00", so entry 0 is always
            // filled when a list is returned.
            if(!string.IsNullOrEmpty(endTime)) {
                EffectList.Add(endTime);
            }
            else
            {
                EffectList.Add("00:00:00");
            }

            // If the effect has no details, the result is just the single time entry.
            foreach (EventEffectDetail detail in effect.detail)
            {
                PlayerSpec player = null;

                // ■施策効果対象キャプションの登録
                switch ((EffectDetailType)detail.type)
                {
                    // Dummy and Item add a blank placeholder rather than nothing, so the target
                    // position in the list is still taken for this detail.
                    case EffectDetailType.Dummy:
                    case EffectDetailType.Item:
                        // アイテム取得の場合はタイトルに表示しているので省略
                        EffectList.Add(" ");
                        break;

                    case EffectDetailType.Player:
                        // Player ids go in the first argument, cast to int, with 0 as the second;
                        // OriginalPlayer in the next case swaps this, passing 0 first and the full
                        // long id second.
                        EffectList.Add("(" + GetPlayerFullName((int)(detail.id), 0, out player) + ")");
                        break;

                    case EffectDetailType.OriginalPlayer:
                        EffectList.Add("(" + GetPlayerFullName(0, detail.id, out player) + ")");
                        break;

                    case EffectDetailType.PlayerGroup:
                        {
                            // プレイヤを複数指定する一連のキーを、テキスト会話に変換
                            string targetGroupText;
                            // The id is first tried as a named group key. Ids missing from the
                            // table but at 100 or above are read as a hometown value offset by
                            // 100, so id 103 gives hometown value 3, which is wrapped between the
                            // two hometown text fragments.
                            if (playerGroupTextTable.TryGetValue((EffectDetailPlayerGroupType)((int)(detail.id)), out targetGroupText))
                            {
                                // メニューなどで使われている名称表記
                                targetGroupText = MonoBehaviourSingleton<TextManager>.Instance.GetText(targetGroupText);
                            }
                            else if (detail.id >= 100)
                            {
                                // 100：北海道・東北
                                long hometown = detail.id - 100;
                                string hometownName = Zentenix.Define.Player.PlayerDefines.GetHometown((CommonDefine.HometownType)(int)hometown);
                                // メニューなどで使われている名称表記「北海道・東北　出身」
                                targetGroupText =
                                    MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_EFFECT_TEAM_HOMETOWN1) +
                                    hometownName +
                                    MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_EFFECT_TEAM_HOMETOWN2);
                            }
                            else
                            {
                                // target_kindに続いての出身地域を表す数値は、今のところHometownTypeと同じ
                                // ゲームで使用していないのでここには到達しないはず
                            }
                            EffectList.Add("(" + targetGroupText + ")");
                        }
                        break;

                    // 期間限定値引き
                    case EffectDetailType.Discount:
                        {
                            // Only the YP and MP discount ids add a target entry; any other id
                            // adds nothing here, which leaves this detail one entry short.
                            switch ((EffectDetailDiscountType)((int)detail.id))
                            {
                                case EffectDetailDiscountType.YP:
                                    EffectList.Add("(" + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_PARAMETER_YP) + ")");
                                    break;
                                case EffectDetailDiscountType.MP:
                                    EffectList.Add("(" + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_PARAMETER_MP) + ")");
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;

                    // Any other detail type gets a blank placeholder, as Item does.
                    default:
                        EffectList.Add(" ");
                        break;
                }


                // ■施策効果キャプションの登録
                switch ((CommonDefine.EffectType)effect.type)
                {
                    // Every case in this switch except FLASH_RATE appends exactly two entries, a
                    // label and then a value. effect.type is the same for every detail, so each
                    // iteration takes the same case and only detail.value differs.
                    case CommonDefine.EffectType.BATTING_LINKAGE:
                        EffectList.Add(MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_EFFECT_BATTING_CONNECTION));
                        // The ranker buckets value[0] into a rank that indexes effectTextTable,
                        // and the entry found there is then resolved as text. The dialogue path
                        // below feeds the same ranker into GetCloudlyValue instead.
                        EffectList.Add(MonoBehaviourSingleton<TextManager>.Instance.GetText(effectTextTable[battingLinkageCloudyRanker.Rank(detail.value[0])]));
                        break;

                    case CommonDefine.EffectType.BATTERY_FIT:
                        EffectList.Add(MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_EFFECT_BATTERY_CONNECTION));
                        EffectList.Add(MonoBehaviourSingleton<TextManager>.Instance.GetText(effectTextTable[batteryFitCloudyRanker.Rank(detail.value[0])]));
                        break;

                    case CommonDefine.EffectType.TENSION_LEVEL:
                        EffectList.Add(MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_EFFECT_TUNING));
                        // The raw tension value is placed into a text template through the Value4
                        // wildcard instead of being appended as a bare number.
                        EffectList.Add(MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_TENSION_RANK_WC, new Dictionary<TextWildCard, string>() { { TextWildCard.Value4, "" + detail.value[0] } }));
                        break;

                    case CommonDefine.EffectType.AUDIENCE:
                        EffectList.Add(MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_EFFECT_GALLERY));
                        // Concatenating with "" turns the number into text before the unit suffix
                        // is joined; a value of 500 reads as "500" followed by the person-count
                        // text.
                        EffectList.Add("" + detail.value[0] + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_PARAMETER_PERSON));
                        break;

                    case CommonDefine.EffectType.TEAM_POPULARITY:
                        EffectList.Add(MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_EFFECT_TEAM_POPULAR));
                        // Team popularity shows the vague value from GetCloudlyValue for the
                        // ranked number, not an effectTextTable entry as BATTING_LINKAGE does.
                        EffectList.Add(GetCloudlyValue(teamPopularityCloudyRanker.Rank(detail.value[0])));
                        break;

                    case CommonDefine.EffectType.MANPOWER_PERCENT:
                        EffectList.Add(MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_EFFECT_MAN_POWER_LIMIT));
                        EffectList.Add("" + detail.value[0] + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_PERCENT));
                        break;

                    case CommonDefine.EffectType.FAN_PERCENT:
                        EffectList.Add(MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_EFFECT_FANCLUB_MEMBER));
                        EffectList.Add("" + detail.value[0] + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_PERCENT));
                        break;

                    case CommonDefine.EffectType.FLASH_RATE:
                        // FLASH_RATE throws away everything built so far and hands back a null
                        // list at once, so a caller can receive null from this method and no later
                        // detail is processed.
                        EffectList = null;
                        return;

                    case CommonDefine.EffectType.BUILDING_DISCOUNT:
                        EffectList.Add(MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_EFFECT_BUILDING_DISCOUNT));
                        EffectList.Add("" + detail.value[0] + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_PERCENT));
                        break;

                    // Unlisted effect types get a blank label and the generic value text, which
                    // keeps the two-entry shape.
                    default:
                        EffectList.Add(" ");
                        EffectList.Add(MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_EFFECT_VALUE));
                        break;
                }

                // 施策キャプション用のテキストが未定義ならデフォルトの文字列を入れる
                if (EffectList.Count < 4) {
                    // The check counts the whole list, not the entries of this detail. For
                    // example, time (1) plus a Discount with an unknown id (0) plus AUDIENCE (2)
                    // gives 3 entries, so one default value is added to reach 4. From then on the
                    // count is already 4 or more, so no later detail gets padding.
                    EffectList.Add(MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_EFFECT_VALUE));
                }
            }
        }

        /**
         * 施策のキャプション
         * @param   effect  施策
         */
        private void AddEffectSerif(SecretaryPanel secretary, EventEffectSet effect)
        {
            // 終了日時の設定
            if (!string.IsNullOrEmpty(effect.endTime))
            {
                // With no end time, this method does not touch Value11.
                SetWildCard(TextWildCard.Value11, effect.endTime);
            }

            // 施策の対象となるもののベース文章
            foreach(EventEffectDetail detail in effect.detail)
            {
                PlayerSpec player = null;

                // ■施策効果対象会話の登録
                switch ((EffectDetailType)detail.type)
                {
                    // 施策効果用アイテムセット
                    case EffectDetailType.Item:
                        // Item details put the item name in Value16 and the first value, as text,
                        // in Value17.
                        SetWildCard(TextWildCard.Value16, GetItemName((int)detail.id));
                        SetWildCard(TextWildCard.Value17, "" + detail.value[0]);
                        break;

                    case EffectDetailType.Player:
                        // Both player kinds write the name to Value12, the same wildcard that a
                        // group description uses, so the target name sits in one place whatever
                        // way the target was given.
                        SetWildCard(TextWildCard.Value12, GetPlayerFullName((int)(detail.id), 0, out player));
                        break;

                    case EffectDetailType.OriginalPlayer:
                        SetWildCard(TextWildCard.Value12, GetPlayerFullName(0, detail.id, out player));
                        break;

                    case EffectDetailType.PlayerGroup:
                        // プレイヤを複数指定する一連のキーを、テキスト会話に変換
                        string targetGroupText;
                        // Group resolution works as in CreateEffectCaption but goes through the
                        // instance GetText. For example, id 105 becomes hometown value 5.
                        if (playerGroupTextTable.TryGetValue((EffectDetailPlayerGroupType)((int)(detail.id)), out targetGroupText))
                        {
                            // メニューなどで使われている名称表記
                            targetGroupText = GetText(targetGroupText);
                        }
                        else if (detail.id >= 100)
                        {
                            // 100：北海道・東北
                            long hometown = detail.id - 100;
                            string hometownName = Zentenix.Define.Player.PlayerDefines.GetHometown((CommonDefine.HometownType)(int)hometown);
                            // メニューなどで使われている名称表記「北海道・東北　出身」
                            targetGroupText = GetText(TextId.EVENT_EFFECT_TEAM_HOMETOWN1) + hometownName + GetText(TextId.EVENT_EFFECT_TEAM_HOMETOWN2);
                        }
                        else
                        {
                            // target_kindに続いての出身地域を表す数値は、今のところHometownTypeと同じ
                            // ゲームで使用していないのでここには到達しないはず
                        }
                        // Value12 is written even when neither branch above matched.
                        SetWildCard(TextWildCard.Value12, targetGroupText);
                        break;

                    // 期間限定値引き
                    case EffectDetailType.Discount:
                        {
                            // Discount details put the currency name in Value14 only for YP or MP
                            // ids; other ids leave Value14 as it was.
                            switch ((EffectDetailDiscountType)((int)detail.id))
                            {
                                case EffectDetailDiscountType.YP:
                                    SetWildCard(TextWildCard.Value14, GetText(TextId.COMM_PARAMETER_YP));
                                    break;
                                case EffectDetailDiscountType.MP:
                                    SetWildCard(TextWildCard.Value14, GetText(TextId.COMM_PARAMETER_MP));
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;

                    default:
                        break;
                }


                // ■施策効果会話の登録
                switch ((CommonDefine.EffectType)effect.type)
                {
                    // PLAYER_PARAMETER reads two values: value[0] selects the parameter type whose
                    // name goes to Value3, and value[1] is the amount written to Value4.
                    case CommonDefine.EffectType.PLAYER_PARAMETER:
                        {
                            string msg = string.Empty;
                            string parameterText;
                            CommonDefine.PlayerParamType playerParam = (CommonDefine.PlayerParamType)(detail.value[0]);
                            if (playerParamTextTable.TryGetValue(playerParam, out parameterText))
                            {
                                msg = GetText(parameterText);
                            }
                            if (string.IsNullOrEmpty(msg))
                            {
                                // continue skips the rest of this iteration, including adding a
                                // dialogue entry. A parameter type with no text entry therefore
                                // produces no line for this detail, while later details still run.
                                continue;
                            }
                            SetWildCard(TextWildCard.Value3, msg);
                            SetWildCard(TextWildCard.Value4, "" + detail.value[1]);
                        }
                        break;

                    case CommonDefine.EffectType.PLAYER_RARITY:
                        SetWildCard(TextWildCard.Value4, "" + detail.value[0]);
                        break;

                    case CommonDefine.EffectType.BATTING_ORDER:
                        {
                            string msg = string.Empty;
                            // value[0] picks the batting-order text: 1, 2 and 3 map to three order
                            // texts, and any other value leaves msg empty, so Value8 is set to an
                            // empty string.
                            switch (detail.value[0])
                            {
                                case 1:
                                    msg = GetText(TextId.COMM_BATTING_HIGHER);
                                    break;
                                case 2:
                                    msg = GetText(TextId.COMM_BATTING_CLEANUP);
                                    break;
                                case 3:
                                    msg = GetText(TextId.COMM_BATTING_LOWER);
                                    break;
                                default:
                                    break;
                            }
                            SetWildCard(TextWildCard.Value8, msg);
                        }
                        break;

                    case CommonDefine.EffectType.FIELDING_ORDER:
                        {
                            string msg = string.Empty;
                            // The fielding text id comes from fieldingSenseTextTable keyed by
                            // value[0] and is resolved with GetText before it goes to Value9.
                            fieldingSenseTextTable.TryGetValue((EffectDetailFieldingValueType)(detail.value[0]), out msg);
                            SetWildCard(TextWildCard.Value9, GetText(msg));
                        }
                        break;

                    case CommonDefine.EffectType.BREAKINGBALL_VALUE:
                        {
                            // The breaking-ball name comes straight from PlayerDefines, with no
                            // text-table lookup.
                            string msg = PlayerDefines.GetPitchesVariety((PitchesVarietyType)(detail.value[0]));
                            SetWildCard(TextWildCard.Value10, msg);
                        }
                        break;

                    case CommonDefine.EffectType.BATTING_LINKAGE:
                        // Batting linkage, battery fit, player popularity and flash rate all write
                        // Value13. An effect set has one type, so only one of them writes it per
                        // call.
                        SetWildCard(TextWildCard.Value13, GetCloudlyValue(battingLinkageCloudyRanker.Rank(detail.value[0])));
                        break;

                    case CommonDefine.EffectType.BATTERY_FIT:
                        SetWildCard(TextWildCard.Value13, GetCloudlyValue(batteryFitCloudyRanker.Rank(detail.value[0])));
                        break;

                    // These four effect kinds all write the raw first value to Value4.
                    case CommonDefine.EffectType.FATIGUE_HEAL:
                    case CommonDefine.EffectType.TENSION_LEVEL:
                    case CommonDefine.EffectType.OPW_HEAL:
                    case CommonDefine.EffectType.AUDIENCE:
                        SetWildCard(TextWildCard.Value4, "" + detail.value[0]);
                        break;

                    case CommonDefine.EffectType.TEAM_POPULARITY:
                        // Team popularity writes its ranked vague value to Value5, the same
                        // wildcard the percent effects below use.
                        SetWildCard(TextWildCard.Value5, GetCloudlyValue(teamPopularityCloudyRanker.Rank(detail.value[0])));
                        break;

                    case CommonDefine.EffectType.MANPOWER_PERCENT:
                    case CommonDefine.EffectType.MP_HEAL:
                    case CommonDefine.EffectType.FAN_PERCENT:
                        // Percent effects add the percent text: value 20 becomes "20" plus the
                        // percent suffix in Value5, while building discount uses Value15 instead.
                        SetWildCard(TextWildCard.Value5, "" + detail.value[0] + GetText(TextId.COMM_PERCENT));
                        break;

                    case CommonDefine.EffectType.BUILDING_DISCOUNT:
                        SetWildCard(TextWildCard.Value15, "" + detail.value[0] + GetText(TextId.COMM_PERCENT));
                        break;

                    case CommonDefine.EffectType.PLAYER_POPULARITY:
                        SetWildCard(TextWildCard.Value13, GetCloudlyValue(playerPopularityCloudyRanker.Rank(detail.value[0])));
                        break;

                    case CommonDefine.EffectType.FLASH_RATE:
                        SetWildCard(TextWildCard.Value13, GetCloudlyValue(flashRateCloudyRanker.Rank(detail.value[0])));
                        break;

                    // プレイヤ側のSetWildCard(TextWildCard.Value12で名称が設定される
                    default:
                        break;
                }

                // 施策効果の処理
                // 施策に応じて変更される会話パラメータを見て、会話テキストを生成
                SecretarySerif serifSet;
                // The serif is looked up and converted only after all wildcards for this detail
                // are set, and one dialogue entry is added per detail that reaches this point. An
                // effect type missing from the table adds a fixed error line instead.
                if (!effectSecretarySerifTable.TryGetValue((CommonDefine.EffectType)effect.type, out serifSet))
                {
                    // 施策効果の会話IDが登録されていない場合はエラー表示

                    // 奇数行：タイトル
                    secretaryPanel.AddEventSerif("施設イベントが表示できません");
                }
                else
                {
                    // テキスト表示データの作成
                    SecretarySerifSet[] newSerifs = ConvertEventSerif((int)serifSet);
                    secretaryPanel.AddEventSerif(newSerifs);
                }
            }
        }

        /**
         * 施策効果タイプから、施策トップ絵を選出する
         * @924(AE施策イベント対応：トップ絵)
         */
        private EffectImage SelectEffectImage(EventEffectSet effect)
        {
            // Dummy is the result for any effect type not listed below, including unknown values
            // coming from data.
            EffectImage ret = EffectImage.Dummy;

            // The image depends only on the effect type, never on details or values, so all
            // effects of one type share one top image.
            switch ((CommonDefine.EffectType)effect.type)
            {
                case CommonDefine.EffectType.ITEM:
                    ret = EffectImage.GetItem;		// アイテム取得
                    break;
                case CommonDefine.EffectType.PLAYER_PARAMETER:
                    ret = EffectImage.PlayerParameter;
                    break;
                case CommonDefine.EffectType.PLAYER_RARITY:
                    ret = EffectImage.PlayerRarityUp;
                    break;
                case CommonDefine.EffectType.BATTING_ORDER:
                    ret = EffectImage.BattingOrderSence;
                    break;
                case CommonDefine.EffectType.FIELDING_ORDER:
                    ret = EffectImage.FieldingOrderSence;
                    break;
                case CommonDefine.EffectType.BREAKINGBALL_VALUE:
                    ret = EffectImage.BreakingBall;
                    break;
                case CommonDefine.EffectType.BATTING_LINKAGE:
                    ret = EffectImage.BattingLinkage;
                    break;
                case CommonDefine.EffectType.BATTERY_FIT:
                    ret = EffectImage.BatteryFit;
                    break;
                case CommonDefine.EffectType.FATIGUE_HEAL:
                    ret = EffectImage.FatigueHeal;
                    break;
                case CommonDefine.EffectType.TENSION_LEVEL:		// テンション
                    ret = EffectImage.Condition;
                    break;
                case CommonDefine.EffectType.TEAM_POPULARITY:	// 球団人気
                    ret = EffectImage.BallClubPopularity;
                    break;
                case CommonDefine.EffectType.PLAYER_POPULARITY:
                    ret = EffectImage.PlayerPopularity;
                    break;
                case CommonDefine.EffectType.FLASH_RATE:		// ひらめき率
                    ret = EffectImage.FlashRate;
                    break;
                case CommonDefine.EffectType.OPW_HEAL:
                    ret = EffectImage.OriginalPowerHeal;
                    break;
                case CommonDefine.EffectType.MANPOWER_PERCENT:	// 起用枠：マンパワー数
                    ret = EffectImage.MpMaxUp;
                    break;
                case CommonDefine.EffectType.MP_HEAL:			// マンパワー回復
                    ret = EffectImage.MpHeal;
                    break;
                case CommonDefine.EffectType.FAN_PERCENT:		// ファン数
                    ret = EffectImage.FanClub;
                    break;
                case CommonDefine.EffectType.AUDIENCE:
                    ret = EffectImage.Audience;
                    break;
                case CommonDefine.EffectType.BUILDING_DISCOUNT:	// 施設値引き
                    ret = EffectImage.BuildDiscount;
                    break;
                case CommonDefine.EffectType.RANDOM_SKILL:		// 練習用：文字数
                    ret = EffectImage.RandomSkill;
                    break;
                case CommonDefine.EffectType.RANDOM_TRAINING_WORD:		// 練習用：MIX用
                    ret = EffectImage.RandomTrainingWord;
                    break;
                default:
                    break;
            }
            return ret;
        }
        #endregion

        //------------------------------------------------------
#region 制御関連

        /** イベントセリフ再生 */
        private IEnumerator CoSpeakSlide()
        {
            // In skip mode the method returns before speakCount changes, so skipped calls do not
            // move which serif the next call plays.
            if (SkipMode)
            {
                yield break;
            }
            // speakCount selects the serif: the first counted call plays serifs1 and every later
            // call plays serifs2, so calls 1, 2 and 3 play serifs1, serifs2 and serifs2.
            speakCount++;

            // テキストの取得
            int serifId = 0;
            if (speakCount == 1) {
                serifId = currentEvent.serifs1;
            }
            else  {
                serifId = currentEvent.serifs2;
            }

            // テキストがないならとばす
            if (serifId == 0)
            {
                // A serif id of 0 means there is no text. The call ends with the counter already
                // advanced.
                yield break;
            }
            SecretarySerifSet[] newSerifs = ConvertEventSerif(serifId);
            // 失敗系はすぐに抜ける
            if (newSerifs == null) {
                // A null conversion result ends playback before any panel is created or opened.
                yield break;
            }

            // 吹き出しがない場合は作る
            if (secretaryPanel == null) {
                // The panel is created by a coroutine that hands the instance back through the
                // callback. Waiting on it here gives the callback its chance to assign
                // secretaryPanel before Open uses it on the next line.
                yield return StartCoroutine(CoCreateSecretaryPanel((SecretaryPanel panel) => { secretaryPanel = panel; }));
                secretaryPanel.Open();
            }

            // 吹き出しの再生
            secretaryPanel.SetEventSerif(newSerifs);
            // A null finish callback is set, so this method learns that playback has ended by
            // polling the panel state in CoWaitForSecretaryPanel, not through a callback.
            secretaryPanel.SetSerifFinishCallBack(null);
            yield return StartCoroutine(CoWaitForSecretaryPanel());
        }

        /** イベントセリフ待機 */
        private IEnumerator CoWaitForSecretaryPanel()
        {
            // The loop polls once per frame and keeps waiting while the panel exists and is
            // Opening or Playing. Any other state, a missing panel, or skip mode ends the wait.
            while (secretaryPanel
                && (secretaryPanel.State == SecretaryPanel.PanelState.Playing || secretaryPanel.State == SecretaryPanel.PanelState.Opening))
            {
                // Skip mode is checked again every frame, so turning it on mid-dialogue stops the
                // wait at once without closing the panel.
                if (SkipMode)
                {
                    break;
                }
                yield return null;
            }
        }

        /** シーン再生 */
        private IEnumerator CoSceneSlide()
        {
            // ログインボーナス
            if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.LOGIN_BONUS))
            {
                // The operation of currentEvent is tested branch by branch, and the first match
                // runs one scene coroutine to completion. The order only matters if CheckOperation
                // can match more than one of these operations.
                yield return StartCoroutine(CoSceneLogin());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.CALENDAR_LOGIN_BONUS))
            {
                yield return StartCoroutine(CoSceneLoginBonus());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.INTER_LEAGUE_UNSEEN))
            {
                yield return StartCoroutine(CoSceneUnseenGameList(Zentenix.Define.Event.SpecificOperation.INTER_LEAGUE_UNSEEN));
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.PENNANT_UNSEEN))
            {
                yield return StartCoroutine(CoSceneUnseenGameList(Zentenix.Define.Event.SpecificOperation.PENNANT_UNSEEN));
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.CLIMAX_UNSEEN))
            {
                yield return StartCoroutine(CoSceneUnseenGameList(Zentenix.Define.Event.SpecificOperation.PENNANT_UNSEEN));
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.ABROAD_EXTEND))
            {
                // 留学延長
                yield return StartCoroutine(CoSceneAbroadExtend());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.ABROAD_RETURN))
            {
                // 留学終了（帰宅）
                yield return StartCoroutine(CoSceneAbroadReturn());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.INTER_LEAGUE_START))
            {
                // インターリーグ開始
                yield return StartCoroutine(CoSceneInterLeagueStart());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.INTER_LEAGUE_RESULT))
            {
                // インターリーグ結果
                yield return StartCoroutine(CoSceneInterleagueResult());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.INTER_LEAGUE_RESULT_HALF))
            {
                // インターリーグ半分終了
                yield return StartCoroutine(CoSceneInterleagueResultHalf());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.PENNANT_RESULT))
            {
                // ペナント結果
                yield return StartCoroutine(CoScenePennantResult());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.CLIMAX_START))
            {
                // リーグ戦未対戦チーム
                yield return StartCoroutine(CoSceneUnseenGameList(Zentenix.Define.Event.SpecificOperation.CLIMAX_START));
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.DRAFT_START))
            {
                // リーグ戦未対戦チーム
                yield return StartCoroutine(CoSceneUnseenGameList(Zentenix.Define.Event.SpecificOperation.DRAFT_START));
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.STOVE_START))
            {
                // リーグ戦未対戦チーム
                yield return StartCoroutine(CoSceneUnseenGameList(Zentenix.Define.Event.SpecificOperation.STOVE_START));
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.CAMP_ANNOUNKEMENT))
            {
                // リーグ戦未対戦チーム
                yield return StartCoroutine(CoSceneUnseenGameList(Zentenix.Define.Event.SpecificOperation.CAMP_ANNOUNKEMENT));
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.CLIMAX_RESULT))
            {
                // クライマックス結果
                yield return StartCoroutine(CoSceneClimaxResult());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.CLIMAX_LOSE))
            {
                // クライマックス負け
                yield return StartCoroutine(CoSceneClimaxLose());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.STRENGTH_RESULT))
            {
                // ストレングス
                yield return StartCoroutine(CoSceneStrengtheningResult());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.CHAMPION_RESULT))
            {
                // チャンプ結果
                yield return StartCoroutine(CoSceneChampionResult());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.DAILY_MVP))
            {
                // MVP表彰
                yield return StartCoroutine(CoSceneDailyMVP(true));
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.COMEBACK_RESULT)
                || CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.COMEBACK_SUPER)
                || CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.COMEBACK_GRAND)
                || CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.COMEBACK_ULTRA))
            {
                // All four comeback variants share one result scene.
                yield return StartCoroutine(CoSceneComebackResult());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.INTER_LEAGUE_MVP))
            {
                // インターリーグMVP表彰
                yield return StartCoroutine(CoSceneInterleagueMVP());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.SEASON_MVP))
            {
                // シーズンMVP表彰
                yield return StartCoroutine(CoSceneSeasonMVP(-1));
            }
            // クエストコンプリート
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.ALL_ACHIEVE_CLEAR))
            {
                // クエストコンプリート
                yield return StartCoroutine(CoSceneAllQuestClear((Zentenix.Define.Event.SpecificOperation)currentEvent.specificOperation));
            }
            // クエスト全クリア
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.ALL_QUEST_CLEAR))
            {
                // クエスト全クリア
                yield return StartCoroutine(CoSceneQuestClearEvent((Zentenix.Define.Event.SpecificOperation)currentEvent.specificOperation));
            }
            // 実績クリア
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.ACHIEVE_QUEST_CLEAR))
            {
                // 実績クリア
                yield return StartCoroutine(CoSceneAchieveQuestClearEvent());
            }
            // チャレンジクエスト全達成
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.CHALLENGE_ACHIEVE_CLEAR))
            {
                // チャレンジクエスト全達成
                yield return StartCoroutine(CoSceneAllQuestClear(Zentenix.Define.Event.SpecificOperation.CHALLENGE_ACHIEVE_CLEAR));
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.SEASON_SUMMARY_TABLE))
            {
                // シーズンサマリー順位表
                yield return StartCoroutine(CoSeasonSummary(1));
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.SEASON_SUMMARY_BATTING))
            {
                // シーズンサマリー打撃表
                yield return StartCoroutine(CoSeasonSummary(2));
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.SEND_YWEEK_RESULT))
            {
                // イベントの直前にスキップヘルパーが消えるのを修正
                MonoBehaviourSingleton<EventSkipHelper>.Instance.Hide();
                // The skip helper stays hidden for the whole weekly synopsis and is shown again
                // only after that coroutine finishes.
                yield return StartCoroutine(CoSceneThisWeekSynopsis());
                MonoBehaviourSingleton<EventSkipHelper>.Instance.Show();
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.DRAGON_WIN)
                || CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.DRAGON_LOSE))
            {
                // 条件別分岐セリフ（設定不要）
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.DRAGON_DRAW))
            {
                // 条件別分岐セリフ（設定不要）
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_NPL_LEVEL_UP))
            {
                // 球団レベルアップ
                yield return StartCoroutine(CoSceneHometownBallClubLevelUp());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_REMIND_EVENT))
            {
                // 最近のイベント
                yield return StartCoroutine(CoSceneRecentlyEvent());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_NPL_INTRODUCE))
            {
                // リーグ紹介イベントへ飛ぶ
                yield return StartCoroutine(CoSceneIntroductionLeague());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_CLIMAX_INTRODUCE))
            {
                // オフシーズンクライマックス解説
                yield return StartCoroutine(CoIntroductionClimax());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.COMEBACK_SUM_RESULT))
            {
                // 逆境の戦い結果
                yield return StartCoroutine(CoSceneComebackSumResult());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_GET_SALARY))
            {
                // 追加報酬
                yield return StartCoroutine(CoSceneAlotment());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_FIGHTING_START))
            {
                // 闘球祭開始
                yield return StartCoroutine(CoStartFightingEvent());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_FIGHTING_WIN)
                || CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_FIGHTING_LOSE))
            {
                // 闘球祭２回戦終了
                yield return StartCoroutine(CoSceneFinishFighting());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_SEASON_SUMMARY)
                || CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_TIMEATTACK_RESULT))
            {
                // 火曜イベント
                yield return StartCoroutine(CoSceneDailySummary());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_TRAINING_CAMP_OPEN))
            {
                // ドリ参 開始
                yield return StartCoroutine(CoStartTrainingCamp());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_PLATINUM_CHANGE))
            {
                // プラチナ
                yield return StartCoroutine(CoSceneLeagueRankChangeFirst());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_PLATINUM_END_PREVIEW))
            {
                // プラチナ
                yield return StartCoroutine(CoScenePlatinumEndPreview());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_DREAM_SCOUT_OPEN))
            {
                // ドリスカ開始
                yield return StartCoroutine(CoStartDreamScout());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_DREAM_SCOUT_WIN)
                || CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_DREAM_SCOUT_LOSE))
            {
                // ドリスカ終了
                yield return StartCoroutine(CoSceneFinishDreamScout());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_FLEXIBLE_SECRETARY))
            {
                    // フレキシブル施策
                    yield return StartCoroutine(CoFlexibleSecretary());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_GUILD_OPEN))
            {
                // 冒険者ギルド開始
                yield return StartCoroutine(CoStartOwnerGuildEvent());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_GUILD_WIN)
                        || CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_GUILD_LOSE))
            {
                // 冒険者ギルド終了（イベント施策なし）
                yield return StartCoroutine(CoSceneFinishOwnerGuildEvent(false));
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_GUILD_WIN_EVENT)
                        || CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_GUILD_LOSE_EVENT))
            {
                // 冒険者ギルド終了（イベント施策あり）
                yield return StartCoroutine(CoSceneFinishOwnerGuildEvent(true));
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_GUILD_OPEN_TREASURE)
                        || CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_GUILD_OPEN_TREASURE_EVENT))
            {
                // 冒険者ギルド宝箱開封
                yield return StartCoroutine(CoSceneGuildOpenTreasure());
            }
            else if (CheckOperation(currentEvent, Zentenix.Define.Event.SpecificOperation.HOMETOWN_TSUKUDAMA))
            {
                // つくだまパスポート
                yield return StartCoroutine(CoSceneTsukudamaPassport());
            }
            // This final yield makes every call last at least one frame, including operations that
            // match no branch and the DRAGON branches, which run nothing.
            yield return null;
        }

        #endregion

        /** 報酬生成 */
        public static string CreateRewardText(RewardInfo info)
        {
            string rewardText = string.Empty;
            // The text comes entirely from TextManager.GetRewardItemName, using the type cast to
            // PresentType, the id and the count; the empty-string initial value is always
            // overwritten.
            rewardText = MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName((CommonDefine.PresentType)info.type, info.id, info.num);
            return rewardText;
        }
    }
}
