/*
 * Describes "api/GetGvgDialogInfo/", which sends only eventId and returns one Response that
 * bundles several reward views. The personal and guild ranking lists, the guild middle ranking
 * list, and the personal and guild achieved lists each come paired with a GachaItemDetailInfo.
 * These sit beside a GuildPointBoostSetting list and five caution strings.
 */
namespace Zentenix.ProtocolService
{
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;

	public class GetGvgDialogInfo : ProtocolServiceBase
	{
		public Request request = new Request();
		public Response response = new Response();

		public override string url
		{
			get { return "api/GetGvgDialogInfo/"; }
		}
		
		public override ProtocolRequest requestObject
		{
			get
			{
				return request;
			}
		}
		public override ProtocolResponse responseObject
		{
			get
			{
				return response;
			}
			set
			{
				response = value as Response;
			}
		}
		/// リクエスト用定義
		[System.Serializable]
		public class Request : ProtocolRequest
		{
			public int eventId;

		}
		/// レスポンス用定義
		[System.Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
			/// <summary>
			/// gpRateInfoList has the same GuildPointBoostSetting element type as the settings list
			/// in GetGuildPointBoostSetting.
			/// </summary>
			public List<GuildPointBoostSetting> gpRateInfoList;
			public List<GvgRankingRewardInfo> rankingRewardPersonalList;
			public GachaItemDetailInfo rankingDetailPersonal;
			public List<GvgRankingRewardInfo> rankingRewardGuildList;
			public GachaItemDetailInfo rankingDetailGuild;
			public List<GvgRankingRewardInfo> middleRankingRewardGuildList;
			public GachaItemDetailInfo middleRankingDetailGuild;
			public List<GvgAchievedRewardInfo> achievedRewardPersonalList;
			public GachaItemDetailInfo achievedDetailPersonal;
			public List<GvgAchievedRewardInfo> achievedRewardGuildList;
			public GachaItemDetailInfo achievedDetailGuild;
			/// <summary>
			/// There is one caution string for the overview and one for each of the four ranking
			/// and achieved views, but none for the middle ranking view.
			/// </summary>
			public string overviewCautionText;
			public string rankingPersonalCautionText;
			public string rankingGuildCautionText;
			public string achievedPersonalCautionText;
			public string achievedGuildCautionText;

		}
	}

}
