/*
 * Renders one event log row: it picks the category icon, shows the date and builds the explanation
 * text from a template and the log's typed values. SetEventLogValue looks up the template by event
 * id, with fallback sets -1, -2 and -3 for hometown logs, and passes each template wildcard with
 * its matching value to CreateEventLogWildCard. CreateWildCardMild turns one value into text by
 * its value type, using CreateUnit for plain numbers, and AddWildCard joins leftover values into a
 * list. CheckDataError is a static pre-check that can rewrite a log's event id to a negated
 * variant.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Param = Zentenix.ProtocolService.Param;


namespace Zentenix
{
	/// <summary>
	/// Event log value.
	/// </summary>
	public class EventLogValue : UIElement
	{

		/// <summary>
		/// Event Icon Sprite.
		/// </summary>
		public UISprite EventIcon;

		/// <summary>
		/// Date label.
		/// </summary>
		public UILabel DateLabel;

		/// <summary>
		/// All log.
		/// </summary>
		public UILabel ExplainLabel;

		/// <summary>
		/// Current eventID.
		/// </summary>
		int currentEventId;

		/// <summary>
		/// Icon dictionary.
		/// </summary>
		private Dictionary<int , string > IconDictionary = new Dictionary<int, string>() {
			{0, string.Empty},
			{1, "UIparts_icon_season"},
			{2, "UIparts_icon_team"},
			{3, "UIparts_icon_hometown"},
		};

		/// <summary>
		/// League rank dictionary.
		/// </summary>
		private Dictionary<int, string> LeagueRankDictionary = new Dictionary<int, string>()
		{
			{  1,  TextId.COMM_RANK2} ,
			{  2,  TextId.COMM_RANK3} ,
			{  3,  TextId.COMM_RANK4} ,
			{  4,  TextId.COMM_RANK5} ,
			{  5,  TextId.COMM_RANK6} ,
			{  6,  TextId.COMM_RANK7} ,
		};

		/// <summary>
		/// Back ball club name dictionary.
		/// </summary>
		private Dictionary<int,string> BallClubNameDictionary = new Dictionary<int, string> {
			{ 1, TextId.COMM_STADIUM_NAME},
			{ 2, TextId.COMM_SUPPORT_NAME},
			{ 3, TextId.COMM_SCOUT_NAME},
			{ 4, TextId.COMM_STUDYABROAD_NAME},
			{ 5, TextId.COMM_PRACTICE_NAME},
			{ 6, TextId.COMM_SKILL_NAME},
			{ 7, TextId.COMM_FANCLUB_NAME}
		};

		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start()
		{
			// Nothing.
		}
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update()
		{
			// Nothing.
		}

		/// <summary>
		/// Raises the UI list play finished event.
		/// </summary>
		private void PlayFinished()
		{	
			// Registered on the row's UITweener in SetEventLogValue, so input is re-enabled once
			// the row's tween finishes.
			Basic.AllowInput = true;
		}
		
		/// <summary>
		/// Sets the event log value.
		/// </summary>
		/// <param name="eventlog">Eventlog.</param>
		public void SetEventLogValue(Param.EventLog eventlog)
		{
			// A null log leaves the icon and labels as they were.
			if (eventlog == null)
			{
				return;
			}

			// Read by CreateUnit and CreateWildCardMild to add item text for FriendSupport.LevelUp
			// events, so it must be set before any wildcard is built.
			currentEventId = eventlog.eventId;

			// Only categories 0 to 3 are mapped; 0 gives an empty sprite name and any other
			// category throws KeyNotFoundException.
			EventIcon.spriteName = IconDictionary[eventlog.category];

			DateLabel.text = eventlog.date;

			// Add callback to UIPanel animation.
			var uipanel = GetComponent<UITweener>();
			if (uipanel != null)
			{
				EventDelegate.Add(uipanel.onFinished, PlayFinished);
			}

			// CheckDataError may already have negated this id to select a variant template.
			var eventLogSet = Event.TextEventLogTable.GetEventLogSet(eventlog.eventId);
			if (eventLogSet == null)
			{
				// Classify acquisition besides event dispatch or not data.
				if (eventlog.category == (int)Event.EventLogType.Hometown)
				{

					// Hometown logs without their own template use set -1, or set -3 when any
					// value has the TownCfgId type.
					eventLogSet = Event.TextEventLogTable.GetEventLogSet(-1);
					if (eventlog.textValues.Find(x => x.type == (short)Event.TextValueType.TownCfgId) != null)
					{
						eventLogSet = Event.TextEventLogTable.GetEventLogSet(-3);
					}

					if (eventLogSet == null)
					{
						return;
					}

					// Town log:Wildcard input in case there is a wild card.
					if (eventLogSet.wildCards != null && eventLogSet.wildCards.Count > 0)
					{
						CreateEventLogWildCard(eventLogSet.wildCards, eventlog.textValues);
					}
					// Only item is displayed if nothing is taken besides special events.
					else if (eventLogSet.textId == TextId.EVENT_LOG_CLIMAX_WIN_ITEM_GET)
					{
						// With no wildcards, the climax-win item text is replaced by set -2 before
						// the label is filled.
						eventLogSet = Event.TextEventLogTable.GetEventLogSet(-2);
					}
					ExplainLabel.text = GetText(eventLogSet.textId);

				}
				else
				{
					// Other categories without a template show a fallback label with the raw event
					// id.
					ExplainLabel.text = "イベントID:" + eventlog.eventId;
				}
				return;
			}

			// I will only use TextId Exception for TextId.OFFICIAL_OWNER_GRADE_UP_ID.
			if (eventlog.eventId == (int)Define.TextEventId.OfficialMenu.OfficialOwnerGradeUpId && !eventLogSet.wildCards.IsNullOrEmpty() && eventLogSet.wildCards.Count >= 1 && eventlog.textValues.Count >= 2)
			{ 
				// Owner grade-up logs combine the first two values into one grade name for the
				// first wildcard instead of pairing values one to one.
				SetWildCard((TextWildCard)eventLogSet.wildCards[0], OwnerGradeManager.GetOwnerGradeName((int)eventlog.textValues[0].value, (int)eventlog.textValues[1].value));
			}
			else if (eventLogSet.wildCards != null)
			{
				CreateEventLogWildCard(eventLogSet.wildCards, eventlog.textValues);
			}

			ExplainLabel.text = GetText(eventLogSet.textId);
		}

		/// <summary>
		/// Create event log wild card.
		/// </summary>
		/// <param name="wildCards">WildCard list.</param>
		/// <param name="textValues">textValues list.</param>
		private void CreateEventLogWildCard(List<int> wildCards, List<Param.TextValue> textValues )
		{
			// Pairs wildcards and values by position: wildcard i takes textValues[i], and the loop
			// stops when values run out, leaving later wildcards unset.
			var index = 0;
			var dispText = " ";
			foreach (var card in wildCards)
			{
				if (textValues.Count <= index) break;

				dispText = CreateWildCardMild(card,textValues[index]);

				SetWildCard((TextWildCard)card, dispText);

				index++;
			}

			// In case there are multiple of the same wild cards.
			if (index < textValues.Count)
			{
				// Leftover values are shown only when the last positive wildcard is MONEY or
				// PLAYER; FindLast returns 0 when none is positive. Example: wildCards [PLAYER]
				// with three player values sets PLAYER to name1, then sets it again to name1,
				// delimiter, name2, delimiter, name3 and a line break.
				if (wildCards.FindLast(x => x > 0) == (int)TextWildCard.MONEY || wildCards.FindLast(x => x > 0) == (int)TextWildCard.PLAYER)
				{
					// Remove the values already displayed from textValues.
					var valueListTemp = new List<Param.TextValue>(textValues);
					// Drops the values already paired so AddWildCard sees only the remainder.
					valueListTemp.RemoveRange(0, index);

					var line = "\r\n";
					// dispText still holds the last paired value's text, so the list is appended
					// after it.
					dispText += AddWildCard(wildCards.FindLast(x => x > 0), valueListTemp) + line;
					SetWildCard((TextWildCard)wildCards.FindLast(x => x > 0), dispText);
				}
			}

		}

		/// <summary>
		/// Creates the unit.
		/// </summary>
		/// <returns>The unit.</returns>
		/// <param name="value">Value.</param>
		/// <param name="wild">Wild.</param>
		private string CreateUnit(long value,TextWildCard wild)
		{

			// MONEY, PENNANT_RANK and SUPPORT_STAR_NUM go through a text template; any other
			// wildcard gets the bare number, so the initial space is always overwritten.
			var dispText = " ";

			switch (wild)
			{
				case TextWildCard.MONEY:
					dispText = GetText(TextId.COMM_GET_YP_WC, new Dictionary<TextWildCard, string>()
					{
						{TextWildCard.YELL,value.ToString()}
					});

					break;

				case TextWildCard.PENNANT_RANK:
					dispText = GetText(TextId.PENNANT_TEAM_RANKING_WC, new Dictionary<TextWildCard, string>()
					{
						{TextWildCard.PENNANT_RANK,value.ToString()}
					});
					break;
				case TextWildCard.SUPPORT_STAR_NUM:
					dispText = GetText(TextId.MAIN_MAINMENU_STATUS_SUPPORT, new Dictionary<TextWildCard, string>()
					{
						{TextWildCard.SUPPORT_LEVEL,value.ToString()}
					});

					// Support level-up events also append the "and" and item texts after the
					// level.
					if (currentEventId == (int)Define.TextEventId.FriendSupport.LevelUp)
					{
						dispText = dispText + GetText(TextId.COMM_AND) + GetText(TextId.COMM_ITEM);
					}
					break;
				
				default:
					dispText =  value.ToString();
					break;
			}

			return dispText;
		}

		/// <summary>
		/// Adds the wild card.
		/// </summary>
		/// <returns>The wild card.</returns>
		/// <param name="wild">Wild.</param>
		/// <param name="valueList">Value list.</param>
		private string AddWildCard(int wild, List<Param.TextValue> valueList)
		{
			// Builds the overflow list: a leading delimiter, then values joined by delimiters,
			// with a line break after the second value when more follow; null or empty input
			// returns an empty string.
			var dispText = string.Empty;
			if (valueList == null || valueList.Count == 0)
			{
				return string.Empty;
			}

			dispText += GetText(TextId.COMM_DELIMITER);
			int index = 0;

			foreach (var value in valueList)
			{
				index++;

				// For non-MONEY wildcards the list stops at a value of type None or at the fifth
				// value; MONEY lists every value.
				if (value.type == (int)Event.EventLogValueType.None || index > 4)
				{

					if (wild != (int)TextWildCard.MONEY)
					{
						// A None value carries the rest count itself; otherwise it is the number
						// of values not yet shown. Example: six player values list four, then at
						// index 5 the rest is 6 - 5 + 1 = 2.
						long unit = value.type == (int)Event.EventLogValueType.None ? value.value : valueList.Count - index + 1;

						if (wild == (int)TextWildCard.PLAYER || wild == (int)TextWildCard.PLAYER_SHORT)
						{
							// Only PLAYER and PLAYER_SHORT add the "etc." text with REST; other
							// wildcards just stop. A delimiter already follows the fourth value.
							SetWildCard(TextWildCard.REST, unit.ToString());
							dispText += GetText(TextId.EVENT_LOG_ETC_PLAYER);
						}

						break;
					}
				}

				dispText += CreateWildCardMild(wild,value);

				if (valueList.Count != index)
				{
					dispText += GetText(TextId.COMM_DELIMITER);
				}

				// Enter a line feed after the second display line.
				if (index == 2 && index < valueList.Count)
				{
					dispText += "\r\n";
				}
			}

			return dispText;
		}

		/// <summary>
		/// Creates the wild card mild.
		/// </summary>
		/// <returns>The wild card mild.</returns>
		/// <param name="wild">Wild.</param>
		/// <param name="value">Value.</param>
		private string CreateWildCardMild(int wild, Param.TextValue value)
		{
			// Chooses by value type, then by wildcard; TownCfgId values and unknown types give an
			// empty string.
			string dispText = string.Empty;

			// Scout card will not be shown if it is for success.
			if (wild == (int)TextWildCard.ITEM_STORE)
			{
				// ITEM_STORE wildcards always render as a single space, whatever the value.
				return " ";
			}
			switch (value.type)
			{
				case (int)Event.EventLogValueType.None:
					if (wild == (int)TextWildCard.ACQUIRE_POINT)
					{
						// LeagueRankDictionary maps 1 to 6 onto COMM_RANK2 to COMM_RANK7, one step
						// up; other values throw KeyNotFoundException.
						dispText = GetText(LeagueRankDictionary[(int)value.value]);
					}
					else if(wild == (int)TextWildCard.OFFICIAL_OWNER_GRADE && value.value > OwnerGradeManager.MaxOwnerLevel)
					{
						// Owner levels up to MaxOwnerLevel go to the else branch and print as the
						// plain number through CreateUnit's default case.
						var level = OwnerGradeManager.GetDisplayLevelFromLevel((int)value.value);
						dispText = level.ToString();
					}
					else
					{
						dispText = CreateUnit(value.value, (TextWildCard)wild);
					}
					break;
				case (int)Event.EventLogValueType.Item:
					// Item, building, player, original and manager values look up a spec and fall
					// back to a label with the raw id when no spec or no matching wildcard is
					// found.
					var itemSpec = ApplicationModel.Instance.GetItemSpec((int)value.value);
					if (itemSpec != null)
					{
						dispText = itemSpec.Name;
					}
					else
					{
						dispText = "アイテムID:" + value.value;
					}
					break;

				case (int)Event.EventLogValueType.Building:
					var spec1 = ApplicationModel.Instance.GetCapitalizedBuildingSpec((int)value.value);
					// A company name needs both a spec and the COMPANY wildcard; BALL_CLUB_NAME
					// reads BallClubNameDictionary, keys 1 to 7, without using the spec.
					if (spec1 != null && wild == (int)TextWildCard.COMPANY)
					{
						dispText = spec1.CompanyName;
					}
					else if(wild == (int)TextWildCard.BALL_CLUB_NAME)
					{
						dispText = GetText(BallClubNameDictionary[(int)value.value]);
					}
					else
					{
						dispText = "施設ID:" + value.value;
					}
					break;

				case (int)Event.EventLogValueType.Player:
					var playerSpec = ApplicationModel.Instance.GetPlayerSpec((int)value.value);
					if (playerSpec != null)
					{
						// PLAYER_SHORT shows the short last name and PLAYER the full name; other
						// wildcards show the id label.
						if (wild == (int)TextWildCard.PLAYER_SHORT)
						{
							dispText = playerSpec.LastNameShort;
						}
						else if(wild == (int)TextWildCard.PLAYER)
						{
							dispText = playerSpec.FullName;
						}
						else
						{
							dispText = "選手カードID:" + value.value;
						}
					}
					else
					{
						dispText = "選手カードID:" + value.value;
					}
					break;
				
				case(int)Event.EventLogValueType.Original:
					// The full long id is passed here; EventLogSceneWorker requests original
					// player info for these ids before filling the panel.
					var originalPlayerSpec = ApplicationModel.Instance.GetOriginalPlayerSpec(value.value, true);
					if (originalPlayerSpec != null)
					{
						if (wild == (int)TextWildCard.PLAYER_SHORT)
						{
							dispText = originalPlayerSpec.LastNameShort;
						}
						else if(wild == (int)TextWildCard.PLAYER)
						{
							dispText = originalPlayerSpec.FullName;
						}
						else
						{
							dispText = "オリジナル選手ID:" + value.value;
						}
					}
					else
					{
						dispText = "オリジナル選手ID:" + value.value;
					}
					break;
					
				case (int)Event.EventLogValueType.Manager:
					var managerSpec = ApplicationModel.Instance.GetManagerSpec((int)value.value);
					if (managerSpec != null)
					{
						if(wild == (int)TextWildCard.PLAYER_SHORT)
						{
							dispText = managerSpec.LastName;
						}
						else if(wild == (int)TextWildCard.PLAYER)
						{
							dispText = managerSpec.FullName;
						}
						else
						{
							dispText = "監督カードID:" + value.value;
						}
					}
					else
					{
						dispText = "監督カードID:" + value.value;
					}
					break; 

				case (int)Event.EventLogValueType.Stone:
					// Stone, Friend and PennantMedal values are counts or levels placed into their
					// own text templates.
					dispText = GetText(TextId.COMM_TUKUBALL_COUNT,  new Dictionary<TextWildCard, string>()
					{
						{TextWildCard.TUKUBALL_NUM,value.value.ToString()}
					});
					break;

				case (int)Event.EventLogValueType.Friend:
					dispText = GetText(TextId.MAIN_MAINMENU_STATUS_SUPPORT,  new Dictionary<TextWildCard, string>()
					{
						{TextWildCard.SUPPORT_LEVEL,value.value.ToString()}
					});
					if (currentEventId == (int)Define.TextEventId.FriendSupport.LevelUp)
					{
						dispText = dispText + GetText(TextId.COMM_AND) + GetText(TextId.COMM_ITEM);
					}
					break;
				case (int)Event.TextValueType.TownCfgId:
					break;

				case (int)Event.EventLogValueType.PennantMedal:

					var dictionary = new Dictionary<TextWildCard, string>()
					{
						{TextWildCard.PENNANTMEDAL_NUM,value.value.ToString()}
					};

					dispText += GetText(TextId.EVENT_PENNANTMEDAL_GET_COUNT_WC, dictionary);

					break;
				default:
					dispText = string.Empty;
					break;
			}
			return dispText;
		}
	
		/// <summary>
		/// Check whether data exists or not.
		/// </summary>
		/// <returns><c>true</c>, if data was found, <c>false</c> otherwise.</returns>
		/// <param name="eventlog">Eventlog.</param>
		public static bool CheckDataError(Param.EventLog eventlog)
		{
			// Returns false when no template exists, using the same hometown fallbacks -1 and -3
			// as SetEventLogValue.
			var eventLogSet = Event.TextEventLogTable.GetEventLogSet(eventlog.eventId);

			if (eventLogSet == null)
			{
				if (eventlog.category == (int)Event.EventLogType.Hometown)
				{
					eventLogSet = Event.TextEventLogTable.GetEventLogSet(-1);
					if (eventlog.textValues.Find(x => x.type == (short)Event.TextValueType.TownCfgId) != null)
					{
						eventLogSet = Event.TextEventLogTable.GetEventLogSet(-3);
					}
				}

				if (eventLogSet == null)
				{
					return false;
				}
			}
			else if (eventLogSet.wildCards == null || eventLogSet.wildCards.Count < 0)
			{
				if (eventLogSet.textId == TextId.EVENT_LOG_CLIMAX_WIN_ITEM_GET)
				{
					eventLogSet = Event.TextEventLogTable.GetEventLogSet(-2);
				}
			}

			// With fewer values than wildcards, a variant stored under the negated id is used.
			// Example: event 120 with two wildcards and one value looks up -120; if found, eventId
			// becomes -120 and true is returned, else false.
			if (eventlog.textValues.Count < eventLogSet.wildCards.Count)
			{
				// Use dispText without WildCard.
				var eventLogSet1 = Event.TextEventLogTable.GetEventLogSet(eventlog.eventId * (-1));
				if (eventLogSet1 == null)
				{
					return false;
				}
				else
				{
					// Mutates the caller's log, so a later SetEventLogValue picks the variant
					// template.
					eventlog.eventId = eventlog.eventId * (-1);
				}
				
			}
			return true;
		}

	}

}
