/*
 * Shows the MVP result panel, with one fielder side and one pitcher side. Each side is an NGUI
 * widget group held by a nested result object. Action sets a title that depends on the scene and
 * then passes one Receiver to both sides. Each side's SetResult checks its own player's data and
 * hides the whole side if the data is missing or malformed. Otherwise it fills the stat labels,
 * the rank medal, the team logo and the reward text, and it adds a scrolling marquee when the
 * reward text is too wide for the panel. Each side finally builds or refreshes a mini player card,
 * and double-clicking that card asks the scene worker for the player's details.
 */
namespace Zentenix
{
	using Define;
	using ProtocolService.Param;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// NGUI / M.V.P.
	/// </summary>
	public partial class EventPanelMVP : EventPanel
	{
		/// <summary>
		/// Exact number of stat entries that each MVP player's results list must hold. Any other
		/// count, larger or smaller, hides that side. Indices 0 to 5 are read as six separate
		/// stats.
		/// </summary>
		public const int mvpResultMax = 6;

		/// <summary>
		/// Prefab that Start instantiates for both sides. The nested result objects carry their own
		/// miniCardPrefab field, which SetMiniCard uses instead.
		/// </summary>
		public GameObject miniCardPrefab;

		public GameObject centerLine;

		public ResultFielder resultFielder;

		public ResultPitcher resultPitcher;

		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start()
		{
			// Builds a mini card only for a side that has none yet and whose MVP root is active in
			// the hierarchy. SetMiniCard can also create the card lazily, so this null check keeps
			// a side from getting two card instances.
			if ((resultFielder.miniCard == null) && (resultFielder.mvpObject.activeInHierarchy))
			{
				GameObject go = NGUITools.AddChild(resultFielder.miniCardArea, miniCardPrefab);
				resultFielder.miniCard = go.GetComponent<MiniCardDrawer>();
			}
			if ((resultPitcher.miniCard == null) && (resultPitcher.mvpObject.activeInHierarchy))
			{
				GameObject go = NGUITools.AddChild(resultPitcher.miniCardArea, miniCardPrefab);
				resultPitcher.miniCard = go.GetComponent<MiniCardDrawer>();
			}
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update()
		{
		}

		/// <summary>
		/// Destroy this instance.
		/// </summary>
		private void OnDestroy()
		{
			miniCardPrefab = null;
		}

		/// <summary>
		/// アクションを設定します
		/// </summary>
		/// <param name="obj">data</param>
		public override void Action(object obj)
		{
			base.Action(obj);

			// obj must be a Receiver; anything else throws here, after base.Action has already
			// run.
			Receiver receiver = (Receiver)obj;
			// Any scene value outside these three cases leaves the title as it was, but both
			// result sides are still filled in.
			switch (receiver.scene)
			{
			case (int)EventPanelMVP.PanelScene.Daily:
				SetTitle(GetText(TextId.EVENT_SEASON_DAILY_MVP_CAPTION));
				break;
			case (int)EventPanelMVP.PanelScene.Interleague:
				SetTitle(GetText(TextId.EVENT_SEASON_INTERL_MVP_CAPTION));
				break;
			case (int)EventPanelMVP.PanelScene.Season:
				SetTitle(GetText(TextId.EVENT_SEASON_SEASON_MVP_CAPTION));
				// Only the Season scene hides the center divider. No other branch reactivates it,
				// so the other scenes keep whatever state the object already has.
				NGUITools.SetActive(centerLine, false);
				break;
			}

			// Both sides receive the same Receiver. Each reads only its own player and may hide
			// itself independently of the other.
			resultFielder.SetResult(receiver);
			resultPitcher.SetResult(receiver);
		}

		/// <summary>
		/// 結果クラス
		/// </summary>
		public class ResultPlayer
		{
			/// <summary>
			/// Root of one side. SetResult turns it on or off, and Start checks its
			/// activeInHierarchy before creating a card.
			/// </summary>
			public GameObject mvpObject;
			public TweenPosition tween;
			public UISprite icon;
			public UISprite congraturation;
			public GameObject lightEffect;
			/// <summary>
			/// True when the MVP belongs to the local team. It decides whether the congratulation
			/// sprite shows, and SetMiniCard passes it to the card. The base SetResult resets it on
			/// every call.
			/// </summary>
			public bool mine;

			public GameObject miniCardArea;
			public MiniCardDrawer miniCard;

			public UIWidget teamLogo;
			public UILabel labelTeamName;
			public UILabel labelOwnerName;
			public UIPanel panelScrollView;
			public UILabel labelReward;
			public UISprite LeagueIcon;

			public UIMarquee marquee;

			public GameObject miniCardPrefab;

			/// <summary>シーズンMVPのランク画像名一覧.</summary>
			protected Dictionary<int, string> SeasonRankSpriteDictionary = new Dictionary<int, string>
			{
				{ (int)Define.CommonDefine.SeasonRankType.Rookie, "UIparts_icon_player" },
				{ (int)Define.CommonDefine.SeasonRankType.Bronze, "UIparts_icon_player" },
				{ (int)Define.CommonDefine.SeasonRankType.Silver, "MEDAL_SEASON_MVP_B" },
				{ (int)Define.CommonDefine.SeasonRankType.Gold, "MEDAL_SEASON_MVP_A" },
				{ (int)Define.CommonDefine.SeasonRankType.Platinum, "MEDAL_SEASON_MVP_S" },
				{ (int)Define.CommonDefine.SeasonRankType.Diamond, "MEDAL_SEASON_MVP_SS" }
			};

			/// <summary>デイリーMVP野手のランク画像名一覧.</summary>
			protected Dictionary<int, string> FielderRankSpriteDictionary = new Dictionary<int, string>
			{
				{ (int)Define.CommonDefine.SeasonRankType.Rookie, "UIparts_icon_batter" },
				{ (int)Define.CommonDefine.SeasonRankType.Bronze, "UIparts_icon_batter" },
				{ (int)Define.CommonDefine.SeasonRankType.Silver, "MEDAL_DAILY_BEST_FIELDER_B" },
				{ (int)Define.CommonDefine.SeasonRankType.Gold, "MEDAL_DAILY_BEST_FIELDER_A" },
				{ (int)Define.CommonDefine.SeasonRankType.Platinum, "MEDAL_DAILY_BEST_FIELDER_S" },
				{ (int)Define.CommonDefine.SeasonRankType.Diamond, "MEDAL_DAILY_BEST_FIELDER_SS" }
			};

			/// <summary>デイリーMVP投手のランク画像名一覧.</summary>
			protected Dictionary<int, string> PitcherRankSpriteDictionary = new Dictionary<int, string>
			{
				{ (int)Define.CommonDefine.SeasonRankType.Rookie, "UIparts_icon_pitcher" },
				{ (int)Define.CommonDefine.SeasonRankType.Bronze, "UIparts_icon_pitcher" },
				{ (int)Define.CommonDefine.SeasonRankType.Silver, "MEDAL_DAILY_BEST_PITCHER_B" },
				{ (int)Define.CommonDefine.SeasonRankType.Gold, "MEDAL_DAILY_BEST_PITCHER_A" },
				{ (int)Define.CommonDefine.SeasonRankType.Platinum, "MEDAL_DAILY_BEST_PITCHER_S" },
				{ (int)Define.CommonDefine.SeasonRankType.Diamond, "MEDAL_DAILY_BEST_PITCHER_SS" }
			};

			/// <summary>
			/// 結果を設定します
			/// </summary>
			/// <param name="obj">data</param>
			public virtual void SetResult(object obj)
			{
				// Resetting here keeps a true value from an earlier call from carrying over. It
				// also means a side that bails out early shows an empty reward label.
				mine = false;
				this.labelReward.text = String.Empty;
			}

			/// <summary>
			/// ミニカードを設定します
			/// </summary>
			public void SetMiniCard(int cardId, long originalId, List<double> cardInfo, long teamId, long playerId, int teamLogo)
			{
				// With no card data the method returns before creating anything. A card that
				// already exists keeps its earlier contents.
				if (cardInfo.IsNullOrEmpty())
				{
					return;
				}
				var spec = PlayerInfoExtends.GetPlayerSpec(cardId, originalId);
				// Lazy creation uses this object's own miniCardPrefab, not the panel-level one
				// that Start uses.
				if (this.miniCard == null)
				{
					var go = NGUITools.AddChild(this.miniCardArea, this.miniCardPrefab);
					this.miniCard = go.GetComponent<MiniCardDrawer>();
				}
				if (this.miniCard != null)
				{
                    // cardInfo layout as read here: [0] is the rarity, [1] and [2] are integers
                    // passed to SetPlayerInfo, and [4] is the boost level. When the list has fewer
                    // than five entries, for example four, the boost level is 0.
                    int boostLevel = cardInfo.Count >= 5 ? (int)cardInfo[4] : 0;
					// Legend-rarity cards get their original team logo before the player info is
					// drawn.
					if ((int)cardInfo[0] == (int)Define.Player.Rarity.LEGEND)
					{
						miniCard.SetOriginalTeamLogo(teamLogo);
					}
                    miniCard.SetPlayerInfo(spec, (Define.Player.Rarity)cardInfo[0], (int)cardInfo[1], (int)cardInfo[2], mine, boostLevel);
					// Plain assignment, so each call replaces any earlier handler. The lambda
					// captures teamId and playerId. The worker is looked up at click time, and the
					// click is ignored if no EventPlayerSceneWorker exists then.
					miniCard.OnDoubleClickAction = (go) =>
					{
						var worker = SceneManager.FindWorker<EventPlayerSceneWorker>();
						if (worker == null)
						{
							return;
						}
						var param = new ComGetPlayerInfo();
						param.teamId = teamId;
						param.playerId = playerId;
						worker.OnDoubleClickMiniCard(param);
					};
				}
			}

			/// <summary>
			/// 報酬情報を表示用の文字列に変換します
			/// </summary>
			/// <param name="player">MVP選手</param>
			public string GetRewardText(MvpPlayer player)
			{
				// Each item's display name is followed by one space, so a non-empty result ends
				// with a trailing space. For example, two items give "A B ". An empty itemList
				// gives an empty string.
				string ret = string.Empty;

				// 報酬情報を文字列に
				foreach (var item in player.itemList)
				{
					ret += MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName((Define.CommonDefine.PresentType)item.type, item.id, item.num);
					// スペースを見やすくするためのスペース
					ret += " ";
				}

				return ret;
			}

			/// <summary>
			/// 報酬の文字列のすべてがスクロールした後、マーキーを始める待機Corutine
			/// </summary>
			/// <returns></returns>
			public IEnumerator CoStartMarquee()
			{
				// Sets the gap between marquee repeats to twice the number of characters that fit
				// across the view. For example, a view 400 wide with font size 20 gives 400 / 20 *
				// 2 = 40 characters.
				marquee.SpaceCharacters = (int)(marquee.Widgets.Panel.GetViewSize().x / labelReward.fontSize * 2);
				marquee.SetText(labelReward.text, true, true);

				// The text stays still for three seconds before scrolling starts.
				yield return new WaitForSeconds(3);

				marquee.StartMarquee();
			}

			/// <summary>
			/// TweenPositionの位置をAdjustします
			/// </summary>
			protected void AdjustTween(float centerPosition)
			{
				// 勝利両選手での発光エフェクトの変化を取得
				TweenPosition[] tweenList = mvpObject.GetComponents<TweenPosition>();
				// Every TweenPosition on the root gets the same from.y and to.y, so none of them
				// moves vertically. For example, a local y of 10 with a centerPosition of -67 pins
				// every tween to -57.
				float defaultPos = mvpObject.transform.localPosition.y + centerPosition;
				foreach (var tween in tweenList)
				{
					tween.from.y = defaultPos;
					tween.to.y = defaultPos;
				}
			}
		}

		/// <summary>
		/// 野手
		/// </summary>
		[Serializable]
		public class ResultFielder : ResultPlayer
		{
			private const float CenterPosition = -67f;

			public UILabel battingLabel;
			public UILabel homerunLabel;
			public UILabel pointLabel;
			public UILabel stealLabel;
			public UILabel hitLabel;
			public UILabel runningLabel;

			/// <summary>
			/// 結果を設定します
			/// </summary>
			/// <param name="obj">data</param>
			public override void SetResult(object obj)
			{
				base.SetResult(obj);

				// obj is the same Receiver that the panel's Action already cast.
				var rec = (Receiver)obj;
				var fielder = rec.fielder;

				// The early return happens before the logo, labels, congratulation sprite or mini
				// card are touched. A hidden side therefore keeps whatever those widgets showed
				// before.
				if (fielder == null || fielder.results.Count != EventPanelMVP.mvpResultMax)
				{
					NGUITools.SetActive(mvpObject, false);
					NGUITools.SetActive(lightEffect, false);
					return;
				}

				NGUITools.SetActive(mvpObject, true);
				NGUITools.SetActive(lightEffect, true);

				var spriteDict = FielderRankSpriteDictionary;
				// A non-negative leagueRank on the Receiver wins. The default of -1 falls back to
				// the local team's rank type.
				var rankType = rec.leagueRank >= 0 ? rec.leagueRank : ApplicationModel.Instance.teamInfo.leagueRankType;
				// The Season scene uses the season medal set instead of the daily fielder set.
				if (rec.scene == (int)EventPanelMVP.PanelScene.Season)
				{
					spriteDict = SeasonRankSpriteDictionary;
				}
				if (LeagueIcon != null)
				{
					// A rank with no entry in the chosen dictionary hides the icon. Rookie and
					// Bronze share the plain player icon.
					if (spriteDict.ContainsKey(rankType))
					{
						NGUITools.SetActive(LeagueIcon.gameObject, true);
						LeagueIcon.spriteName = spriteDict[rankType];
					}
					else
					{
						NGUITools.SetActive(LeagueIcon.gameObject, false);
					}
				}

				MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(teamLogo, fielder.teamLogo);

				if (fielder.teamId == ApplicationModel.Instance.teamInfo.teamId)
				{
					mine = true;
				}
				// Shown only for the local team's MVP. Because mine is reset in the base
				// SetResult, the sprite hides again for another team's MVP.
				NGUITools.SetActive(congraturation.gameObject, mine);

				// 文字列設定
				var batting = fielder.results[0];
				var running = fielder.results[5];

				labelTeamName.text = fielder.teamName;
				UITeamName.SetShiftOwnerInformation(labelTeamName.gameObject, fielder.teamName, fielder.teamId, false);
				labelOwnerName.text = fielder.ownerName;
				// The custom format has no leading zero and three decimals, so 0.3456 displays as
				// ".346".
				battingLabel.text = string.Format("{0:.000}", batting);
				homerunLabel.text = fielder.results[1].ToString();
				pointLabel.text = fielder.results[2].ToString();
				stealLabel.text = fielder.results[3].ToString();
				hitLabel.text = fielder.results[4].ToString();
				// Values below 1 use the same three-decimal format. Any value of 1 or more, such
				// as 1.2, displays as "1.000".
				if (running < 1)
				{
					runningLabel.text = string.Format("{0:.000}", running);
				}
				else
				{
					runningLabel.text = "1.000";
				}
				labelReward.text = GetRewardText(fielder);
				// Estimates the text width as character count times font size. For example, 30
				// characters at size 20 give 600, which starts scrolling on a panel 500 wide;
				// shorter text is aligned left instead.
				if (labelReward.text.Length * labelReward.fontSize >= (int)marquee.Widgets.Panel.width)
				{
					// The marquee runs the coroutine because this plain nested class is not a
					// MonoBehaviour and cannot start one itself.
					marquee.StartCoroutine(CoStartMarquee());
				}
				else
				{
					marquee.ResetPositionLeft();
				}

				// The mini card is filled last, after the side has been activated. Empty cardInfo
				// leaves the card as it was.
				SetMiniCard(fielder.playerCardId, fielder.originalPlayerId, fielder.cardInfo, fielder.teamId, fielder.playerId, fielder.teamLogo);
			}
		}

		/// <summary>
		/// 投手
		/// </summary>
		[Serializable]
		public class ResultPitcher : ResultPlayer
		{
			private const float CenterPosition = 67f;

			public UILabel guardLabel;
			public UILabel winningLabel;
			public UILabel strikeLabel;
			public UILabel saveLabel;
			public UILabel holdLabel;
			public UILabel winPercentLabel;

			/// <summary>
			/// 結果を設定します
			/// </summary>
			/// <param name="obj">data</param>
			public override void SetResult(object obj)
			{
				base.SetResult(obj);

				var rec = (Receiver)obj;
				var pitcher = rec.pitcher;

				// Same validity rule as the fielder side: a null player or a results count other
				// than mvpResultMax hides this side and leaves its widgets untouched.
				if (pitcher == null || pitcher.results.Count != EventPanelMVP.mvpResultMax)
				{
					NGUITools.SetActive(mvpObject, false);
					NGUITools.SetActive(lightEffect, false);
					return;
				}

				NGUITools.SetActive(mvpObject, true);
				NGUITools.SetActive(lightEffect, true);

				var spriteDict = PitcherRankSpriteDictionary;
				// Same rank choice as the fielder side: a non-negative leagueRank wins; otherwise
				// the local team's rank is used.
				var rankType = rec.leagueRank >= 0 ? rec.leagueRank : ApplicationModel.Instance.teamInfo.leagueRankType;
				if (rec.scene == (int)EventPanelMVP.PanelScene.Season)
				{
					spriteDict = SeasonRankSpriteDictionary;
				}
				if (LeagueIcon != null)
				{
					if (spriteDict.ContainsKey(rankType))
					{
						NGUITools.SetActive(LeagueIcon.gameObject, true);
						LeagueIcon.spriteName = spriteDict[rankType];
					}
					else
					{
						NGUITools.SetActive(LeagueIcon.gameObject, false);
					}
				}

				MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(teamLogo, pitcher.teamLogo);

				if (pitcher.teamId == ApplicationModel.Instance.teamInfo.teamId)
				{
					mine = true;
				}
				NGUITools.SetActive(congraturation.gameObject, mine);

				// 文字列設定
				var guard = pitcher.results[0];
				var percent = pitcher.results[5];

				labelTeamName.text = pitcher.teamName;
				UITeamName.SetShiftOwnerInformation(labelTeamName.gameObject, pitcher.teamName, pitcher.teamId, false);
				labelOwnerName.text = pitcher.ownerName;
				// This stat uses a leading zero and two decimals, so 2.5 displays as "2.50".
				guardLabel.text = string.Format("{0:0.00}", guard);
				winningLabel.text = pitcher.results[1].ToString();
				strikeLabel.text = pitcher.results[2].ToString();
				saveLabel.text = pitcher.results[3].ToString();
				holdLabel.text = pitcher.results[4].ToString();
				// Capped the same way as the fielder's last stat: values of 1 or more show
				// "1.000", and smaller values use the no-leading-zero three-decimal format.
				if (percent < 1)
				{
					winPercentLabel.text = string.Format("{0:.000}", percent);
				}
				else
				{
					winPercentLabel.text = "1.000";
				}

				labelReward.text = GetRewardText(pitcher);
				// Same width estimate as the fielder side decides whether the reward text scrolls.
				if (labelReward.text.Length * labelReward.fontSize >= (int)marquee.Widgets.Panel.width)
				{
					marquee.StartCoroutine(CoStartMarquee());
				}
				else
				{
					marquee.ResetPositionLeft();
				}

				SetMiniCard(pitcher.playerCardId, pitcher.originalPlayerId, pitcher.cardInfo, pitcher.teamId, pitcher.playerId, pitcher.teamLogo);
			}
		}

		/// <summary>
		/// 受け取りパラメータクラス
		/// </summary>
		public class Receiver
		{
			/// <summary>
			/// シーン
			/// </summary>
			public int scene;

			/// <summary>
			/// リーグランク
			/// </summary>
			public int leagueRank = -1;

			/// <summary>
			/// M.V.P 野手
			/// </summary>
			public MvpPlayer fielder;

			/// <summary>
			/// M.V.P 投手
			/// </summary>
			public MvpPlayer pitcher;
		}
	}
}
