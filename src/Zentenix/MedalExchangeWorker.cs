/*
 * Handles the data side of the medal exchange screen. It listens for medal and excite-match cues
 * and routes them through lazily built callback tables to coroutines. Those coroutines fetch prize
 * info, run exchange requests and post the results as cues. They share the Medal data object and
 * the exchangePanelOpen flag. The countdown timer started on FirstUpdate resets Medal when it
 * ends, and it posts another FirstUpdate while the panel is open. An exchange waits until both
 * prize lists are set before it posts its result cues.
 */
using System;
using System.Collections;
using Zentenix.ProtocolService.Param;
using Zentenix.ProtocolService;
using System.Collections.Generic;

namespace Zentenix
{
	public class MedalExchangeWorker : MonoBehaviourExtends, ICueReceiverBase
		, ICueReceiver<ExciteMatchCue>
		, ICueReceiver<MedalCue>
	{
		/// <summary>
		/// These codes are sent as prizeType in the exchange request. A special item maps to 1 and
		/// any other item maps to 0.
		/// </summary>
		private const int NormalPrizeType = 0;
		private const int SpecialPrizeType = 1;

		public MedalExchangeInfo Medal;
		public CountDownTimer countDownTimer;

		#region Initialize

		void Start()
		{
			Medal = new MedalExchangeInfo();
			AddCueReceiver(Cue.Stream.Medal, this);
			AddCueReceiver(Cue.Stream.ExciteMatch, this);
		}

		void Update()
		{
		}

		void OnDestroy()
		{
			RemoveCueReceiver(this);
		}

		#endregion
			
		#region OnReceivedCue
		Cue.CallBackTable<MedalCue> callBackTable;

		public void OnReceivedCue(MedalCue cue)
		{
			// The table is built on the first cue and reused after that. ExchangeMedalClose only
			// clears exchangePanelOpen, so later timer or fetch completions stop posting
			// open-panel cues.
			if(callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<MedalCue>
				{
					{MedalCue.Id.FirstUpdate, (c) => StartCoroutine(OnReceivedCue_FirstUpdate(c))},	
					{MedalCue.Id.ExchangeStart, OnReceivedCue_ExchangeStart},
					{MedalCue.Id.ExchangeMedalClose, (c) => {exchangePanelOpen = false;}},	
				};
			}

			callBackTable.Execute(cue);
		}

		private Cue.CallBackTable<ExciteMatchCue> callBackExciteMatchTable;
		public void OnReceivedCue(ExciteMatchCue cue)
		{
			if(callBackExciteMatchTable == null)
			{
				callBackExciteMatchTable = new Cue.CallBackTable<ExciteMatchCue>
				{
					{ExciteMatchCue.Id.OpenOrderMatch, OnReceivedCue_FirstMedalUpdate},
				};
			}

			callBackExciteMatchTable.Execute(cue);
		}
		#endregion
		/// <summary>
		/// Set to true by a FirstUpdate cue and cleared by ExchangeMedalClose or OpenOrderMatch. It
		/// decides whether ExchangeOpen and repeat FirstUpdate cues are posted.
		/// </summary>
		private bool exchangePanelOpen;

		IEnumerator OnReceivedCue_FirstUpdate(MedalCue cue)
		{
			exchangePanelOpen = true;
			// Waits for the fetch so that Medal holds prize info before PrizeRisetTime is read for
			// the countdown.
			yield return StartCoroutine(CoRequestGetMedalPrizeInfo());

			DateTime nextMonth = Medal.PrizeRisetTime ();
			#region ResetPrize

			countDownTimer.Clear();
			countDownTimer.SetEndTime(CountDownTimer(Medal.PrizeRisetTime()),true,true,true);

			countDownTimer.SetFinishCallback(() => 
				{
					Medal.ResetMedalExchangeInfo();
					if(exchangePanelOpen)
					{
					    PostCue(new MedalCue(Cue.Category.UI, MedalCue.Id.FirstUpdate));
					}
				}
				);
			#endregion
		}
		/// <summary>
		/// Formats the time left until the given moment, measured against server time. At 24 hours
		/// or more, days are folded into hours with no zero padding: 1 day 3 hours 5 minutes 7
		/// seconds gives "27:5:7". Below 24 hours, including a negative span, the default TimeSpan
		/// text is returned.
		/// </summary>
		public string CountDownTimer(DateTime nextMonth)
		{

			DateTime now = RealServerTime.GetCurrentRealTime();
			var countDownTime = (nextMonth - now);

			string text = countDownTime.ToString();
			if (countDownTime.TotalHours >= 24.0) {
				int day = countDownTime.Hours + (countDownTime.Days * 24);
				text = day + ":" +countDownTime.Minutes + ":" + countDownTime.Seconds;
			}

			return text;
		}


		void OnReceivedCue_FirstMedalUpdate(ExciteMatchCue cue)
		{
			exchangePanelOpen = false;
			StartCoroutine(CoRequestGetMedalPrizeInfo());
		}

		void OnReceivedCue_ExchangeStart(MedalCue cue)
		{
			requestParam = (MedalCue.ExchangeConfirmParam)cue.parameter;
			StartCoroutine(CoRequestExchangeMedalPrize());
		}

		private MedalCue.ExchangeConfirmParam requestParam;

		#region Network

		IEnumerator CoRequestGetMedalPrizeInfo()
		{
			// Prize info and the game date time are requested only when both lists are null. If
			// either list is set, Medal is posted as it stands.
			if(Medal.normalMedalPrizes == null && Medal.specialMedalPrizes == null)
			{
				var request = RequestGetMedalPrizeInfo(((response)=>{
                    Medal.SetMedalExchangeInfo(response);
				}));
				yield return WaitTask(request);
			    yield return StartCoroutine(CoRequestGetGameDateTime());
			}
			// MedalFirstUpdate is posted in both branches. ExchangeOpen comes before it only while
			// the panel is marked open.
			if(exchangePanelOpen)
			{
				PostCue(new MedalCue(Cue.Category.Data, MedalCue.Id.ExchangeOpen).With(Medal));
				PostCue(new MedalCue(Cue.Category.Data, MedalCue.Id.MedalFirstUpdate).With(Medal));
			}
			else
			{
                PostCue(new MedalCue(Cue.Category.Data, MedalCue.Id.MedalFirstUpdate).With(Medal));
			}
		}

		IEnumerator CoRequestExchangeMedalPrize()
		{
			int type = NormalPrizeType;
			if(requestParam.specialItem)
			{
				type = SpecialPrizeType;
			}
		    var request = RequestExchangeMedalPrize(type, requestParam.prizeId, requestParam.exchangeNum, (response) =>
			{
				Medal.ResetMedalExchangeInfo(); 
				Medal.UpdateMedalNum(response.medalNum);
				PostCue(new MedalCue(Cue.Category.Data, MedalCue.Id.FirstUpdate).With(Medal));
			});
			yield return WaitTask(request);
			// Yields one frame at a time until both prize lists are non-null. The result and
			// medal-count cues are held back until then.
			while(Medal.normalMedalPrizes == null || Medal.specialMedalPrizes == null)
				yield return null;

			PostCueNR(new MedalCue(Cue.Category.UI, MedalCue.Id.ExchangeResult).With(request.response)); 
			PostCueNR(new MedalCue(Cue.Category.UI, MedalCue.Id.ExchangeMedalEdit).With(request.response.medalNum));
			// RARITY prizes trigger a point info fetch with an empty callback. DURABLE_PLAYER
			// prizes post ExchangePlayerCard, and other types post nothing more.
			if(requestParam.itemType == Zentenix.Define.CommonDefine.PresentType.RARITY)
			{
				ExciteMatchSceneWorker.GetPointInfo((res)=>{});
			}
			else if(requestParam.itemType == Zentenix.Define.CommonDefine.PresentType.DURABLE_PLAYER)
			{
				PostCueNR(new MedalCue(Cue.Category.UI, MedalCue.Id.ExchangePlayerCard)); 
			}
		}

		/// <summary>
		/// Returns the service at once so the caller can wait on it with WaitTask. If this object
		/// has been destroyed by the time the request completes, onAction is skipped.
		/// </summary>
		private ProtocolService.GetMedalPrizeInfo RequestGetMedalPrizeInfo(Action<ProtocolService.GetMedalPrizeInfo.Response> onAction)
		{
			var service = new ProtocolService.GetMedalPrizeInfo();
			ProtocolManager.RequestUsual<ProtocolService.GetMedalPrizeInfo>(service, (s) =>
			{
				if (IsDestroied())
					return;
				var res = service.response;
				onAction.Call(res);
			});
			return service;
		}

		/// <summary>
		/// Follows the same pattern as RequestGetMedalPrizeInfo, with the prize type, id and count
		/// copied into the request first.
		/// </summary>
		private ProtocolService.ExchangeMedalPrize RequestExchangeMedalPrize(int prizeType, int prizeId, int exchangeNum, Action<ProtocolService.ExchangeMedalPrize.Response> onAction)
		{
			var service = new ProtocolService.ExchangeMedalPrize();
			service.request.prizeType = prizeType;
			service.request.prizeId   = prizeId;
			service.request.exchangeNum = exchangeNum;
			ProtocolManager.RequestUsual<ProtocolService.ExchangeMedalPrize>(service, (s) =>
			{
				if (IsDestroied())
					return;
				var res = service.response;
				onAction.Call(res);
			});
			return service;
		}

		IEnumerator CoRequestGetGameDateTime()
		{
			var request = ProtocolCommon.RequestGetGameDateTime(null);
			yield return WaitTask(request);
		}

		#endregion

		#region GetItemName

		public static string GetDisplayItemName(MedalPrize medalPrize)
		{
			// A count suffix is added only for non-RARITY prizes with prizeNum above 1. For
			// example, prizeNum 3 yields the name, then the multiplication text, then "3".
			if(medalPrize.prizeType != (int)Zentenix.Define.CommonDefine.PresentType.RARITY && medalPrize.prizeNum > 1)
			{
				return medalPrize.name + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_MULTIPLICATION) + medalPrize.prizeNum;
			}
			return medalPrize.name;
		}

		#endregion
	}

}
