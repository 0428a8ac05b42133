/*
 * Serializable tournament definition holding identity and status, entry, common and result periods
 * as date strings, entry restrictions, ticket costs, and banner and detail text. Restrictions come
 * as From/To pairs of ints, many with a matching CanClear int. The class only holds these values
 * and checks none of them.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TournamentInfo
	{
		public int tournamentId;
		public int tournamentType;
		public int tournamentGroup;
		public string name;
		public int number;
		public int tournamentStatus;
		public int entryStatus;
		public int openGameType;
		public int openRound;
		public string entryStartDate;
		public string entryEndDate;
		public string commonStartDate;
		public string commonEndDate;
		public string resultEndDate;
		public int entryLimit;
		public int costCanClear;
		public int legendCanClear;
		public int originalPlayerCanClear;
		public int leagueRestrictionCanClear;
		public int teamCanClear;
		public int overAgeCanClear;
		public int underAgeCanClear;
		public int foreignCanClear;
		public int normalCanClear;
		public int teamNumberCanClear;
		/// <summary>
		/// levelFrom/levelTo and classFrom/classTo have no CanClear int of their own, unlike the
		/// other From/To ranges.
		/// </summary>
		public int levelFrom;
		public int levelTo;
		public int classFrom;
		public int classTo;
		public int costFrom;
		public int costTo;
		public int legendFrom;
		public int legendTo;
		public int originalPlayerFrom;
		public int originalPlayerTo;
		public int leagueRestriction;
		public int teamType;
		public int teamFrom;
		public int teamTo;
		/// <summary>
		/// overAge and underAge each sit beside their own From/To pair as a separate int.
		/// </summary>
		public int overAge;
		public int overAgeFrom;
		public int overAgeTo;
		public int underAge;
		public int underAgeFrom;
		public int underAgeTo;
		public int foreignFrom;
		public int foreignTo;
		public int normalFrom;
		public int normalTo;
		public int teamNumberLimit;
		/// <summary>
		/// requiredTicketNum and ticketNum are separate ints for ticketId, and nothing here
		/// compares them.
		/// </summary>
		public int ticketId;
		public int requiredTicketNum;
		public int ticketNum;
		public string bonusUrl;
		public string bannerUrl;
		public string bannerPath;
		public string tournamentDetail;
		public int detailOpenStatus;
		public int isReEntry;
	}
}
