/*
 * Caches the scout screen's server responses and derives the values the screen reads from them.
 * SetScoutInfo, SetScoutFacilityInfo and SetBannerInfos must run before scoutLevel, bonusId,
 * highAndLowTimeOver, CheckRetentionCost or bannerInfo are read. The three special-scout setters
 * share endTime, so whichever ran last decides what CheckBuySpecialScout compares against the time
 * SetRealServerTime hands to RealServerTime. SpecialScoutInfoClear drops all three special
 * responses and the end time together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtocolService = Zentenix.ProtocolService;

namespace Zentenix
{
	public class ScoutModel 
	{
		public List<ProtocolService.Param.TicketInfo> ticketsInfo { get; private set; } 
		public ProtocolService.GetScoutInfo.Response scoutInfo { get; private set; }
		public Scout.TransitionType transition { get; private set; }
		public ProtocolService.GetSpearLeaveBonusInfo.Response leaveBonusInfo { get; private set; } 

		private ProtocolService.GetPreparationTeamfacility.Response facilityInfo;

		private List<ProtocolService.Param.BannerInfo> bannerInfoList;

		/// <summary>
		/// Overwritten by each special-scout setter; an empty or unparseable value makes
		/// CheckBuySpecialScout return false.
		/// </summary>
		public string endTime = string.Empty;

		// 特殊募集 定義//
		public  ProtocolService.GetNewComerScoutInfo.Response newComerScoutInfo {get; private set;}
		public  ProtocolService.GetLimiterScoutInfo.Response limiterScoutInfo{get; private set;}
		public  ProtocolService.GetHighAndLowScoutInfo.Response highAndLowScoutInfo{get; private set;}
		public Zentenix.Scout.SpecialScoutType specialId;

		                  
		/// <summary>
		/// Leaves specialId and endTime at their field defaults; only the special responses, counts
		/// and flags are reset here.
		/// </summary>
		public ScoutModel()
		{
			newComerScoutInfo = null;
			limiterScoutInfo = null;
			highAndLowScoutInfo = null;
			limitCount = 0;
			leaveBonusInfo = null;
			highCostAbendType = false;
		}

		public int limitCount{get;private set;}

		public bool highCostAbendType{get;private set;}

		public void SetHighCostAbendType(bool type){
			highCostAbendType = type;
		}

		public void SetLimitCount(int num){
			limitCount = num;
		}

		public int scoutLevel {
			get { return facilityInfo.level; }
		}

		public bool highAndLowTimeOver
		{
			get {
				// True only for status code 1511; any other status reports the time as not over.
				if (scoutInfo.status == 1511) {
					return true;
				} else {
					return false;
				}
			}
		}



		/// <summary>
		/// True only when the response matching the current specialId, taken from SetScoutInfo, has
		/// been stored; a stored response of another special type does not count.
		/// </summary>
		public bool CheckSpecialScoutInfo()
		{
			if(specialId == Zentenix.Scout.SpecialScoutType.NewComer && newComerScoutInfo != null){
				return true;
			}
			if(specialId == Zentenix.Scout.SpecialScoutType.Limiter && limiterScoutInfo != null){
				return true;
			}
			if(specialId == Zentenix.Scout.SpecialScoutType.HighAndLow && highAndLowScoutInfo != null){
				return true;
			}
			return false;
		}

		public bool CheckBuySpecialScout()
		{
			try {

				// DateTime.Parse throws on an empty or malformed endTime, which lands in the catch
				// and yields false.
				DateTime endAt = DateTime.Parse(endTime);
				DateTime currentTime = RealServerTime.GetCurrentRealTime();

		
				// Strictly later: an end time equal to the current server time already counts as
				// closed.
				return endAt > currentTime;
			} catch (Exception) {
			}

			return false;
		}


		public ProtocolService.Param.BannerInfo bannerInfo
		{
			get {
				ProtocolService.Param.BannerInfo bannerData = null;
				// Reads the list directly, so SetBannerInfos must have run; returns the first
				// banner with transition1 of 11, or null when none matches.
				int activeBanner = bannerInfoList.Where(b => b.transition1 == 11).Count();
				
				if(activeBanner > 0){
					
					bannerData = bannerInfoList.Where( b => b.transition1 == 11).First();  
					
				}

				return bannerData;
			}
		}

		private Zentenix.Scout.ScoutBonusId saveBonusId = Zentenix.Scout.ScoutBonusId.First;
		
		public Zentenix.Scout.ScoutBonusId bonusId
		{
			get{
				// Reading has side effects and starts from First: only when the previous read
				// stored None and the server now reports Second or higher does AbendType become
				// true, so the result depends on how often this getter is read.
				if (saveBonusId != Scout.ScoutBonusId.None)
				{
					saveBonusId = (Scout.ScoutBonusId) scoutInfo.bonusId;
				} 
				else
				{
					if (scoutInfo.bonusId >= (int) Scout.ScoutBonusId.Second)
					{
						AbendType = true;
					}
					saveBonusId = (Scout.ScoutBonusId) scoutInfo.bonusId;
				}
				
				return saveBonusId;
			}
		}

		public bool AbendType; 

		/// <summary>
		/// Returns false only when the pack's cost exceeds the held ap, e.g. tenPlay 300 against ap
		/// 250; equal cost passes, and pack types other than OnePack and TenPack always pass.
		/// </summary>
		public bool CheckRetentionCost(ProtocolService.Param.ScoutInfo info, Zentenix.Scout.PackType packType)
		{
			bool check = true;
			
			if (packType ==  Zentenix.Scout.PackType.OnePack)
			{
				if (info.onePlay > scoutInfo.pointInfo.ap)
				{
					check = false;
				}
			}
			else if (packType == Zentenix.Scout.PackType.TenPack)
			{
				if (info.tenPlay > scoutInfo.pointInfo.ap)
				{
					check = false;
				}
			}
			
			return check;
		}
		
		public void SetScoutInfo(ProtocolService.GetScoutInfo.Response info)
		{
			scoutInfo = info;
			specialId = (Scout.SpecialScoutType)scoutInfo.specialId;

		}

		public void SetTicketInfo(List<Zentenix.ProtocolService.Param.TicketInfo> info)
		{
			ticketsInfo = info;
		}
		
		public void SetScoutFacilityInfo(ProtocolService.GetPreparationTeamfacility.Response info)
		{
			facilityInfo = info;
		}
		
		public void SetTransition(Zentenix.Define.CommonDefine.Transition t)
		{
			if (t == Zentenix.Define.CommonDefine.Transition.SPECIAL_SCOUT)
			{
				transition = Scout.TransitionType.Special;
			}
			else
			{
				transition = Scout.TransitionType.Normal;
			}
		}
		
		public void SetBannerInfos(List<ProtocolService.Param.BannerInfo> bannerInfos)
		{
			bannerInfoList = bannerInfos;
		}

		public void SetLeaveBonusInfo(ProtocolService.GetSpearLeaveBonusInfo.Response info)
		{
			leaveBonusInfo = info;
		}


		public void SetGetLimiterScoutInfo(ProtocolService.GetLimiterScoutInfo.Response info)
		{
			endTime = info.endAt;
			limiterScoutInfo = info;
		}

		public  void SetGetHighAndLowScoutInfo(ProtocolService.GetHighAndLowScoutInfo.Response info)
		{
			endTime = info.endAt;
			highAndLowScoutInfo = info;

		}
		
		public  void SetNewComerScoutInfo(ProtocolService.GetNewComerScoutInfo.Response info)
		{
			endTime = info.endAt;
			newComerScoutInfo = info;
		}
		
		public void SpecialScoutInfoClear()
		{
			newComerScoutInfo = null;
			limiterScoutInfo = null;
			highAndLowScoutInfo = null;
			endTime = string.Empty;
		}

		public void SetRealServerTime(ProtocolService.GetGameDateTime.Response sa)
		{
			RealServerTime.SetRealServerTime (sa.gameDateTime);
		}
	}
}
