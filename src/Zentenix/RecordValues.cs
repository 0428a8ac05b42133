/*
 * Builds a team's record screen. SetViewData reads a RecordInfo and shows the team-colour and
 * manager panels only for the user's side. It sets the team name, logo and owner information,
 * fills the headers and title, and passes the active tab's rows to SetListData, which clones a row
 * prefab per player and fills a totals row. Tab toggles reach OnClickRecord and column buttons
 * reach OnClickSortButtons; each clears the rows, changes recordInfo and calls SetViewData again.
 * ListSort reorders a list in place with AscSortOrder as tie-breaker and keeps the column and
 * direction per tab in recordValueState, so repeated clicks alternate the order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.Result;

namespace Zentenix
{
		/// <summary>
		/// All mutable state sits in instance fields (recordInfo, recordValueState and
		/// recordParamLabel), so separate instances keep separate data and sort memory, and
		/// AscSortOrder is the only static method. The public handlers OnClickButton,
		/// OnClickRecord, OnClickSortButtons and OnCloseButton take no arguments. They learn which
		/// control fired through UIToggle.GetActiveToggle or UIButton.current, or act the same way
		/// for any caller.
		/// </summary>
		public class RecordValues : UIElement
		{
				/// <summary>
				/// Row template. SetListData writes each player's values into this prefab's own
				/// RecordList labels and then clones it under recordListParent. The prefab
				/// therefore needs a RecordList component, and after a redraw it still carries the
				/// text of the last row drawn.
				/// </summary>
				public GameObject recordListPrefab;
				/// <summary>
				/// Parent of the cloned rows. SetListData and ClearList fetch a UIScrollView and a
				/// UIScrollContent from it with GetComponent and use both directly, so this object
				/// must carry both components. ClearList destroys every child under it, so only
				/// rows belong here.
				/// </summary>
				public GameObject recordListParent;
				/// <summary>
				/// Receives the heading for the first or second side, chosen from battinType in
				/// SetViewData. For a battinType other than First or Second no case runs, and the
				/// label keeps whatever text it had before.
				/// </summary>
				public PropertyReference title;
				/// <summary>
				/// Tab toggles. Start reads a UIButton from each entry's GameObject, and
				/// OnCloseButton turns on entry 0, so every entry needs a UIButton beside its
				/// toggle and the list must not be empty. OnClickRecord does not use this list: it
				/// finds the active tab through toggle group 2 and tells tabs apart by GameObject
				/// name.
				/// </summary>
				public List<UIToggle> changeRecordTypeToggle;
				/// <summary>
				/// Logo sprite that SetViewData fills in one of three ways: a sprite name from
				/// TeamLogoManager.GetNpbSmallSpriteName, a sprite name from
				/// NPBTeamMatchPanel.NPBTeamSpriteDictionary, or a widget built by
				/// TeamLogoManager.SetTeamLogoWidget.
				/// </summary>
				public UISprite logo;
				/// <summary>
				/// Team name label. SetViewData sets it from recordInfo.teamName and may then
				/// overwrite it with an NPC spec's TeamName. Owner information is attached to or
				/// cleared from its target's GameObject through UITeamName.
				/// </summary>
				public PropertyReference teamName;
				/// <summary>
				/// OnClickRecord makes exactly one of recordObj, teamColorObj and managerEffectObj
				/// active. recordObj is shown for the three stat tabs or an unrecognised tab name,
				/// and teamColorObj for Tab_Teamcolor. SetViewData reads a ResultTeamColorPanel
				/// from teamColorObj only when the side shown is the user's team.
				/// </summary>
				public GameObject recordObj, teamColorObj;
				/// <summary>
				/// Shown or hidden together with managerEffectButton on every SetViewData call by
				/// the same team id test, so the two buttons always agree.
				/// </summary>
				public UIButton teamColorButton;
				/// <summary>
				/// Manager panel object. Its ResultManagerEffectPanel, if one is attached, receives
				/// the whole RecordInfo through ManagerEffectPanelSet on each SetViewData call for
				/// the user's side, including the redraws that follow sorts and tab changes.
				/// </summary>
				public GameObject managerEffectObj;
				public UIButton managerEffectButton;

				/// <summary>
				/// Optional close button. Start subscribes OnCloseButton to its onClick only when
				/// it is assigned, and Unity's bool conversion also treats a destroyed object as
				/// missing.
				/// </summary>
				public UIButton CloseButton;

				/// <summary>
				/// Totals row. ParamN sits under the same column as the row prefab's paramN, so
				/// SetListData fills Param10 down to Param1 in the same order as each row's param10
				/// to param1. The two leading row columns, position or result and name, have no
				/// total label.
				/// </summary>
				[Serializable]
				public class TotalLabel
				{
						public PropertyReference Param1;
						public PropertyReference Param2;
						public PropertyReference Param3;
						public PropertyReference Param4;
						public PropertyReference Param5;
						public PropertyReference Param6;
						public PropertyReference Param7;
						public PropertyReference Param8;
						public PropertyReference Param9;
						public PropertyReference Param10;
				}

				/// <summary>
				/// The nested type is [Serializable] so that Unity saves the ten labels as one
				/// inspector group. SetListData writes all ten on every tab, so each must be
				/// assigned.
				/// </summary>
				public TotalLabel totalLabel;

				/// <summary>
				/// Header labels, rewritten on each SetViewData call, including after a sort. Their
				/// texts follow recordInfo.recordType rather than the toggle that was clicked,
				/// which matters when a panel tab is shown.
				/// </summary>
				public List<PropertyReference> topLabel;

				/// <summary>
				/// Highlight toggles for the sort buttons. UpdateToggleHighLight lights ParamN for
				/// Button_Sort_N, so this numbering follows the buttons and runs opposite to the
				/// row labels. On the batting tab, for example, lighting Param10 here marks the
				/// sacrifice column, which rows show in param1.
				/// </summary>
				[Serializable]
				public class SortButtonSprite
				{
						public UIToggle Param1;
						public UIToggle Param2;
						public UIToggle Param3;
						public UIToggle Param4;
						public UIToggle Param5;
						public UIToggle Param6;
						public UIToggle Param7;
						public UIToggle Param8;
						public UIToggle Param9;
						public UIToggle Param10;
				}

				/// <summary>
				/// ClearSelectedToggle writes all ten fields and UpdateToggleHighLight may write
				/// any one of them, so every field must be assigned.
				/// </summary>
				public SortButtonSprite sortButtons;

				/// <summary>
				/// Header texts per tab, 12 each. The first two cover the position or result column
				/// and the name column, and the rest follow `param10` down to `param1` in
				/// `SetListData`.
				/// </summary>
				[Serializable]
				private class RecordParamLabel
				{
						/// <summary>
						/// Batting headers. The third entry heads param10, the `bats` count, and
						/// the last heads param1, the `sacrifice` count, which matches the order in
						/// which SetListData writes a batting row.
						/// </summary>
						public TranslationTextList blowLabel = new TranslationTextList(TextId.PENNANT_DEFENSE,
                                                                                       TextId.PENNANT_PLAYER_NAME,
                                                                                       TextId.PENNANT_BATTING_BOX,
                                                                                       TextId.PENNANT_GET_POINT,
                                                                                       TextId.PENNANT_HIT,
                                                                                       TextId.PENNANT_RBI,
                                                                                       TextId.PENNANT_FOUR_DEAD_BALL,
                                                                                       TextId.PENNANT_STRIKE_OUT,
                                                                                       TextId.PENNANT_BATTING_RATE,
                                                                                       TextId.PENNANT_HOMERUN,
                                                                                       TextId.PENNANT_STEAL_BASE,
                                                                                       TextId.PENNANT_SACRIFICE_BANT_BEELINE);

						/// <summary>
						/// Pitching headers. The first entry heads the param12 column that
						/// SetListData fills with a win, loss, save or hold text, and the third
						/// heads param10, the innings value printed to one decimal.
						/// </summary>
						public TranslationTextList pitcherLabel = new TranslationTextList(TextId.PENNANT_RECORD,
                                                                                          TextId.PENNANT_PLAYER_NAME,
                                                                                          TextId.PENNANT_PITCHING_INNING,
                                                                                          TextId.PENNANT_HITTED,
                                                                                          TextId.PENNANT_LOST_POINT,
                                                                                          TextId.PENNANT_EARNED,
                                                                                          TextId.PENNANT_GIVE_FOUR_DEAD_BALL,
                                                                                          TextId.PENNANT_STROKE_OUT,
                                                                                          TextId.PENNANT_HOMERUNED,
                                                                                          TextId.PENNANT_DEFENSE_RATE,
                                                                                          TextId.PENNANT_PITCHING_COUNT,
                                                                                          TextId.PENNANT_BOX_COUNT);

						/// <summary>
						/// Fielding headers. The first entry heads the position column, the third
						/// heads param10, filled from each record's `no` with one decimal, and the
						/// last heads param1, the value passed through FixGuardRate.
						/// </summary>
						public TranslationTextList defenceLabel = new TranslationTextList(TextId.PENNANT_DEFENSE,
                                                                                          TextId.PENNANT_PLAYER_NAME,
                                                                                          TextId.PENNANT_INNING_COUNT_BEELINE,
                                                                                          TextId.PENNANT_GUARD_CHANCE,
                                                                                          TextId.PENNANT_PUT_OUT,
                                                                                          TextId.PENNANT_CATCH_OUT,
                                                                                          TextId.PENNANT_DEFENSE_ERROR,
                                                                                          TextId.PENNANT_DOUBLE_PLAY,
                                                                                          TextId.PENNANT_STOLE_BASE,
                                                                                          TextId.PENNANT_STOP_STEAL,
                                                                                          TextId.PENNANT_RANGE_FACTOR_BEELINE,
                                                                                          TextId.PENNANT_GUARD_RATE);
				}

				/// <summary>
				/// A new instance is built on each SetViewData call, just before the header loop,
				/// which is the only code that reads it. The label lists are therefore never shared
				/// between calls.
				/// </summary>
				private RecordParamLabel recordParamLabel;

				/// <summary>
				/// Per-tab sort memory. -1 means no column sorted yet. NoneSort means the next sort
				/// starts best-first.
				/// </summary>
				public class RecordValueState
				{
						public BattingType battingType;
						/// <summary>
						/// Last column sorted on each tab, 1 to 10 once set. OnClickRecord
						/// re-lights it when that tab is chosen again, and ListSort compares it
						/// with the clicked column to decide whether to restart best-first.
						/// </summary>
						public int beforeBlowParam = -1;
						public int beforePitcherParam = -1;
						public int beforeDefenseParam = -1;
						/// <summary>
						/// Direction the next sort on each tab will use, not the order now shown.
						/// ListSort flips it after sorting, so after a best-first sort it holds
						/// TopBad, the order that a second click on the same column will apply.
						/// </summary>
						public RecordSortType beforeBlowSort = RecordSortType.NoneSort;
						public RecordSortType beforePitcherSort = RecordSortType.NoneSort;
						public RecordSortType beforeDefenseSort = RecordSortType.NoneSort;
				}

				/// <summary>
				/// Created once with the component and replaced only in OnCloseButton. Sort columns
				/// and directions therefore survive tab switches and redraws until the screen is
				/// closed.
				/// </summary>
				private RecordValueState recordValueState = new RecordValueState();

				/// <summary>
				/// Set by SetViewData and changed in place afterwards: OnClickRecord writes its
				/// recordType, and ListSort reorders its result lists and assigns them back.
				/// OnClickRecord returns early while it is null, and the sort and redraw paths
				/// expect it to be set.
				/// </summary>
				private RecordInfo recordInfo;

				/// <summary>
				/// Re-enables every tab's button each time the screen starts.
				/// </summary>
				void Start()
				{
						// Start runs once per component, so this happens once. Each tab toggle's
						// GameObject is expected to carry a UIButton, and its isEnabled is forced
						// to true so every tab starts clickable.
						foreach (UIToggle uitoggle in this.changeRecordTypeToggle)
						{
								uitoggle.GetComponent<UIButton>().isEnabled = true;
						}

						if (CloseButton)
						{
								// The lambda forwards to OnCloseButton. That method plays the
								// close sound, clears the highlights and rows, selects the first
								// tab and resets the sort memory.
								EventDelegate.Add(CloseButton.onClick, () =>
	           {
		           OnCloseButton();
	           });
						}
				}

				/// <summary>
				/// Drops the prefab reference when the screen is destroyed.
				/// </summary>
				public override void OnDestroy()
				{
						base.OnDestroy();
						// Setting the field to null only drops this component's reference. It does
						// not destroy the prefab object itself.
						recordListPrefab = null;
				}

				/// <summary>
				/// Rebuilds the whole screen from `recordInfo`: panel buttons, team name and logo,
				/// column headers, title and rows. It is called again after every tab change and
				/// sort, so it must be safe to repeat.
				/// </summary>
				public void SetViewData(RecordInfo recordInfo)
				{
						// Sets the inherited AllowInput flag on at the start of every redraw.
						// SetListData sets it again, and both run after each tab change and sort
						// as well as on first display.
						AllowInput = true;
						// The component must sit under a ScoreBoardWorker, because visitorTeamId
						// and homeTeamId are read from this result directly in the condition that
						// follows.
						ScoreBoardWorker sbWorker = GetComponentInParent<ScoreBoardWorker>();
						// The team-colour and manager-effect buttons appear only when the side
						// shown (visitor for First, home for Second) is the user's own team.
						if (recordInfo.battinType == BattingType.First && sbWorker.visitorTeamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId ||
                            recordInfo.battinType == BattingType.Second && sbWorker.homeTeamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
						{
								// Because && binds tighter than ||, the test reads (First and the
								// visitor is not the user's team) or (Second and the home side is
								// not the user's team). A battinType other than First or Second
								// makes it false, so control goes to the else branch, which shows
								// both buttons and fills the panels.
								teamColorButton.gameObject.SetActive(false);
								managerEffectButton.gameObject.SetActive(false);
						}
						else
						{
								teamColorButton.gameObject.SetActive(true);
								managerEffectButton.gameObject.SetActive(true);

								// Panels are filled only for the user's team. Either component may
								// be missing, in which case that panel is skipped.
								ResultTeamColorPanel teamPanel = teamColorObj.GetComponent<ResultTeamColorPanel>();
								if (teamPanel != null)
								{
										// TeamColorPanelSet and ManagerEffectPanelSet run on every
										// SetViewData call for the user's side, so they repeat
										// after each sort and tab change, not only on first
										// display.
										teamPanel.TeamColorPanelSet(recordInfo);
								}
								ResultManagerEffectPanel managerEffectPanel = managerEffectObj.GetComponent<ResultManagerEffectPanel>();
								if (managerEffectPanel != null)
								{
										managerEffectPanel.ManagerEffectPanelSet(recordInfo);
								}
						}
						// Stored here so that OnClickRecord and OnClickSortButtons can redraw
						// later. On those redraws the argument is this same field, so the
						// assignment leaves it unchanged.
						this.recordInfo = recordInfo;
						// Set before the logo branches, because the NPC-spec branches may replace
						// it with the spec's TeamName.
						teamName.Set(recordInfo.teamName);
						recordParamLabel = new RecordParamLabel();
						// Removes any widgets a previous logo call added and blanks the sprite, so
						// a stale logo never remains if no branch below sets one.
						logo.gameObject.DestroyChildren();
						logo.spriteName = " ";
						// With no logo manager the logo stays blank and the owner-information
						// branches are skipped.
						if (MonoBehaviourSingleton<TeamLogoManager>.IsExist == true)
						{
								// Branch order matters. The dream-match flag is tested before the
								// sign of teamLogo, so a dream-match record never reaches the
								// negative-logo branch. This branch picks a sprite by casting
								// teamLogo to TeamNo and makes no owner-information call.
								if (recordInfo.isDreamMatchNpb == true)
								{
										logo.spriteName = TeamLogoManager.GetNpbSmallSpriteName((TeamNo)recordInfo.teamLogo);
								}
								else if (recordInfo.teamLogo < 0)
								{
										// A negative teamLogo is negated to get the spec id. For
										// example, -7 looks up spec 7, and if there is no spec or
										// no sprite for its PetmarkId, the logo widget is built
										// from 7 as well.
										ExciteMatchNpcTeamSpec npcSpec = ApplicationModel.Instance.GetExciteMatchNpcTeamSpecList(recordInfo.teamLogo * -1);
										// The team name is replaced only when a matching sprite
										// exists. Otherwise the usual logo widget is used with the
										// recorded name.
										if (npcSpec != null && NPBTeamMatchPanel.NPBTeamSpriteDictionary.ContainsKey(npcSpec.PetmarkId) == true)
										{
												// npcSpec is tested for null before PetmarkId is
												// read, and ContainsKey is checked in the same
												// condition, so this indexer runs only for a key the
												// dictionary holds.
												logo.spriteName = NPBTeamMatchPanel.NPBTeamSpriteDictionary[npcSpec.PetmarkId];
												teamName.Set(npcSpec.TeamName);
										}
										else
										{
												MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(logo, recordInfo.teamLogo * -1, false);
										}
										// NPC teams show no owner information, so any left from an
										// earlier call is cleared.
										UITeamName.ClearShiftOwnerInformation(teamName.target.gameObject);
								}
								else if (recordInfo.battinType == BattingType.First && ScoreBoardWorker.NpcVisitor ||
                                         recordInfo.battinType == BattingType.Second && ScoreBoardWorker.NpcHome)
								{
										// For an NPC side without `EventFlag` the logo stays
										// blank. Only the owner information is cleared.
										if (recordInfo.EventFlag == true)
										{
												// Here the spec id comes from TeamId, negated and
												// cast to int, rather than from teamLogo. For
												// example, TeamId -12 gives spec 12. The fallback
												// widget call passes teamLogo as stored, without
												// negation.
												ExciteMatchNpcTeamSpec npcSpec = ApplicationModel.Instance.GetExciteMatchNpcTeamSpecList((int)(recordInfo.TeamId * -1));
												if (npcSpec != null && NPBTeamMatchPanel.NPBTeamSpriteDictionary.ContainsKey(npcSpec.PetmarkId) == true)
												{
														logo.spriteName = NPBTeamMatchPanel.NPBTeamSpriteDictionary[npcSpec.PetmarkId];
														teamName.Set(npcSpec.TeamName);
												}
												else
												{
														MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(logo, recordInfo.teamLogo, false);
												}
										}
										UITeamName.ClearShiftOwnerInformation(teamName.target.gameObject);
								}
								else if (recordInfo.battinType == BattingType.First && !ScoreBoardWorker.NpcVisitor ||
                                         recordInfo.battinType == BattingType.Second && !ScoreBoardWorker.NpcHome)
								{
										// Reached for a First or Second side not marked as NPC.
										// After the previous branch, the battinType tests here
										// reduce to the NPC flags being false. The logo widget
										// receives teamLogo unchanged before owner information is
										// set.
										MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(logo, recordInfo.teamLogo, false);

										//トーナメントの場合は配下チーム表示
										ScoreBoardWorker sb = GetComponentInParent<ScoreBoardWorker>();
										// In a tournament the owner information carries the
										// tournament id. Otherwise 0 is passed.
										if (sb != null && sb.BattleType == CommonDefine.GameBattleType.TOURNAMENT)
										{
												// The tournament id comes from a static field on
												// ScoreBoardWorker, not from the instance sb. The
												// instance only decides whether the match counts as
												// a tournament.
												UITeamName.SetShiftOwnerInformation(teamName.target.gameObject, recordInfo.teamName, recordInfo.TeamId, false, ScoreBoardWorker.tournamentId);
										}
										else
										{
												UITeamName.SetShiftOwnerInformation(teamName.target.gameObject, recordInfo.teamName, recordInfo.TeamId, false, 0);
										}
								}
						}
						// Headers are indexed up to `topLabel.Count`. Each label list has 12
						// entries, so no more than 12 header labels may be wired.
						for (int i = 0; i < this.topLabel.Count; i++)
						{
								// Chosen per label inside the loop. A recordType other than Hits,
								// Pitcher or Defense leaves every header with its previous text.
								switch (recordInfo.recordType)
								{
										case RecordType.Hits:
												topLabel[i].Set(recordParamLabel.blowLabel[i]);
												break;
										case RecordType.Pitcher:
												topLabel[i].Set(recordParamLabel.pitcherLabel[i]);
												break;
										case RecordType.Defense:
												topLabel[i].Set(recordParamLabel.defenceLabel[i]);
												break;
								}
						}

						// The title depends only on battinType, so it is the same on all three
						// stat tabs and on the panel tabs.
						switch (recordInfo.battinType)
						{
								case BattingType.First:
										title.Set(MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_FIRST_RESULT, false));
										break;
								case BattingType.Second:
										title.Set(MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_SECOND_RESULT, false));
										break;
						}

						// `recordType` is mutated by `OnClickRecord`, so this follows the
						// currently selected tab.
						switch (recordInfo.recordType)
						{
								case RecordType.Hits:
										// Each row list is paired with the total of the same
										// record type, which SetListData's casts depend on. The
										// same myself value is passed for all three tabs.
										SetListData(this.recordInfo.blowResults, recordInfo.blowResultsTotal, !recordInfo.IsOtherTeam);
										break;
								case RecordType.Pitcher:
										SetListData(this.recordInfo.pitcherResults, recordInfo.pitcherResultsTotal, !recordInfo.IsOtherTeam);
										break;
								case RecordType.Defense:
										SetListData(this.recordInfo.defenseResults, recordInfo.defenseResultsTotal, !recordInfo.IsOtherTeam);
										break;
						}
				}

				/// <summary>
				/// Fills the scroll list from one of three row lists plus a totals row. `data` must
				/// be a List of batting, pitching or defense player records. Any other type adds no
				/// rows and leaves the totals untouched. `myself` chooses how `GetFullName` renders
				/// names.
				/// </summary>
				private void SetListData(System.Object data, System.Object totalData, bool myself)
				{
						// AllowInput is set again here as well as in SetViewData. SetListData has
						// no other caller in this class.
						AllowInput = true;
						// Rows are made by writing values into the prefab's own `RecordList`
						// labels and then cloning it with `AddChild`. Each `Set` must therefore
						// come before `AddChild`, and the prefab keeps the last row's values
						// afterward.
						RecordList recordList = recordListPrefab.GetComponent<RecordList>();
						UIScrollView recordScrollView = recordListParent.GetComponent<UIScrollView>();
						UIScrollContent recordScrollContent = recordListParent.GetComponent<UIScrollContent>();
						// Drops old rows so a re-sort or tab change does not append to the
						// previous list.
						recordScrollContent.ClearAll();

						// The `is` tests run batting, pitching, then defense. A null list passes
						// none of them, so no rows are added: the old rows are cleared and the
						// list is re-sorted and scrolled to the top.
						if (data is List<RecordInfoBattingPlayer>)
						{
								List<RecordInfoBattingPlayer> recordInfoBattingPlayer = data as List<RecordInfoBattingPlayer>;
								// totalData goes through `as` to the matching record type. The
								// totals lines after the loop read it directly, so it must be a
								// batting record whenever the row list is.
								RecordInfoBattingPlayer recordInfoBattingPlayerTotal = totalData as RecordInfoBattingPlayer;

								//打率の数字を書式に合わせて補正する
								List<double> batting = recordInfoBattingPlayer.Select(n => n.batting).ToList();
								// FixParameterDigit receives the extracted batting values and a
								// digit argument of 4. The loop then reads the list back by index,
								// so the call must keep its length and order. The adjusted values
								// replace each record's stored batting value.
								GameScoreUtility.FixParameterDigit(batting, 4);

								int targetIndex = 0;
								foreach (RecordInfoBattingPlayer target in recordInfoBattingPlayer)
								{
										// Writing back means the record keeps the adjusted value,
										// so a later Button_Sort_7 compares adjusted averages. The
										// adjustment runs again on each redraw of this tab,
										// starting from the values written the previous time.
										target.batting = batting[targetIndex];
										// Positions 10 and 11 are not field positions and show the
										// short substitute label instead.
										if (target.position != 10
                                            && target.position != 11)
										{
												// Codes other than 10 and 11 are cast straight to
												// FielderPositionPattern and shown in the BeeLine
												// pattern. For example, code 1 takes this branch and
												// code 10 takes the other, which shows the short
												// substitute text.
												recordList.param12.Set(PlayerDefines.GetFielderPosition((FielderPositionPattern)target.position, PlayerPositionLinePattern.BeeLine));
										}
										else
										{
												recordList.param12.Set(GetText(TextId.COMM_SHORT_POSITION_SUB));
										}
										recordList.param11.Set(target.GetFullName(myself));
										recordList.param10.Set(target.bats.ToString());
										recordList.param9.Set(target.score.ToString());
										recordList.param8.Set(target.hit.ToString());
										recordList.param7.Set(target.rbi.ToString());
										recordList.param6.Set(target.walk.ToString());
										recordList.param5.Set(target.strikeout.ToString());
										// The average is the only batting value sent through
										// FixBatting rather than ToString, and the totals row
										// formats its average the same way.
										recordList.param4.Set(GameScoreUtility.FixBatting(target.batting));
										recordList.param3.Set(target.homerun.ToString());
										recordList.param2.Set(target.stealhome.ToString());
										// Each Set above overwrites a label on the prefab itself,
										// so all twelve must be set for every row. A label skipped
										// here would carry the previous player's value into this
										// row's clone.
										recordList.param1.Set(target.sacrifice.ToString());
										// The clone takes the labels as set above. Rows appear in
										// list order, which is why `ListSort` reorders the list
										// before this runs.
										NGUITools.AddChild(recordListParent, recordListPrefab);
										// foreach gives no index, so this counter keeps the
										// current record aligned with the adjusted list. Both
										// start at 0 and advance once per record.
										targetIndex++;
								}

								// Totals are written after the loop, so an empty row list still
								// fills this row. Param10 to Param1 carry the same fields as row
								// param10 to param1.
								totalLabel.Param10.Set(recordInfoBattingPlayerTotal.bats.ToString());
								totalLabel.Param9.Set(recordInfoBattingPlayerTotal.score.ToString());
								totalLabel.Param8.Set(recordInfoBattingPlayerTotal.hit.ToString());
								totalLabel.Param7.Set(recordInfoBattingPlayerTotal.rbi.ToString());
								totalLabel.Param6.Set(recordInfoBattingPlayerTotal.walk.ToString());
								totalLabel.Param5.Set(recordInfoBattingPlayerTotal.strikeout.ToString());
								totalLabel.Param4.Set(GameScoreUtility.FixBatting(recordInfoBattingPlayerTotal.batting));
								totalLabel.Param3.Set(recordInfoBattingPlayerTotal.homerun.ToString());
								totalLabel.Param2.Set(recordInfoBattingPlayerTotal.stealhome.ToString());
								totalLabel.Param1.Set(recordInfoBattingPlayerTotal.sacrifice.ToString());
						}
						else if (data is List<RecordInfoPitchingPlayer>)
						{
								List<RecordInfoPitchingPlayer> recordInfoPitchingPlayer = data as List<RecordInfoPitchingPlayer>;

								//防御率の数字を書式に合わせて補正する
								List<double> defense = recordInfoPitchingPlayer.Select(n => n.defense).ToList();
								// Earned-run values use a digit argument of 3. As on the batting
								// tab, they are written back onto each record inside the loop, so
								// Button_Sort_8 later compares the adjusted values.
								GameScoreUtility.FixParameterDigit(defense, 3);

								// Cast with `as` like the batting total and read directly after
								// the loop, so totalData must be a pitching record here.
								RecordInfoPitchingPlayer recordInfoPitchingPlayerTotal = totalData as RecordInfoPitchingPlayer;
								int targetIndex = 0;
								foreach (RecordInfoPitchingPlayer target in recordInfoPitchingPlayer)
								{
										// Reset for each pitcher. Without this reset, a pitcher
										// with no decision would inherit the previous row's text
										// through the shared prefab label.
										string result = string.Empty;
										// A `result` value outside these cases leaves the column
										// empty, the same as None.
										switch ((PitcherGameResult)target.result)
										{
												case PitcherGameResult.Win:
														result = GetText(TextId.PENNANT_WIN_BEELINE_W);
														break;

												case PitcherGameResult.Lose:
														result = GetText(TextId.PENNANT_LOSE_BEELINE_L);
														break;

												case PitcherGameResult.Save:
														result = GetText(TextId.PENNANT_SAVE_BEELINE_S);
														break;

												case PitcherGameResult.Hold:
														result = GetText(TextId.PENNANT_HOLD_BEELINE);
														break;

												case PitcherGameResult.None:
														result = string.Empty;
														break;
										}

										target.defense = defense[targetIndex];
										// On this tab param12 carries the decision text, where the
										// batting and fielding tabs put the fielding position.
										recordList.param12.Set(result);
										recordList.param11.Set(target.GetFullName(myself));
										// Innings show one decimal, for example 6.3333 becomes
										// "6.3".
										recordList.param10.Set(string.Format("{0:0.0}", target.pitchingtime));
										recordList.param9.Set(target.hitsAllowed.ToString());
										recordList.param8.Set(target.lost.ToString());
										recordList.param7.Set(target.earned.ToString());
										recordList.param6.Set(target.fourballs.ToString());
										recordList.param5.Set(target.strikeout.ToString());
										recordList.param4.Set(target.homerunsAllowed.ToString());
										// FixPitcherDefense formats each pitcher's adjusted value.
										// The team total below goes through the same method after
										// it is truncated.
										string defenseStr = GameScoreUtility.FixPitcherDefense(target.defense);
										recordList.param3.Set(defenseStr);
										recordList.param2.Set(target.pitchesnum.ToString());
										// param1 shows the pitcher's `bats` count, which is the
										// value Button_Sort_10 sorts on this tab.
										recordList.param1.Set(target.bats.ToString());
										NGUITools.AddChild(recordListParent, recordListPrefab);
										targetIndex++;
								}

								// Team innings use the same custom format as the rows, and that
								// format rounds rather than truncates: 8.6666 shows "8.7". The
								// team ERA below is truncated instead.
								totalLabel.Param10.Set(string.Format("{0:0.0}", recordInfoPitchingPlayerTotal.pitchingtime));
								totalLabel.Param9.Set(recordInfoPitchingPlayerTotal.hitsAllowed.ToString());
								totalLabel.Param8.Set(recordInfoPitchingPlayerTotal.lost.ToString());
								totalLabel.Param7.Set(recordInfoPitchingPlayerTotal.earned.ToString());
								totalLabel.Param6.Set(recordInfoPitchingPlayerTotal.fourballs.ToString());
								totalLabel.Param5.Set(recordInfoPitchingPlayerTotal.strikeout.ToString());
								totalLabel.Param4.Set(recordInfoPitchingPlayerTotal.homerunsAllowed.ToString());
								// Truncates the team ERA to two decimals before formatting, for
								// example 3.457 becomes 3.45. It is truncated, not rounded, and
								// this overwrites the stored total.
								recordInfoPitchingPlayerTotal.defense = System.Math.Floor(recordInfoPitchingPlayerTotal.defense * 100) / 100;
								string defensetotalStr = GameScoreUtility.FixPitcherDefense(recordInfoPitchingPlayerTotal.defense);
								totalLabel.Param3.Set(defensetotalStr);
								totalLabel.Param2.Set(recordInfoPitchingPlayerTotal.pitchesnum.ToString());
								totalLabel.Param1.Set(recordInfoPitchingPlayerTotal.bats.ToString());
						}
						else if (data is List<RecordInfoDefensePlayer>)
						{
								List<RecordInfoDefensePlayer> recordInfoDefensePlayer = data as List<RecordInfoDefensePlayer>;

								//貢献度の数字を書式に合わせて補正する
								List<double> contribution = recordInfoDefensePlayer.Select(n => n.contribution).ToList();
								// Contribution uses a digit argument of 3 and the defense rate
								// uses 4. Both lists are built from the original list before the
								// loop, so index i in each refers to the same record.
								GameScoreUtility.FixParameterDigit(contribution, 3);

								//守備率の数字を書式に合わせて補正する
								List<double> defense = recordInfoDefensePlayer.Select(n => n.defense).ToList();
								GameScoreUtility.FixParameterDigit(defense, 4);

								RecordInfoDefensePlayer recordInfoDefensePlayerTotal = totalData as RecordInfoDefensePlayer;

								int targetIndex = 0;
								foreach (RecordInfoDefensePlayer target in recordInfoDefensePlayer)
								{
										// Both adjusted values are written back before formatting.
										// Later sorts on Button_Sort_9 and Button_Sort_10
										// therefore compare the stored, adjusted values that rows
										// show in param2 and param1.
										target.defense = defense[targetIndex];
										target.contribution = contribution[targetIndex];
										if (target.position != 10
                                            && target.position != 11)
										{
												// Same position rule as the batting tab: codes 10
												// and 11 show the short substitute text, and every
												// other code is cast to FielderPositionPattern.
												recordList.param12.Set(PlayerDefines.GetFielderPosition((FielderPositionPattern)target.position, PlayerPositionLinePattern.BeeLine));
										}
										else
										{
												recordList.param12.Set(GetText(TextId.COMM_SHORT_POSITION_SUB));
										}
										recordList.param11.Set(target.GetFullName(myself));
										// `no` uses the one-decimal format, so a value of 9 shows
										// "9.0". Its header is the third entry of defenceLabel.
										recordList.param10.Set(string.Format("{0:0.0}", target.no));
										recordList.param9.Set(target.chances.ToString());
										recordList.param8.Set(target.stabbing.ToString());
										recordList.param7.Set(target.assist.ToString());
										recordList.param6.Set(target.blunder.ToString());
										recordList.param5.Set(target.doublePlay.ToString());
										// `stealhome` and `prevention` are shown only for position
										// 1 and for positions 10 and 11. Every other fielder shows
										// a hyphen in both columns.
										if (target.position != 1
                                            && target.position != 10
                                            && target.position != 11)
										{
												recordList.param4.Set(GetText(TextId.COMM_HYPHEN));
										}
										else
										{
												// For positions 1, 10 and 11 the raw stealhome count
												// is shown. The prevention column below uses the
												// same three-position test.
												recordList.param4.Set(target.stealhome.ToString());
										}
										if (target.position != 1
                                            && target.position != 10
                                            && target.position != 11)
										{
												recordList.param3.Set(GetText(TextId.COMM_HYPHEN));
										}
										else
										{
												recordList.param3.Set(target.prevention.ToString());
										}
										// FixContribution and FixGuardRate format the two adjusted
										// values written back at the top of this iteration.
										recordList.param2.Set(GameScoreUtility.FixContribution(target.contribution));
										recordList.param1.Set(GameScoreUtility.FixGuardRate(target.defense));
										NGUITools.AddChild(recordListParent, recordListPrefab);
										targetIndex++;
								}

								// Unlike the row cells, the totals row shows stealhome and
								// prevention as plain numbers, with no position test.
								totalLabel.Param10.Set(string.Format("{0:0.0}", recordInfoDefensePlayerTotal.no));
								totalLabel.Param9.Set(recordInfoDefensePlayerTotal.chances.ToString());
								totalLabel.Param8.Set(recordInfoDefensePlayerTotal.stabbing.ToString());
								totalLabel.Param7.Set(recordInfoDefensePlayerTotal.assist.ToString());
								totalLabel.Param6.Set(recordInfoDefensePlayerTotal.blunder.ToString());
								totalLabel.Param5.Set(recordInfoDefensePlayerTotal.doublePlay.ToString());
								totalLabel.Param4.Set(recordInfoDefensePlayerTotal.stealhome.ToString());
								totalLabel.Param3.Set(recordInfoDefensePlayerTotal.prevention.ToString());
								// Contribution has no team total, so a hyphen is shown.
								totalLabel.Param2.Set(GetText(TextId.COMM_HYPHEN));
								totalLabel.Param1.Set(GameScoreUtility.FixGuardRate(recordInfoDefensePlayerTotal.defense));
						}
						// Reorders the new children and scrolls back to the top so the list starts
						// at the first row.
						recordScrollContent.SortCurrentOrder();
						recordScrollView.ResetPosition();
				}

				//ボタンのタッチ音
				public void OnClickButton()
				{
						// Plays sound index 0 only when the SeHandler instance exists, so without
						// it the click is silent rather than failing. The sort buttons play the
						// same index, and closing plays index 1.
						if (SeHandler.Instance != null)
						{
								SeHandler.Instance.Play(0);
						}
				}

				/// <summary>
				/// Handles the tab toggles. It does nothing until a tab in toggle group 2 is active
				/// and `SetViewData` has supplied `recordInfo`.
				/// </summary>
				public void OnClickRecord()
				{
						if (UIToggle.GetActiveToggle(2) == null || recordInfo == null)
						{
								return;
						}
						// Old rows are cleared before the panel switch so the list is empty while
						// the new data loads.
						ClearList();
						// Sort highlights from the previous tab are cleared, then only this tab's
						// remembered column is re-lit below.
						if (UIToggle.GetActiveToggle(3) != null)
						{
								ClearSelectedToggle();
						}

						// The stat list is the default view, and only the two panel tabs below
						// switch it off. Because all three objects are set before the switch, an
						// unrecognised tab name still leaves the list shown and both panels
						// hidden.
						recordObj.SetActive(true);
						teamColorObj.SetActive(false);
						managerEffectObj.SetActive(false);

						// Tabs are told apart by the active toggle's GameObject name, so renaming
						// a tab object changes which case runs. A name that matches no case leaves
						// recordType unchanged.
						switch (UIToggle.GetActiveToggle(2).gameObject.name)
						{
								case "Tab_Pitching_Record":
										recordInfo.recordType = RecordType.Pitcher;
										if (recordValueState.beforePitcherParam != -1)
										{
												// Only the highlight is restored. The direction
												// stored in beforePitcherSort is left as it is, so
												// the next click on this column continues the
												// alternation from where it stopped.
												UpdateToggleHighLight(recordValueState.beforePitcherParam);
										}
										break;
								case "Tab_Batting_Record":
										recordInfo.recordType = RecordType.Hits;
										if (recordValueState.beforeBlowParam != -1)
										{
												UpdateToggleHighLight(recordValueState.beforeBlowParam);
										}
										break;
								case "Tab_Fielding_Record":
										recordInfo.recordType = RecordType.Defense;
										if (recordValueState.beforeDefenseParam != -1)
										{
												UpdateToggleHighLight(recordValueState.beforeDefenseParam);
										}
										break;
								// The team-colour and manager tabs leave `recordType` unchanged,
								// so the hidden record list redraws with the last stat tab.
								case "Tab_Teamcolor":
										// The panel tabs still end in SetViewData, which redraws
										// the hidden list and calls the panel setters again for
										// the user's side.
										recordObj.SetActive(false);
										managerEffectObj.SetActive(false);
										teamColorObj.SetActive(true);
										break;
								case "Tab_Manager":
										recordObj.SetActive(false);
										teamColorObj.SetActive(false);
										managerEffectObj.SetActive(true);
										break;
						}
						// Redraws with the stored sort order. Each tab's list was reordered in
						// place by `ListSort`, so the order survives tab switches.
						SetViewData(recordInfo);
				}

				//項目行のボタンタッチ判定
				public void OnClickSortButtons()
				{
						// Plays the same sound index as OnClickButton before the list changes.
						if (SeHandler.Instance != null)
						{
								SeHandler.Instance.Play(0);
						}
						// Rows are removed before sorting. The SetViewData call at the end
						// rebuilds them from the reordered list, with fresh headers and totals.
						ClearList();
						// Names outside `Button_Sort_1` to `Button_Sort_10` sort nothing, but the
						// list is still cleared and redrawn.
						switch (UIButton.current.name)
						{
								// UIButton.current is the button whose click is being handled, so
								// this method reads its trigger from NGUI rather than from a
								// parameter. The N in Button_Sort_N becomes ListSort's column
								// number and decides which toggle is lit afterwards.
								case "Button_Sort_10":
										// The list passed follows recordInfo.recordType, which
										// holds the last stat tab chosen. A click while a panel
										// tab is shown therefore still sorts that tab's list.
										switch (recordInfo.recordType)
										{
												case RecordType.Hits:
														ListSort(recordInfo.blowResults, 10);
														break;
												case RecordType.Pitcher:
														ListSort(recordInfo.pitcherResults, 10);
														break;
												case RecordType.Defense:
														ListSort(recordInfo.defenseResults, 10);
														break;
										}
										break;
								case "Button_Sort_9":
										switch (recordInfo.recordType)
										{
												case RecordType.Hits:
														ListSort(recordInfo.blowResults, 9);
														break;
												case RecordType.Pitcher:
														ListSort(recordInfo.pitcherResults, 9);
														break;
												case RecordType.Defense:
														ListSort(recordInfo.defenseResults, 9);
														break;
										}
										break;
								case "Button_Sort_8":
										switch (recordInfo.recordType)
										{
												case RecordType.Hits:
														ListSort(recordInfo.blowResults, 8);
														break;
												case RecordType.Pitcher:
														ListSort(recordInfo.pitcherResults, 8);
														break;
												case RecordType.Defense:
														ListSort(recordInfo.defenseResults, 8);
														break;
										}
										break;
								case "Button_Sort_7":
										switch (recordInfo.recordType)
										{
												case RecordType.Hits:
														ListSort(recordInfo.blowResults, 7);
														break;
												case RecordType.Pitcher:
														ListSort(recordInfo.pitcherResults, 7);
														break;
												case RecordType.Defense:
														ListSort(recordInfo.defenseResults, 7);
														break;
										}
										break;
								case "Button_Sort_6":
										switch (recordInfo.recordType)
										{
												case RecordType.Hits:
														ListSort(recordInfo.blowResults, 6);
														break;
												case RecordType.Pitcher:
														ListSort(recordInfo.pitcherResults, 6);
														break;
												case RecordType.Defense:
														ListSort(recordInfo.defenseResults, 6);
														break;
										}
										break;
								case "Button_Sort_5":
										switch (recordInfo.recordType)
										{
												case RecordType.Hits:
														ListSort(recordInfo.blowResults, 5);
														break;
												case RecordType.Pitcher:
														ListSort(recordInfo.pitcherResults, 5);
														break;
												case RecordType.Defense:
														ListSort(recordInfo.defenseResults, 5);
														break;
										}
										break;
								case "Button_Sort_4":
										switch (recordInfo.recordType)
										{
												case RecordType.Hits:
														ListSort(recordInfo.blowResults, 4);
														break;
												case RecordType.Pitcher:
														ListSort(recordInfo.pitcherResults, 4);
														break;
												case RecordType.Defense:
														ListSort(recordInfo.defenseResults, 4);
														break;
										}
										break;
								case "Button_Sort_3":
										switch (recordInfo.recordType)
										{
												case RecordType.Hits:
														ListSort(recordInfo.blowResults, 3);
														break;
												case RecordType.Pitcher:
														ListSort(recordInfo.pitcherResults, 3);
														break;
												case RecordType.Defense:
														ListSort(recordInfo.defenseResults, 3);
														break;
										}
										break;
								case "Button_Sort_2":
										switch (recordInfo.recordType)
										{
												case RecordType.Hits:
														ListSort(recordInfo.blowResults, 2);
														break;
												case RecordType.Pitcher:
														ListSort(recordInfo.pitcherResults, 2);
														break;
												case RecordType.Defense:
														ListSort(recordInfo.defenseResults, 2);
														break;
										}
										break;
								case "Button_Sort_1":
										switch (recordInfo.recordType)
										{
												case RecordType.Hits:
														ListSort(recordInfo.blowResults, 1);
														break;
												case RecordType.Pitcher:
														ListSort(recordInfo.pitcherResults, 1);
														break;
												case RecordType.Defense:
														ListSort(recordInfo.defenseResults, 1);
														break;
										}
										break;
						}
						// Redraws from recordInfo after the sort, or after a click whose button
						// name matched no case. recordInfo must already have been set by
						// SetViewData.
						SetViewData(recordInfo);
				}

				/// <summary>
				/// `Destroy` is deferred by Unity until the end of the frame, so the children still
				/// exist during the reorder and reset below.
				/// </summary>
				private void ClearList()
				{
						// Every child of the list parent is destroyed, so nothing but rows should
						// be placed under it.
						foreach (Transform child in recordListParent.transform)
						{
								GameObject.Destroy(child.gameObject);
						}

						recordListParent.GetComponent<UIScrollContent>().SortCurrentOrder();
						recordListParent.GetComponent<UIScrollView>().ResetPosition();
				}

				//閉じるボタンタッチ判定
				public void OnCloseButton()
				{
						if (SeHandler.Instance != null)
						{
								// Sound index 1 is used here, where the tab and sort handlers use
								// index 0.
								SeHandler.Instance.Play(1);
						}
						// Highlights are cleared without checking toggle group 3, unlike in
						// OnClickRecord.
						ClearSelectedToggle();
						// Selecting the first tab may fire its toggle callback. `ClearList` runs
						// afterward, so the list ends empty either way.
						changeRecordTypeToggle[0].value = true;
						ClearList();
						// Fresh state makes the next sort on any tab start best-first.
						recordValueState = new RecordValueState();
				}

				/// <summary>
				/// `optionCanBeNone` must be true before setting `value` false, because NGUI keeps
				/// at least one toggle on otherwise.
				/// </summary>
				private void ClearSelectedToggle()
				{
						// After this every highlight toggle allows none to be on. Only
						// UpdateToggleHighLight sets optionCanBeNone back to false, and only for
						// the toggle it lights.
						sortButtons.Param1.optionCanBeNone = true;
						sortButtons.Param1.value = false;
						sortButtons.Param2.optionCanBeNone = true;
						sortButtons.Param2.value = false;
						sortButtons.Param3.optionCanBeNone = true;
						sortButtons.Param3.value = false;
						sortButtons.Param4.optionCanBeNone = true;
						sortButtons.Param4.value = false;
						sortButtons.Param5.optionCanBeNone = true;
						sortButtons.Param5.value = false;
						sortButtons.Param6.optionCanBeNone = true;
						sortButtons.Param6.value = false;
						sortButtons.Param7.optionCanBeNone = true;
						sortButtons.Param7.value = false;
						sortButtons.Param8.optionCanBeNone = true;
						sortButtons.Param8.value = false;
						sortButtons.Param9.optionCanBeNone = true;
						sortButtons.Param9.value = false;
						sortButtons.Param10.optionCanBeNone = true;
						sortButtons.Param10.value = false;
				}

				/// <summary>
				/// Turns on the toggle for column 1 to 10 and forbids turning it off, so the
				/// highlight stays until `ClearSelectedToggle`. Other values do nothing.
				/// </summary>
				private void UpdateToggleHighLight(int targetParam)
				{
						// Touches only the chosen toggle. In OnClickRecord the others were cleared
						// just before. After a sort click this turns the clicked column on and
						// leaves the other toggles in whatever state they had.
						switch (targetParam)
						{
								case 10:
										sortButtons.Param10.optionCanBeNone = false;
										sortButtons.Param10.value = true;
										break;
								case 9:
										sortButtons.Param9.optionCanBeNone = false;
										sortButtons.Param9.value = true;
										break;
								case 8:
										sortButtons.Param8.optionCanBeNone = false;
										sortButtons.Param8.value = true;
										break;
								case 7:
										sortButtons.Param7.optionCanBeNone = false;
										sortButtons.Param7.value = true;
										break;
								case 6:
										sortButtons.Param6.optionCanBeNone = false;
										sortButtons.Param6.value = true;
										break;
								case 5:
										sortButtons.Param5.optionCanBeNone = false;
										sortButtons.Param5.value = true;
										break;
								case 4:
										sortButtons.Param4.optionCanBeNone = false;
										sortButtons.Param4.value = true;
										break;
								case 3:
										sortButtons.Param3.optionCanBeNone = false;
										sortButtons.Param3.value = true;
										break;
								case 2:
										sortButtons.Param2.optionCanBeNone = false;
										sortButtons.Param2.value = true;
										break;
								case 1:
										sortButtons.Param1.optionCanBeNone = false;
										sortButtons.Param1.value = true;
										break;
						}
				}

				/// <summary>
				/// Sorts the list for the active tab by column `targetParam` and stores it back on
				/// `recordInfo`. It also records the column and direction so the next click on the
				/// same column reverses the order. Button N sorts the value shown in `param(11-N)`:
				/// for batting, button 10 sorts sacrifices (`param1`) and button 1 sorts `bats`
				/// (`param10`). Keep this mapping in step with `SetListData` when columns change.
				/// </summary>
				private void ListSort(object targetList, int targetParam)
				{
						// targetList is one of recordInfo's own lists, so List.Sort reorders the
						// stored rows in place. The assignment at the end of each branch stores
						// the same list object back.
						if (targetList is List<RecordInfoBattingPlayer>)
						{
								List<RecordInfoBattingPlayer> blowList = targetList as List<RecordInfoBattingPlayer>;

								// Starts best-first on the very first sort, or when the user picks
								// a different batting column than last time.
								if (recordValueState.beforeBlowSort == RecordSortType.NoneSort ||
									recordInfo.recordType == RecordType.Hits && recordValueState.beforeBlowParam != targetParam)
								{
										// Example: with the state at NoneSort, Button_Sort_3 sets
										// TopGood, sorts hits from high to low, flips the state to
										// TopBad and stores 3. A second Button_Sort_3 sorts from
										// low to high and flips back to TopGood. If Button_Sort_5
										// comes next, it differs from 3, so it restarts at TopGood
										// whatever the stored direction was.
										recordValueState.beforeBlowSort = RecordSortType.TopGood;
								}

								// A targetParam outside 1 to 10 matches no case, so nothing is
								// sorted, yet the direction still flips and the column is still
								// recorded below.
								switch (targetParam)
								{
										case 10:
												switch (recordValueState.beforeBlowSort)
												{
														case RecordSortType.TopGood:
																// Descending comparer: the larger value returns -1
																// and comes first, and equal values defer to
																// AscSortOrder. Each TopBad comparer swaps the -1
																// and 1 but keeps the same tie-breaker.
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.sacrifice > y.sacrifice)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.sacrifice < y.sacrifice)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.sacrifice > y.sacrifice)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.sacrifice < y.sacrifice)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Button_Sort_9 on this tab sorts stealhome, the value
										// rows show in param2.
										case 9:
												switch (recordValueState.beforeBlowSort)
												{
														case RecordSortType.TopGood:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.stealhome > y.stealhome)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.stealhome < y.stealhome)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.stealhome > y.stealhome)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.stealhome < y.stealhome)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Button_Sort_8 sorts home runs, shown in param3.
										case 8:
												switch (recordValueState.beforeBlowSort)
												{
														case RecordSortType.TopGood:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.homerun > y.homerun)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.homerun < y.homerun)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.homerun > y.homerun)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.homerun < y.homerun)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										case 7:
												switch (recordValueState.beforeBlowSort)
												{
														case RecordSortType.TopGood:
																blowList.Sort((x, y) =>
                                                      {
                                                              // Compares the batting values that SetListData
                                                              // adjusted and wrote back when the tab was drawn, so
                                                              // the order follows the adjusted numbers rather than
                                                              // the originals.
                                                              if (x.batting > y.batting)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.batting < y.batting)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.batting > y.batting)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.batting < y.batting)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Strikeouts, shown in param5. TopGood puts the largest
										// counts first, as it does for every batting column.
										case 6:
												switch (recordValueState.beforeBlowSort)
												{
														case RecordSortType.TopGood:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.strikeout > y.strikeout)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.strikeout < y.strikeout)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.strikeout > y.strikeout)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.strikeout < y.strikeout)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Walks, shown in param6.
										case 5:
												switch (recordValueState.beforeBlowSort)
												{
														case RecordSortType.TopGood:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.walk > y.walk)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.walk < y.walk)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.walk > y.walk)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.walk < y.walk)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Runs batted in, shown in param7.
										case 4:
												switch (recordValueState.beforeBlowSort)
												{
														case RecordSortType.TopGood:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.rbi > y.rbi)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.rbi < y.rbi)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.rbi > y.rbi)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.rbi < y.rbi)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Hits, shown in param8.
										case 3:
												switch (recordValueState.beforeBlowSort)
												{
														case RecordSortType.TopGood:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.hit > y.hit)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.hit < y.hit)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.hit > y.hit)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.hit < y.hit)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Runs scored, shown in param9.
										case 2:
												switch (recordValueState.beforeBlowSort)
												{
														case RecordSortType.TopGood:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.score > y.score)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.score < y.score)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.score > y.score)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.score < y.score)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// `bats`, shown in param10. This is Button_Sort_1 on the
										// batting tab.
										case 1:
												switch (recordValueState.beforeBlowSort)
												{
														case RecordSortType.TopGood:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.bats > y.bats)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.bats < y.bats)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																blowList.Sort((x, y) =>
                                                      {
                                                              if (x.bats > y.bats)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.bats < y.bats)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;
								}

								// After a best-first sort the stored direction becomes TopBad, so
								// a second click on the same column gives worst-first.
								if (recordValueState.beforeBlowSort == RecordSortType.TopGood)
								{
										recordValueState.beforeBlowSort = RecordSortType.TopBad;
								}
								else if (recordValueState.beforeBlowSort == RecordSortType.TopBad)
								{
										// A worst-first sort flips back, so a third click on the
										// same column is best-first again. NoneSort never reaches
										// this point, because it was replaced by TopGood before
										// sorting.
										recordValueState.beforeBlowSort = RecordSortType.TopGood;
								}
								// Remembered per tab, so switching tabs and back can re-highlight
								// this column in `OnClickRecord`.
								recordValueState.beforeBlowParam = targetParam;
								// blowList is the same object as the list passed in, so recordInfo
								// keeps pointing at the list just sorted.
								recordInfo.blowResults = blowList;
						}
						else if (targetList is List<RecordInfoPitchingPlayer>)
						{
								List<RecordInfoPitchingPlayer> pitchingList = targetList as List<RecordInfoPitchingPlayer>;
								// Same direction rule as batting: fresh or different column starts
								// best-first.
								if (recordValueState.beforePitcherSort == RecordSortType.NoneSort ||
									recordInfo.recordType == RecordType.Pitcher && recordValueState.beforePitcherParam != targetParam)
								{
										// On the pitching tab TopGood still means descending for
										// every column except case 8.
										recordValueState.beforePitcherSort = RecordSortType.TopGood;
								}

								switch (targetParam)
								{
										// Button_Sort_10 on the pitching tab sorts `bats`, shown
										// in param1. Ties fall back to pitchingOrder through
										// AscSortOrder.
										case 10:
												switch (recordValueState.beforePitcherSort)
												{
														case RecordSortType.TopGood:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.bats > y.bats)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.bats < y.bats)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.bats > y.bats)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.bats < y.bats)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Pitch counts, shown in param2.
										case 9:
												switch (recordValueState.beforePitcherSort)
												{
														case RecordSortType.TopGood:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.pitchesnum > y.pitchesnum)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.pitchesnum < y.pitchesnum)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.pitchesnum > y.pitchesnum)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.pitchesnum < y.pitchesnum)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// This column is earned-run average, where lower is
										// better, so TopGood sorts ascending and TopBad
										// descending, the reverse of every other column.
										case 8:
												switch (recordValueState.beforePitcherSort)
												{
														case RecordSortType.TopGood:
																// Example with TopGood: for values 2.50 and 4.10, x
																// = 4.10 gives 4.10 > 2.50 and returns 1, so 2.50 is
																// placed first. These are the adjusted values
																// written back by SetListData.
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.defense > y.defense)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.defense < y.defense)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.defense > y.defense)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.defense < y.defense)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Home runs allowed, shown in param4. Larger counts come
										// first under TopGood, as for hits allowed and runs; only
										// the ERA case is reversed.
										case 7:
												switch (recordValueState.beforePitcherSort)
												{
														case RecordSortType.TopGood:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.homerunsAllowed > y.homerunsAllowed)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.homerunsAllowed < y.homerunsAllowed)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.homerunsAllowed > y.homerunsAllowed)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.homerunsAllowed < y.homerunsAllowed)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Strikeouts, shown in param5.
										case 6:
												switch (recordValueState.beforePitcherSort)
												{
														case RecordSortType.TopGood:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.strikeout > y.strikeout)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.strikeout < y.strikeout)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.strikeout > y.strikeout)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.strikeout < y.strikeout)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Walks allowed (`fourballs`), shown in param6.
										case 5:
												switch (recordValueState.beforePitcherSort)
												{
														case RecordSortType.TopGood:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.fourballs > y.fourballs)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.fourballs < y.fourballs)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.fourballs > y.fourballs)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.fourballs < y.fourballs)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Earned runs, shown in param7.
										case 4:
												switch (recordValueState.beforePitcherSort)
												{
														case RecordSortType.TopGood:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.earned > y.earned)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.earned < y.earned)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.earned > y.earned)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.earned < y.earned)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Runs allowed (`lost`), shown in param8.
										case 3:
												switch (recordValueState.beforePitcherSort)
												{
														case RecordSortType.TopGood:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.lost > y.lost)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.lost < y.lost)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.lost > y.lost)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.lost < y.lost)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Hits allowed, shown in param9.
										case 2:
												switch (recordValueState.beforePitcherSort)
												{
														case RecordSortType.TopGood:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.hitsAllowed > y.hitsAllowed)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.hitsAllowed < y.hitsAllowed)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.hitsAllowed > y.hitsAllowed)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.hitsAllowed < y.hitsAllowed)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// pitchingtime is compared at full precision while rows
										// show it rounded to one decimal. 6.33 and 6.28 both read
										// "6.3", yet 6.33 still sorts first under TopGood.
										case 1:
												switch (recordValueState.beforePitcherSort)
												{
														case RecordSortType.TopGood:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.pitchingtime > y.pitchingtime)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.pitchingtime < y.pitchingtime)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																pitchingList.Sort((x, y) =>
                                                      {
                                                              if (x.pitchingtime > y.pitchingtime)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.pitchingtime < y.pitchingtime)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;
								}

								// A best-first sort flips the stored direction to TopBad for the
								// next click on the same column.
								if (recordValueState.beforePitcherSort == RecordSortType.TopGood)
								{
										recordValueState.beforePitcherSort = RecordSortType.TopBad;
								}
								else if (recordValueState.beforePitcherSort == RecordSortType.TopBad)
								{
										recordValueState.beforePitcherSort = RecordSortType.TopGood;
								}
								// Remembered for OnClickRecord's highlight and for the next
								// click's same-column test.
								recordValueState.beforePitcherParam = targetParam;

								// pitchingList is the same object that was sorted, so this keeps
								// recordInfo on the reordered list.
								recordInfo.pitcherResults = pitchingList;
						}
						else if (targetList is List<RecordInfoDefensePlayer>)
						{
								List<RecordInfoDefensePlayer> defenceList = targetList as List<RecordInfoDefensePlayer>;

								// Same direction rule as the other tabs: fresh or different column
								// starts best-first.
								if (recordValueState.beforeDefenseSort == RecordSortType.NoneSort ||
									recordInfo.recordType == RecordType.Defense && recordValueState.beforeDefenseParam != targetParam)
								{
										// As on the batting tab, TopGood is descending for every
										// fielding column, including errors in case 5.
										recordValueState.beforeDefenseSort = RecordSortType.TopGood;
								}

								switch (targetParam)
								{
										// Button_Sort_10 on the fielding tab sorts the adjusted
										// defense rate, shown in param1 through FixGuardRate. Ties
										// fall back to battingOrder.
										case 10:
												switch (recordValueState.beforeDefenseSort)
												{
														case RecordSortType.TopGood:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.defense > y.defense)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.defense < y.defense)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.defense > y.defense)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.defense < y.defense)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Contribution, shown in param2 after FixContribution.
										case 9:
												switch (recordValueState.beforeDefenseSort)
												{
														case RecordSortType.TopGood:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.contribution > y.contribution)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.contribution < y.contribution)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.contribution > y.contribution)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.contribution < y.contribution)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// The `prevention` column is only filled for position 1
										// (see `SetListData`). After sorting everyone, catchers
										// are pulled out, ordered among themselves by `stealhome`,
										// and put back at the top. So position-1 rows always lead
										// this column, whatever the direction.
										case 8:
												switch (recordValueState.beforeDefenseSort)
												{
														case RecordSortType.TopGood:
																// Example with TopGood: after the prevention sort
																// the list is A (position 3), B (position 1,
																// stealhome 1), C (position 1, stealhome 3). FindAll
																// gives B, C, and the stealhome sort makes it C, B.
																// RemoveAll leaves A, and InsertRange at 0 yields C,
																// B, A.
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.prevention > y.prevention)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.prevention < y.prevention)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																// `FindAll` keeps the current sorted order. The
																// `stealhome` sort then decides the final catcher
																// order.
																List<RecordInfoDefensePlayer> catcherListGood = defenceList.FindAll(x => x.position == 1);
																catcherListGood.Sort((x, y) =>
                                                      {
                                                              if (x.stealhome > y.stealhome)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.stealhome < y.stealhome)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																// Remove first and then insert at 0, or catchers
																// would appear twice.
																defenceList.RemoveAll(x => x.position == 1);
																defenceList.InsertRange(0, catcherListGood);
																break;
														case RecordSortType.TopBad:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.prevention > y.prevention)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.prevention < y.prevention)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																List<RecordInfoDefensePlayer> catcherListBad = defenceList.FindAll(x => x.position == 1);
																// The TopBad variant orders position-1 rows by
																// stealhome from low to high, so in the example
																// above B comes before C and the list becomes B, C,
																// A.
																catcherListBad.Sort((x, y) =>
                                                      {
                                                              if (x.stealhome > y.stealhome)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.stealhome < y.stealhome)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																defenceList.RemoveAll(x => x.position == 1);
																defenceList.InsertRange(0, catcherListBad);
																break;
												}
												break;

										// Same catcher-first rule as the `prevention` column. Only
										// position 1 shows `stealhome` here, so those rows lead in
										// either direction.
										case 7:
												// This column's value is stealhome, shown in param4.
												// SetListData's hyphen rule covers it as well as
												// prevention.
												switch (recordValueState.beforeDefenseSort)
												{
														case RecordSortType.TopGood:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.stealhome > y.stealhome)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.stealhome < y.stealhome)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																// The inner sort repeats the outer key and
																// direction, so its main effect here is moving the
																// position-1 rows ahead of all the others.
																List<RecordInfoDefensePlayer> catcherListGood = defenceList.FindAll(x => x.position == 1);
																catcherListGood.Sort((x, y) =>
                                                      {
                                                              if (x.stealhome > y.stealhome)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.stealhome < y.stealhome)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																defenceList.RemoveAll(x => x.position == 1);
																defenceList.InsertRange(0, catcherListGood);
																break;
														case RecordSortType.TopBad:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.stealhome > y.stealhome)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.stealhome < y.stealhome)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																List<RecordInfoDefensePlayer> catcherListBad = defenceList.FindAll(x => x.position == 1);
																catcherListBad.Sort((x, y) =>
                                                      {
                                                              if (x.stealhome > y.stealhome)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.stealhome < y.stealhome)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																defenceList.RemoveAll(x => x.position == 1);
																defenceList.InsertRange(0, catcherListBad);
																break;
												}
												break;

										// Double plays, shown in param5.
										case 6:
												switch (recordValueState.beforeDefenseSort)
												{
														case RecordSortType.TopGood:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.doublePlay > y.doublePlay)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.doublePlay < y.doublePlay)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:

																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.doublePlay > y.doublePlay)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.doublePlay < y.doublePlay)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;
										// Errors counted in `blunder`, shown in param6. TopGood
										// puts the largest counts first here too.
										case 5:
												switch (recordValueState.beforeDefenseSort)
												{
														case RecordSortType.TopGood:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.blunder > y.blunder)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.blunder < y.blunder)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.blunder > y.blunder)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.blunder < y.blunder)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Assists, shown in param7.
										case 4:
												switch (recordValueState.beforeDefenseSort)
												{
														case RecordSortType.TopGood:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.assist > y.assist)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.assist < y.assist)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.assist > y.assist)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.assist < y.assist)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// `stabbing`, shown in param8.
										case 3:
												switch (recordValueState.beforeDefenseSort)
												{
														case RecordSortType.TopGood:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.stabbing > y.stabbing)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.stabbing < y.stabbing)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.stabbing > y.stabbing)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.stabbing < y.stabbing)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// Chances, shown in param9.
										case 2:
												switch (recordValueState.beforeDefenseSort)
												{
														case RecordSortType.TopGood:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.chances > y.chances)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.chances < y.chances)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.chances > y.chances)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.chances < y.chances)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;

										// `no`, shown in param10 with one decimal but compared at
										// full precision.
										case 1:
												switch (recordValueState.beforeDefenseSort)
												{
														case RecordSortType.TopGood:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.no > y.no)
                                                              {
                                                                      return -1;
                                                              }
                                                              else if (x.no < y.no)
                                                              {
                                                                      return 1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
														case RecordSortType.TopBad:
																defenceList.Sort((x, y) =>
                                                      {
                                                              if (x.no > y.no)
                                                              {
                                                                      return 1;
                                                              }
                                                              else if (x.no < y.no)
                                                              {
                                                                      return -1;
                                                              }
                                                              else
                                                              {
                                                                      return AscSortOrder(x, y);
                                                              }
                                                      });
																break;
												}
												break;
								}
								// A best-first sort flips the stored direction to TopBad for the
								// next click on the same column.
								if (recordValueState.beforeDefenseSort == RecordSortType.TopGood)
								{
										// Each tab keeps its own direction, so a sort here never
										// changes the batting or pitching state.
										recordValueState.beforeDefenseSort = RecordSortType.TopBad;
								}
								else if (recordValueState.beforeDefenseSort == RecordSortType.TopBad)
								{
										recordValueState.beforeDefenseSort = RecordSortType.TopGood;
								}
								// Remembered for OnClickRecord's highlight and for the same-column
								// test on the next fielding sort.
								recordValueState.beforeDefenseParam = targetParam;

								// defenceList is the same object that was sorted and spliced in
								// place, so this keeps recordInfo on the reordered list.
								recordInfo.defenseResults = defenceList;
						}
						// Turns on the clicked column's toggle and locks it on, so the highlight
						// matches the order just applied.
						UpdateToggleHighLight(targetParam);
				}

				/// <summary>
				/// Tie-breaker shared by every column sort. Equal values fall back to ascending
				/// batting order (pitching order for pitchers), so rows with the same stat keep
				/// lineup order. Mismatched or unknown types compare as equal (0).
				/// </summary>
				private static int AscSortOrder(object dx, object dy)
				{
						// In every caller shown, both arguments come from the same list, so for
						// non-null records one of the three type pairs matches.
						if (dx is RecordInfoBattingPlayer && dy is RecordInfoBattingPlayer)
						{
								RecordInfoBattingPlayer x = dx as RecordInfoBattingPlayer;
								RecordInfoBattingPlayer y = dy as RecordInfoBattingPlayer;
								// Lower order comes first in both directions. The column comparers
								// call this with x and y unswapped, so orders 2 and 5 return -1
								// and 2 leads whether the column is sorted best-first or
								// worst-first.
								if (x.battingOrder > y.battingOrder)
								{
										return 1;
								}
								else if (x.battingOrder < y.battingOrder)
								{
										return -1;
								}
								else
								{
										// Equal orders return 0, and List.Sort is not stable, so
										// two rows with the same value and the same order may come
										// out in either order.
										return 0;
								}

						}
						else if (dx is RecordInfoPitchingPlayer && dy is RecordInfoPitchingPlayer)
						{
								RecordInfoPitchingPlayer x = dx as RecordInfoPitchingPlayer;
								RecordInfoPitchingPlayer y = dy as RecordInfoPitchingPlayer;
								// Pitchers break ties on pitchingOrder with the same ascending
								// rule.
								if (x.pitchingOrder > y.pitchingOrder)
								{
										return 1;
								}
								else if (x.pitchingOrder < y.pitchingOrder)
								{
										return -1;
								}
								else
								{
										return 0;
								}
						}
						else if (dx is RecordInfoDefensePlayer && dy is RecordInfoDefensePlayer)
						{
								RecordInfoDefensePlayer x = dx as RecordInfoDefensePlayer;
								RecordInfoDefensePlayer y = dy as RecordInfoDefensePlayer;
								// Fielding rows break ties on battingOrder, the same field the
								// batting tab uses.
								if (x.battingOrder > y.battingOrder)
								{
										return 1;
								}
								else if (x.battingOrder < y.battingOrder)
								{
										return -1;
								}
								else
								{
										return 0;
								}
						}
						// Reached for mismatched types or a null argument, since `is` is false for
						// null. Returning 0 leaves such pairs unordered relative to each other.
						return 0;
				}
		}
}
