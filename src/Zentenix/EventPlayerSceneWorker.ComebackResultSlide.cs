/*
 * Runs the comeback result event as a coroutine. It requests the comeback result and waits frame
 * by frame until the callback fills a receiver object and the item list. Each secretary dialogue
 * is waited out before the next panel opens, and the league result panel reads the receiver. The
 * method shares eventPanel, secretaryPanel, currentEvent and the text wildcards with the rest of
 * the scene worker.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;
using Zentenix.Event;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using ItemInfo = Zentenix.ProtocolService.Param.ItemInfo;

namespace Zentenix
{
	public partial class EventPlayerSceneWorker : SceneWorker, ICueReceiver<EventPlayerCue>
	{
		delegate IEnumerator SlideDelegate ( );

		/// <summary>
		/// Shows the comeback league result in two secretary steps, then, when the server sent
		/// items and the event has no effects yet, turns those items into the event's effect set
		/// and runs CoResultSlide once more, which shows them as the reward.
		/// </summary>
		IEnumerator CoComebackResultSlide ( )
		{
			List<ItemInfo> itemList = null;

			// The loop body runs once and ends with break. An early yield break in SkipMode leaves
			// without opening or closing any panel.
			while ( true )
			{
				if ( SkipMode )
				{
					yield break;
				}

				bool comebackResultReceived = false;
				var comebackReceiver = new EventPanelResult.ComebackReceiver ( );
				// Starts as an empty list so the later emptiness check works even if the callback
				// never replaces it.
				itemList = new List<ItemInfo> ( );

				RequestComBackResult ( ( response ) =>
				{
					comebackReceiver.region = response.region;
					comebackReceiver.WeekDay = response.week;
					comebackReceiver.result = new List<TeamResult> ( );
					comebackReceiver.result.Add ( response.comeBackResult );
					
					itemList = new List<ItemInfo> ( response.itemLists );
										
					comebackResultReceived = true;
				} );

				// Polls once per frame until the request callback sets the flag, so the receiver
				// fields are filled before they are used below.
				while ( comebackResultReceived == false )
				{
					yield return null;
				}

				SetWildCard ( TextWildCard.Week, comebackReceiver.WeekDay.ToString ( ) );

				// Both branches set ClassName from the league rank; outside the beginner season
				// that value is then replaced by the COMM_COMEBACK_CLASS_BEELINE_WC text.
				if ( MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.beginnerSeason )
				{
					SetWildCard ( TextWildCard.ClassName, MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassName ( (Zentenix.Define.CommonDefine.League)comebackReceiver.region.leagueRank ) );
				}
				else
				{
					SetWildCard ( TextWildCard.ClassName, MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassName ( (Zentenix.Define.CommonDefine.League)comebackReceiver.region.leagueRank ) );
					SetWildCard ( TextWildCard.ClassName, GetText ( TextId.COMM_COMEBACK_CLASS_BEELINE_WC ) );
				}

				yield return StartCoroutine ( CoCreateEventPanel ( currentEvent.imageId, ( panel ) =>
				{
					eventPanel = panel;
				} ) );

				eventPanel.Open ( );

				yield return StartCoroutine ( CoCreateSecretaryPanel ( ( panel ) =>
				{
					secretaryPanel = panel;
				} ) );

				secretaryPanel.OpenDelay ( SecretaryOpenAnimeDelay );

				secretaryPanel.SetEventSerif ( ConvertEventSerif ( 1619 ) );
				secretaryPanel.SetSerifFinishCallBack ( );
				// Set before the result panel's Action receives this receiver.
				comebackReceiver.scene = 8;
				yield return StartCoroutine ( CoWaitForSecretaryPanel ( ) );

				eventPanel.Close ( );
				secretaryPanel.Close ( true );

				yield return StartCoroutine ( CoCreateSpecificEventPanel ( SpecificType.PennantResult, ( panel ) =>
				{
					eventPanel = panel;
				} ) );

				eventPanel.Action ( comebackReceiver );
							

				// Rank and HageruWord must be set before the second dialogue, which reads them.
				SetWildCard ( TextWildCard.Rank, comebackReceiver.result[0].rank.ToString ( ) );

				// In week 7 the END text is used whatever the rank; in other weeks rank 1 picks
				// the win text and any other rank picks the lose text.
				if ( comebackReceiver.WeekDay != 7 )
				{
					if ( comebackReceiver.result[0].rank == 1 )
					{
						SetWildCard ( TextWildCard.HageruWord, GetText ( TextId.EVENT_SECRETARY_COMMENT_DLEAGUE_WIN ) );
					}
					else
					{
						SetWildCard ( TextWildCard.HageruWord, GetText ( TextId.EVENT_SECRETARY_COMMENT_DLEAGUE_LOSE ) );
					}
				}
				else
				{
					SetWildCard ( TextWildCard.HageruWord, GetText ( TextId.EVENT_SECRETARY_COMMENT_DLEAGUE_END ) );
				}

				// Waits one frame between the result panel's Action and Open.
				yield return null;

				eventPanel.Open ( );

				yield return StartCoroutine ( CoCreateSecretaryPanel ( ( panel ) =>
				{
					secretaryPanel = panel;
				} ) );

				secretaryPanel.OpenDelay ( SecretaryOpenAnimeDelay );

				secretaryPanel.SetEventSerif ( ConvertEventSerif ( 1620 ) );
				secretaryPanel.SetSerifFinishCallBack ( );
				yield return StartCoroutine ( CoWaitForSecretaryPanel ( ) );
				break;
			}

			eventPanel.Close ( );

			// Items are converted only when the event has no effect details of its own, so server
			// items never replace configured effects.
			if ( !itemList.IsNullOrEmpty ( ) && currentEvent.effectSet.detail.IsNullOrEmpty ( ) )
			{
				currentEvent.effectSet = new EventEffectSet ( );
				currentEvent.effectSet.type = 1;
				currentEvent.effectSet.detail = new List<EventEffectDetail> ( );
				foreach ( ItemInfo item in itemList )
				{
					EventEffectDetail detail = new EventEffectDetail ( );
					// Each item becomes one detail: mid 0 gives type 2, any other mid gives type
					// 1. The id is the mid and the value list holds just the item count.
					if ( item.mid == 0 )
					{
						detail.type = 2;
					}
					else
					{
						detail.type = 1;
					}
					
					detail.id = item.mid;
					detail.value = new List<int> ( );
					detail.value.Add ( item.num );
					currentEvent.effectSet.detail.Add ( detail );
				}
				Conpetiton = true;

				yield return StartCoroutine(CoResultSlide ( ));
			}

			// The second secretary panel stays open through the reward slide and is closed only
			// here.
			secretaryPanel.Close ( true );
		}
	}
}
