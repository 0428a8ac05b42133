using System.Collections.Generic;
using System.Linq;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.TeamColor;

namespace Zentenix
{
	/// <summary>
	/// Working data of the team colour screen: the team's colour frames (free, platinum, ticket)
	/// with the colours set in them, the colours the team owns, the ticket frame's rest days and
	/// ticket count, the players the colours affect and their total power. The colours as loaded
	/// are kept, so TeamColorDifferenceInfo tells whether the user changed something.
	/// </summary>
	public class TeamColorData
	{
		public List<FrameData> frameDataList = new List<FrameData>();
		public List<TeamColorInfo> colors = new List<TeamColorInfo>();
		public List<int> allTeamColors;
		public int farmeRestDays;
		public int farmeTicketNum;
		public string frameLimit = string.Empty;
		public int totalWarPower;
		public GetColorEffectedPlayerInfo.Response effectedPlayerInfo;
		public List<PlayerInfo> fielderPlayers = new List<PlayerInfo>();
		public List<PlayerInfo> pitcherPlayers = new List<PlayerInfo>();

		private List<int> loadedColorIds = new List<int>();

		/// <summary>Colour set in each frame, in frame order (0 = none).</summary>
		public List<int> setColorIds
		{
			get { return frameDataList.Select(f => f.teamColorNo).ToList(); }
		}

		public void SetTeamColorInfo(GetTeamColorInfo.Response response)
		{
			if (response == null) return;
			colors = response.colors ?? new List<TeamColorInfo>();
			SetFrames(response.free, response.platinum, response.ticket);
			farmeTicketNum = response.ticketCnt;
		}

		public void SetGvgTeamColorInfo(GetGvgTeamColorInfo.Response colorInfo, GetGvgTeamColoerSettingInfo.Response settingInfo, GetTeamColorTickerNum.Response ticketNum)
		{
			colors = (colorInfo != null && colorInfo.teamColors != null) ? colorInfo.teamColors : new List<TeamColorInfo>();
			if (settingInfo != null)
			{
				SetFrames(settingInfo.free, settingInfo.platinum, settingInfo.ticket);
			}
			farmeTicketNum = ticketNum != null ? ticketNum.ticketNum : 0;
		}

		void SetFrames(List<TeamColorFrameInfo> free, List<TeamColorFrameInfo> platinum, List<TeamColorFrameInfo> ticket)
		{
			frameDataList = new List<FrameData>();
			AddFrames(free, TeamColorFrameType.Free);
			AddFrames(platinum, TeamColorFrameType.Platinum);
			AddFrames(ticket, TeamColorFrameType.Ticket);
			UpdateTicketLimit(ticket);
			loadedColorIds = setColorIds;
		}

		void AddFrames(List<TeamColorFrameInfo> frames, TeamColorFrameType type)
		{
			if (frames == null) return;
			foreach (var frame in frames)
			{
				frameDataList.Add(new FrameData() {
					frameId = frame.param != null ? frame.param.frameId : 0,
					teamColorNo = frame.param != null ? frame.param.teamColorNo : 0,
					status = frame.status,
					frameType = type,
					restDays = frame.restDays,
					restDate = frame.restDate,
				});
			}
		}

		void UpdateTicketLimit(List<TeamColorFrameInfo> ticket)
		{
			var first = ticket != null ? ticket.FirstOrDefault() : null;
			farmeRestDays = first != null ? first.restDays : 0;
			frameLimit = first != null ? (first.restDate ?? string.Empty) : string.Empty;
		}

		/// <summary>Takes the ticket frame's new rest days, limit and state and the ticket count after an extension, keeping the colours chosen.</summary>
		public void UpdateFrameLimit(GetTeamColorInfo.Response response)
		{
			if (response == null) return;
			farmeTicketNum = response.ticketCnt;
			UpdateTicketLimit(response.ticket);
			if (response.ticket == null) return;
			var frames = frameDataList.Where(f => f.frameType == TeamColorFrameType.Ticket).ToList();
			for (int i = 0; i < frames.Count && i < response.ticket.Count; i++)
			{
				frames[i].status = response.ticket[i].status;
				frames[i].restDays = response.ticket[i].restDays;
				frames[i].restDate = response.ticket[i].restDate;
			}
		}

		/// <summary>A ticket opened the ticket frames for the given days.</summary>
		public void SetTicketFrameOpen(int days)
		{
			foreach (var frame in frameDataList.Where(f => f.frameType == TeamColorFrameType.Ticket))
			{
				frame.status = 0;
				frame.restDays += days;
			}
			farmeRestDays += days;
		}

		public void SetAllTeamColors(List<int> colorNoList)
		{
			allTeamColors = colorNoList != null ? new List<int>(colorNoList) : new List<int>();
		}

		/// <summary>The team's players (first team) split into fielders and pitchers.</summary>
		public void SetFirstPlayers(List<PlayerInfo> players)
		{
			fielderPlayers = new List<PlayerInfo>();
			pitcherPlayers = new List<PlayerInfo>();
			if (players == null) return;
			foreach (var info in players)
			{
				if (info.IsPitcher()) pitcherPlayers.Add(info);
				else fielderPlayers.Add(info);
			}
		}

		public void SetColorEffectedPlayerInfo(GetColorEffectedPlayerInfo.Response response, List<PlayerInfo> players)
		{
			effectedPlayerInfo = response;
			totalWarPower = response != null ? response.totalFielderPower + response.totalPitcherPower : 0;
			SetFirstPlayers(players);
		}

		/// <summary>Owned colours with their master data; categoryType &gt;= 0 keeps that category only.</summary>
		public List<ExtendTeamColorInfo> GetExtendTeamColorInfo(int categoryType = -1)
		{
			var list = new List<ExtendTeamColorInfo>();
			foreach (var info in colors)
			{
				var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTeamColorSpec(info.teamColorNo);
				if (spec == null) continue;
				if (categoryType >= 0 && spec.Category != categoryType) continue;
				list.Add(new ExtendTeamColorInfo() { colorInfo = info, colorSpec = spec });
			}
			return list;
		}

		/// <summary>Frames and colours to save.</summary>
		public List<TeamColorFrameParam> CreateFrameParams()
		{
			return frameDataList.Select(f => new TeamColorFrameParam() { frameId = f.frameId, teamColorNo = f.teamColorNo }).ToList();
		}

		/// <summary>True when the colours set differ from the ones loaded.</summary>
		public bool TeamColorDifferenceInfo()
		{
			return !setColorIds.SequenceEqual(loadedColorIds);
		}

		/// <summary>Drops the user's changes: every frame gets its loaded colour back.</summary>
		public void TeamColorDifferenceInfoClear()
		{
			for (int i = 0; i < frameDataList.Count && i < loadedColorIds.Count; i++)
			{
				frameDataList[i].teamColorNo = loadedColorIds[i];
			}
		}
	}
}
