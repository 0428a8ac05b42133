/*
 * Chooses and switches background music as scenes change, mapping each scene pattern to a music
 * category and each category to a BGM ID. A scene transition calls OnSceneSwitchStart to begin the
 * download, then OnSceneSwitched to play; ChangeBgm does both in one coroutine. The shared
 * isLoading flag links the two halves: CoPlay polls it each frame and asks BGMHandler to play only
 * after the download coroutine has cleared it. currentBgm holds the last chosen category, so a new
 * scene of the same category changes nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define;
using System;
using System.Linq;

namespace Zentenix
{
	public class BgmSelector : MonoBehaviourSingleton<BgmSelector>
	{
		public enum Bgm
		{
			Other,
			Main,
			Team,
			Guild,
			GvG
		}

		/// <summary>
		/// Reports false when no selector instance exists, so outside callers see no loading before
		/// the selector is created.
		/// </summary>
		public static bool IsLoading{ get{ return IsExist ? Instance.isLoading : false; } }

		private Dictionary<ScenePattern, Bgm>           bgmSelectTable = new Dictionary<ScenePattern, Bgm>()
		{
			{ScenePattern.Top, Bgm.Main}
			, { ScenePattern.HomeTown, Bgm.Main }
			, { ScenePattern.HomeTown_UI, Bgm.Main}
			, { ScenePattern.EventPlayer, Bgm.Main}
			, { ScenePattern.Shop, Bgm.Main }
			, { ScenePattern.ShopGacha, Bgm.Main }
			, { ScenePattern.EventLog, Bgm.Main }
			, { ScenePattern.Option, Bgm.Main }
			, { ScenePattern.Result, Bgm.Team }
			, { ScenePattern.Pennant_New, Bgm.Team}
			, { ScenePattern.TeamOrganization, Bgm.Team}
			, { ScenePattern.Scout_New, Bgm.Team}
			, { ScenePattern.StudyAbroad_New, Bgm.Team}
			, { ScenePattern.Skill, Bgm.Team}
			, { ScenePattern.SupportCenter_New, Bgm.Team}
			, { ScenePattern.Contract_New, Bgm.Team}
			, { ScenePattern.ContractFree, Bgm.Team}
			, { ScenePattern.FanClub_New, Bgm.Team}
			, { ScenePattern.Training_New, Bgm.Team}
			, { ScenePattern.OriginalPlayer_New, Bgm.Team }
			, { ScenePattern.Present, Bgm.Team }
			, { ScenePattern.Quest, Bgm.Team }
			, { ScenePattern.ExciteMatch, Bgm.Team }
			, { ScenePattern.OwnerInformation, Bgm.Team }
			, { ScenePattern.OwnerInformationTeamOther, Bgm.Team }
			, { ScenePattern.Friend, Bgm.Team }
			, { ScenePattern.Tournament, Bgm.Team }
			, { ScenePattern.TrainingCamp, Bgm.Team }
			, { ScenePattern.DreamScout, Bgm.Team}

		};
		private System.Collections.Generic.HashSet<ScenePattern> lateStartBgmTable = new System.Collections.Generic.HashSet<ScenePattern>()
		{
			ScenePattern.TrainingCamp
			, ScenePattern.HomeTown_UI
		};

		/// <summary>
		/// Starts as Other, the enum's first value, which no scene maps to, so the first mapped
		/// scene always triggers a switch.
		/// </summary>
		private Bgm currentBgm;
		private bool isLoading;

		public override void Awake()
		{
			base.Awake();
		}

		// シーン遷移開始時に実行して次のBGMのダウンロードを開始
		public void OnSceneSwitchStart(ScenePattern pattern)
		{
			Bgm nextBgm;
			// Scenes missing from bgmSelectTable keep the current music, and no download starts.
			if (bgmSelectTable.TryGetValue(pattern, out nextBgm))
			{
				if (currentBgm != nextBgm)
				{
					int bgmId = BgmId(nextBgm);
					StartCoroutine( CoDownloadBgm( bgmId ) );
				}
			}
		}

		public void OnSceneSwitched(ScenePattern pattern)
		{
			Bgm nextBgm;

			if (!bgmSelectTable.TryGetValue(pattern, out nextBgm))
			{
				return;
			}

			if (currentBgm != nextBgm)
			{
				// Only the Main category fades out the old track here; ChangeBgm instead stops all
				// BGMHandler coroutines whenever the ID is flagged main, which also covers Guild.
				if (nextBgm == Bgm.Main)
				{
					BGMHandler.Instance.FadeOutStopBgm();
				}

				int bgmId = BgmId(nextBgm);

				// 一時ミュートの判断はここで行う.
				SetMainBgmTemporaryMute(currentBgm, nextBgm);

				StartCoroutine( CoPlay( bgmId ) );

				// Recorded as soon as playback is scheduled, before CoPlay finishes waiting, so a
				// second call for the same category during loading is ignored.
				currentBgm = nextBgm;
			}
		}

		// BGMを直接指定して切り替える
		public void ChangeBgm(Bgm bgm)
		{
			StartCoroutine(CoChangeBgm(bgm));
		}

		private IEnumerator CoChangeBgm(Bgm bgm)
		{
			var bgmId = BgmId(bgm);

			yield return StartCoroutine(CoDownloadBgm(bgmId));

			if (currentBgm != bgm)
			{
				if (BgmIDs.IsMainBgm(bgmId))
				{
					BGMHandler.Instance.StopAndDeleteAllCoroutines();
				}
				SetMainBgmTemporaryMute(currentBgm, bgm);
				StartCoroutine(CoPlay(bgmId));

				currentBgm = bgm;
			}
		}

		/// <summary>
		/// When BGM is muted, it returns before touching any pending onPlayed callback. Otherwise,
		/// a callback left from an earlier Team/GvG switch runs and is cleared first, so main
		/// volume is restored before the new pair of categories is judged; Guild is not part of the
		/// pair.
		/// </summary>
		private void SetMainBgmTemporaryMute(Bgm current, Bgm next)
		{
			// BGMミュートだった場合は以下の処理していらない.
			if ( SoundVolume.IsMuteBgm ) return ;

			// 登録済みのコールバックがある場合は
			if (BGMHandler.Instance.onPlayed != null)
			{
				// この場で実行する
				BGMHandler.Instance.onPlayed();
				// この場で実行したら登録解除
				BGMHandler.Instance.onPlayed = null;
			}

			// チーム画面とGVG画面の間の遷移時のみ、メインBGMの音量を一時的に0にする
			if (current == Bgm.Team && next == Bgm.GvG ||
				current == Bgm.GvG && next == Bgm.Team)
			{
				// The main handler is zeroed now, and the revert is registered as onPlayed, which
				// this method also fires on the next switch if it is still set.
				BGMHandler.MainBgmHandler.ZeroVolume();

				// 次のBGM再生後にメインBGMの音量を戻す
				BGMHandler.Instance.onPlayed = () =>
				{
					BGMHandler.MainBgmHandler.RevertVolume();
				};
			}
		}

		private IEnumerator CoDownloadBgm(int bgmId)
		{
				// ロード開始
				isLoading = true;

				// ダウンロード
				yield return BGMHandler.DownloadBgm( bgmId );

				// ロード終了
				isLoading = false;
		}

		private IEnumerator CoPlay(int bgmId)
		{
			while ( IsLoading ) yield return null;

			// 次のBGMを再生
			BGMHandler.DownloadAndPlayBgm( bgmId );
		}

		private int BgmId(Bgm bgm)
		{
			switch (bgm)
			{
			case Bgm.Main:
			{
				// Main music depends on the team's league: B gives Major (3), WC or GC give
				// Premier (4), and any other league gives Minor (2).
				switch ((Define.CommonDefine.League)MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueRankType)
				{
				case Define.CommonDefine.League.B:
					return BgmIDs.Major;
				case Define.CommonDefine.League.WC:
				case Define.CommonDefine.League.GC:
					return BgmIDs.Premier;
				default:
					return BgmIDs.Minor;
				}
			}
			case Bgm.Team:     return BgmIDs.Team;
			case Bgm.Guild:    return BgmIDs.Guild;
			case Bgm.GvG:    return BgmIDs.GvG;
			}

			// Other and any unlisted value give 0, an ID absent from BgmIDs.InfoTable.
			return 0;
		}

		public bool IsLateStartBgm(ScenePattern pattern)
		{
			return lateStartBgmTable.Contains(pattern);
		}

	} // BgmSelector
}
