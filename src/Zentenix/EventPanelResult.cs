/*
 * Fills a result panel for a seasonal team event from one receiver object. Action reads the
 * receiver's scene number, picks one of the serialized information sections, sets the window title
 * for most scenes and turns the section on. It then calls that section's SetInfo, which fills
 * labels through TextManager wildcards and templates. The sections share one static winning flag:
 * the base SetInfo clears it and a subclass may set it, and Action then shows the light and paper
 * objects only when it ends up true. Each receiver subclass must match the section chosen for its
 * scene, because every SetInfo casts it without checking.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// Panel that shows one information section per call of Action, chosen by Receiver.scene.
	/// </summary>
	public class EventPanelResult : EventPanel
	{
		/// <summary>
		/// Shared part of every section: header labels, logo and the text for a win/lose/draw
		/// record. Subclasses call SetInfo here first and then fill their own labels.
		/// </summary>
		[System.Serializable]
		public class InformationResult
		{
			public GameObject informationObject;
			public UILabel labelSeason;
			public UILabel labelClass;
			public UILabel labelGroup;
			public UILabel labelLeague;
			public UILabel labelTeamName;
			public UITexture teamLogo;

			/// <summary>
			/// Maps a league rank from 1 to 6 to a sprite name. Only the comeback section reads it,
			/// and any rank outside 1–6 makes the indexer throw.
			/// </summary>
			protected readonly Dictionary<int, string> leagueSpriteNameTable = new Dictionary<int, string>()
			{
				{1,"UI_League_D"},
				{2,"UI_League_C"},
				{3,"UI_League_B"},
				{4,"UI_League_A"},
				{5,"UI_League_S"},
				{6,"UI_League_SS"}
			};
			/// <summary>
			/// Fills season, league, class, group and team name from receiver.region and finally
			/// clears the winning flag. If the region or labelSeason is null, it returns before
			/// Reset, so the flag keeps its value from the previous call.
			/// </summary>
			public virtual void SetInfo(Receiver receiver)
			{
				PennantTeamRegion receive = receiver.region;
				if (receive == null)
				{
					return;
				}
				if (labelSeason == null)
				{
					return;
				}
				if (!ApplicationModel.Instance.CheckBegginerSeason(receive.season))
				{
					// SetWildCard stores a replacement that the next GetText call reads, so it
					// must run before the template is fetched.
					TextManager.Instance.SetWildCard(TextWildCard.SEASON, receive.season.ToString());
					labelSeason.text = TextManager.Instance.GetText(TextId.PENNANT_SEASON_NUMBER_WC);
					labelLeague.text = receive.leagueName;

				}
				else
				{
					TextManager.Instance.SetWildCard(TextWildCard.SEASON, receive.season.ToString());
					labelSeason.text = TextManager.Instance.GetText(TextId.PENNANT_SEASON_NUMBER_WC);
					labelLeague.text = receive.leagueName;

				}

				// チームロゴ設定
				if (TeamLogoManager.IsExist)
				{
					// The logo is applied only when a TeamLogoManager instance exists; otherwise
					// the texture keeps whatever it showed before.
					int logoId = receive.teamLogo;
					TeamLogoManager.Instance.SetTeamLogoWidget(teamLogo, logoId);
				}
				// leagueRank is cast straight to CommonDefine.League to look up the class name.
				labelClass.text = TextManager.Instance.GetPennantClassName((CommonDefine.League)receive.leagueRank);
				if (labelGroup != null)
				{
					labelGroup.text = receive.groupName;
				}

				labelTeamName.text = receive.teamName;

				// Clears the winning flag. Every override calls base.SetInfo before its own Win
				// calls, so a win can only come from the current data.
				Reset();
			}

			/// <summary>
			/// Shortcut that passes a TeamResult's three counts to the overload below.
			/// </summary>
			public string SetResult(TeamResult data)
			{
				return SetResult(data.win, data.lose, data.draw);
			}

			/// <summary>
			/// Puts the three counts into wildcards and returns the scoreboard template filled with
			/// them. For example, 3 wins, 1 loss and 0 draws fill WIN_COUNT, LOSE_COUNT and
			/// DRAW_COUNT with "3", "1" and "0".
			/// </summary>
			public string SetResult(int win, int lose, int draw)
			{
				TextManager.Instance.SetWildCard(TextWildCard.WIN_COUNT, win.ToString());
				TextManager.Instance.SetWildCard(TextWildCard.LOSE_COUNT, lose.ToString());
				TextManager.Instance.SetWildCard(TextWildCard.DRAW_COUNT, draw.ToString());
				return TextManager.Instance.GetText(TextId.PENNANT_SCOREBOARD_CONPETITION_WC);
			}
		}
		/// <summary>
		/// Pennant section: one label per TeamResult, each showing the record and either the
		/// victory text or the rank.
		/// </summary>
		[System.Serializable]
		public class InformationPennant : InformationResult
		{
			public UISprite logo;
			public List<UILabel> results;
			/// <summary>
			/// The results list is indexed in step with receive.result, so it must hold at least as
			/// many labels as there are entries. Only a first entry with rank 1 counts as a win.
			/// </summary>
			public override void SetInfo(Receiver receiver)
			{
				if (receiver == null)
				{
					return;
				}
				base.SetInfo(receiver);
				ResultReceiver receive = (ResultReceiver)receiver;

				// Stops after the header is filled when there are no results, leaving the winning
				// flag cleared.
				if (receive.result.IsNullOrEmpty()) return;

				if (receive.result[0].rank == 1)
				{
					Win();
				}
				int i = 0;
				foreach (TeamResult result in receive.result)
				{
					string part;
					if (result.rank == 1)
					{
						part = TextManager.Instance.GetText(TextId.PENNANT_VICTORY);
					}
					else
					{
						// Ranks other than 1 use the ranking template, with the rank passed
						// inline. For rank 3, TEAM_RANKING becomes "3".
						part = TextManager.Instance.GetText(TextId.PENNANT_TEAM_RANKING_WC, new Dictionary<TextWildCard, string>()
						{
							{TextWildCard.TEAM_RANKING,result.rank.ToString()}
						});
					}
					// Gives the form "record (part)", for example "3-1-0 (victory text)" when the
					// template joins the counts that way.
					results[i].text = SetResult(result) + " (" + part + ")";
					i++;
				}
			}
		}
		/// <summary>
		/// Interleague section: only the first TeamResult is shown, on a single label.
		/// </summary>
		[System.Serializable]
		public class InformationInterleague : InformationResult
		{
			public UISprite logo;
			public UILabel result;
			public override void SetInfo(Receiver receiver)
			{
				if (receiver == null)
				{
					return;
				}
				base.SetInfo(receiver);
				ResultReceiver receive = (ResultReceiver)receiver;

				// With no results, only the header is filled and the flag stays cleared.
				if (receive.result.IsNullOrEmpty()) return;

				string rank;
				TeamResult teamResult = receive.result[0];
				if (teamResult.rank == 1)
				{
					rank = TextManager.Instance.GetText(TextId.PENNANT_VICTORY);
					Win();
				}
				else
				{
					rank = TextManager.Instance.GetText(TextId.PENNANT_TEAM_RANKING_WC, new Dictionary<TextWildCard, string>()
					{
						{TextWildCard.TEAM_RANKING,  teamResult.rank.ToString()}
					});
				}
				result.text = SetResult(teamResult) + " (" + rank + ")";
			}
		}
		/// <summary>
		/// Climax section: one label per tournament stage, plus a caption column that names each
		/// stage.
		/// </summary>
		[System.Serializable]
		public class InformationClimax : InformationResult
		{
			public UISprite logo;
			public UILabel tornamentCaption;
			public List<UILabel> results;

			/// <summary>
			/// Text ids for the stage captions. The caption loop uses them only while there are
			/// later stages, and writes the final caption otherwise.
			/// </summary>
			public List<string> CaptionList = new List<string>()
			{
				TextId.PENNANT_FIRST,TextId.PENNANT_SECOND , TextId.PENNANT_THIRD
			};

			/// <summary>
			/// Assumes a win at first and clears it on the first lost stage. A team that never
			/// loses, including an empty list, ends with winning set.
			/// </summary>
			public override void SetInfo(Receiver receiver)
			{
				if (receiver == null)
				{
					return;
				}
				base.SetInfo(receiver);
				string victory = TextManager.Instance.GetText(TextId.PENNANT_WIN);
				int i = 0;
				bool victory_flg = true;
				ResultReceiver receive = (ResultReceiver)receiver;

				// Win runs after base.SetInfo has cleared the flag, so the flag starts true for
				// this section.
				Win();
				// Every label first shows the no-entry text, so stages with no data keep it.
				foreach(var label in results)
				{
					label.text = TextManager.Instance.GetText(TextId.PENNANT_NO_ENTRY);
				}
				tornamentCaption.text = string.Empty;

				foreach (TeamResult result in receive.result)
				{
					// A first entry whose counts and rank add up to zero is shown as a seed and
					// does not change the outcome state.
					if (result.win + result.lose + result.draw + result.rank == 0 && i == 0)
					{
						results[i].text = TextManager.Instance.GetText(TextId.PENNANT_SEED);
					}
					else
					{
						// After a loss, every later stage shows no-entry instead of its record.
						if (victory_flg == false)
						{
							results[i].text = TextManager.Instance.GetText(TextId.PENNANT_NO_ENTRY);
						}
						else
						{
							// The first stage with a rank other than 1 switches the suffix to the
							// defeated text and clears the flag. A rank-1 stage that is not the
							// last keeps the suffix as it stands, which starts as the win text.
							if (result.rank != 1)
							{
								victory_flg = false;
								victory = TextManager.Instance.GetText(TextId.PENNANT_DEFEATED);
								Reset();
							}
							else if (i == receive.result.Count - 1)
							{
								victory = TextManager.Instance.GetText(TextId.PENNANT_VICTORY);
								Win();
							}
							results[i].text = SetResult(result) + " (" + victory + ")";
						}
					}

					i++;


					// Adds the caption for the stage just handled. With three entries, i becomes
					// 1, 2 and 3, giving FIRST, then SECOND, each followed by a newline, then
					// FINAL. More than three entries stop using CaptionList and write FINAL for
					// each extra stage.
					if (i < receive.result.Count && i < CaptionList.Count)
					{
						tornamentCaption.text += TextManager.Instance.GetText(CaptionList[i - 1]) + ":";
						tornamentCaption.text += "\n";
					}
					else
					{
						tornamentCaption.text += TextManager.Instance.GetText(TextId.PENNANT_FINAL) + ":";
					}

					
				}
				// Hides the labels from index i to the end, so only as many labels as entries stay
				// visible. An empty list hides every label.
				if (i < results.Count)
				{
					for(int cc = results.Count - 1; cc > i - 1; cc--)
					{
						NGUITools.SetActive(results[cc].gameObject, false);

					}
				}
			}
		}
		/// <summary>
		/// Championship section: the first entry shows victory when its rank is 1 and the runner-up
		/// text otherwise.
		/// </summary>
		[System.Serializable]
		public class InformationChampion : InformationResult
		{
			public UISprite logo;
			public UILabel result;
			public override void SetInfo(Receiver receiver)
			{
				if (receiver == null)
				{
					return;
				}
				base.SetInfo(receiver);
				ResultReceiver receive = (ResultReceiver)receiver;

				// Reads result[0] without checking for emptiness, so the receiver must carry at
				// least one entry.
				TeamResult data = receive.result[0];
				string victory = TextManager.Instance.GetText(TextId.PENNANT_FINISH_SECOND);
				if (data.rank == 1)
				{
					victory = TextManager.Instance.GetText(TextId.PENNANT_VICTORY);
					Win();
				}

				result.text = SetResult(data) + " (" + victory + ")";
			}
		}

		/// <summary>
		/// Friendly-match section: the first entry's record with no rank suffix, and it never sets
		/// the winning flag.
		/// </summary>
		[System.Serializable]
		public class InformationStrengthenig : InformationResult
		{
			public UISprite logo;
			public UILabel result;
			public override void SetInfo(Receiver receiver)
			{
				if (receiver == null)
				{
					return;
				}
				base.SetInfo(receiver);
				ResultReceiver receive = (ResultReceiver)receiver;

				TeamResult data = receive.result[0];

				result.text = SetResult(data);
			}
		}
		/// <summary>
		/// Section for games the player has not seen: summed counts and points from a ListReceiver.
		/// </summary>
		[System.Serializable]
		public class InformationUnseen : InformationResult
		{
			public UILabel result;
			public UILabel YP;
			public override void SetInfo(Receiver receiver)
			{
				if (receiver == null)
				{
					return;
				}
				base.SetInfo(receiver);
				ListReceiver receive = (ListReceiver)receiver;

				result.text = SetResult(receive.win, receive.lose, receive.draw);
				// CommaStyle formats the point total before the YP suffix is added.
				YP.text = StringConversion.CommaStyle(receive.point) + TextManager.Instance.GetText(TextId.COMM_PARAMETER_YP);

				// In a beginner season the class label moves to x = 151 and keeps its y. The
				// two-argument Vector3 sets z to 0.
				if (ApplicationModel.Instance.CheckBegginerSeason(receiver.region.season))
				{
					labelClass.transform.localPosition = new Vector3(151f, labelClass.transform.localPosition.y);
				}
			}
		}
		/// <summary>
		/// Whole-season section: pennant and interleague records with ranks, then outcome texts for
		/// climax, championship and friendly games.
		/// </summary>
		[System.Serializable]
		public class InformationSeason : InformationResult
		{
			public UISprite logo;
			public UILabel resultPennant;
			public UILabel resultInterleague;
			public UILabel resultClimax;
			public UILabel resultChampion;
			public UILabel resultStrengthening;

			public override void SetInfo(Receiver receiver)
			{
				if (receiver == null)
				{
					return;
				}
				base.SetInfo(receiver);
				SeasonReceiver receive = (SeasonReceiver)receiver;

				string pennantRank;
				// Rank 1 gives the victory text; any other rank gives the ranking template, so
				// rank 2 gives the ranking text with "2".
				if (receive.pennantResult.rank == 1)
				{
					pennantRank = TextManager.Instance.GetText(TextId.PENNANT_VICTORY);
				}
				else
					pennantRank = TextManager.Instance.GetText(TextId.PENNANT_TEAM_RANKING_WC, new Dictionary<TextWildCard, string>()
					{
						{TextWildCard.TEAM_RANKING,  receive.pennantResult.rank.ToString()}
					});


				string interleagueRank;
				if (receive.interleagueResult.rank == 1)
				{
					interleagueRank = TextManager.Instance.GetText(TextId.PENNANT_VICTORY);
				}
				else
				{
					interleagueRank = TextManager.Instance.GetText(TextId.PENNANT_TEAM_RANKING_WC, new Dictionary<TextWildCard, string>() { 
					{TextWildCard.TEAM_RANKING,  receive.interleagueResult.rank.ToString()}
					
					});
				}

				resultPennant.text = SetResult(receive.pennantResult) + " (" + pennantRank + ")";
				resultInterleague.text = SetResult(receive.interleagueResult) + " (" + interleagueRank + ")";

				// Climax, championship and friendly labels start with no-entry, and the
				// seasonResult branches below overwrite only some of them.
				resultClimax.text = TextManager.Instance.GetText(TextId.PENNANT_NO_ENTRY);
				resultChampion.text = TextManager.Instance.GetText(TextId.PENNANT_NO_ENTRY);
				resultStrengthening.text = TextManager.Instance.GetText(TextId.PENNANT_NO_ENTRY);

				// seasonResult 0 means both climax and championship were won and it is the only
				// value that sets the flag. 1 gives climax victory and championship runner-up. 2
				// and 3 change only the climax label. 4 and any other value leave the defaults.
				if (receive.seasonResult == 0)
				{
					resultClimax.text = TextManager.Instance.GetText(TextId.PENNANT_VICTORY);
					resultChampion.text = TextManager.Instance.GetText(TextId.PENNANT_VICTORY);
					Win();
				}
				else if (receive.seasonResult == 1)
				{
					resultClimax.text = TextManager.Instance.GetText(TextId.PENNANT_VICTORY);
					resultChampion.text = TextManager.Instance.GetText(TextId.PENNANT_FINISH_SECOND);
				}
				else if (receive.seasonResult == 2)
				{
					resultClimax.text = TextManager.Instance.GetText(TextId.PENNANT_DEFEATED_SECOND);
				}
				else if (receive.seasonResult == 3)
				{
					resultClimax.text = TextManager.Instance.GetText(TextId.PENNANT_DEFEATED);
				}
				else if(receive.seasonResult == 4)
				{
					//未開催 初期値を使用
				}

				// 強化試合
				if(receive.trainingResult != null && (receive.trainingResult.win + receive.trainingResult.lose + receive.trainingResult.draw) > 0)
				{
					// The friendly record is shown only when trainingResult exists and has at
					// least one game.
					resultStrengthening.text = SetResult(receive.trainingResult);
				}
			}
		}
		/// <summary>
		/// Comeback section: daily result with a league badge and a rank caption.
		/// </summary>
		[System.Serializable]
		public class InformationComeBack : InformationResult
		{
			public UISprite logo;
			public UILabel result;
			public UILabel Caption;
			public GameObject ComeBack;
			public UILabel RankLabel;
			public override void SetInfo(Receiver receiver)
			{
				if (receiver == null)
				{
					return;
				}
				base.SetInfo(receiver);
				ComebackReceiver receive = (ComebackReceiver)receiver;


				// League rank 1 blanks the league label and hides the ComeBack object. Any other
				// rank shows the comeback league text and the object.
				if (receive.region.leagueRank == 1)
				{
					labelLeague.text = " ";
					NGUITools.SetActive(ComeBack, false);
				}
				else {
					labelLeague.text = TextManager.Instance.GetText(TextId.PENNANT_COMBACK_LEAGUE);
					NGUITools.SetActive(ComeBack, true);
				}
				// Needs at least one entry; the first entry gives the group rank and the record.
				TeamResult data = receive.result[0];
				// A rank of 0 is replaced with the team's stored league rank. This happens after
				// the check above, so rank 0 still takes the comeback branch there, but the sprite
				// lookup below gets the stored rank. receiver.region and receive.region are the
				// same object.
				if (receiver.region.leagueRank == 0)
					receiver.region.leagueRank = ApplicationModel.Instance.teamInfo.leagueRankType;

				// TEAM_RANKING for RankLabel comes from the last non-null entry, while labelGroup
				// below uses the first entry's rank inline. With entries ranked 4 and then 2,
				// RankLabel shows 2 and the group label shows 4.
				TextManager.Instance.SetWildCard(TextWildCard.TEAM_RANKING, receive.result.FindLast(x => x != null).rank.ToString());

				if (RankLabel != null)
				{
					RankLabel.text = TextManager.Instance.GetText(TextId.PENNANT_TEAM_RANKING_CAPTION_WC);
				}
				logo.spriteName = leagueSpriteNameTable[receive.region.leagueRank];
				// Sets the DAY wildcard read by the caption template on the next line.
				TextManager.Instance.SetWildCard(TextWildCard.DAY, receive.WeekDay.ToString());

				Caption.text = TextManager.Instance.GetText(TextId.PENNANT_DAY_RESULT);

				if (labelGroup != null)
				{
					labelGroup.text = TextManager.Instance.GetText(TextId.PENNANT_TEAM_RANKING_CAPTION_WC, new Dictionary<TextWildCard, string>()
					{
						{TextWildCard.TEAM_RANKING,  data.rank.ToString()}
					});
				}
				result.text = SetResult(data);
			}
		}
		/// <summary>
		/// Daily result section for a PostReceiver: a type-specific label, medal counts, summed
		/// record and point income.
		/// </summary>
		[System.Serializable]
		public class InfoDaily : InformationResult
		{
			public UILabel ResultLabel;
			public UILabel SpecificLabel;
			public UILabel IncomeLabel;
			public UILabel DetailLabel;
			public override void SetInfo(Receiver receiver)
			{
				// Fills the header before the type check, so a receiver of another type, such as
				// DailyReceiver from InfoDailySum, gets only the header from this method.
				base.SetInfo(receiver);

				if (receiver as PostReceiver == null) return;

				PostReceiver receive = (PostReceiver)receiver;

				List<TeamResult> resultList = receive.response.resultList;


				// receive.type chooses the specific label: 2 shows the last nonzero rank, 5 shows
				// the league name, 4 leaves it unchanged and 3 shows the climax outcome. Any other
				// value also leaves it unchanged.
				switch (receive.type)
				{
					//総合
					case 2:
						// If no entry has a nonzero rank, or the list is empty, the label is
						// blanked with a space.
						if (!receive.response.resultList.IsNullOrEmpty() && receive.response.resultList.FindLast(x => x.rank != 0) != null)
						{
							var rank = receive.response.resultList.FindLast(x => x.rank != 0).rank;
							SpecificLabel.text = TextManager.Instance.GetText(TextId.PENNANT_TEAM_RANKING_WC,
								new Dictionary<TextWildCard, string>()
							{
								{TextWildCard.TEAM_RANKING, rank.ToString()}
							});
						}
						else
							SpecificLabel.text = " ";
						break;

					//リーグ別
					case 5:
						SpecificLabel.text = TextManager.Instance.GetLeagueName(receive.response.leagueNameId);
						break;

					//交流戦
					case 4:
						break;

					//CS
					case 3:
						// The climax branch always hides the record label. Losing or having no
						// first entry gives the first-stage loss text and stops checking.
						NGUITools.SetActive(ResultLabel.gameObject, false);
						if (resultList.IsNullOrEmpty() || resultList[0].rank != 1)
						{
							SpecificLabel.text = TextManager.Instance.GetText(TextId.PENNANT_LOSE_CLIMAX_FIRST);
							break;
						}
						else if (resultList.Count < 2)
						{
							// A first-stage win with no second entry shows a blank label.
							SpecificLabel.text = " ";
						}
						else if (resultList[1].rank == 1)
						{
							// Winning both stages gives the winning text and is the only path in
							// this method that sets the flag.
							SpecificLabel.text = TextManager.Instance.GetText(TextId.PENNANT_WINNING);
							Win();
						}
						else
						{
							SpecificLabel.text = TextManager.Instance.GetText(TextId.PENNANT_LOSE_CLIMAX_SECOND);
						}
						break;
				}
				//個別メダル獲得数(合計数と内訳で2つあるらしい。)
				GameObject pennantMedalCountEventObject = UnityExtention.FindChild(informationObject, "Label_Pennant_Medal_Total");
				if (pennantMedalCountEventObject != null)
				{
					UILabel labelMedalCountEvent = pennantMedalCountEventObject.GetComponent<UILabel>();
					// Any UILocalizeCustom on the label is turned off before the label gets its
					// runtime count.
					if(labelMedalCountEvent.GetComponent<UILocalizeCustom>() != null)
					{
						labelMedalCountEvent.GetComponent<UILocalizeCustom>().enabled = false;
					}

					// The total is gold plus platinum, so 3 gold and 2 platinum give MEDAL_COUNT
					// "5".
					TextManager.Instance.SetWildCard(TextWildCard.MEDAL_COUNT, (receive.response.medal + receive.response.medalPlatinum).ToString());
					labelMedalCountEvent.text = TextManager.Instance.GetText(TextId.PENNANT_MEDAL_GET_COUNT_ALL_TODAY);

					// League-specific results (type 5) blank both medal labels after filling them.
					if(receive.type == 5)
					{
						labelMedalCountEvent.text = " ";
					}
				}

				GameObject pennantMedalCountDetailsObject = UnityExtention.FindChild(informationObject, "Label_Pennant_Medal_Details");
				if (pennantMedalCountDetailsObject != null)
				{
					UILabel labelMedalCountdetail = pennantMedalCountDetailsObject.GetComponent<UILabel>();
					if (labelMedalCountdetail.GetComponent<UILocalizeCustom>() != null)
					{
						labelMedalCountdetail.GetComponent<UILocalizeCustom>().enabled = false;
					}


					TextManager.Instance.SetWildCard(TextWildCard.GOLD_MEDAL_COUNT, receive.response.medal.ToString());
					TextManager.Instance.SetWildCard(TextWildCard.PLATINUM_MEDAL_COUNT, receive.response.medalPlatinum.ToString());
					labelMedalCountdetail.text = TextManager.Instance.GetText(TextId.PENNANT_MEDAL_GET_COUNT_DETAILS_TODAY);

					if(receive.type == 5)
					{
						labelMedalCountdetail.text = " ";
					}
				}

				// With no result entries, income and detail are cleared, the record label is
				// hidden and nothing after this runs.
				if (resultList == null || resultList.Count <= 0)
				{
					IncomeLabel.text = string.Empty;
					DetailLabel.text = string.Empty;
					NGUITools.SetActive(ResultLabel.gameObject, false);
					return;
				}

				var win = 0;
				var lose = 0;
				var draw = 0;
				// Adds up the counts over all entries. Entries of 2-1-0 and 1-0-1 give 3-1-1, and
				// a total of zero games leaves the label empty.
				foreach (var result in resultList)
				{
					win += result.win;
					lose += result.lose;
					draw += result.draw;
				}
				if (win + lose + draw > 0)
				{
					ResultLabel.text = SetResult(win, lose, draw);
				}
				else
				{
					ResultLabel.text = string.Empty;
				}

				TextManager.Instance.SetWildCard(TextWildCard.YP_WINING, receive.response.winningPoint.ToString());
				TextManager.Instance.SetWildCard(TextWildCard.YP_AUDIENCE, receive.response.audiencePoint.ToString());
				// YP is winning points plus audience points, so 100 and 50 give "150". The income
				// texts show only when that sum is above zero.
				TextManager.Instance.SetWildCard(TextWildCard.YP, (receive.response.audiencePoint + receive.response.winningPoint).ToString());

				if (receive.response.audiencePoint + receive.response.winningPoint > 0)
				{
					IncomeLabel.text = TextManager.Instance.GetText(TextId.COMM_GET_YP_WC);
					DetailLabel.text = TextManager.Instance.GetText(TextId.PENNANT_INCOME_DETAIL);
				}
				else
				{
					IncomeLabel.text = string.Empty;
					DetailLabel.text = string.Empty;
				}
			}
		}
		/// <summary>
		/// Daily summary section. It runs InfoDaily.SetInfo first, then fills the title, record,
		/// rank change, income and medals from a DailyReceiver.
		/// </summary>
		[System.Serializable]
		public class InfoDailySum : InfoDaily
		{
			public UILabel LabelTitle;
			public override void SetInfo(Receiver receiver)
			{
				// For a DailyReceiver the base call stops after the header, because InfoDaily
				// returns early for anything that is not a PostReceiver.
				base.SetInfo(receiver);

				if (receiver as DailyReceiver == null) return;

				DailyReceiver receive = (DailyReceiver)receiver;

				// Day 3 outside a beginner season is titled as the interleague result. Every other
				// day uses the daily template with the DAY wildcard.
				if (receive.day == 3 && !ApplicationModel.Instance.CheckBegginerSeason())
				{
					LabelTitle.text = TextManager.Instance.GetText(TextId.PENNANT_INTERLEAGUE_RESULT);
				}
				else
				{
					TextManager.Instance.SetWildCard(TextWildCard.DAY, receive.day.ToString());
					LabelTitle.text = TextManager.Instance.GetText(TextId.PENNANT_DAILY_RESULT);
				}

				ResultLabel.text = SetResult(receive.response.win, receive.response.lose, receive.response.draw);
				// Both rank wildcards are set before either template is fetched. The plain ranking
				// template then reads the post-day rank from TEAM_RANKING.
				TextManager.Instance.SetWildCard(TextWildCard.TEAM_RANKING_BEFORE,receive.response.teamRankBefore.ToString());
				TextManager.Instance.SetWildCard(TextWildCard.TEAM_RANKING, receive.response.teamRankAfter.ToString());

				//順位変動があった場合と分岐
				if (receive.response.teamRankBefore > 0)
				{
					// A previous rank above 0 shows the before-and-after template. A previous rank
					// of 0 shows only the current rank.
					SpecificLabel.text = TextManager.Instance.GetText(TextId.PENNANT_CHANGE_RANKING);
				}
				else
				{
					SpecificLabel.text = TextManager.Instance.GetText(TextId.PENNANT_TEAM_RANKING_WC);
				}

				TextManager.Instance.SetWildCard(TextWildCard.YP_WINING, receive.response.winningPoint.ToString());
				TextManager.Instance.SetWildCard(TextWildCard.YP_AUDIENCE, receive.response.audiencePoint.ToString());
				TextManager.Instance.SetWildCard(TextWildCard.YP, (receive.response.audiencePoint + receive.response.winningPoint).ToString());

				//1日での獲得YPが0ならNGUIラベル自体非表示に
				if(receive.response.audiencePoint + receive.response.winningPoint > 0)
				{
					// The summary and halfway-pennant scenes use the day's income text; other
					// scenes use the generic YP text.
					if (receive.scene == (int)EventResultWindow.InfoType.DAILY_SUMMARY
						|| receive.scene == (int)EventResultWindow.InfoType.HALF_WAY_PENNANT)
					{
						IncomeLabel.text = TextManager.Instance.GetText(TextId.PENNANT_TODAY_INCOME);
					}
					else
					{
						IncomeLabel.text = TextManager.Instance.GetText(TextId.COMM_GET_YP_WC);
					}
					DetailLabel.text = TextManager.Instance.GetText(TextId.PENNANT_INCOME_DETAIL);
				}
				else
				{
					// Unlike InfoDaily, which empties the labels, this hides the income and detail
					// objects when nothing was earned.
					NGUITools.SetActive(IncomeLabel.gameObject, false);
					NGUITools.SetActive(DetailLabel.gameObject, false);
				}

				// 固体メダル獲得数(合計数)
				GameObject pennantMedalCountEventObject = UnityExtention.FindChild(informationObject, "Label_Pennant_Medal_Total");
				if (pennantMedalCountEventObject != null)
				{
					UILabel labelMedalCountEvent = pennantMedalCountEventObject.GetComponent<UILabel>();
					if (labelMedalCountEvent.GetComponent<UILocalizeCustom>() != null)
					{
						labelMedalCountEvent.GetComponent<UILocalizeCustom>().enabled = false;
					}

					// Same gold-plus-platinum total as in InfoDaily, but here it is not blanked
					// for any type.
					TextManager.Instance.SetWildCard(TextWildCard.MEDAL_COUNT, (receive.response.medal + receive.response.medalPlatinum).ToString());
					labelMedalCountEvent.text = TextManager.Instance.GetText(TextId.PENNANT_MEDAL_GET_COUNT_ALL_TODAY);
				}

				// 固体メダル獲得数(内訳)
				GameObject pennantMedalCountDetailsObject = UnityExtention.FindChild(informationObject, "Label_Pennant_Medal_Details");
				if (pennantMedalCountDetailsObject != null)
				{
					UILabel labelMedalCountdetail = pennantMedalCountDetailsObject.GetComponent<UILabel>();
					if (labelMedalCountdetail.GetComponent<UILocalizeCustom>() != null)
					{
						labelMedalCountdetail.GetComponent<UILocalizeCustom>().enabled = false;
					}

					TextManager.Instance.SetWildCard(TextWildCard.GOLD_MEDAL_COUNT, receive.response.medal.ToString());
					TextManager.Instance.SetWildCard(TextWildCard.PLATINUM_MEDAL_COUNT, receive.response.medalPlatinum.ToString());
					labelMedalCountdetail.text = TextManager.Instance.GetText(TextId.PENNANT_MEDAL_GET_COUNT_DETAILS_TODAY);
				}
			}
		}

		/// <summary>
		/// Base payload for Action. scene chooses the section and region feeds the header in
		/// InformationResult.SetInfo.
		/// </summary>
		public class Receiver
		{
			public int scene;
			public PennantTeamRegion region;
		}
		/// <summary>
		/// Payload for sections that list TeamResult entries in stage or record order.
		/// </summary>
		public class ResultReceiver : Receiver
		{
			public List<TeamResult> result;
		}
		/// <summary>
		/// Payload for the season section. seasonResult takes the codes 0 to 4 handled in
		/// InformationSeason.
		/// </summary>
		public class SeasonReceiver : Receiver
		{
			public TeamResult pennantResult;
			public TeamResult interleagueResult;
			public TeamResult trainingResult;
			public int seasonResult;
		}
		/// <summary>
		/// Adds the day number used by the comeback caption.
		/// </summary>
		public class ComebackReceiver : ResultReceiver
		{
			public int WeekDay;
		}
		/// <summary>
		/// Summed counts and points for the unseen-games section.
		/// </summary>
		public class ListReceiver : Receiver
		{
			public int win;
			public int lose;
			public int draw;
			public int point;
		}
		/// <summary>
		/// Payload for InfoDailySum, carrying the day number and the daily summary response.
		/// </summary>
		public class DailyReceiver : Receiver
		{
			public int day;
			public GetDailySummaryResult.Response response;
		}
		/// <summary>
		/// Payload for InfoDaily. type chooses the specific label and response supplies results,
		/// medals and points.
		/// </summary>
		public class PostReceiver : Receiver
		{
			public int type;
			public GetEventTeamResult.Response response;
		}

		/// <summary>
		/// Shown only when the chosen section leaves winning set.
		/// </summary>
		public GameObject lightObject;
		public GameObject paper;
		public InformationPennant infoPennant;
		public InformationInterleague infoInterleague;
		public InformationClimax infoClimax;
		public InformationChampion infoChampion;
		public InformationStrengthenig infoStrengthening;
		public InformationUnseen infoUnseen;
		public InformationSeason infoSeason;
		public InformationComeBack infoComeback;
		/// <summary>
		/// InfoDailySummary and InfoHalfWayPennant are the InfoDailySum sections that Action uses;
		/// the other daily sections use the InfoDaily logic.
		/// </summary>
		public InfoDailySum InfoDailySummary;
		public InfoDaily InfoDailyInterLeague;
		public InfoDaily InfoDailyClimax;
		public InfoDaily InfoDailyChampion;
		public InfoDaily InfoDailyChampionOther;
		public InfoDaily InfoDailyStrengthening;

		public InfoDailySum InfoHalfWayPennant;
		public InfoDailySum InfoHalfWayInterLeague;
		public InfoDailySum InfoHalfWayClimax;
		public InfoDailySum InfoHalfWayChampion;
		public InfoDailySum InfoHalfWayStrengthening;

		/// <summary>
		/// Static, so every panel instance shares it. It carries the win outcome from SetInfo to
		/// the end of Action.
		/// </summary>
		public static bool winning = false;

		static void Win()
		{
			winning = true;
		}
		static void Reset()
		{
			winning = false;
		}

		/// <summary>
		/// Hides the seven pennant-through-season sections at start. The comeback and daily
		/// sections keep their scene state until Action turns one of them on.
		/// </summary>
		void Start()
		{
			NGUITools.SetActive(infoPennant.informationObject, false);
			NGUITools.SetActive(infoInterleague.informationObject, false);
			NGUITools.SetActive(infoClimax.informationObject, false);
			NGUITools.SetActive(infoChampion.informationObject, false);
			NGUITools.SetActive(infoStrengthening.informationObject, false);
			NGUITools.SetActive(infoUnseen.informationObject, false);
			NGUITools.SetActive(infoSeason.informationObject, false);
		}

		void Update()
		{
		}
		/// <summary>
		/// The cast throws if obj is not a Receiver, and a null obj returns after base.Action. An
		/// unknown scene returns before any section is turned on or the light state changes.
		/// </summary>
		public override void Action(object obj)
		{
			base.Action(obj);
			Receiver receive = (Receiver)obj;
			if (receive == null)
			{
				return;
			}
			InformationResult information = new InformationResult();
			switch (receive.scene)
			{
				case (int)EventResultWindow.InfoType.INTERLEAGUE:
					// Titles are built from two texts joined together. The daily and halfway
					// scenes set no title here.
					SetTitle(GetText(TextId.PENNANT_INTERLEAGUE) + GetText(TextId.PENNANT_RESULT_APPEAR));
					information = infoInterleague;
					break;
				case (int)EventResultWindow.InfoType.PENNANT:
					SetTitle(GetText(TextId.PENNANT_PENNANT_GAME) + GetText(TextId.PENNANT_RESULT_APPEAR));
					information = infoPennant;
					break;
				case (int)EventResultWindow.InfoType.CLIMAX:
					SetTitle(GetText(TextId.COMM_CLIMAXTOURNAMENT) + GetText(TextId.PENNANT_RESULT_APPEAR));
					information = infoClimax;
					break;
				case (int)EventResultWindow.InfoType.CHAMPION:
					SetTitle(GetText(TextId.COMM_CHAMPIONSHIPTOURNAMENT) + GetText(TextId.PENNANT_RESULT_APPEAR));
					information = infoChampion;
					break;
				case (int)EventResultWindow.InfoType.STRENGTHENIG:
					SetTitle(GetText(TextId.COMM_FRIENDLYMATCH) + GetText(TextId.PENNANT_RESULT_APPEAR));
					information = infoStrengthening;
					break;
				case (int)EventResultWindow.InfoType.SEASON:
					SetTitle(GetText(TextId.PENNANT_SEASON) + GetText(TextId.PENNANT_RESULT_APPEAR));
					information = infoSeason;
					break;
				case (int)EventResultWindow.InfoType.UNSEEN_GAME:
					SetTitle(GetText(TextId.PENNANT_UNKNOWN_GAME_SUMMARY));
					information = infoUnseen;
					break;
				case (int)EventResultWindow.InfoType.COMEBACK:
					SetTitle(GetText(TextId.EVENT_DAILY_COMMENDATION));
					information = infoComeback;
					break;
				case (int)EventResultWindow.InfoType.DAILY_SUMMARY:
					information = InfoDailySummary;
					break;
				// The DAILY_PENNANT scene uses the InfoDailyInterLeague section.
				case (int)EventResultWindow.InfoType.DAILY_PENNANT:
					information = InfoDailyInterLeague;
					break;
				case (int)EventResultWindow.InfoType.DAILY_CLIMAX:
					information = InfoDailyClimax;
					break;
				case (int)EventResultWindow.InfoType.DAILY_TRAINIG:
					information = InfoDailyStrengthening;
					break;
				case (int)EventResultWindow.InfoType.DAILY_CHAMPION:
					information = InfoDailyChampion;
					break;
				case (int)EventResultWindow.InfoType.DAILY_CHAMPION_OTHER:
					information = InfoDailyChampionOther;
					break;
				case (int)EventResultWindow.InfoType.HALF_WAY_PENNANT:
					information = InfoHalfWayPennant;
					break;
				default:
					return;
			}
			// The section is turned on before SetInfo, and the light and paper are updated after
			// it so that they read the flag this call produced.
			NGUITools.SetActive(information.informationObject, true);
			information.SetInfo(receive);

			if (lightObject != null)
			{
				NGUITools.SetActive(lightObject, winning);
			}
			if (paper != null)
			{
				NGUITools.SetActive(paper, winning);
			}
		}
	}
}
