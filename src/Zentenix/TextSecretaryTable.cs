/*
 * Maps integer ids to short, fixed arrays of SecretarySerifSet entries, where each entry is built
 * from a small integer and a TextId. The static constructor fills a local Dictionary with every id
 * and its array, then stores the finished table in the private readonly field in a single
 * assignment. GetSerifSet is the only reader: it returns the stored array for a known id, or null
 * for any id that was never added. The table is built once, on first use of the class, and nothing
 * here writes to it afterwards, so every caller receives the same array instances.
 */
using System.Collections.Generic;
namespace Zentenix
{
	/// <summary>
	/// A static class, so there are no instances to create or pass around; all state lives in the
	/// one static field, and the only public entry point is GetSerifSet.
	/// </summary>
	public static class TextSecretaryTable
	{
		/// <summary>
		/// Holds every id-to-array mapping for the lifetime of the program. readonly only stops the
		/// field from being pointed at another dictionary after the static constructor; it does not
		/// freeze the dictionary's contents or the arrays inside it. Because the field is private
		/// and the only write happens in the static constructor, the table's contents are in
		/// practice fixed once construction finishes.
		/// </summary>
		private static readonly Dictionary<int,SecretarySerifSet[]> dictionary;

		/// <summary>
		/// The runtime runs this constructor once, before the first access to any static member, so
		/// the first GetSerifSet call pays the full cost of building the table. Dictionary.Add
		/// throws ArgumentException when a key is already present, so repeating an id anywhere
		/// below makes this constructor fail. After that, every use of the class throws
		/// TypeInitializationException, which breaks all lookups, not only the repeated one. Check
		/// new ids for uniqueness before adding them.
		/// </summary>
		static TextSecretaryTable()
		{
			// This local has the same name as the static field and hides it inside the
			// constructor; every bare use of the name below refers to the local. The field is
			// reached only through the qualified name at the end. Filling the local first means
			// the field is only ever assigned a table that is fully built.
			Dictionary<int,SecretarySerifSet[]> dictionary = new Dictionary<int,SecretarySerifSet[]>();
			// Arrays keep the order they are written in. GetSerifSet(101) therefore returns a
			// two-element array whose index 0 is the Secretary_Season_Opening entry and whose
			// index 1 is the _Reward entry, both built with the integer 3. Any code that walks
			// these arrays sees the elements in this order.
			dictionary.Add(101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_Season_Opening),
				new SecretarySerifSet(3, TextId.Secretary_Season_Opening_Reward)
			});
			// Each id from 201 to 203 maps to a one-element array that also uses 3. A one-element
			// array is still an array, so callers get length 1 here, not a bare SecretarySerifSet.
			dictionary.Add(201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_InterLeagueMatch_Start)
			});
			// The TextId member here is spelled differently from its neighbours. The table passes
			// it through exactly as the TextId enum declares it; this entry is tied to that member
			// name, not to a spelling pattern.
			dictionary.Add(202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Seretary_InterLeagueMatch_Explain)
			});
			dictionary.Add(203, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_InterLeagueMatch_Reward)
			});
			// Neighbouring ids can carry different first arguments. 301 uses 0 and 302 uses 4, so
			// nothing in the table derives the integer from the id; each entry states its own
			// value.
			dictionary.Add(301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_InterLeagueMatch_End)
			});
			// Ids in the 300s and 400s come in pairs whose second member uses 4 and whose first
			// uses 0 (301/302 and 401/402). This is only a pattern in the data; the code does not
			// enforce it.
			dictionary.Add(302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_InterLeagueMatch_Result_1)
			});
			dictionary.Add(401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Pennant_End)
			});
			dictionary.Add(402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Pennant_Result)
			});
			// 501 is the only id in the 500s, and 601 and 602 follow it. An id that has no entry,
			// such as 502, falls through to the null return in GetSerifSet.
			dictionary.Add(501, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TrainingMatch_Start)
			});
			dictionary.Add(601, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_TrainingMatch_End_1)
			});
			dictionary.Add(602, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_TrainingMatch_End_2)
			});
			// 701 and 702 both use 1, while the 800s below use 2, 1 and 0 in turn. Each id keeps
			// its own value, whatever its neighbours hold.
			dictionary.Add(701, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_ClimaxT_Start)
			});
			dictionary.Add(702, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_ClimaxT_2nd_Start)
			});
			// Ids 801 to 803 use the integers 2, 1 and 0. Three different values in a row show
			// that the first argument varies freely within a group of ids.
			dictionary.Add(801, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_ClimaxT_Lost)
			});
			dictionary.Add(802, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_ClimaxT_Won)
			});
			dictionary.Add(803, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_ClimaxT_End)
			});
			// 901 uses 3 and 902 uses 0. The ids jump next from 902 to 1001 and then to 1101;
			// nothing requires them to be contiguous, and the ids between them return null.
			dictionary.Add(901, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_ChanpionSeries_Start)
			});
			dictionary.Add(902, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_ChanpionSeries_Start_NotEntered)
			});
			// 1001 and 1101 use 1 and 2. 1102 follows with 0, so the ids in the 1000s and 1100s
			// mirror the 800s block in the values they carry.
			dictionary.Add(1001, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_ChanpionSeries_End_Won)
			});
			dictionary.Add(1101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_ChanpionSeries_End_Lost)
			});
			dictionary.Add(1102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_ChanpionSeries_End)
			});
			// 1201 and 1301 both use 0, and 1401 switches to 4. Each of these is the only id in
			// its hundred, so a lookup of 1202 or 1302 returns null.
			dictionary.Add(1201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Season_End_1)
			});
			dictionary.Add(1301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_DailyMVP_Annoucement)
			});
			dictionary.Add(1401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_TeamCost_Changed)
			});
			// 1501 is a single entry with 0, while 1502 below holds two entries that both use 1.
			// Callers that expect one line per id must handle arrays longer than one.
			dictionary.Add(1501, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_League_Rank_Determined)
			});
			// A two-element array: GetSerifSet(1502) returns length 2, with the _First entry at
			// index 0 and the _First_Reward entry at index 1.
			dictionary.Add(1502, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_League_Rank_Determined_First),
				new SecretarySerifSet(1, TextId.Secretary_League_Rank_Determined_First_Reward)
			});
			// The 1600 block is sparse. 1601 to 1603 are present, 1604 is not, and 1605 resumes.
			// GetSerifSet(1604) therefore returns null even though the ids on both sides resolve.
			dictionary.Add(1601, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_UnseenTheGame_1)
			});
			dictionary.Add(1602, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_UnseenTheGame_2)
			});
			dictionary.Add(1603, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_UnseenTheGame_3)
			});
			// 1605 is followed by 1608; 1606 and 1607 have no entries and return null.
			dictionary.Add(1605, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_Pennant_LastDay)
			});
			dictionary.Add(1608, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_SeasonMVP_Announcement)
			});
			// 1609 uses 1 and 1610 uses 3. These two ids, unlike most of the 1600s, do not use 0.
			dictionary.Add(1609, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_MVP_1)
			});
			dictionary.Add(1610, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_MVP_2)
			});
			// 1611 and 1612 both use 0. 1613 is absent, and the next present id is 1614.
			dictionary.Add(1611, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_UnseenTheGame_Climax_1)
			});
			dictionary.Add(1612, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_UnseenTheGame_Climax_2)
			});
			dictionary.Add(1614, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Season_Summary)
			});
			// 1615 is the first entry in the table that uses 7. Later entries that also use 7
			// include 20017, 20022 to 20024 and the login-bonus ids from 25001.
			dictionary.Add(1615, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_Item_Acquired)
			});
			dictionary.Add(1616, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_OutlineOfTheWeek_1)
			});
			dictionary.Add(1617, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_OutlineOfTheWeek_2)
			});
			dictionary.Add(1618, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_StatusOfThePennant)
			});
			// 1619 and 1620 use 0 and 1. The table treats them as two unrelated ids; any link
			// between them would live in the caller.
			dictionary.Add(1619, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_DLeagueOrReternLeague_End_1)
			});
			dictionary.Add(1620, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_DLeagueOrReternLeague_End_2)
			});
			// 1621 is followed by 1623; 1622 has no entry. 1623 is followed by 1626, so 1624 and
			// 1625 also return null.
			dictionary.Add(1621, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_SummaryOfTheDay_1)
			});
			dictionary.Add(1623, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_SummaryOfTheDay_InterimReport)
			});
			dictionary.Add(1626, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_UnseenTheGame_Absence)
			});
			dictionary.Add(1627, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_UnseenTheGame_Now)
			});
			dictionary.Add(1628, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_League_Introduction)
			});
			dictionary.Add(1629, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Pennant_Reward_Introduction)
			});
			dictionary.Add(1630, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Recent_Events)
			});
			dictionary.Add(1631, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_ClimaxT_EnteredTeam_Introduction)
			});
			// 1632 uses 1 and 1633 uses 2. This 1/2 split appears again at 1637/1638 and 1639/1640
			// below.
			dictionary.Add(1632, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_ChanpionSeries_ATeamInUsersLeague_Won)
			});
			dictionary.Add(1633, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_ChanpionSeries_ATeamInUsersLeague_Lost)
			});
			dictionary.Add(1634, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Season_PlayerAwards_Batter_1)
			});
			dictionary.Add(1635, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Season_PlayerAwards_Pitcher)
			});
			dictionary.Add(1636, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Season_PlayerAwards_Reward_1)
			});
			// Ids 1637 to 1640 alternate between 1 and 2: 1637→1, 1638→2, 1639→1, 1640→2.
			dictionary.Add(1637, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_InterLeagueMatch_InterimReport_Wonning)
			});
			dictionary.Add(1638, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_InterLeagueMatch_InterimReport_Losing)
			});
			dictionary.Add(1639, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_InterLeagueMatch_Won)
			});
			dictionary.Add(1640, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_InterLeagueMatch_Lost)
			});
			// 1641 to 1645 all use 0. They sit between the 1/2 pairs above and the three-id runs
			// that start at 1646.
			dictionary.Add(1641, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Season_PlayerAwards_Batter_2)
			});
			dictionary.Add(1642, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Season_PlayerAwards_Pitcher_2)
			});
			dictionary.Add(1643, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_DLeagueOrReternLeague_ResuitsSofar)
			});
			dictionary.Add(1644, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Season_PlayerAwards_Reward_2)
			});
			dictionary.Add(1645, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_ChampionSeries_UnseenTheGame)
			});
			// Ids 1646 to 1660 form five runs of three. In each run the first id uses 1, the
			// second 2 and the third 0. For example, 1646→1, 1647→2, 1648→0, and the next run
			// starts at 1649. The first id of run k (counting from 0) is 1646 + 3k, so the fifth
			// run starts at 1646 + 12 = 1658.
			dictionary.Add(1646, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_StatusOfThePennant_TUE_InPromotionZone)
			});
			dictionary.Add(1647, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_StatusOfThePennant_TUE_InDemotionZone)
			});
			dictionary.Add(1648, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_StatusOfThePennant_TUE_Nochange)
			});
			// The second run of three (1649 to 1651) repeats the 1, 2, 0 sequence of the first.
			dictionary.Add(1649, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_StatusOfThePennant_WED_InPromotionZone)
			});
			dictionary.Add(1650, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_StatusOfThePennant_WED_InDemotionZone)
			});
			dictionary.Add(1651, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_StatusOfThePennant_WED_Nochange)
			});
			// The third run (1652 to 1654) keeps the same 1, 2, 0 sequence. Adding a run here
			// would push every later id off the 1646 + 3k rule.
			dictionary.Add(1652, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_StatusOfThePennant_THU_InPromotionZone)
			});
			dictionary.Add(1653, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_StatusOfThePennant_THU_InDemotionZone)
			});
			dictionary.Add(1654, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_StatusOfThePennant_THU_Nochange)
			});
			// The fourth run (1655 to 1657) follows the same 1, 2, 0 sequence.
			dictionary.Add(1655, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_StatusOfThePennant_FRI_InPromotionZone)
			});
			dictionary.Add(1656, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_StatusOfThePennant_FRI_InDemotionZone)
			});
			dictionary.Add(1657, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_StatusOfThePennant_FRI_Nochange)
			});
			// The last run (1658 to 1660) ends the three-id sequence. 1661 below stands alone with
			// 0.
			dictionary.Add(1658, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_StatusOfThePennant_SAT_InPromotionZone)
			});
			dictionary.Add(1659, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_StatusOfThePennant_SAT_InDemotionZone)
			});
			dictionary.Add(1660, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_StatusOfThePennant_SAT_Nochange)
			});
			// 1661 is the highest id below 20000. The next key added is 20000, and every id in
			// between returns null.
			dictionary.Add(1661, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_RewardOfEachCompetition)
			});
			// From here the ids jump to the 20000s. Insertion order has no effect on lookups in a
			// Dictionary, so this ascending layout only keeps the list readable, and this class
			// never enumerates the table.
			dictionary.Add(20000, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Login_NoUnseenGame)
			});
			dictionary.Add(20001, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Login_ThereIsUnseenGame)
			});
			// 20002 uses 4, while 20000, 20001 and 20003 to 20006 around it all use 0.
			dictionary.Add(20002, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Logout)
			});
			dictionary.Add(20003, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_InvestmentFacility_NewFacility_Constructed)
			});
			dictionary.Add(20004, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_OwnerLevel_Increased)
			});
			dictionary.Add(20005, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_InvestmentFacility_Levelup_Completed)
			});
			dictionary.Add(20006, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_OwnerLevel_Increased_2)
			});
			// A three-element array with 0 in every position. GetSerifSet(20007) returns length 3,
			// with _Event_1, _Event_2 and _Event_3 at indexes 0, 1 and 2.
			dictionary.Add(20007, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_UserResumption_Event_1),
				new SecretarySerifSet(0, TextId.Secretary_UserResumption_Event_2),
				new SecretarySerifSet(0, TextId.Secretary_UserResumption_Event_3)
			});
			dictionary.Add(20008, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_GoAbroad_Event)
			});
			// 20009 and 20010 both use 0. After them the ids skip 20011, so a lookup of 20011
			// returns null.
			dictionary.Add(20009, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Platinum_End_Prev)
			});
			dictionary.Add(20010, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Platinum_End)
			});
			// 20012 uses 3. 20013 is also absent: the table goes from 20012 straight to 20014.
			dictionary.Add(20012, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_NewUserRegistration)
			});
			dictionary.Add(20014, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_OriginalPlayer_NewPlayerAppeared_1)
			});
			// 20015 holds two entries with different integers, 1 and then 4, so the values can
			// change within one array as well as between ids.
			dictionary.Add(20015, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Real12TeamsMatch_Reward_1),
				new SecretarySerifSet(4, TextId.Secretary_Real12TeamsMatch_Reward_2)
			});
			// 20016 pairs 1 with 3. As with 20015, the array order decides which integer comes
			// first.
			dictionary.Add(20016, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Real12TeamsMatch_Completed_1),
				new SecretarySerifSet(3, TextId.Secretary_Real12TeamsMatch_Completed_2)
			});
			// 20017 uses 7. Together with 20018, 20022 to 20024 and 20065, it belongs to a set of
			// ids spread through the 20000s that all use 7.
			dictionary.Add(20017, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_RookieQuest_Completed)
			});
			// Two elements, both 7. GetSerifSet(20018) returns length 2.
			dictionary.Add(20018, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_RookieQuest_CompletedAll_1),
				new SecretarySerifSet(7, TextId.Secretary_RookieQuest_CompletedAll_2)
			});
			dictionary.Add(20019, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_TeamFacility_Levelup_Completed)
			});
			// 20020 has no entry. 20021 resumes the sequence and holds two elements, both 3.
			dictionary.Add(20021, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_RookieQuest_occurred_1),
				new SecretarySerifSet(3, TextId.Secretary_RookieQuest_occurred_2)
			});
			// 20022, 20023 and 20024 each use 7, while 20025 and 20026 just below switch to 3.
			dictionary.Add(20022, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_DailyQuest_Completed)
			});
			dictionary.Add(20023, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_PennantQuest_Completed)
			});
			dictionary.Add(20024, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_Achievement_Unlocked)
			});
			dictionary.Add(20025, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_PennantQuest_occurred)
			});
			dictionary.Add(20026, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_PennantQuest_NotCompleted)
			});
			// 20027 to 20030 all use 0. 20031 switches to 2 and 20032 to 1.
			dictionary.Add(20027, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Contract_NearExpiration)
			});
			dictionary.Add(20028, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Contract_ExpiredPlayer_Report)
			});
			dictionary.Add(20029, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_GoodbyGift)
			});
			dictionary.Add(20030, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_GoodbyGift_SupportCenter)
			});
			dictionary.Add(20031, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_PlayerSlump)
			});
			dictionary.Add(20032, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_PlayerSlump_Recoverd)
			});
			// Ids 20033 to 20037 use 1, 1, 3, 3 and 2. The same five values appear again at 20038
			// to 20042, so the two runs line up id for id with an offset of 5 (20033 and 20038
			// both use 1).
			dictionary.Add(20033, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_FielderGroundMinigame_ResultEvent_SS)
			});
			dictionary.Add(20034, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_FielderGroundMinigame_ResultEvent_S)
			});
			dictionary.Add(20035, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_FielderGroundMinigame_ResultEvent_A)
			});
			dictionary.Add(20036, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_FielderGroundMinigame_ResultEvent_B)
			});
			dictionary.Add(20037, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_FielderGroundMinigame_ResultEvent_C)
			});
			// The second run of five repeats 1, 1, 3, 3, 2 from 20033 to 20037; keeping the two
			// runs aligned preserves the offset of 5 between matching ids.
			dictionary.Add(20038, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_BullpenMinigame_ResultEvent_SS)
			});
			dictionary.Add(20039, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_BullpenMinigame_ResultEvent_S)
			});
			dictionary.Add(20040, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_BullpenMinigame_ResultEvent_A)
			});
			dictionary.Add(20041, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_BullpenMinigame_ResultEvent_B)
			});
			dictionary.Add(20042, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_BullpenMinigame_ResultEvent_C)
			});
			// Each of these two ids (20043 and 20044) maps to two elements that both use 7.
			dictionary.Add(20043, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_FielderGroundMinigame_ItemGiftEvent_1),
				new SecretarySerifSet(7, TextId.Secretary_FielderGroundMinigame_ItemGiftEvent_2)
			});
			dictionary.Add(20044, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_BullpenMinigame_ItemGiftEvent_1),
				new SecretarySerifSet(7, TextId.Secretary_BullpenMinigame_ItemGiftEvent_2)
			});
			// 20045 holds two elements that both use 1.
			dictionary.Add(20045, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_FanFestEvent_1),
				new SecretarySerifSet(1, TextId.Secretary_FanFestEvent_2)
			});
			dictionary.Add(20046, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FanClubPlan_Result_Won)
			});
			dictionary.Add(20047, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FanClubPlan_Result_Lost)
			});
			dictionary.Add(20048, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FanFestPlan_Result)
			});
			// Ids 20049 to 20060 are twelve consecutive keys, all using 0, whose TextId suffix
			// runs from _1 to _12. The suffix equals the id minus 20048: 20053 − 20048 = 5 gives
			// _Result_5.
			dictionary.Add(20049, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FanClubPlan_Result_1)
			});
			dictionary.Add(20050, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FanClubPlan_Result_2)
			});
			dictionary.Add(20051, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FanClubPlan_Result_3)
			});
			dictionary.Add(20052, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FanClubPlan_Result_4)
			});
			dictionary.Add(20053, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FanClubPlan_Result_5)
			});
			dictionary.Add(20054, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FanClubPlan_Result_6)
			});
			dictionary.Add(20055, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FanClubPlan_Result_7)
			});
			dictionary.Add(20056, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FanClubPlan_Result_8)
			});
			dictionary.Add(20057, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FanClubPlan_Result_9)
			});
			dictionary.Add(20058, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FanClubPlan_Result_10)
			});
			dictionary.Add(20059, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FanClubPlan_Result_11)
			});
			dictionary.Add(20060, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FanClubPlan_Result_12)
			});
			// 20061 and 20062 use 0 and 20063 uses 1. 20064 returns to 0.
			dictionary.Add(20061, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Replace_TeamOrder)
			});
			dictionary.Add(20062, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Reorganization_Team)
			});
			dictionary.Add(20063, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Get_Alotment_Friend)
			});
			dictionary.Add(20064, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Recent_Eventlog)
			});
			// 20065 uses 7 and 20066 uses 3. 20066 is the last id in the 20000s block, and the ids
			// jump next to 22100.
			dictionary.Add(20065, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_Past_Achievement_Unlocked)
			});
			dictionary.Add(20066, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_Past_PennantQuest_NotCompleted)
			});
			// Tournament ids run from 22100 to 22106 and then from 22110 to 22124. 22107 to 22109
			// have no entries and return null.
			dictionary.Add(22100, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_announcement)
			});
			dictionary.Add(22101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_interim_report_best16)
			});
			dictionary.Add(22102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_interim_report_finals)
			});
			// A three-element array with mixed integers 2, 1 and 4. GetSerifSet(22103) returns
			// them in that order at indexes 0 to 2.
			dictionary.Add(22103, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_Tournament_interim_report_lose_1),
				new SecretarySerifSet(1, TextId.Secretary_Tournament_interim_report_lose_2),
				new SecretarySerifSet(4, TextId.Secretary_Tournament_interim_report_lose_3)
			});
			// 22104 holds two elements with 1. 22105 uses 2, and 22106 returns to 1.
			dictionary.Add(22104, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_interim_report_block_delegate_1),
				new SecretarySerifSet(1, TextId.Secretary_Tournament_interim_report_block_delegate_2)
			});
			dictionary.Add(22105, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_Tournament_interim_report_block_delegate_lose)
			});
			dictionary.Add(22106, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_interim_report_block_delegate_finals)
			});
			// After the gap, 22110 resumes with 1. Ids 22111 to 22115 below each hold two
			// elements, all using 1.
			dictionary.Add(22110, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_result_end)
			});
			dictionary.Add(22111, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_result_victory_1),
				new SecretarySerifSet(1, TextId.Secretary_Tournament_result_victory_2)
			});
			dictionary.Add(22112, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_result_2nd_1),
				new SecretarySerifSet(1, TextId.Secretary_Tournament_result_2nd_2)
			});
			dictionary.Add(22113, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_result_3rd_1),
				new SecretarySerifSet(1, TextId.Secretary_Tournament_result_3rd_2)
			});
			dictionary.Add(22114, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_result_best16_1),
				new SecretarySerifSet(1, TextId.Secretary_Tournament_result_best16_2)
			});
			dictionary.Add(22115, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_result_best100_1),
				new SecretarySerifSet(1, TextId.Secretary_Tournament_result_best100_2)
			});
			// 22116 is a single entry with 1. 22117 returns to two elements, and 22118 switches to
			// 3.
			dictionary.Add(22116, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_result_normal)
			});
			dictionary.Add(22117, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_result_block_delegate_victory_1),
				new SecretarySerifSet(1, TextId.Secretary_Tournament_result_block_delegate_victory_2)
			});
			dictionary.Add(22118, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.Secretary_Tournament_result_not_joined)
			});
			// 22119 to 22124 all use 1, except 22121, which uses 2.
			dictionary.Add(22119, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_result_cutback)
			});
			dictionary.Add(22120, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_entry_recepted)
			});
			dictionary.Add(22121, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_Tournament_entry_cutbacked)
			});
			dictionary.Add(22122, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_UnseenTheGame)
			});
			dictionary.Add(22123, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_decided_best16)
			});
			dictionary.Add(22124, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tournament_decided_victory)
			});
			// 23001 holds two elements, both 0. 23002, 23003 and 23005 use 7, and 23004 between
			// them uses 2.
			dictionary.Add(23001, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Start_Fighting_Npb),
				new SecretarySerifSet(0, TextId.Secretary_Start_Fighting_Npb_Caption)
			});
			dictionary.Add(23002, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_Get_Fighting_Reward)
			});
			dictionary.Add(23003, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_Finish_Fighting_Npb_Caption)
			});
			// 23004 is the only id from 23002 to 23005 that does not use 7.
			dictionary.Add(23004, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_Finish_Fighting_Npb_Caption_out_range)
			});
			dictionary.Add(23005, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_Get_DreamScout_Reward)
			});
			// 24001 and 24002 use 1. 24003 and 24004 below both start with the same TextId.
			dictionary.Add(24001, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_OriginalPlayer_NewPlayerAppeared_2)
			});
			dictionary.Add(24002, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_OriginalPlayer_ProfessionalDeview)
			});
			// The same TextId member appears under 24003 and 24004, so a TextId is not unique to
			// one id. 24003 adds a second element with 0, while 24004 holds only the shared first
			// entry. Changing the shared member affects both ids.
			dictionary.Add(24003, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_OriginalPlayer_Freelance_1),
				new SecretarySerifSet(0, TextId.Secretary_OriginalPlayer_Freelance_2)
			});
			dictionary.Add(24004, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_OriginalPlayer_Freelance_1)
			});
			// Login-bonus ids are not contiguous: 25001, 25002, 25011 to 25013, 25021, 25031 and
			// 25041. Every one of them uses 7, and ids in the gaps, such as 25003 or 25020, return
			// null.
			dictionary.Add(25001, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_Login_bonus_normal_not_platinum)
			});
			dictionary.Add(25002, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_Login_bonus_normal_platinum)
			});
			dictionary.Add(25011, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_Login_bonus_platinum)
			});
			dictionary.Add(25012, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_Login_bonus_platinum_final)
			});
			dictionary.Add(25013, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_Login_bonus_platinum_received)
			});
			dictionary.Add(25021, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_Login_bonus_start_dush)
			});
			dictionary.Add(25031, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_Login_bonus_come_buck)
			});
			dictionary.Add(25041, new SecretarySerifSet[]
			{
				new SecretarySerifSet(7, TextId.Secretary_Login_bonus_campaign)
			});
			// Ids 27000 to 27014 are fifteen consecutive keys, each using 0. Note that this run
			// starts at 27000, not 27001.
			dictionary.Add(27000, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Follow_Town_UnPossession)
			});
			dictionary.Add(27001, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Follow_Town_Get_Yp_1)
			});
			dictionary.Add(27002, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Follow_Town_Get_Skill_1)
			});
			dictionary.Add(27003, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Follow_Town_Get_Item_1)
			});
			dictionary.Add(27004, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Follow_Town_Recover_Mp_1)
			});
			dictionary.Add(27005, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Follow_Town_Training_Comm_1)
			});
			dictionary.Add(27006, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Follow_Town_Training_Batter_1)
			});
			dictionary.Add(27007, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Follow_Town_Training_Pitcher_1)
			});
			dictionary.Add(27008, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Follow_Town_Ablity_Batting_1)
			});
			dictionary.Add(27009, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Follow_Town_Ablity_Defence_1)
			});
			dictionary.Add(27010, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Follow_Town_Rarity_Up_1)
			});
			dictionary.Add(27011, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Follow_Town_Tension_Up_1)
			});
			dictionary.Add(27012, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Follow_Town_Population_Up_1)
			});
			dictionary.Add(27013, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Follow_Town_Original_Training_1)
			});
			dictionary.Add(27014, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Follow_Town_Original_Spector_1)
			});
			// 40001 is the only id in the 40000s and holds three elements with 1, 1 and 3.
			dictionary.Add(40001, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Start_Boot_Camp_1),
				new SecretarySerifSet(1, TextId.Secretary_Start_Boot_Camp_2),
				new SecretarySerifSet(3, TextId.Secretary_Start_Boot_Camp_3)
			});
			// Ids from 50101 to 50605 form six groups of five. The hundreds digit picks the group
			// (501 to 506), and the last digit (1 to 5) matches the TextId suffix _1 to _5. In
			// this first group every entry uses 2.
			dictionary.Add(50101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TeamStrengthAnalysis_SlotEmpty_1)
			});
			dictionary.Add(50102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TeamStrengthAnalysis_SlotEmpty_2)
			});
			dictionary.Add(50103, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TeamStrengthAnalysis_SlotEmpty_3)
			});
			dictionary.Add(50104, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TeamStrengthAnalysis_SlotEmpty_4)
			});
			dictionary.Add(50105, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TeamStrengthAnalysis_SlotEmpty_5)
			});
			// The 50201 to 50205 group also uses 2 for all five entries.
			dictionary.Add(50201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TeamStrengthAnalysis_FieldAptitude_1)
			});
			dictionary.Add(50202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TeamStrengthAnalysis_FieldAptitude_2)
			});
			dictionary.Add(50203, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TeamStrengthAnalysis_FieldAptitude_3)
			});
			dictionary.Add(50204, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TeamStrengthAnalysis_FieldAptitude_4)
			});
			dictionary.Add(50205, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TeamStrengthAnalysis_FieldAptitude_5)
			});
			// The 50301 to 50305 group uses 2 throughout, like the two groups before it.
			dictionary.Add(50301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TeamStrengthAnalysis_Slump_1)
			});
			dictionary.Add(50302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TeamStrengthAnalysis_Slump_2)
			});
			dictionary.Add(50303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TeamStrengthAnalysis_Slump_3)
			});
			dictionary.Add(50304, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TeamStrengthAnalysis_Slump_4)
			});
			dictionary.Add(50305, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_TeamStrengthAnalysis_Slump_5)
			});
			// The 50401 to 50405 group uses 4 throughout, which makes it the only group of the six
			// that uses 4.
			dictionary.Add(50401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_TeamStrengthAnalysis_CostSurplus_1)
			});
			dictionary.Add(50402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_TeamStrengthAnalysis_CostSurplus_2)
			});
			dictionary.Add(50403, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_TeamStrengthAnalysis_CostSurplus_3)
			});
			dictionary.Add(50404, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_TeamStrengthAnalysis_CostSurplus_4)
			});
			dictionary.Add(50405, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_TeamStrengthAnalysis_CostSurplus_5)
			});
			// The 50501 to 50505 group uses 0 throughout.
			dictionary.Add(50501, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_TeamStrengthAnalysis_BadCondition_1)
			});
			dictionary.Add(50502, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_TeamStrengthAnalysis_BadCondition_2)
			});
			dictionary.Add(50503, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_TeamStrengthAnalysis_BadCondition_3)
			});
			dictionary.Add(50504, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_TeamStrengthAnalysis_BadCondition_4)
			});
			dictionary.Add(50505, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_TeamStrengthAnalysis_BadCondition_5)
			});
			// The 50601 to 50605 group also uses 0. The ids then jump to 51001, so 50606 to 51000
			// return null.
			dictionary.Add(50601, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_TeamStrengthAnalysis_Tired_1)
			});
			dictionary.Add(50602, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_TeamStrengthAnalysis_Tired_2)
			});
			dictionary.Add(50603, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_TeamStrengthAnalysis_Tired_3)
			});
			dictionary.Add(50604, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_TeamStrengthAnalysis_Tired_4)
			});
			dictionary.Add(50605, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_TeamStrengthAnalysis_Tired_5)
			});
			// Ids 51001 to 51005 each use 1. Their last digit again matches the TextId suffix.
			dictionary.Add(51001, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_TeamStrengthAnalysis_BlankLineFiller_1)
			});
			dictionary.Add(51002, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_TeamStrengthAnalysis_BlankLineFiller_2)
			});
			dictionary.Add(51003, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_TeamStrengthAnalysis_BlankLineFiller_3)
			});
			dictionary.Add(51004, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_TeamStrengthAnalysis_BlankLineFiller_4)
			});
			dictionary.Add(51005, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_TeamStrengthAnalysis_BlankLineFiller_5)
			});
			// Ids 52001 to 52005: 52001 uses 1, and 52002 to 52005 use 4. This is the only group
			// of five in this range whose first member differs from the rest.
			dictionary.Add(52001, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_TeamStrengthAnalysis_NoIssues_1)
			});
			dictionary.Add(52002, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_TeamStrengthAnalysis_NoIssues_2)
			});
			dictionary.Add(52003, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_TeamStrengthAnalysis_NoIssues_3)
			});
			dictionary.Add(52004, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_TeamStrengthAnalysis_NoIssues_4)
			});
			dictionary.Add(52005, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_TeamStrengthAnalysis_NoIssues_5)
			});
			// Ids 60001 to 60023 are twenty-three consecutive keys, all using 0.
			dictionary.Add(60001, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_YP_Acquired)
			});
			dictionary.Add(60002, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_ItemAcquired)
			});
			dictionary.Add(60003, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_PlayerParameter)
			});
			dictionary.Add(60004, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_PlayerRarityIncrease)
			});
			dictionary.Add(60005, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_BattingOrderAptitude_Increase)
			});
			dictionary.Add(60006, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_FieldAptitude_earned)
			});
			dictionary.Add(60007, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_NewCurveball_Learned)
			});
			dictionary.Add(60008, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_LINEUP_connction_Increased)
			});
			dictionary.Add(60009, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_Battery_Affinity_Increased)
			});
			dictionary.Add(60010, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_Fatigue_Recovered)
			});
			dictionary.Add(60011, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_Condition_Improved)
			});
			dictionary.Add(60012, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_TeamsPopularity)
			});
			dictionary.Add(60013, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_PlayerPopularity)
			});
			dictionary.Add(60014, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_Inspiration_Rate_Increased)
			});
			dictionary.Add(60015, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_OriginalPlayer_Stamina_Recoverd)
			});
			dictionary.Add(60016, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_WorkPowerCapacity_Increased)
			});
			dictionary.Add(60017, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_WorkPower_Recoverd)
			});
			dictionary.Add(60018, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_FunClubMember_Increased)
			});
			dictionary.Add(60019, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_Audience_Increased)
			});
			dictionary.Add(60020, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_ConstructionFee_Discounted)
			});
			dictionary.Add(60021, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_Random_Skill_Acquired)
			});
			dictionary.Add(60022, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_Random_SkillBoard_Acquired)
			});
			dictionary.Add(60023, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_CommonEventEffect_Random_TrainingWord_Acquired)
			});
			// Tutorial ids follow the shape 70SNN, where S is the step shown in the TextId name
			// (Tutorial01 at 701xx, Tutorial07 at 707xx). Within each step the ids count up from
			// 01.
			dictionary.Add(70101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tutorial01_Introduction_1)
			});
			dictionary.Add(70102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial01_Introduction_2)
			});
			dictionary.Add(70201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial02_FavoriteTeam_Selection_1)
			});
			dictionary.Add(70301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial03_InitialTeamCheckAndScout_1)
			});
			// 70302 uses 5. Among the ids before the advice blocks, only this one and 80172 use 5.
			dictionary.Add(70302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.Secretary_Tutorial03_InitialTeamCheckAndScout_2)
			});
			// Two elements, both 0, with suffixes _3_1 and _3_2 in that order.
			dictionary.Add(70303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial03_InitialTeamCheckAndScout_3_1),
				new SecretarySerifSet(0, TextId.Secretary_Tutorial03_InitialTeamCheckAndScout_3_2)
			});
			dictionary.Add(70304, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial03_InitialTeamCheckAndScout_4)
			});
			dictionary.Add(70305, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Tutorial03_InitialTeamCheckAndScout_5)
			});
			dictionary.Add(70401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial04_TeamFormation_PitcherFormation_1)
			});
			dictionary.Add(70402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial04_TeamFormation_PitcherFormation_2)
			});
			// 70403 holds two elements, both 0. 70404 below is a single element.
			dictionary.Add(70403, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial04_TeamFormation_PitcherFormation_3),
				new SecretarySerifSet(0, TextId.Secretary_Tutorial04_TeamFormation_PitcherFormation_3_2)
			});
			dictionary.Add(70404, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial04_TeamFormation_PitcherFormation_4)
			});
			dictionary.Add(70501, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial05_TeamAndOwnerNameEntry_1)
			});
			dictionary.Add(70601, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial06_Games_1)
			});
			// A three-element array, all 0: _Games_2, _Games_3 and _Games_3_2 at indexes 0 to 2.
			dictionary.Add(70602, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial06_Games_2),
				new SecretarySerifSet(0, TextId.Secretary_Tutorial06_Games_3),
				new SecretarySerifSet(0, TextId.Secretary_Tutorial06_Games_3_2)
			});
			dictionary.Add(70701, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial07_Outro_1)
			});
			// Two elements with different integers, 0 and then 4.
			dictionary.Add(70702, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial07_Outro_2),
				new SecretarySerifSet(4, TextId.Secretary_Tutorial07_Outro_2_2)
			});
			dictionary.Add(70703, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial07_Outro_3)
			});
			// 70704 pairs 0 with 1 and is the last tutorial id. Ids resume at 80101.
			dictionary.Add(70704, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Tutorial07_Outro_4),
				new SecretarySerifSet(1, TextId.Secretary_Tutorial07_Outro_4_2)
			});
			// A five-element array, the longest size in this table. The first element uses 1 and
			// the other four use 0, so GetSerifSet(80101) returns length 5.
			dictionary.Add(80101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Discript_Main_login_bonus_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Main_login_bonus_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Main_login_bonus_1_3),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Main_login_bonus_1_4),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Main_login_bonus_1_5)
			});
			// The 801xx to 805xx ids are spaced by ten: 80101, 80111, 80121 and so on, with
			// sub-ids ending in 2 or 3 after some of them, such as 80112 and 80113. Here 80111
			// pairs 4 with 0.
			dictionary.Add(80111, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Main_game_result_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Main_game_result_1_2)
			});
			dictionary.Add(80112, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Main_game_result_2_1)
			});
			dictionary.Add(80113, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Main_game_result_3_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Main_game_result_3_2)
			});
			// Three elements: 4 first, then two 0s. Many arrays in this range start with 4 and
			// continue with 0.
			dictionary.Add(80121, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_News_top_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_News_top_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_News_top_1_3)
			});
			// 80131 holds 4, 0, 0. 80132 and 80133 below are single entries with 0.
			dictionary.Add(80131, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Scouting_nomal_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Scouting_nomal_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Scouting_nomal_1_3)
			});
			dictionary.Add(80132, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Scouting_nomal_2_1)
			});
			dictionary.Add(80133, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Scouting_nomal_3_1)
			});
			// 80141 holds two elements, both 0. 80142 below is one element with 4, the reverse of
			// the usual 4-first layout.
			dictionary.Add(80141, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Scouting_first_double_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Scouting_first_double_1_2)
			});
			dictionary.Add(80142, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Scouting_first_double_2_1)
			});
			// 80151 is one element with 4. 80152 and 80153 each hold two elements with 0.
			dictionary.Add(80151, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Order_batting_order_change_1_1)
			});
			dictionary.Add(80152, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Order_batting_order_change_2_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Order_batting_order_change_2_2)
			});
			dictionary.Add(80153, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Order_batting_order_change_3_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Order_batting_order_change_3_2)
			});
			// Four elements with 4, 0, 0 and 4. The value 4 appears at both ends, so callers
			// cannot assume that only index 0 differs.
			dictionary.Add(80161, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Order_fielder_change_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Order_fielder_change_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Order_fielder_change_1_3),
				new SecretarySerifSet(4, TextId.Secretary_Discript_Order_fielder_change_1_4)
			});
			// 80171 pairs 4 with 0. 80172 below starts with 5 instead of 4.
			dictionary.Add(80171, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Order_pitcher_change_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Order_pitcher_change_1_2)
			});
			dictionary.Add(80172, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.Secretary_Discript_Order_pitcher_change_2_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Order_pitcher_change_2_2)
			});
			// 80181 holds 4 then 0, and 80182 holds 0 then 4; the two ids reverse each other's
			// order.
			dictionary.Add(80181, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Order_team_color_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Order_team_color_1_2)
			});
			dictionary.Add(80182, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Order_team_color_2_1),
				new SecretarySerifSet(4, TextId.Secretary_Discript_Order_team_color_2_2)
			});
			// 80191 and 80201 each hold three elements with 4, 0, 0.
			dictionary.Add(80191, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Order_manager_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Order_manager_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Order_manager_1_3)
			});
			dictionary.Add(80201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Order_team_analysis_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Order_team_analysis_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Order_team_analysis_1_3)
			});
			dictionary.Add(80211, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Order_op_myset_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Order_op_myset_1_2)
			});
			// Four elements: 4 followed by three 0s.
			dictionary.Add(80221, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Reinforcement_skillsetting_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_skillsetting_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_skillsetting_1_3),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_skillsetting_1_4)
			});
			dictionary.Add(80231, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Reinforcement_skillsynthesis_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_skillsynthesis_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_skillsynthesis_1_3)
			});
			// 80241 holds 4, 0, 0, and 80242 holds two 0s.
			dictionary.Add(80241, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Reinforcement_hittingpractice_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_hittingpractice_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_hittingpractice_1_3)
			});
			dictionary.Add(80242, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_hittingpractice_2_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_hittingpractice_2_2)
			});
			// 80251 is one element with 4. 80252 holds two 0s.
			dictionary.Add(80251, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Reinforcement_pitchingpractice1_1)
			});
			dictionary.Add(80252, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_pitchingpractice2_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_pitchingpractice2_2)
			});
			// 80261 pairs 4 with 3, and 80262 is a single entry with 1.
			dictionary.Add(80261, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Reinforcement_playerencouragement1_1),
				new SecretarySerifSet(3, TextId.Secretary_Discript_Reinforcement_playerencouragement1_2)
			});
			dictionary.Add(80262, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Discript_Reinforcement_playerencouragement2_1)
			});
			// A five-element array: 4 followed by four 0s.
			dictionary.Add(80271, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Reinforcement_studyingabroad1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_studyingabroad1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_studyingabroad1_3),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_studyingabroad1_4),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_studyingabroad1_5)
			});
			// 80281 and 80282 each pair 4 with 0.
			dictionary.Add(80281, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Reinforcement_playersupport_activeplayer_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_playersupport_activeplayer_1_2)
			});
			dictionary.Add(80282, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Reinforcement_playersupport_activeplayer_2_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_playersupport_activeplayer_2_2)
			});
			// 80291 is one element with 4, and 80292 holds two 0s. The 80301 to 80303 ids below
			// repeat this shape and then add a single 0 entry.
			dictionary.Add(80291, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Reinforcement_makingplayer_top_1_1)
			});
			dictionary.Add(80292, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_makingplayer_top_2_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_makingplayer_top_2_2)
			});
			dictionary.Add(80301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Reinforcement_makingplayer_upbringing_1_1)
			});
			dictionary.Add(80302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_makingplayer_upbringing_2_1)
			});
			dictionary.Add(80303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_makingplayer_upbringing_3_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_makingplayer_upbringing_3_2)
			});
			// Three elements with 4, 0, 0.
			dictionary.Add(80311, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Reinforcement_contractextension_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_contractextension_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_contractextension_1_3)
			});
			// Five elements with 4, 0, 0, 0, 4: the last element returns to 4.
			dictionary.Add(80321, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Reinforcement_fanclub_top_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_fanclub_top_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_fanclub_top_1_3),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Reinforcement_fanclub_top_1_4),
				new SecretarySerifSet(4, TextId.Secretary_Discript_Reinforcement_fanclub_top_1_5)
			});
			// 80331 also holds five elements with 4, 0, 0, 0, 4. 80332 and 80333 below are
			// shorter, and 80332 starts with 1.
			dictionary.Add(80331, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Hometown_top_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Hometown_top_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Hometown_top_1_3),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Hometown_top_1_4),
				new SecretarySerifSet(4, TextId.Secretary_Discript_Hometown_top_1_5)
			});
			dictionary.Add(80332, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_Discript_Hometown_top_2_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Hometown_top_2_2)
			});
			dictionary.Add(80333, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Hometown_top_3_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Hometown_top_3_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Hometown_top_3_3)
			});
			// 80341, 80351 and 80361 each hold four elements with 4, 0, 0, 0.
			dictionary.Add(80341, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Hometown_road_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Hometown_road_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Hometown_road_1_3),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Hometown_road_1_4)
			});
			dictionary.Add(80351, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Hometown_constructed_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Hometown_constructed_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Hometown_constructed_1_3),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Hometown_constructed_1_4)
			});
			dictionary.Add(80361, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Hometown_depot_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Hometown_depot_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Hometown_depot_1_3),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Hometown_depot_1_4)
			});
			// 80371 is one element with 4, and 80372 holds two 0s.
			dictionary.Add(80371, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Shop_gacha_1_1)
			});
			dictionary.Add(80372, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Shop_gacha_2_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Shop_gacha_2_2)
			});
			// Three elements ending in 7: 4, 0, 7. The value 7 can sit at any index.
			dictionary.Add(80381, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Shop_item_purchase_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Shop_item_purchase_1_2),
				new SecretarySerifSet(7, TextId.Secretary_Discript_Shop_item_purchase_1_3)
			});
			dictionary.Add(80391, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Shop_platinum_member_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Shop_platinum_member_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Shop_platinum_member_1_3)
			});
			// Four elements, all 0. This id does not follow the 4-first layout.
			dictionary.Add(80401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Excited_match_top_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Excited_match_top_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Excited_match_top_1_3),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Excited_match_top_1_4)
			});
			dictionary.Add(80411, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Excited_match_12_team_competition_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Excited_match_12_team_competition_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Excited_match_12_team_competition_1_3)
			});
			// Five elements, all 0.
			dictionary.Add(80421, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Excited_match_the_condition_competition_confrontation_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Excited_match_the_condition_competition_confrontation_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Excited_match_the_condition_competition_confrontation_1_3),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Excited_match_the_condition_competition_confrontation_1_4),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Excited_match_the_condition_competition_confrontation_1_5)
			});
			dictionary.Add(80431, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Excited_match_trade_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Excited_match_trade_1_2)
			});
			// 80441 holds three 0s, and 80451 below holds four elements with 4, 0, 0, 0.
			dictionary.Add(80441, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Excited_match_ranking_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Excited_match_ranking_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Excited_match_ranking_1_3)
			});
			dictionary.Add(80451, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Pennant_data_schedule_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Pennant_data_schedule_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Pennant_data_schedule_1_3),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Pennant_data_schedule_1_4)
			});
			// The 80461 to 80501 ids mostly start with 4; 80491 is the exception, with two 0s.
			dictionary.Add(80461, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Menu_team_information_owner_information_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_team_information_owner_information_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_team_information_owner_information_1_3)
			});
			dictionary.Add(80471, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Menu_team_information_record_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_team_information_record_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_team_information_record_1_3),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_team_information_record_1_4)
			});
			dictionary.Add(80481, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Menu_team_information_the_title_1_1)
			});
			dictionary.Add(80491, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_team_information_organization_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_team_information_organization_1_2)
			});
			dictionary.Add(80501, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Menu_team_information_album_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_team_information_album_1_2)
			});
			// Five elements: 4, 0, 0, 0 and a final 1.
			dictionary.Add(80511, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Menu_quest_results_daily_quest_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_quest_results_daily_quest_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_quest_results_daily_quest_1_3),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_quest_results_daily_quest_1_4),
				new SecretarySerifSet(1, TextId.Secretary_Discript_Menu_quest_results_daily_quest_1_5)
			});
			// 80521 holds 4, 0, 0, and 80531 pairs 4 with 0.
			dictionary.Add(80521, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Menu_quest_results_pennant_quest_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_quest_results_pennant_quest_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_quest_results_pennant_quest_1_3)
			});
			dictionary.Add(80531, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Menu_quest_results_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_quest_results_1_2)
			});
			// Five elements with 4, 0, 0, 7, 0; the 7 sits at index 3.
			dictionary.Add(80541, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Menu_friend_follow_list_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_friend_follow_list_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_friend_follow_list_1_3),
				new SecretarySerifSet(7, TextId.Secretary_Discript_Menu_friend_follow_list_1_4),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_friend_follow_list_1_5)
			});
			// 80551 holds 4, 0, 0, and 80561 pairs 4 with 0.
			dictionary.Add(80551, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Menu_friend_friend_search_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_friend_friend_search_1_2),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_friend_friend_search_1_3)
			});
			dictionary.Add(80561, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_Discript_Menu_option_top_1_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Menu_option_top_1_2)
			});
			// 80571 to 80573 use only 0. 80572 holds two elements and the other two hold one. The
			// ids jump next to 100001.
			dictionary.Add(80571, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Meet_top_1_1)
			});
			dictionary.Add(80572, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Meet_top_2_1),
				new SecretarySerifSet(0, TextId.Secretary_Discript_Meet_top_2_2)
			});
			dictionary.Add(80573, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Discript_Meet_top_3_1)
			});
			// Five elements with mixed integers 1, 4, 1, 3, 4. GetSerifSet(100001) returns them in
			// that order.
			dictionary.Add(100001, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.Secretary_DreamScout_Start_1_1),
				new SecretarySerifSet(4, TextId.Secretary_DreamScout_Start_1_2),
				new SecretarySerifSet(1, TextId.Secretary_DreamScout_Start_1_3),
				new SecretarySerifSet(3, TextId.Secretary_DreamScout_Start_1_4),
				new SecretarySerifSet(4, TextId.Secretary_DreamScout_Start_1_5)
			});
			// 110001 and 110002 are single entries with 0. Nothing is stored between 100002 and
			// 110000.
			dictionary.Add(110001, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_DreamScout_Finish_1_1)
			});
			dictionary.Add(110002, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_DreamScout_Finish_2_1)
			});
			// Ids from 310011 to 330511 are single entries, every one using 0. Ids in this first
			// sub-range rise in steps of 10 from 310011 and always end in 1, but some steps are
			// skipped.
			dictionary.Add(310011, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ROCKPARKING_Automobile_Normal_1)
			});
			dictionary.Add(310021, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TODOROKIPARKING_Automobile_Normal_1)
			});
			dictionary.Add(310031, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TEITO_REPARK_Normal_1)
			});
			dictionary.Add(310041, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CRAYTAXI_Transport_Normal_1)
			});
			dictionary.Add(310051, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SUNNY_TAXI_Normal_1)
			});
			dictionary.Add(310061, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SHUTORENTACAR_Automobile_Normal_1)
			});
			dictionary.Add(310071, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_RANJITSUBUS_Transport_Normal_1)
			});
			dictionary.Add(310081, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SUZUME_KANKO_BUSS_Normal_1)
			});
			dictionary.Add(310091, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BUSPEEDY_Transport_Normal_1)
			});
			dictionary.Add(310101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_METROMIRAI_Railroad_Normal_1)
			});
			dictionary.Add(310111, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_METROMIRAIEKI_Railroad_Normal_1)
			});
			dictionary.Add(310121, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_AIRLINEJET_Aviation_Normal_1)
			});
			// 310131 is absent, so the sequence goes from 310121 to 310141, and
			// GetSerifSet(310131) returns null.
			dictionary.Add(310141, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HIYORIKUKO_Aviation_Normal_1)
			});
			dictionary.Add(310151, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_FOOTLINEDOROSEIBI_Automobile_Normal_1)
			});
			dictionary.Add(310161, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GEARMOTORS_Automobile_Normal_1)
			});
			dictionary.Add(310171, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HASSANJIDOSHA_Automobile_Normal_1)
			});
			// 310181 is absent; the sequence goes from 310171 to 310191.
			dictionary.Add(310191, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GEARMOTERSHANBAI_Automobile_Normal_1)
			});
			dictionary.Add(310201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HASSANSHAHAN_Automobile_Normal_1)
			});
			// 310211 is absent, and so is 310261 further on, after 310251. Skipped steps like
			// these are ordinary in this range.
			dictionary.Add(310221, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ENEFIL_Automobile_Normal_1)
			});
			dictionary.Add(310231, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_KONETUSEKIYU_Automobile_Normal_1)
			});
			dictionary.Add(310241, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HAMABISHISINRYOJO_Residence_PublicUtilities_Normal_1)
			});
			dictionary.Add(310251, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_OTORIGAKUEN_Residence_PublicUtilities_Normal_1)
			});
			dictionary.Add(310271, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MARTMART_RetailShop_Normal_1)
			});
			dictionary.Add(310281, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MINIMINIMARKET_RetailShop_Normal_1)
			});
			dictionary.Add(310301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_VARIETYSTOREDANDD_RetailShop_Normal_1)
			});
			dictionary.Add(310311, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_FLOAT_RetailShop_Normal_1)
			});
			dictionary.Add(310321, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_KOJIYA_RetailShop_Normal_1)
			});
			// The sequence jumps from 310321 to 310351, so 310331 and 310341 return null.
			dictionary.Add(310351, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GINZABURO_Restaurant_Normal_1)
			});
			dictionary.Add(310361, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_EIKYUHANTEN_Restaurant_Normal_1)
			});
			dictionary.Add(310371, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_NOMUNO_Restaurant_Normal_1)
			});
			dictionary.Add(310381, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ISYOKUYANARANOMI_Restaurant_Normal_1)
			});
			dictionary.Add(310391, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_YAKINIKUTARAFUKUTEI_Restaurant_Normal_1)
			});
			dictionary.Add(310401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HIMOFURIEN_Restaurant_Normal_1)
			});
			dictionary.Add(310411, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GUTSSUSHI_Restaurant_Normal_1)
			});
			dictionary.Add(310421, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DAISHIHASHITARO_Restaurant_Normal_1)
			});
			dictionary.Add(310431, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MONARIASHOTEN_RetailShop_Normal_1)
			});
			dictionary.Add(310441, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MARUKOKUDOSHOTEN_RetailShop_Normal_1)
			});
			dictionary.Add(310451, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SLUGGERCOFFEE_Restaurant_Normal_1)
			});
			dictionary.Add(310461, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CAFEDESLEPCO_Restaurant_Normal_1)
			});
			dictionary.Add(310471, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BURGERSALE_Restaurant_Normal_1)
			});
			dictionary.Add(310481, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CHICKENBOX_Restaurant_Normal_1)
			});
			dictionary.Add(310491, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_NIHONRYORIYAKU_Restaurant_Normal_1)
			});
			dictionary.Add(310501, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BRICKTEI_Restaurant_Normal_1)
			});
			// The sequence jumps from 310501 to 310531. The last id in this sub-range is 310561.
			dictionary.Add(310531, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DAIDADENKI_RetailShop_Normal_1)
			});
			dictionary.Add(310541, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SOFTCAMERA_RetailShop_Normal_1)
			});
			dictionary.Add(310551, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SHOOTRIGHTHOUSE_Residence_PublicUtilities_Normal_1)
			});
			dictionary.Add(310561, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_THEDIACITY_Residence_PublicUtilities_Normal_1)
			});
			// A second sub-range starts at 320011. It keeps the same step of 10 and the same final
			// digit 1, and every entry again uses 0.
			dictionary.Add(320011, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HEISEIGINKO_Finance_RealEstate_Normal_1)
			});
			dictionary.Add(320021, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SNACKERSEIKA_Manufacture_Normal_1)
			});
			dictionary.Add(320031, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CHEERSBEVERAGE_Manufacture_Normal_1)
			});
			dictionary.Add(320041, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_OURSMADE_Manufacture_Normal_1)
			});
			dictionary.Add(320051, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_KITCHENFOODS_Manufacture_Normal_1)
			});
			// 320061 and 320081 are absent; the ids go 320051, 320071, 320091.
			dictionary.Add(320071, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MOORJOHOSYSTEM_Manufacture_Normal_1)
			});
			dictionary.Add(320091, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_YANDBE_OtherCompanies_Normal_1)
			});
			dictionary.Add(320111, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ADWIDEVISION_Media_Normal_1)
			});
			dictionary.Add(320121, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ADMIRAI_Media_Normal_1)
			});
			dictionary.Add(320141, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DODAIKENSETSU_OtherCompanies_Normal_1)
			});
			dictionary.Add(320151, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HIGHUPCOMMUNICATIONSOtherCompanies_Normal_1)
			});
			dictionary.Add(320161, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_RAINBOWREFORM_OtherCompanies_Normal_1)
			});
			dictionary.Add(320171, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BAIGARASHOKEN_Finance_RealEstate_Normal_1)
			});
			dictionary.Add(320181, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_AUDREYFUDOSAN_Finance_RealEstate_Normal_1)
			});
			dictionary.Add(320201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_AFNICKSSEIMEIHOKEN_Finance_RealEstate_Normal_1)
			});
			dictionary.Add(320211, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TSUTSUURAPHONE_Manufacture_Normal_1)
			});
			dictionary.Add(320221, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HIGHTRIPRYOKOKAISHA_Transport_Normal_1)
			});
			dictionary.Add(320231, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_WONDERTRAVEL_Transport_Normal_1)
			});
			dictionary.Add(320241, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ZENPANINSATSU_OtherCompanies_Normal_1)
			});
			dictionary.Add(320251, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SOKKOHIKKOSHICENTER_Transport_Normal_1)
			});
			dictionary.Add(320271, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SCFCKEIBIHOSHO_OtherCompanies_Normal_1)
			});
			dictionary.Add(320281, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HALIQMEDICAL_Manufacture_Normal_1)
			});
			dictionary.Add(320291, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_RYUMONSEIYAKU_OtherCompanies_Normal_1)
			});
			dictionary.Add(320301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BSOTV_Entertainment_Normal_1)
			});
			dictionary.Add(320311, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_JOYFULRADIO_Entertainment_Normal_1)
			});
			// 320321 follows the same pattern as its neighbours, even though its TextId name is
			// shorter than theirs.
			dictionary.Add(320321, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BSORADIO_Normal_1)
			});
			dictionary.Add(320331, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DONDONRECORD_Entertainment_Normal_1)
			});
			dictionary.Add(320351, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_KAWAKITAEIGA_Entertainment_Normal_1)
			});
			dictionary.Add(320371, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DAINAMASHUPPAN_Media_Normal_1)
			});
			dictionary.Add(320381, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GURUMEMOSHUPPAN_Media_Normal_1)
			});
			dictionary.Add(320401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOKUHOSPORTSSHINBUNSHA_Media_Normal_1)
			});
			dictionary.Add(320411, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SINSEINIPPOUSHA_Media_Normal_1)
			});
			dictionary.Add(320431, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SPORTSICHIBAN_Media_Normal_1)
			});
			dictionary.Add(320441, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_KAZEURISINBUN_Media_Normal_1)
			});
			dictionary.Add(320461, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MISATOSPORTS_OtherCompanies_Normal_1)
			});
			dictionary.Add(320471, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_NEIDES_OtherCompanies_Normal_1)
			});
			dictionary.Add(320491, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_VEGATOYS_RetailShop_Normal_1)
			});
			dictionary.Add(320501, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SUJIGANEKOGYO_Manufacture_Normal_1)
			});
			dictionary.Add(320511, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_WAKASAKISEISAKUSHO_Manufacture_Normal_1)
			});
			// 320531 to 320551 close the second sub-range. The next id is 330011.
			dictionary.Add(320531, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_AOTA_Normal_1)
			});
			dictionary.Add(320541, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SecondFarm_Normal_1)
			});
			dictionary.Add(320551, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_Ratte_pasture_Normal_1)
			});
			// A third sub-range starts at 330011. It uses 0 throughout and runs in steps of 10 up
			// to 330441.
			dictionary.Add(330011, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_YAKUSHINUNDOKOEN_SportsRelated_Normal_1)
			});
			dictionary.Add(330021, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BAKUSINKYOGIJO_SportsRelated_Normal_1)
			});
			dictionary.Add(330031, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_FUTSALFURUSATO_SportsRelated_Normal_1)
			});
			dictionary.Add(330041, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SUPERGOALSTADIUM_SportsRelated_Normal_1)
			});
			dictionary.Add(330051, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HOPSTEPGYM_SportsRelated_Normal_1)
			});
			dictionary.Add(330061, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_JIMSGYM_SportsRelated_Normal_1)
			});
			dictionary.Add(330071, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOUCHUPFITNESS_SportsRelated_Normal_1)
			});
			dictionary.Add(330081, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GOLFRENSHUJOWBOGGY_SportsRelated_Normal_1)
			});
			dictionary.Add(330091, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GREENHILLGOLFKURABU_SportsRelated_Normal_1)
			});
			dictionary.Add(330101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MATAKASPORTSCENTER_SportsRelated_Normal_1)
			});
			dictionary.Add(330111, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TENNISCLUBWIMBLE_SportsRelated_Normal_1)
			});
			dictionary.Add(330121, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SIRODAMAKOEN_Residence_PublicUtilities_Normal_1)
			});
			dictionary.Add(330131, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_NEOROCKHOUSE_Entertainment_Normal_1)
			});
			dictionary.Add(330141, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_JACCOYAGAIONGAKUDO_Entertainment_Normal_1)
			});
			dictionary.Add(330151, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ROYALSYMPHONY_Entertainment_Normal_1)
			});
			dictionary.Add(330161, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_FUNFUNPLAZA_Leisure_Normal_1)
			});
			dictionary.Add(330171, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ONEMORETIME_Leisure_Normal_1)
			});
			dictionary.Add(330181, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ENTAMEKUKANSUPERHD_Leisure_Normal_1)
			});
			dictionary.Add(330191, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ANIMALSAFARILAND_Leisure_Normal_1)
			});
			dictionary.Add(330201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_YAMADAGEKIJO_Leisure_Normal_1)
			});
			dictionary.Add(330211, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CHINEMASEVEN_Leisure_Normal_1)
			});
			dictionary.Add(330221, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_STARLIGHTWORLD_Leisure_Normal_1)
			});
			dictionary.Add(330231, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HOTELGRANDINI_OtherCompanies_Normal_1)
			});
			dictionary.Add(330241, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BIGSWING_SportsRelated_Normal_1)
			});
			dictionary.Add(330251, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HIGHSCOREBALL_SportsRelated_Normal_1)
			});
			dictionary.Add(330261, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_OKUGAIPOOLZABAAN_Leisure_Normal_1)
			});
			dictionary.Add(330271, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_WATERPARKSAZANAMI_Leisure_Normal_1)
			});
			dictionary.Add(330281, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GEMPRO_Entertainment_Normal_1)
			});
			dictionary.Add(330291, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ARSAMARINEPARK_Leisure_Normal_1)
			});
			// Ids 330301 to 330341 are five consecutive steps whose TextIds differ by a single
			// letter (A to E). Each is still its own key with its own entry.
			dictionary.Add(330301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOWERA_PLACEHOLDER_Landmark_Normal_1)
			});
			dictionary.Add(330311, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOWERB_PLACEHOLDER_Landmark_Normal_1)
			});
			dictionary.Add(330321, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOWERC_PLACEHOLDER_Landmark_Normal_1)
			});
			dictionary.Add(330331, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOWERD_PLACEHOLDER_Landmark_Normal_1)
			});
			dictionary.Add(330341, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOWERE_PLACEHOLDER_Landmark_Normal_1)
			});
			dictionary.Add(330351, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_RISINGBALOON_Aviation_Normal_1)
			});
			dictionary.Add(330361, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ROBOTSTATUEA_PLACEHOLDER_Landmark_Normal_1)
			});
			dictionary.Add(330371, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ROBOTSTATUEB_PLACEHOLDER_Landmark_Normal_1)
			});
			dictionary.Add(330381, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BIGDEKKAROCKET_Aviation_Normal_1)
			});
			dictionary.Add(330391, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_UCHUGIJUTSUKENKYUSHO_Aviation_Normal_1)
			});
			dictionary.Add(330401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MEGUMIZUSHIMA_RetailShop_Normal_1)
			});
			dictionary.Add(330411, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_RASCOM_RetailShop_Normal_1)
			});
			dictionary.Add(330421, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_100MILECART_SportsRelated_Normal_1)
			});
			dictionary.Add(330431, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DARTSBARBRUTHREE_Leisure_Normal_1)
			});
			dictionary.Add(330441, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CLIMBINGGYMROCK_SportsRelated_Normal_1)
			});
			// 330511 follows 330441, so 330451 to 330501 return null. It is the last id that uses
			// the ...1 ending without a ...2 partner.
			dictionary.Add(330511, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_kyurasso_park_Normal_1)
			});
			// Ids from 410011 to 430512 mirror the 3xxxx1 ranges, 100000 higher. Where an id ends
			// in 1 it holds a Rare1_1 TextId, and a following id ending in 2 holds Rare2_1. For
			// example, 410011 and 410012 sit 100000 above 310011. Every entry in these ranges uses
			// 0.
			dictionary.Add(410011, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ROCKPARKING_Automobile_Rare1_1)
			});
			dictionary.Add(410012, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ROCKPARKING_Automobile_Rare2_1)
			});
			dictionary.Add(410021, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TODOROKIPARKING_Automobile_Rare1_1)
			});
			dictionary.Add(410022, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TODOROKIPARKING_Automobile_Rare2_1)
			});
			// 410031 has no ...2 partner, so GetSerifSet(410032) returns null. 410051 and 410081
			// below are also single ids.
			dictionary.Add(410031, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TEITO_REPARK_Rare_1)
			});
			dictionary.Add(410041, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CRAYTAXI_Transport_Rare1_1)
			});
			dictionary.Add(410042, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CRAYTAXI_Transport_Rare2_1)
			});
			dictionary.Add(410051, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SUNNY_TAXI_Rare_1)
			});
			dictionary.Add(410061, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SHUTORENTACAR_Automobile_Rare1_1)
			});
			dictionary.Add(410062, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SHUTORENTACAR_Automobile_Rare2_1)
			});
			dictionary.Add(410071, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_RANJISTUBUS_Transport_Rare1_1)
			});
			dictionary.Add(410072, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_RANJISTUBUS_Transport_Rare2_1)
			});
			dictionary.Add(410081, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SUZUME_KANKO_BUSS_Rare_1)
			});
			dictionary.Add(410091, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BUSPEEDY_Transport_Rare1_1)
			});
			dictionary.Add(410092, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BUSPEEDY_Transport_Rare2_1)
			});
			dictionary.Add(410101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_METROMIRAI_Railroad_Rare1_1)
			});
			dictionary.Add(410102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_METROMIRAI_Railroad_Rare2_1)
			});
			dictionary.Add(410111, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_METROMIRAIEKI_RailroadRare1_1)
			});
			dictionary.Add(410112, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_METROMIRAIEKI_RailroadRare2_1)
			});
			dictionary.Add(410121, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_AIRLINEJET_Aviation_Rare1_1)
			});
			dictionary.Add(410122, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_AIRLINEJET_Aviation_Rare2_1)
			});
			dictionary.Add(410141, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HIYORIKUKO_Aviation_Rare1_1)
			});
			dictionary.Add(410142, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HIYORIKUKO_Aviation_Rare2_1)
			});
			dictionary.Add(410151, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_FOOTLINEDOROSEIBI_Automobile_Rare1_1)
			});
			dictionary.Add(410152, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_FOOTLINEDOROSEIBI_Automobile_Rare2_1)
			});
			// 410161/410162 and 410191/410192 below use TextId members with similar names. They
			// are still distinct keys, and each resolves only to the member written on its own
			// line.
			dictionary.Add(410161, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GEARMOTERSHANBAI_Automobile_Rare1_1)
			});
			dictionary.Add(410162, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GEARMOTERSHANBAI_Automobile_Rare2_1)
			});
			dictionary.Add(410171, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HASSANJIDOSHA_Automobile_Rare1_1)
			});
			dictionary.Add(410172, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HASSANJIDOSHA_Automobile_Rare2_1)
			});
			dictionary.Add(410191, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GEARMOTERSHANBAI_AutomobileRare1_1)
			});
			dictionary.Add(410192, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GEARMOTERSHANBAI_AutomobileRare2_1)
			});
			dictionary.Add(410201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HASSANSHAHAN_Automobile_Rare1_1)
			});
			dictionary.Add(410202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HASSANSHAHAN_Automobile_Rare2_1)
			});
			dictionary.Add(410221, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ENEFILL_Automobile_Rare1_1)
			});
			dictionary.Add(410222, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ENEFILL_Automobile_Rare2_1)
			});
			dictionary.Add(410231, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_KONETUSEKIYU_Automobile_Rare1_1)
			});
			dictionary.Add(410232, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_KONETUSEKIYU_Automobile_Rare2_1)
			});
			dictionary.Add(410241, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HAMABISHISHINRYOJO_Residence_PublicUtilities_Rare1_1)
			});
			dictionary.Add(410242, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HAMABISHISHINRYOJO_Residence_PublicUtilities_Rare2_1)
			});
			dictionary.Add(410251, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_OTORIGAKUEN_Residence_PublicUtilities_Rare1_1)
			});
			dictionary.Add(410252, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_OTORIGAKUEN_Residence_PublicUtilities_Rare2_1)
			});
			dictionary.Add(410271, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MARTMART_RetailShop_Rare1_1)
			});
			dictionary.Add(410272, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MARTMART_RetailShop_Rare2_1)
			});
			dictionary.Add(410281, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MINIMINIMARKET_RetailShop_Rare1_1)
			});
			dictionary.Add(410282, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MINIMINIMARKET_RetailShop_Rare2_1)
			});
			dictionary.Add(410301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_VARIETYSTOREDANDD_RetailShop_Rare1_1)
			});
			dictionary.Add(410302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_VARIETYSTOREDANDD_RetailShop_Rare2_1)
			});
			dictionary.Add(410311, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_FLOAT_RetailShop_Rare1_1)
			});
			dictionary.Add(410312, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_FLOAT_RetailShop_Rare2_1)
			});
			dictionary.Add(410321, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_KOJIYA_RetailShop_Rare1_1)
			});
			dictionary.Add(410322, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_KOJIYA_RetailShop_Rare2_1)
			});
			// Each pair in this range holds two separate one-element arrays, not one two-element
			// array. GetSerifSet(410351) and GetSerifSet(410352) each return length 1.
			dictionary.Add(410351, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GINNZABURO_Restaurant_Rare1_1)
			});
			dictionary.Add(410352, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GINNZABURO_Restaurant_Rare2_1)
			});
			dictionary.Add(410361, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_EIKYUHANTEN_Restaurant_Rare1_1)
			});
			dictionary.Add(410362, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_EIKYUHANTEN_Restaurant_Rare2_1)
			});
			dictionary.Add(410371, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_NOMUNO_Restaurant_Rare1_1)
			});
			dictionary.Add(410372, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_NOMUNO_Restaurant_Rare2_1)
			});
			dictionary.Add(410381, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ISYOKUYANARANOMI_Restaurant_Rare1_1)
			});
			dictionary.Add(410382, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ISYOKUYANARANOMI_Restaurant_Rare2_1)
			});
			dictionary.Add(410391, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_YAKINIKUTARAFUKUTEI_Restaurant_Rare1_1)
			});
			dictionary.Add(410392, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_YAKINIKUTARAFUKUTEI_Restaurant_Rare2_1)
			});
			dictionary.Add(410401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SHIMOFURIEN_Restaurant_Rare1_1)
			});
			dictionary.Add(410402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SHIMOFURIEN_Restaurant_Rare2_1)
			});
			dictionary.Add(410411, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GUTSSUSHI_Restaurant_Rare1_1)
			});
			dictionary.Add(410412, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GUTSSUSHI_Restaurant_Rare2_1)
			});
			dictionary.Add(410421, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DAISHIHASHITARO_Restaurant_Rare1_1)
			});
			dictionary.Add(410422, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DAISHIHASHITARO_Restaurant_Rare2_1)
			});
			dictionary.Add(410431, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MONARIASHOTEN_RetailShop_Rare1_1)
			});
			dictionary.Add(410432, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MONARIASHOTEN_RetailShop_Rare2_1)
			});
			dictionary.Add(410441, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MARUKUNIDOSHOTEN_RetailShop_Rare1_1)
			});
			dictionary.Add(410442, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MARUKUNIDOSHOTEN_RetailShop_Rare2_1)
			});
			dictionary.Add(410451, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SLUGGERCOFFEE_Restaurant_Rare1_1)
			});
			dictionary.Add(410452, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SLUGGERCOFFEE_Restaurant_Rare2_1)
			});
			dictionary.Add(410461, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CAFEDESLEPCO_Restaurant_Rare1_1)
			});
			dictionary.Add(410462, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CAFEDESLEPCO_Restaurant_Rare2_1)
			});
			dictionary.Add(410471, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BURGERSALE_Restaurant_Rare1_1)
			});
			dictionary.Add(410472, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BURGERSALE_Restaurant_Rare2_1)
			});
			dictionary.Add(410481, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CHICKENBOX_Restaurant_Rare1_1)
			});
			dictionary.Add(410482, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CHICKENBOX_Restaurant_Rare2_1)
			});
			dictionary.Add(410491, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_NIHONRYORIYAKU_Restaurant_Rare1_1)
			});
			dictionary.Add(410492, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_NIHONRYORIYAKU_Restaurant_Rare2_1)
			});
			dictionary.Add(410501, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BRICKTEI_Restaurant_Rare1_1)
			});
			dictionary.Add(410502, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BRICKTEI_Restaurant_Rare2_1)
			});
			dictionary.Add(410531, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DAIDADENKI_RetailShop_Rare1_1)
			});
			dictionary.Add(410532, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DAIDADENKI_RetailShop_Rare2_1)
			});
			dictionary.Add(410541, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SOFTCAMERA_RetailShop_Rare1_1)
			});
			dictionary.Add(410542, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SOFTCAMERA_RetailShop_Rare2_1)
			});
			dictionary.Add(410551, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SHOOTRIGHTHOUSE_Residence_PublicUtilities_Rare1_1)
			});
			dictionary.Add(410552, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SHOOTRIGHTHOUSE_Residence_PublicUtilities_Rare2_1)
			});
			dictionary.Add(410561, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_THEDIACITY_Residence_PublicUtilities_Rare1_1)
			});
			dictionary.Add(410562, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_THEDIACITY_Residence_PublicUtilities_Rare2_1)
			});
			// The second rare sub-range starts at 420011. It lines up with the 320011 range,
			// 100000 higher, and uses pairs ending in 1 and 2.
			dictionary.Add(420011, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HEISEIGINKO_Finance_RealEstate_Rare1_1)
			});
			dictionary.Add(420012, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HEISEIGINKO_Finance_RealEstate_Rare2_1)
			});
			dictionary.Add(420021, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SNACKERSEIKA_Manufacture_Rare1_1)
			});
			dictionary.Add(420022, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SNACKERSEIKA_Manufacture_Rare2_1)
			});
			dictionary.Add(420031, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CHEERSBEVERAGE_Manufacture_Rare1_1)
			});
			dictionary.Add(420032, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CHEERSBEVERAGE_Manufacture_Rare2_1)
			});
			dictionary.Add(420041, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_OURSMADE_Manufacture_Rare1_1)
			});
			dictionary.Add(420042, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_OURSMADE_Manufacture_Rare2_1)
			});
			dictionary.Add(420051, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_KITCHENFOODS_Manufacture_Rare1_1)
			});
			dictionary.Add(420052, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_KITCHENFOODS_Manufacture_Rare2_1)
			});
			dictionary.Add(420071, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MOORJOHOSYSTEM_Manufacture_Rare1_1)
			});
			dictionary.Add(420072, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MOORJOHOSYSTEM_Manufacture_Rare2_1)
			});
			dictionary.Add(420091, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_YANDBE_OtherCompanies_Rare1_1)
			});
			dictionary.Add(420092, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_YANDBE_OtherCompanies_Rare2_1)
			});
			dictionary.Add(420111, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ADWIDEVISION_Media_Rare1_1)
			});
			dictionary.Add(420112, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ADWIDEVISION_Media_Rare2_1)
			});
			dictionary.Add(420121, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ADMIRAI_Media_Rare1_1)
			});
			dictionary.Add(420122, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ADMIRAI_Media_Rare2_1)
			});
			dictionary.Add(420141, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DODAIKENSETSU_OtherCompanies_Rare1_1)
			});
			dictionary.Add(420142, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DODAIKENSETSU_OtherCompanies_Rare2_1)
			});
			dictionary.Add(420151, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HIGHUPCOMMUNICATIONS_OtherCompanies_Rare1_1)
			});
			dictionary.Add(420152, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HIGHUPCOMMUNICATIONS_OtherCompanies_Rare2_1)
			});
			dictionary.Add(420161, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_RAINBOWREFORM_OtherCompanies_Rare1_1)
			});
			dictionary.Add(420162, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_RAINBOWREFORM_OtherCompanies_Rare2_1)
			});
			dictionary.Add(420171, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BAIGARASHOKEN_Finance_RealEstate_Rare1_1)
			});
			dictionary.Add(420172, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BAIGARASHOKEN_Finance_RealEstate_Rare2_1)
			});
			dictionary.Add(420181, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_AUDREYFUDOSAN_Finance_RealEstate_Rare1_1)
			});
			dictionary.Add(420182, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_AUDREYFUDOSAN_Finance_RealEstate_Rare2_1)
			});
			dictionary.Add(420201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_AFNICKSSEIMEIHOKEN_Finance_RealEstate_Rare1_1)
			});
			dictionary.Add(420202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_AFNICKSSEIMEIHOKEN_Finance_RealEstate_Rare2_1)
			});
			dictionary.Add(420211, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TSUTSUURAPHONE_Manufacture_Rare1_1)
			});
			dictionary.Add(420212, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TSUTSUURAPHONE_Manufacture_Rare2_1)
			});
			dictionary.Add(420221, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HIGHTRIPRYOKOKAISHA_Transport_Rare1_1)
			});
			dictionary.Add(420222, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HIGHTRIPRYOKOKAISHA_Transport_Rare2_1)
			});
			dictionary.Add(420231, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_WONDERTRAVEL_Transport_Rare1_1)
			});
			dictionary.Add(420232, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_WONDERTRAVEL_Transport_Rare2_1)
			});
			dictionary.Add(420241, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ZENPANINSATSU_OtherCompanies_Rare1_1)
			});
			dictionary.Add(420242, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ZENPANINSATSU_OtherCompanies_Rare2_1)
			});
			dictionary.Add(420251, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SOKKOHIKKOSHICENTER_Transport_Rare1_1)
			});
			dictionary.Add(420252, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SOKKOHIKKOSHICENTER_Transport_Rare2_1)
			});
			dictionary.Add(420271, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SCFCKEIBIHOSHO_OtherCompanies_Rare1_1)
			});
			dictionary.Add(420272, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SCFCKEIBIHOSHO_OtherCompanies_Rare2_1)
			});
			dictionary.Add(420281, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HALIQMEDICAL_Manufacture_Rare1_1)
			});
			dictionary.Add(420282, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HALIQMEDICAL_Manufacture_Rare2_1)
			});
			// This pair's TextId names join two name stems; the table still maps each id to
			// exactly the member written here.
			dictionary.Add(420291, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HALIQMEDICAL_Manufacture_RYUMONSEIYAKU_OtherCompanies_Rare1_1)
			});
			dictionary.Add(420292, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HALIQMEDICAL_Manufacture_RYUMONSEIYAKU_OtherCompanies_Rare2_1)
			});
			dictionary.Add(420301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BSOTV_Entertainment_Rare1_1)
			});
			dictionary.Add(420302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BSOTV_Entertainment_Rare2_1)
			});
			dictionary.Add(420311, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_JOYFULRADIO_Entertainment_Rare1_1)
			});
			dictionary.Add(420312, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_JOYFULRADIO_Entertainment_Rare2_1)
			});
			// 420321/420322 mirror 320321, just as their neighbours mirror the 32xxxx ids.
			dictionary.Add(420321, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BSORADIORare1_1)
			});
			dictionary.Add(420322, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BSORADIORare2_1)
			});
			dictionary.Add(420331, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DONDONRECORD_Entertainment_Rare1_1)
			});
			dictionary.Add(420332, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DONDONRECORD_Entertainment_Rare2_1)
			});
			dictionary.Add(420351, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_KAWAKITAEIGA_Entertainment_Rare1_1)
			});
			dictionary.Add(420352, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_KAWAKITAEIGA_Entertainment_Rare2_1)
			});
			dictionary.Add(420371, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DAINAMASHUPPAN_MediaRare1_1)
			});
			dictionary.Add(420372, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DAINAMASHUPPAN_MediaRare2_1)
			});
			dictionary.Add(420381, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GURUMEMOSHUPPAN_Media_Rare1_1)
			});
			dictionary.Add(420382, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GURUMEMOSHUPPAN_Media_Rare2_1)
			});
			dictionary.Add(420401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOKUHOSPORTSSHINBUNSHA_Media_Rare1_1)
			});
			dictionary.Add(420402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOKUHOSPORTSSHINBUNSHA_Media_Rare2_1)
			});
			dictionary.Add(420411, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SINSEINIPPOUSHA_Media_Rare1_1)
			});
			dictionary.Add(420412, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SINSEINIPPOUSHA_Media_Rare2_1)
			});
			dictionary.Add(420431, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SPORTSICHIBAN_Media_Rare1_1)
			});
			dictionary.Add(420432, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SPORTSICHIBAN_Media_Rare2_1)
			});
			dictionary.Add(420441, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_KAZEURISINBUN_Media_Rare1_1)
			});
			dictionary.Add(420442, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_KAZEURISINBUN_Media_Rare2_1)
			});
			dictionary.Add(420461, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MISATOSPORTS_OtherCompanies_Rare1_1)
			});
			dictionary.Add(420462, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MISATOSPORTS_OtherCompanies_Rare2_1)
			});
			dictionary.Add(420471, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_NEIDES_OtherCompanies_Rare1_1)
			});
			dictionary.Add(420472, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_NEIDES_OtherCompanies_Rare2_1)
			});
			dictionary.Add(420491, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_VEGATOYS_RetailShop_Rare1_1)
			});
			dictionary.Add(420492, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_VEGATOYS_RetailShop_Rare2_1)
			});
			dictionary.Add(420501, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SUJIGANEKOGYO_Manufacture_Rare1_1)
			});
			dictionary.Add(420502, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SUJIGANEKOGYO_Manufacture_Rare2_1)
			});
			dictionary.Add(420511, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_WAKASAKISEISAKUSHO_Manufacture_Rare1_1)
			});
			dictionary.Add(420512, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_WAKASAKISEISAKUSHO_Manufacture_Rare2_1)
			});
			// 420531 to 420552 close the second rare sub-range. The next id is 430011.
			dictionary.Add(420531, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_AOTA_Rare1_1)
			});
			dictionary.Add(420532, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_AOTA_Rare2_1)
			});
			dictionary.Add(420541, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SecondFarm_Rare1_1)
			});
			dictionary.Add(420542, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SecondFarm_Rare2_1)
			});
			dictionary.Add(420551, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_Ratte_pasture_Rare1_1)
			});
			dictionary.Add(420552, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_Ratte_pasture_Rare2_1)
			});
			// The third rare sub-range starts at 430011 and lines up with the 330011 range, 100000
			// higher.
			dictionary.Add(430011, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_YAKUSHINUNDOKOEN_SportsRelated_Rare1_1)
			});
			dictionary.Add(430012, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_YAKUSHINUNDOKOEN_SportsRelated_Rare2_1)
			});
			dictionary.Add(430021, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BAKUSINKYOGIJO_SportsRelated_Rare1_1)
			});
			dictionary.Add(430022, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BAKUSINKYOGIJO_SportsRelated_Rare2_1)
			});
			dictionary.Add(430031, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_FUTSALFURUSATO_SportsRelated_Rare1_1)
			});
			dictionary.Add(430032, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_FUTSALFURUSATO_SportsRelated_Rare2_1)
			});
			dictionary.Add(430041, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SUPERGOALSTADIUM_SportsRelated_Rare1_1)
			});
			dictionary.Add(430042, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SUPERGOALSTADIUM_SportsRelated_Rare2_1)
			});
			dictionary.Add(430051, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HOPSTEPGYM_SportsRelated_Rare1_1)
			});
			dictionary.Add(430052, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HOPSTEPGYM_SportsRelated_Rare2_1)
			});
			dictionary.Add(430061, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_JIMSGYM_SportsRelated_Rare1_1)
			});
			dictionary.Add(430062, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_JIMSGYM_SportsRelated_Rare2_1)
			});
			dictionary.Add(430071, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOUCHUPFITNESS_SportsRelated_Rare1_1)
			});
			dictionary.Add(430072, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOUCHUPFITNESS_SportsRelated_Rare2_1)
			});
			dictionary.Add(430081, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GOLFRENSHUJOWBOGGY_SportsRelated_Rare1_1)
			});
			dictionary.Add(430082, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GOLFRENSHUJOWBOGGY_SportsRelated_Rare2_1)
			});
			dictionary.Add(430091, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GREENHILLGOLFKURABU_SportsRelated_Rare1_1)
			});
			dictionary.Add(430092, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GREENHILLGOLFKURABU_SportsRelated_Rare2_1)
			});
			dictionary.Add(430101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MATAKASPORTSCENTER_SportsRelated_Rare1_1)
			});
			dictionary.Add(430102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MATAKASPORTSCENTER_SportsRelated_Rare2_1)
			});
			dictionary.Add(430111, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TENNISCLUBWIMBLE_SportsRelated_Rare1_1)
			});
			dictionary.Add(430112, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TENNISCLUBWIMBLE_SportsRelated_Rare2_1)
			});
			dictionary.Add(430121, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SIRODAMAKOEN_Residence_PublicUtilities__Rare1_1)
			});
			dictionary.Add(430122, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_SIRODAMAKOEN_Residence_PublicUtilities__Rare2_1)
			});
			dictionary.Add(430131, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_NEOROCKHOUSE_Entertainment_Rare1_1)
			});
			dictionary.Add(430132, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_NEOROCKHOUSE_Entertainment_Rare2_1)
			});
			dictionary.Add(430141, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_JACCOYAGAIONGAKUDO_Entertainment_Rare1_1)
			});
			dictionary.Add(430142, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_JACCOYAGAIONGAKUDO_Entertainment_Rare2_1)
			});
			dictionary.Add(430151, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ROYALSYMPHONY_Entertainment_Rare1_1)
			});
			dictionary.Add(430152, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ROYALSYMPHONY_Entertainment_Rare2_1)
			});
			dictionary.Add(430161, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_FUNFUNPLAZA_Leisure_Rare1_1)
			});
			dictionary.Add(430162, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_FUNFUNPLAZA_Leisure_Rare2_1)
			});
			dictionary.Add(430171, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ONEMORETIME_Leisure_Rare1_1)
			});
			dictionary.Add(430172, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ONEMORETIME_Leisure_Rare2_1)
			});
			dictionary.Add(430181, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ENTAMEKUKANSUPERHD_Leisure_Rare1_1)
			});
			dictionary.Add(430182, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ENTAMEKUKANSUPERHD_Leisure_Rare2_1)
			});
			dictionary.Add(430191, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ANIMALSAFARILAND_Leisure_Rare1_1)
			});
			dictionary.Add(430192, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ANIMALSAFARILAND_Leisure_Rare2_1)
			});
			dictionary.Add(430201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_YAMADAGEKIJO_Leisure_Rare1_1)
			});
			dictionary.Add(430202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_YAMADAGEKIJO_Leisure_Rare2_1)
			});
			dictionary.Add(430211, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CHINEMASEVEN_Leisure_Rare1_1)
			});
			dictionary.Add(430212, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CHINEMASEVEN_Leisure_Rare2_1)
			});
			dictionary.Add(430221, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_STARLIGHTWORLD_Leisure_Rare1_1)
			});
			dictionary.Add(430222, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_STARLIGHTWORLD_Leisure_Rare2_1)
			});
			dictionary.Add(430231, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HOTELGRANDINI_OtherCompaniesRare1_1)
			});
			dictionary.Add(430232, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HOTELGRANDINI_OtherCompaniesRare2_1)
			});
			dictionary.Add(430241, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BIGSWING_SportsRelated_Rare1_1)
			});
			dictionary.Add(430242, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BIGSWING_SportsRelated_Rare2_1)
			});
			dictionary.Add(430251, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HIGHSCOREBALL_SportsRelated_Rare1_1)
			});
			dictionary.Add(430252, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_HIGHSCOREBALL_SportsRelated_Rare2_1)
			});
			dictionary.Add(430261, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_OKUGAIPOOLZABAAN_Leisure_Rare1_1)
			});
			dictionary.Add(430262, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_OKUGAIPOOLZABAAN_Leisure_Rare2_1)
			});
			dictionary.Add(430271, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_WATERPARKSAZANAMI_Leisure_Rare1_1)
			});
			dictionary.Add(430272, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_WATERPARKSAZANAMI_Leisure_Rare2_1)
			});
			dictionary.Add(430281, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GEMPRO_Entertainment_Rare1_1)
			});
			dictionary.Add(430282, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_GEMPRO_Entertainment_Rare2_1)
			});
			dictionary.Add(430291, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ARSAMARINEPARK_Leisure_Rare1_1)
			});
			dictionary.Add(430292, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ARSAMARINEPARK_Leisure_Rare2_1)
			});
			// Ids 430301 to 430342 hold five pairs whose TextIds differ by one letter, matching
			// the five consecutive ids at 330301 to 330341.
			dictionary.Add(430301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOWERA_PLACEHOLDER_Landmark_Rare1_1)
			});
			dictionary.Add(430302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOWERA_PLACEHOLDER_Landmark_Rare2_1)
			});
			dictionary.Add(430311, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOWERB_PLACEHOLDER_Landmark_Rare1_1)
			});
			dictionary.Add(430312, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOWERB_PLACEHOLDER_Landmark_Rare2_1)
			});
			dictionary.Add(430321, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOWERC_PLACEHOLDER_Landmark_Rare1_1)
			});
			dictionary.Add(430322, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOWERC_PLACEHOLDER_Landmark_Rare2_1)
			});
			dictionary.Add(430331, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOWERD_PLACEHOLDER_Landmark_Rare1_1)
			});
			dictionary.Add(430332, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOWERD_PLACEHOLDER_Landmark_Rare2_1)
			});
			dictionary.Add(430341, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOWERE_PLACEHOLDER_Landmark_Rare1_1)
			});
			dictionary.Add(430342, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_TOWERE_PLACEHOLDER_Landmark_Rare2_1)
			});
			dictionary.Add(430351, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_RISINGBALOON_Aviation_Rare1_1)
			});
			dictionary.Add(430352, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_RISINGBALOON_Aviation_Rare2_1)
			});
			dictionary.Add(430361, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ROBOTSTATUEA_PLACEHOLDER_Landmark_Rare1_1)
			});
			dictionary.Add(430362, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ROBOTSTATUEA_PLACEHOLDER_Landmark_Rare2_1)
			});
			dictionary.Add(430371, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ROBOTSTATUEB_PLACEHOLDER_Landmark_Rare1_1)
			});
			dictionary.Add(430372, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_ROBOTSTATUEB_PLACEHOLDER_Landmark_Rare2_1)
			});
			dictionary.Add(430381, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BIGDEKKAROCKET_Aviation_Rare1_1)
			});
			dictionary.Add(430382, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_BIGDEKKAROCKET_Aviation_Rare2_1)
			});
			dictionary.Add(430391, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_UCHUGIJUTSUKENKYUSHO_Aviation_Rare1_1)
			});
			dictionary.Add(430392, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_UCHUGIJUTSUKENKYUSHO_Aviation_Rare2_1)
			});
			dictionary.Add(430401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MEGUMIZUSHIMA_RetailShop_Rare1_1)
			});
			dictionary.Add(430402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_MEGUMIZUSHIMA_RetailShop_Rare2_1)
			});
			dictionary.Add(430411, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_RASCOM_RetailShop_Rare1_1)
			});
			dictionary.Add(430412, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_RASCOM_RetailShop_Rare2_1)
			});
			dictionary.Add(430421, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_100MILECART_SportsRelated_Rare1_1)
			});
			dictionary.Add(430422, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_100MILECART_SportsRelated_Rare2_1)
			});
			dictionary.Add(430431, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DARTSBARBRUTHREE_Leisure_Rare1_1)
			});
			dictionary.Add(430432, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_DARTSBARBRUTHREE_Leisure_Rare2_1)
			});
			dictionary.Add(430441, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CLIMBINGGYMROCK_SportsRelated_Rare1_1)
			});
			dictionary.Add(430442, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_CLIMBINGGYMROCK_SportsRelated_Rare2_1)
			});
			// 430511/430512 are the last facility ids. They mirror 330511, and after them the ids
			// jump to 500001.
			dictionary.Add(430511, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_kyurasso_park_Rare1_1)
			});
			dictionary.Add(430512, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_FacilityEvent_kyurasso_park_Rare2_1)
			});
			// 500001 to 500003 each use 4. Further entries tied to these three ids sit at
			// seven-digit keys from 5000011, near the end of the constructor.
			dictionary.Add(500001, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_ChoiceEvent1)
			});
			dictionary.Add(500002, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_ChoiceEvent2)
			});
			dictionary.Add(500003, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.Secretary_ChoiceEvent3)
			});
			// The advice ids from 500101 to 511405 are laid out as 5GGTNN: GG picks a group, T
			// picks a tier within it (1 to 4), and NN runs from 01 to 05. In tiers 1 and 2 the
			// five entries use 3, 3, 0, 4, 4; here 500101→3 and 500104→4.
			dictionary.Add(500101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_FIELDER_WEAK_1)
			});
			dictionary.Add(500102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_FIELDER_WEAK_2)
			});
			dictionary.Add(500103, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_FIELDER_WEAK_3)
			});
			dictionary.Add(500104, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_FIELDER_WEAK_4)
			});
			dictionary.Add(500105, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_FIELDER_WEAK_5)
			});
			// Tier 2 (500201 to 500205) uses the same 3, 3, 0, 4, 4 sequence as tier 1.
			dictionary.Add(500201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_FIELDER_AVERAGE_1)
			});
			dictionary.Add(500202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_FIELDER_AVERAGE_2)
			});
			dictionary.Add(500203, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_FIELDER_AVERAGE_3)
			});
			dictionary.Add(500204, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_FIELDER_AVERAGE_4)
			});
			dictionary.Add(500205, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_FIELDER_AVERAGE_5)
			});
			// Tiers 3 and 4 use a second sequence, 1, 3, 0, 5, 4. So 500301→1 and 500304→5, where
			// tier 1 had 3 and 4.
			dictionary.Add(500301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_FIELDER_STRONG_1)
			});
			dictionary.Add(500302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_FIELDER_STRONG_2)
			});
			dictionary.Add(500303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_FIELDER_STRONG_3)
			});
			dictionary.Add(500304, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_FIELDER_STRONG_4)
			});
			dictionary.Add(500305, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_FIELDER_STRONG_5)
			});
			// Tier 4 (500401 to 500405) repeats 1, 3, 0, 5, 4.
			dictionary.Add(500401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_FIELDER_OVERWHELMING_1)
			});
			dictionary.Add(500402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_FIELDER_OVERWHELMING_2)
			});
			dictionary.Add(500403, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_FIELDER_OVERWHELMING_3)
			});
			dictionary.Add(500404, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_FIELDER_OVERWHELMING_4)
			});
			dictionary.Add(500405, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_FIELDER_OVERWHELMING_5)
			});
			// Group 501 has the same four tiers and the same two sequences as group 500: 501101 to
			// 501205 use 3, 3, 0, 4, 4, and 501301 to 501405 use 1, 3, 0, 5, 4.
			dictionary.Add(501101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_PITCHER_WEAK_1)
			});
			dictionary.Add(501102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_PITCHER_WEAK_2)
			});
			dictionary.Add(501103, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_PITCHER_WEAK_3)
			});
			dictionary.Add(501104, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_PITCHER_WEAK_4)
			});
			dictionary.Add(501105, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_PITCHER_WEAK_5)
			});
			dictionary.Add(501201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_PITCHER_AVERAGE_1)
			});
			dictionary.Add(501202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_PITCHER_AVERAGE_2)
			});
			dictionary.Add(501203, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_PITCHER_AVERAGE_3)
			});
			dictionary.Add(501204, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_PITCHER_AVERAGE_4)
			});
			dictionary.Add(501205, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_PITCHER_AVERAGE_5)
			});
			// 501301 starts the 1, 3, 0, 5, 4 sequence for this group.
			dictionary.Add(501301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_PITCHER_STRONG_1)
			});
			dictionary.Add(501302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_PITCHER_STRONG_2)
			});
			dictionary.Add(501303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_PITCHER_STRONG_3)
			});
			dictionary.Add(501304, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_PITCHER_STRONG_4)
			});
			dictionary.Add(501305, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_PITCHER_STRONG_5)
			});
			dictionary.Add(501401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_PITCHER_OVERWHELMING_1)
			});
			dictionary.Add(501402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_PITCHER_OVERWHELMING_2)
			});
			dictionary.Add(501403, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_PITCHER_OVERWHELMING_3)
			});
			dictionary.Add(501404, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_PITCHER_OVERWHELMING_4)
			});
			dictionary.Add(501405, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_PITCHER_OVERWHELMING_5)
			});
			// Group 502 has only three tiers (5021xx, 5022xx and 5023xx), so GetSerifSet(502401)
			// returns null. Tiers 1 and 2 use 3, 3, 0, 4, 4.
			dictionary.Add(502101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_BATTING_ORDER_BAD_1)
			});
			dictionary.Add(502102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_BATTING_ORDER_BAD_2)
			});
			dictionary.Add(502103, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_BATTING_ORDER_BAD_3)
			});
			dictionary.Add(502104, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_BATTING_ORDER_BAD_4)
			});
			dictionary.Add(502105, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_BATTING_ORDER_BAD_5)
			});
			dictionary.Add(502201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_BATTING_ORDER_AVERAGE_1)
			});
			dictionary.Add(502202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_BATTING_ORDER_AVERAGE_2)
			});
			dictionary.Add(502203, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_BATTING_ORDER_AVERAGE_3)
			});
			dictionary.Add(502204, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_BATTING_ORDER_AVERAGE_4)
			});
			dictionary.Add(502205, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_BATTING_ORDER_AVERAGE_5)
			});
			// Tier 3 of group 502 uses 1, 3, 0, 5, 4, like the upper tiers of groups 500 and 501.
			dictionary.Add(502301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_BATTING_ORDER_GOOD_1)
			});
			dictionary.Add(502302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_BATTING_ORDER_GOOD_2)
			});
			dictionary.Add(502303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_BATTING_ORDER_GOOD_3)
			});
			dictionary.Add(502304, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_BATTING_ORDER_GOOD_4)
			});
			dictionary.Add(502305, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_BATTING_ORDER_GOOD_5)
			});
			// Group 503 also has only three tiers, with the same sequences as group 502.
			dictionary.Add(503101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CATCHER_AFFINITY_BAD_1)
			});
			dictionary.Add(503102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CATCHER_AFFINITY_BAD_2)
			});
			dictionary.Add(503103, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_CATCHER_AFFINITY_BAD_3)
			});
			dictionary.Add(503104, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CATCHER_AFFINITY_BAD_4)
			});
			dictionary.Add(503105, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CATCHER_AFFINITY_BAD_5)
			});
			dictionary.Add(503201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CATCHER_AFFINITY_AVERAGE_1)
			});
			dictionary.Add(503202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CATCHER_AFFINITY_AVERAGE_2)
			});
			dictionary.Add(503203, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_CATCHER_AFFINITY_AVERAGE_3)
			});
			dictionary.Add(503204, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CATCHER_AFFINITY_AVERAGE_4)
			});
			dictionary.Add(503205, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CATCHER_AFFINITY_AVERAGE_5)
			});
			// 503301 to 503305 use 1, 3, 0, 5, 4. The ids then skip to 504101.
			dictionary.Add(503301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_CATCHER_AFFINITY_GOOD_1)
			});
			dictionary.Add(503302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CATCHER_AFFINITY_GOOD_2)
			});
			dictionary.Add(503303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_CATCHER_AFFINITY_GOOD_3)
			});
			dictionary.Add(503304, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_CATCHER_AFFINITY_GOOD_4)
			});
			dictionary.Add(503305, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CATCHER_AFFINITY_GOOD_5)
			});
			// Group 504 returns to four tiers. Tiers 1 and 2 use 3, 3, 0, 4, 4.
			dictionary.Add(504101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_SKILL_FIELDER_EMPTY_1)
			});
			dictionary.Add(504102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_SKILL_FIELDER_EMPTY_2)
			});
			dictionary.Add(504103, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_SKILL_FIELDER_EMPTY_3)
			});
			dictionary.Add(504104, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_SKILL_FIELDER_EMPTY_4)
			});
			dictionary.Add(504105, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_SKILL_FIELDER_EMPTY_5)
			});
			dictionary.Add(504201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_SKILL_FIELDER_INSUFFICIENT_1)
			});
			dictionary.Add(504202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_SKILL_FIELDER_INSUFFICIENT_2)
			});
			dictionary.Add(504203, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_SKILL_FIELDER_INSUFFICIENT_3)
			});
			dictionary.Add(504204, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_SKILL_FIELDER_INSUFFICIENT_4)
			});
			dictionary.Add(504205, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_SKILL_FIELDER_INSUFFICIENT_5)
			});
			// Tiers 3 and 4 of group 504 use 1, 3, 0, 5, 4.
			dictionary.Add(504301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_SKILL_FIELDER_AVERAGE_1)
			});
			dictionary.Add(504302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_SKILL_FIELDER_AVERAGE_2)
			});
			dictionary.Add(504303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_SKILL_FIELDER_AVERAGE_3)
			});
			dictionary.Add(504304, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_SKILL_FIELDER_AVERAGE_4)
			});
			dictionary.Add(504305, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_SKILL_FIELDER_AVERAGE_5)
			});
			dictionary.Add(504401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_SKILL_FIELDER_ENOUGH_1)
			});
			dictionary.Add(504402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_SKILL_FIELDER_ENOUGH_2)
			});
			dictionary.Add(504403, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_SKILL_FIELDER_ENOUGH_3)
			});
			dictionary.Add(504404, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_SKILL_FIELDER_ENOUGH_4)
			});
			dictionary.Add(504405, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_SKILL_FIELDER_ENOUGH_5)
			});
			// Group 505 matches group 504 id for id: each key is 1000 higher and holds the same
			// integer (504101→3, 505101→3).
			dictionary.Add(505101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_SKILL_PITCHER_EMPTY_1)
			});
			dictionary.Add(505102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_SKILL_PITCHER_EMPTY_2)
			});
			dictionary.Add(505103, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_SKILL_PITCHER_EMPTY_3)
			});
			dictionary.Add(505104, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_SKILL_PITCHER_EMPTY_4)
			});
			dictionary.Add(505105, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_SKILL_PITCHER_EMPTY_5)
			});
			dictionary.Add(505201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_SKILL_PITCHER_INSUFFICIENT_1)
			});
			dictionary.Add(505202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_SKILL_PITCHER_INSUFFICIENT_2)
			});
			dictionary.Add(505203, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_SKILL_PITCHER_INSUFFICIENT_3)
			});
			dictionary.Add(505204, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_SKILL_PITCHER_INSUFFICIENT_4)
			});
			dictionary.Add(505205, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_SKILL_PITCHER_INSUFFICIENT_5)
			});
			// 505301 starts the 1, 3, 0, 5, 4 sequence for group 505.
			dictionary.Add(505301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_SKILL_PITCHER_AVERAGE_1)
			});
			dictionary.Add(505302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_SKILL_PITCHER_AVERAGE_2)
			});
			dictionary.Add(505303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_SKILL_PITCHER_AVERAGE_3)
			});
			dictionary.Add(505304, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_SKILL_PITCHER_AVERAGE_4)
			});
			dictionary.Add(505305, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_SKILL_PITCHER_AVERAGE_5)
			});
			dictionary.Add(505401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_SKILL_PITCHER_ENOUGH_1)
			});
			dictionary.Add(505402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_SKILL_PITCHER_ENOUGH_2)
			});
			dictionary.Add(505403, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_SKILL_PITCHER_ENOUGH_3)
			});
			dictionary.Add(505404, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_SKILL_PITCHER_ENOUGH_4)
			});
			dictionary.Add(505405, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_SKILL_PITCHER_ENOUGH_5)
			});
			// Group 506 has four tiers; tiers 1 and 2 use 3, 3, 0, 4, 4.
			dictionary.Add(506101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_LOW_1)
			});
			dictionary.Add(506102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_LOW_2)
			});
			dictionary.Add(506103, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_LOW_3)
			});
			dictionary.Add(506104, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_LOW_4)
			});
			dictionary.Add(506105, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_LOW_5)
			});
			dictionary.Add(506201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_AVERAGE_1)
			});
			dictionary.Add(506202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_AVERAGE_2)
			});
			dictionary.Add(506203, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_AVERAGE_3)
			});
			dictionary.Add(506204, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_AVERAGE_4)
			});
			dictionary.Add(506205, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_AVERAGE_5)
			});
			// Tiers 3 and 4 of group 506 use 1, 3, 0, 5, 4.
			dictionary.Add(506301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_GOOD_1)
			});
			dictionary.Add(506302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_GOOD_2)
			});
			dictionary.Add(506303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_GOOD_3)
			});
			dictionary.Add(506304, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_GOOD_4)
			});
			dictionary.Add(506305, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_GOOD_5)
			});
			dictionary.Add(506401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_GREAT_1)
			});
			dictionary.Add(506402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_GREAT_2)
			});
			dictionary.Add(506403, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_GREAT_3)
			});
			dictionary.Add(506404, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_GREAT_4)
			});
			dictionary.Add(506405, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_TEAMCOLOR_FIELDER_GREAT_5)
			});
			// Group 507 matches group 506 with keys 1000 higher.
			dictionary.Add(507101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_LOW_1)
			});
			dictionary.Add(507102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_LOW_2)
			});
			dictionary.Add(507103, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_LOW_3)
			});
			dictionary.Add(507104, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_LOW_4)
			});
			dictionary.Add(507105, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_LOW_5)
			});
			dictionary.Add(507201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_AVERAGE_1)
			});
			dictionary.Add(507202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_AVERAGE_2)
			});
			dictionary.Add(507203, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_AVERAGE_3)
			});
			dictionary.Add(507204, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_AVERAGE_4)
			});
			dictionary.Add(507205, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_AVERAGE_5)
			});
			// 507301 starts the 1, 3, 0, 5, 4 sequence for group 507.
			dictionary.Add(507301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_GOOD_1)
			});
			dictionary.Add(507302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_GOOD_2)
			});
			dictionary.Add(507303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_GOOD_3)
			});
			dictionary.Add(507304, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_GOOD_4)
			});
			dictionary.Add(507305, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_GOOD_5)
			});
			dictionary.Add(507401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_GREAT_1)
			});
			dictionary.Add(507402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_GREAT_2)
			});
			dictionary.Add(507403, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_GREAT_3)
			});
			dictionary.Add(507404, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_GREAT_4)
			});
			dictionary.Add(507405, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_TEAMCOLOR_PITCHER_GREAT_5)
			});
			// Group 508 has four tiers. Tiers 1 and 2 use 3, 3, 0, 4, 4 even though their TextId
			// names differ from those in other groups.
			dictionary.Add(508101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_POOR_1)
			});
			dictionary.Add(508102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_POOR_2)
			});
			dictionary.Add(508103, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_POOR_3)
			});
			dictionary.Add(508104, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_POOR_4)
			});
			dictionary.Add(508105, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_POOR_5)
			});
			dictionary.Add(508201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_BAD_1)
			});
			dictionary.Add(508202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_BAD_2)
			});
			dictionary.Add(508203, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_BAD_3)
			});
			dictionary.Add(508204, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_BAD_4)
			});
			dictionary.Add(508205, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_BAD_5)
			});
			// Tiers 3 and 4 of group 508 use 1, 3, 0, 5, 4.
			dictionary.Add(508301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_GOOD_1)
			});
			dictionary.Add(508302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_GOOD_2)
			});
			dictionary.Add(508303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_GOOD_3)
			});
			dictionary.Add(508304, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_GOOD_4)
			});
			dictionary.Add(508305, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_GOOD_5)
			});
			dictionary.Add(508401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_GREAT_1)
			});
			dictionary.Add(508402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_GREAT_2)
			});
			dictionary.Add(508403, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_GREAT_3)
			});
			dictionary.Add(508404, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_GREAT_4)
			});
			dictionary.Add(508405, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CONDITION_FIELDER_GREAT_5)
			});
			// Group 509 matches group 508 with keys 1000 higher.
			dictionary.Add(509101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_POOR_1)
			});
			dictionary.Add(509102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_POOR_2)
			});
			dictionary.Add(509103, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_POOR_3)
			});
			dictionary.Add(509104, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_POOR_4)
			});
			dictionary.Add(509105, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_POOR_5)
			});
			dictionary.Add(509201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_BAD_1)
			});
			dictionary.Add(509202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_BAD_2)
			});
			dictionary.Add(509203, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_BAD_3)
			});
			dictionary.Add(509204, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_BAD_4)
			});
			dictionary.Add(509205, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_BAD_5)
			});
			// 509301 starts the 1, 3, 0, 5, 4 sequence for group 509.
			dictionary.Add(509301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_GOOD_1)
			});
			dictionary.Add(509302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_GOOD_2)
			});
			dictionary.Add(509303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_GOOD_3)
			});
			dictionary.Add(509304, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_GOOD_4)
			});
			dictionary.Add(509305, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_GOOD_5)
			});
			dictionary.Add(509401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_GREAT_1)
			});
			dictionary.Add(509402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_GREAT_2)
			});
			dictionary.Add(509403, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_GREAT_3)
			});
			dictionary.Add(509404, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_GREAT_4)
			});
			dictionary.Add(509405, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_CONDITION_PITCHER_GREAT_5)
			});
			// Group 510 follows the same four-tier layout: 3, 3, 0, 4, 4 for tiers 1 and 2.
			dictionary.Add(510101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_LOW_1)
			});
			dictionary.Add(510102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_LOW_2)
			});
			dictionary.Add(510103, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_LOW_3)
			});
			dictionary.Add(510104, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_LOW_4)
			});
			dictionary.Add(510105, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_LOW_5)
			});
			dictionary.Add(510201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_AVERAGE_1)
			});
			dictionary.Add(510202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_AVERAGE_2)
			});
			dictionary.Add(510203, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_AVERAGE_3)
			});
			dictionary.Add(510204, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_AVERAGE_4)
			});
			dictionary.Add(510205, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_AVERAGE_5)
			});
			// Tiers 3 and 4 of group 510 use 1, 3, 0, 5, 4.
			dictionary.Add(510301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_GOOD_1)
			});
			dictionary.Add(510302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_GOOD_2)
			});
			dictionary.Add(510303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_GOOD_3)
			});
			dictionary.Add(510304, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_GOOD_4)
			});
			dictionary.Add(510305, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_GOOD_5)
			});
			dictionary.Add(510401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_GREAT_1)
			});
			dictionary.Add(510402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_GREAT_2)
			});
			dictionary.Add(510403, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_GREAT_3)
			});
			dictionary.Add(510404, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_GREAT_4)
			});
			dictionary.Add(510405, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_GROWTH_FIELDER_GREAT_5)
			});
			// Group 511 matches group 510 with keys 1000 higher. It is the last group of the
			// 5GGTNN advice layout.
			dictionary.Add(511101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_LOW_1)
			});
			dictionary.Add(511102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_LOW_2)
			});
			dictionary.Add(511103, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_LOW_3)
			});
			dictionary.Add(511104, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_LOW_4)
			});
			dictionary.Add(511105, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_LOW_5)
			});
			dictionary.Add(511201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_AVERAGE_1)
			});
			dictionary.Add(511202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_AVERAGE_2)
			});
			dictionary.Add(511203, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_AVERAGE_3)
			});
			dictionary.Add(511204, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_AVERAGE_4)
			});
			dictionary.Add(511205, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_AVERAGE_5)
			});
			// 511301 starts the 1, 3, 0, 5, 4 sequence; 511405 is the last key in this layout.
			dictionary.Add(511301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_GOOD_1)
			});
			dictionary.Add(511302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_GOOD_2)
			});
			dictionary.Add(511303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_GOOD_3)
			});
			dictionary.Add(511304, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_GOOD_4)
			});
			dictionary.Add(511305, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_GOOD_5)
			});
			dictionary.Add(511401, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_GREAT_1)
			});
			dictionary.Add(511402, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_GREAT_2)
			});
			dictionary.Add(511403, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_GREAT_3)
			});
			dictionary.Add(511404, new SecretarySerifSet[]
			{
				new SecretarySerifSet(5, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_GREAT_4)
			});
			dictionary.Add(511405, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_GROWTH_PITCHER_GREAT_5)
			});
			// Ids 550101 to 550305 are three runs of five with their own sequences. The first run
			// uses 3, 3, 3, 1, 1, so 550103→3 and 550104→1.
			dictionary.Add(550101, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_TOTAL_WIN_1)
			});
			dictionary.Add(550102, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_TOTAL_WIN_2)
			});
			dictionary.Add(550103, new SecretarySerifSet[]
			{
				new SecretarySerifSet(3, TextId.SECRETARY_ADVICE_TOTAL_WIN_3)
			});
			dictionary.Add(550104, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_TOTAL_WIN_4)
			});
			dictionary.Add(550105, new SecretarySerifSet[]
			{
				new SecretarySerifSet(1, TextId.SECRETARY_ADVICE_TOTAL_WIN_5)
			});
			// The second run uses 4, 4, 4, 2, 2.
			dictionary.Add(550201, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_TOTAL_LOSE_1)
			});
			dictionary.Add(550202, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_TOTAL_LOSE_2)
			});
			dictionary.Add(550203, new SecretarySerifSet[]
			{
				new SecretarySerifSet(4, TextId.SECRETARY_ADVICE_TOTAL_LOSE_3)
			});
			dictionary.Add(550204, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.SECRETARY_ADVICE_TOTAL_LOSE_4)
			});
			dictionary.Add(550205, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.SECRETARY_ADVICE_TOTAL_LOSE_5)
			});
			// The third run uses 0 for all five ids.
			dictionary.Add(550301, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_TOTAL_DRAW_1)
			});
			dictionary.Add(550302, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_TOTAL_DRAW_2)
			});
			dictionary.Add(550303, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_TOTAL_DRAW_3)
			});
			dictionary.Add(550304, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_TOTAL_DRAW_4)
			});
			dictionary.Add(550305, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.SECRETARY_ADVICE_TOTAL_DRAW_5)
			});
			// 1000000 stands alone with 0. Keys up to 5000033 below still fit well within int.
			dictionary.Add(1000000, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_Counter_stop_event)
			});
			// These seven-digit ids attach further entries to the 50000x ids above: 5000011 to
			// 5000013 follow ChoiceEvent1, with 0, 0 and 2. Each such key is the base id times ten
			// plus a small suffix, e.g. 500001 × 10 + 1 = 5000011.
			dictionary.Add(5000011, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_ChoiceEvent1_Answer1_2)
			});
			dictionary.Add(5000012, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_ChoiceEvent1_Answer2_2)
			});
			dictionary.Add(5000013, new SecretarySerifSet[]
			{
				new SecretarySerifSet(2, TextId.Secretary_ChoiceEvent1_Answer3)
			});
			// ChoiceEvent2 has only one follow-up id, 5000021, so 5000022 returns null.
			dictionary.Add(5000021, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_ChoiceEvent2_Answer_2)
			});
			// 5000031 holds two elements, both 0. 5000032 and 5000033 are single entries.
			dictionary.Add(5000031, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_ChoiceEvent3_Answer1_1),
				new SecretarySerifSet(0, TextId.Secretary_ChoiceEvent3_Answer1_2)
			});
			dictionary.Add(5000032, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_ChoiceEvent3_Answer2_2)
			});
			dictionary.Add(5000033, new SecretarySerifSet[]
			{
				new SecretarySerifSet(0, TextId.Secretary_ChoiceEvent3_Answer3)
			});
			// Assigning the finished local to the field is the last step. The field therefore
			// never points at a half-filled table: either the constructor completes and the field
			// holds everything above, or an Add throws first and the type fails to initialize.
			TextSecretaryTable.dictionary = dictionary;
		}

		/// <summary>
		/// Looks up one id and returns its array, or null when the id has no entry. It never throws
		/// for an unknown id, and it does not copy or filter the result. Ids such as 0 or negative
		/// numbers are simply absent and return null.
		/// </summary>
		public static SecretarySerifSet[] GetSerifSet(int id)
		{
			// TryGetValue sets this to null when the id is missing, so the null return below and
			// this out value agree.
			SecretarySerifSet[] result;
			// TryGetValue does one hash lookup and reports whether the id exists. The dictionary
			// indexer would throw KeyNotFoundException for missing ids, and ContainsKey followed
			// by the indexer would search twice.
			if (TextSecretaryTable.dictionary.TryGetValue(id, out result))
			{
				// The caller receives the same array instance stored in the table, not a copy.
				// Writing to its elements changes what every later GetSerifSet call for that id
				// returns.
				return result;
			}
			// Missing ids yield null rather than an empty array, so callers must test for null
			// before reading Length or indexing. For example, GetSerifSet(1604) and
			// GetSerifSet(22107) both reach this line.
			return null;
		}
	}
}
