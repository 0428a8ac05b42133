/*
 * Fills both faces of a player card from a player record and its spec, and keeps the card's
 * animated parts running each frame. Callers first store inputs through SetPlayerImage, SetAssets,
 * SetTeamLogo and SetSpEffectBoost, then call SetViewData, which reads those stored values.
 * SetViewData writes stats, logos, parameters, cost, rarity, condition, potential, profile,
 * titles, study results and the biorhythm chart, passing the last three to private helpers. The
 * nested serializable classes only group widgets assigned in the inspector. Update redraws the
 * chart lines and ticks any logo switch drawers once the reversible card's back face is found, and
 * OnDestroy releases the loader's assets.
 */
namespace Zentenix
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using Zentenix.Define.BigCard;
	using Zentenix.Define.Original;
	using Zentenix.Define.Player;
	using Zentenix.ProtocolService.Param;

	public class BigCardValues : MonoBehaviourExtends
	{
		// 最初に表示するプロフィール文字列の長さ
		private const int PROFILE_LENGTH = 20;

		// プロフィール文字列を表示する行数
		private const int PROFILE_ROW = 3;

		// 最大の特能レベル
		private const int PotentialLevel = 5;
		private const int PotentialDetailWidth = 20;
		private const int PotentialDetailRows = 3;

		/// <summary>
		/// Widgets on the card front, assigned in the inspector and written by SetViewData,
		/// SetCost, RemainingLabelHide and ChangeLeaderIcon.
		/// </summary>
		[Serializable]
		public class FrontData
		{
			public UITexture playerImage;
			public UISprite teamLogo;
			public UISprite cost;
			public List<UISprite> costStars;
			public UISprite condition;
			public UISprite rarity;
			public UISprite opening;
			public UILabel name;
			public UILabel teamRoman;
			public UILabel remaining;
			public UILabel remainingDiff;   // 残量差分

			public UISprite contract;		// 契約金フラグ

			// パラメータ
			public UILabel slumpLabel;		// WC対策不調表記用ラベル
			public UISprite newCommer;		// 新人アイコン
			public List<GameObject> position;		// ポジション
			public UILabel versionLabel;
			/// <summary>
			/// Indexed by the VersionInfo value minus one; SetViewData hides all of them before
			/// showing the one for a non-current version.
			/// </summary>
			public List<GameObject> versionObjects;
			public GameObject paramLabelFielder;
			public GameObject paramLabelPitcher;
			public List<UISprite> paramSprites;
			/// <summary>
			/// Indexed in step with paramSprites by capability index, so both lists need at least
			/// as many entries as playerCapabilities; a null label skips that parameter's value and
			/// rank sprite.
			/// </summary>
			public List<UILabel> paramLables;
			public List<UILabel> diffparamLables;

			//SPレベル
			public GameObject SPLevelObj;       //SPOBJ
			public GameObject SPLevelMaxObj;    //SPレベルマックスOBJ
			public UISprite SPLevel;            //SPレベル

			public GameObject potentialArea;
			public UILabel potentialName;
			public UISprite potentialLevel;
		}

		/// <summary>
		/// Frame artwork and effect containers on the card front, filled from the loader by
		/// SetAssets and shown or hidden by SetActiveGrossEffect and SetActiveRarityEffect.
		/// </summary>
		[Serializable]
		public class FrontFrameGroup
		{
			public UITexture composition;
			public UISprite background;
			public UISprite frame1;
			public UISprite frame2;
			public GameObject effectHolder;

			/// <summary>
			/// SetViewData adds the depth of the nearest enclosing UIPanel to this panel's depth.
			/// </summary>
			public UIPanel lightEffectPanel;
		}

		/// <summary>
		/// Widgets on the card back; the PropertyReference fields are written through Set, and the
		/// study slots and potential widgets are filled by SetStudyAbroadParameter and SetViewData.
		/// </summary>
		[Serializable]
		public class BackData
		{
			public PropertyReference teamName;
			public PropertyReference kana;
			public PropertyReference name;
			public UISprite teamLogo;
			public PropertyReference handedness;
			public PropertyReference barthDay;
			public PropertyReference town;
			public PropertyReference profile;
			public UISprite backImage;

			// 留学
			public List<StudyAbroadParameter> studyParameterList;
			/// <summary>
			/// Background color for a study slot with status 0; statuses 1 to 4 all use
			/// successColor.
			/// </summary>
			public Color studyingColor      = new Color32(0x00, 0x99, 0x00, 0xff);  // 修学中
			public Color successColor       = new Color32(0xff, 0x00, 0x00, 0xff);  // 留学成功

			public GameObject potentialArea;
			public UILabel potentialName;
			public UISprite potentialLevel;
			public UILabel potentialDetail;
		}

		/// <summary>
		/// SetViewData and SetPlayerTile show this group and hide FielderDetail for pitchers, and
		/// do the reverse for fielders.
		/// </summary>
		[Serializable]
		public class PitcherDetail
		{
			public GameObject titleParent;
			public List<BigCardPlayerTitle> titleList;
			public BigCardSceneValues.PlayerStats stats;
		}

		[Serializable]
		public class FielderDetail
		{
			public GameObject titleParent;
			public List<BigCardPlayerTitle> titleList;
			public BigCardSceneValues.PlayerStats stats;
		}

		/// <summary>
		/// One study slot: Empty is shown when there is nothing to report, Result when a study
		/// entry with a known place fills the labels and background.
		/// </summary>
		[Serializable]
		public class StudyAbroadParameter
		{
			public UILabel leagueName;
			public UILabel typeLabel;
			public UISprite BG;
			public UILabel abroadOkLabel;

			// 留学情報
			public GameObject Parent;
			public GameObject Empty;
			public GameObject Result;
		}

		/// <summary>
		/// One row of the condition chart: each sprite is moved to the height for its condition,
		/// and the line gets the same points and is redrawn by Update.
		/// </summary>
		[Serializable]
		public class Biorhythm
		{
			public System.Collections.Generic.List<UISprite> conditions;
			public UILineDrawer line;
		}

		[Serializable]
		public class BiorhythmGroup
		{
			public Biorhythm current7;
			public Biorhythm original7;
			public GameObject todayEffect;

			/// <summary>
			/// Mini condition icons, indexed by condition plus one to match the conditionPointY
			/// offset.
			/// </summary>
			public SpriteStocker conditionMiniStocker;
		}

		public FrontData frontData;
		public FrontFrameGroup frontFrame;
		public BackData backData;
		public PitcherDetail pitcherDetail;
		public FielderDetail fielderDetail;
		/// <summary>
		/// Indexed by condition plus one, so a condition of -1 uses entry 0.
		/// </summary>
		public SpriteStocker conditionIconStocker;
		public SpriteStocker teamIconStocker;
		public SpriteStocker rankIconStocker;
		/// <summary>
		/// Indexed by cost minus one; cost 1 uses entry 0.
		/// </summary>
		public SpriteStocker costIconStocker;
		public SpriteStocker rarityIconStocker;
		public SpriteStocker rarityLegendIconStocker;
		public BiorhythmGroup biorhythm;
		public UISprite bigCardComponentAtlas; // bigCardComponentのアトラス情報アイコン参照

		/// <summary>
		/// Static, so every card shares one PlayerDefines, created on the first SetViewData call.
		/// </summary>
		private static PlayerDefines playerDefines;
		/// <summary>
		/// Reset on each SetViewData call and set only when the player record has a positive
		/// originalPlayerId.
		/// </summary>
		private OriginalPlayerInfo originalInfo;
		/// <summary>
		/// Shown on the front by SetViewData; set by SetPlayerImage or, when the loader has no
		/// composition image, by SetAssets.
		/// </summary>
		private Texture2D playerImage;
		private BigCardLoader loader;
		/// <summary>
		/// Logo id used for original cards; taken from ApplicationModel during one-time
		/// initialization or from SetTeamLogo.
		/// </summary>
		private int teamLogoId;
		private readonly Color PotentialColorNormal = new Color32(0xff, 0xff, 0xff, 0xff);
		/// <summary>
		/// Used when the potential level reaches PotentialLevel; lower levels use white.
		/// </summary>
		private readonly Color PotentialColorMax = new Color32(0xff, 0xa2, 0x00, 0xff);    // #ffa200

		/// <summary>
		/// Local Y positions for the condition chart, indexed by condition plus one: condition -1
		/// uses -306 and condition 4 uses -226, each step 16 units higher.
		/// </summary>
		private List<float> conditionPointY = new List<float> {
			  -306,
			  -290,
			  -274,
			  -258,
			  -242,
			  -226,
		};

		/// <summary>
		/// Name of the effect instance under effectHolder, compared on later SetViewData calls to
		/// decide whether that instance is kept.
		/// </summary>
		private string effectName;
		private bool isInitialized = false;

		/// <summary>
		/// When true, SetViewData adds each capability's paramGameEventPower to its displayed
		/// score.
		/// </summary>
		bool spEffectBoost;

		/// <summary>
		/// Created at most once per face for the player's own original cards and ticked by Update;
		/// otherwise null.
		/// </summary>
		private SpriteSwitchDrawer frontSpriteSwitchDrawer;
		private SpriteSwitchDrawer backSpriteSwitchDrawer;

		private UILabel backAgeLabel;

		/// <summary>
		/// Legend logo and rarity sprites keyed by icon type; empty when bigCardComponentAtlas is
		/// unassigned, so every legend lookup then falls through.
		/// </summary>
		private Dictionary<BigCardSceneWorker.LegendPlayerIconType, SpriteLocation> LegendIconDic;

		/// <summary>
		/// Back face of the ReversibleCard on this object, looked up lazily by Update.
		/// </summary>
		private GameObject backParent;

		/// <summary>
		/// Keeps looking for the ReversibleCard back face each frame until one is found; until then
		/// no chart line or logo drawer is updated.
		/// </summary>
		private void Update()
		{
			// 背面カードが存在しなければ処理しない
			if (backParent == null)
			{
				var reverseCard = base.GetComponent<ReversibleCard>();
				if (reverseCard != null)
				{
					backParent = reverseCard.back;
				}
			}

			if (backParent == null)
			{
				return;
			}

			// Lines are redrawn every frame using the points SetBiorhythm gave them.
			if (biorhythm.current7 != null)
			{
				biorhythm.current7.line.UpdateLine();
			}
			if (biorhythm.original7 != null)
			{
				biorhythm.original7.line.UpdateLine();
			}
			// Advances the original-card logo drawers by the frame's delta time from Yto3Time.
			if (frontSpriteSwitchDrawer != null)
			{
				frontSpriteSwitchDrawer.Update(Yto3Time.deltaTime);
			}
			if (backSpriteSwitchDrawer != null)
			{
				backSpriteSwitchDrawer.Update(Yto3Time.deltaTime);
			}
		}

		/// <summary>
		/// Runs one-time initialization, then finds the Label_Age object so SetViewData can write
		/// the age there.
		/// </summary>
		public override void Awake()
		{
			base.Awake();

			InitializeFirstTime();

			if (backData.barthDay != null)
			{
				// Searches below the parent of the birthday target; if nothing is found,
				// backAgeLabel stays null and no age is written.
				GameObject obj = UnityExtention.FindChild(backData.barthDay.target.transform.parent.gameObject, "Label_Age", true);
				if (obj != null)
				{
					backAgeLabel = obj.GetComponent<UILabel>();
				}
			}
		}

		/// <summary>
		/// 初回のみ初期化処理.
		/// </summary>
		private void InitializeFirstTime()
		{
			// Both Awake and SetViewData call this; the flag makes every later call do nothing.
			if (!isInitialized)
			{
				InitLegendIconDic();

				if (ApplicationModel.IsExist)
				{
					// A value passed to SetTeamLogo before this runs is replaced here when
					// ApplicationModel exists, so SetTeamLogo should come after Awake.
					teamLogoId = ApplicationModel.Instance.teamInfo.teamIcon;
				}
				isInitialized = true;
			}
		}

		/// <summary>
		/// Releases the loader's assets and drops the reference, so a second call does nothing.
		/// </summary>
		public void OnDestroy()
		{
			if (loader != null)
			{
				loader.UnLoadAsset();
				loader = null;
			}
		}

		/// <summary>
		/// IMGCLをセットする.
		/// </summary>
		/// <param name="texture">Texture.</param>
		public void SetPlayerImage(Texture2D texture)
		{
			// A null texture is ignored and the previous image is kept; the image reaches the
			// widget only on the next SetViewData.
			if (texture != null)
			{
				this.playerImage = texture;
			}
		}

		/// <summary>
		/// アセットをセットする.
		/// </summary>
		/// <param name="bigCardLoader"></param>
		public void SetAssets(BigCardLoader bigCardLoader)
		{
			// Keeps the loader for SetViewData's effect prefab and for OnDestroy's unload; a null
			// loader changes nothing.
			if (bigCardLoader != null)
			{
				this.loader = bigCardLoader;

				// A composition image takes the place of the layered frame; only without one are
				// the person image, frame atlases and background atlas applied.
				if (loader.Asset.CompositionImage != null)
				{
					frontFrame.composition.mainTexture = loader.Asset.CompositionImage;
				}
				else
				{
					playerImage = loader.Asset.PersonImage;

					if (frontFrame.frame1)
					{
						frontFrame.frame1.atlas = loader.Asset.FrameAtlas1;
						if (frontFrame.frame1.atlas)
						{
							// Each frame shows the first sprite of its atlas, so the atlas needs
							// at least one sprite.
							frontFrame.frame1.spriteName =
								frontFrame.frame1.atlas.spriteList[0].name;
						}
					}
					if (frontFrame.frame2)
					{
						frontFrame.frame2.atlas = loader.Asset.FrameAtlas2;
						if (frontFrame.frame2.atlas)
						{
							frontFrame.frame2.spriteName =
								frontFrame.frame2.atlas.spriteList[0].name;
						}
					}

					if (frontFrame.background)
					{
						frontFrame.background.atlas = loader.Asset.BackgroundAtlas;
					}
				}
			}
		}

		/// <summary>
		/// チームロゴをセットする.
		/// </summary>
		public void SetTeamLogo(int teamLogoId)
		{
			// Only stored; it takes effect when SetViewData next draws an original card's logo.
			this.teamLogoId = teamLogoId;
		}

		/// <summary>
		/// SPカードのブーストエフェクトのオンオフ
		/// </summary>
		/// <param name="isEnable"></param>
		public void SetSpEffectBoost(bool isEnable)
		{
			// Read by the parameter loop in SetViewData, so it must be set before that call.
			spEffectBoost = isEnable;
		}

		/// <summary>
		/// ビュー上に表示する値をセットする.
		/// </summary>
		/// <param name="playerInfoExtends"></param>
		public void SetViewData(PlayerInfoExtends playerInfoExtends, PlayerSpec spec, BigCardDispType dispType, bool disableRarity = false)
		{
			// Makes sure the legend table and default logo id exist before they are read below.
			InitializeFirstTime();

			// 制限文字数で表現する文字列の制御
			HyphenationLabel hypenLabel = new HyphenationLabel();

			if (playerDefines == null)
			{
				playerDefines = new PlayerDefines();
			}

			// Without a spec, one is derived from the player info.
			if (spec == null)
			{
				spec = PlayerInfoExtends.GetPlayerSpec(playerInfoExtends.playerInfo);
			}

			// オリジナルの場合 OriginalInfoをセットする
			originalInfo = null;
			// A positive originalPlayerId marks a card based on an original player; its info
			// changes the logo, study and profile branches below.
			if (playerInfoExtends.playerInfo.originalPlayerId > 0)
			{
				originalInfo = ApplicationModel.Instance.GetOriginalPlayerInfo(playerInfoExtends.playerInfo.originalPlayerId, true);
			}

			string hyphen = GetText(TextId.COMM_HYPHEN);

			//成績
			{
				// Fielders and pitchers each get their own stats group and label set, an
				// eight-entry season record and, in Full mode, an eight-entry current record;
				// other modes hide the ZENTENIX_Result child.
				if (!playerInfoExtends.playerInfo.IsPitcher())
				{
					if (pitcherDetail.stats.parent != null)
					{
						NGUITools.SetActive(pitcherDetail.stats.parent, false);
					}

					if (fielderDetail.stats.parent != null)
					{
						NGUITools.SetActive(fielderDetail.stats.parent, true);
					}

					NGUITools.SetActive(frontData.paramLabelFielder, true);
					NGUITools.SetActive(frontData.paramLabelPitcher, false);

					// All eight entries stay hyphens when the spec has no games or the card is an
					// OriginalPlayerInfoEx.
					List<string> record = new List<string>()
					{
						hyphen,
						hyphen,
						hyphen,
						hyphen,
						hyphen,
						hyphen,
						hyphen,
						hyphen
					};

					// 成績
					if (spec.Games != 0 && !(playerInfoExtends is OriginalPlayerInfoEx))
					{
						// Batting averages use "#.000", so 0.3 is written ".300" with no leading
						// zero.
						record = new List<string>()
						{
							spec.ResultsFiscalYear.ToString(),
							spec.Games.ToString(),
							string.Format("{0:#.000}", spec.BattingAvg),

							spec.Hit.ToString(),
							spec.HomeRun.ToString(),
							spec.Rbi.ToString(),
							spec.StealHome.ToString(),
							string.Format("{0:#.000}", spec.OnBasePer)
						};
					}

					BigCardSceneValues.SetPlayerStats(fielderDetail.stats.realRecord, record);

					// Current figures come from resultList only in Full mode and only when its
					// first entry, which fills the games slot, is nonzero.
					if (dispType == BigCardDispType.Full)
					{
						List<string> curRecord = new List<string>()
						{
							hyphen,
							hyphen,
							hyphen,
							hyphen,
							hyphen,
							hyphen,
							hyphen,
							hyphen
						};

						// Once the first entry is nonzero, at least seven entries are read;
						// entries 1 and 6 are rounded with ToHalfAdjust to four places before
						// formatting.
						if (playerInfoExtends.playerInfo.resultList.Count > 0 && playerInfoExtends.playerInfo.resultList[0] != 0)
						{
							// Supplies the pennant count to the wildcard before the
							// PENNANT_COUNT_WC text is fetched for the first slot.
							SetWildCard(TextWildCard.CUP_PROGRESS_PENNANT_GAME_COUNT, ApplicationModel.Instance.teamInfo.pennantCnt.ToString());

							curRecord = new List<string>()
							{
								GetText(TextId.PENNANT_COUNT_WC),
								playerInfoExtends.playerInfo.resultList[0].ToString(),
								string.Format("{0:#.000}", GameScoreUtility.ToHalfAdjust(playerInfoExtends.playerInfo.resultList[1], 4)),

								playerInfoExtends.playerInfo.resultList[2].ToString(),
								playerInfoExtends.playerInfo.resultList[3].ToString(),
								playerInfoExtends.playerInfo.resultList[4].ToString(),
								playerInfoExtends.playerInfo.resultList[5].ToString(),
								string.Format("{0:#.000}", GameScoreUtility.ToHalfAdjust(playerInfoExtends.playerInfo.resultList[6], 4))
							};
						}

						BigCardSceneValues.SetPlayerStats(fielderDetail.stats.YTORecord, curRecord);
					}
					else
					{
						// Outside Full mode the current-record row is hidden.
						GameObject resultObject = UnityExtention.FindChild(fielderDetail.stats.parent, "ZENTENIX_Result", true);
						if (resultObject != null)
						{
							resultObject.SetActive(false);
						}
					}

				}
				else if (playerInfoExtends.playerInfo.IsPitcher())
				{
					if (fielderDetail.stats.parent != null)
					{
						NGUITools.SetActive(fielderDetail.stats.parent, false);
					}

					if (pitcherDetail.stats.parent != null)
					{
						NGUITools.SetActive(pitcherDetail.stats.parent, true);
					}

					NGUITools.SetActive(frontData.paramLabelFielder, false);
					NGUITools.SetActive(frontData.paramLabelPitcher, true);


					List<string> record = new List<string>()
					{
						hyphen,
						hyphen,
						hyphen,
						hyphen,
						hyphen,
						hyphen,
						hyphen,
						hyphen
					};

					// 成績
					if (spec.Games != 0 && !(playerInfoExtends is OriginalPlayerInfoEx))
					{
						// ERA uses "#.00", so 2.5 is written "2.50".
						record = new List<string>()
						{
							spec.ResultsFiscalYear.ToString(),
							spec.Games.ToString(),
							string.Format("{0:#.00}", spec.EarnedRunAvg),

							spec.Victory.ToString(),
							spec.Defeat.ToString(),
							spec.Save.ToString(),
							spec.InningsPitched.ToString(),
							spec.Strikeout.ToString()
						};
					}

					BigCardSceneValues.SetPlayerStats(pitcherDetail.stats.realRecord, record);

					if (dispType == BigCardDispType.Full)
					{
						List<string> curRecord = new List<string>()
						{
							hyphen,
							hyphen,
							hyphen,
							hyphen,
							hyphen,
							hyphen,
							hyphen,
							hyphen
						};
						if (playerInfoExtends.playerInfo.resultList.Count > 0 && playerInfoExtends.playerInfo.resultList[0] != 0)
						{
							SetWildCard(TextWildCard.CUP_PROGRESS_PENNANT_GAME_COUNT, ApplicationModel.Instance.teamInfo.pennantCnt.ToString());

							curRecord = new List<string>()
							{
								GetText(TextId.PENNANT_COUNT_WC),
								playerInfoExtends.playerInfo.resultList[0].ToString(),
								GameScoreUtility.FixPitcherDefense(playerInfoExtends.playerInfo.resultList[1], true),
								playerInfoExtends.playerInfo.resultList[2].ToString(),
								playerInfoExtends.playerInfo.resultList[3].ToString(),
								playerInfoExtends.playerInfo.resultList[4].ToString(),
								playerInfoExtends.playerInfo.resultList[5].ToString(),
								playerInfoExtends.playerInfo.resultList[6].ToString()
							};
						}

						BigCardSceneValues.SetPlayerStats(pitcherDetail.stats.YTORecord, curRecord);
					}
					else
					{
						GameObject resultObject = UnityExtention.FindChild(pitcherDetail.stats.parent, "ZENTENIX_Result", true);
						if (resultObject != null)
						{
							resultObject.SetActive(false);
						}
					}
				}
			}

			if (frontFrame.lightEffectPanel != null)
			{
				// Offsets the effect panel's depth by the nearest enclosing UIPanel's depth; the
				// addition happens on every SetViewData call.
				var panel = NGUITools.FindInParents<UIPanel>(gameObject);
				if (panel)
				{
					frontFrame.lightEffectPanel.depth += panel.depth;
				}
			}

			// The effect prefab comes from the loader, so SetAssets must run first for any effect
			// to appear.
			if (frontFrame.effectHolder && loader != null && loader.Asset.EffectPrefab)
			{
				bool changed = false;
				// If the first child carries the stored effect name it is kept and no new instance
				// is made; otherwise all children are destroyed and a fresh instance added.
				if (frontFrame.effectHolder.transform.childCount > 0)
				{
					Transform effectTF = frontFrame.effectHolder.transform.GetChild(0);
					if (effectTF && effectTF.gameObject.name == this.effectName)
					{
						changed = true;
					}
					else
					{
						UnityExtention.DestroyChildren(frontFrame.effectHolder);
					}
				}

				if (!changed)
				{
					GameObject obj = NGUITools.AddChild(frontFrame.effectHolder, loader.Asset.EffectPrefab);
					// The returned name is stored so the next call can recognize this instance.
					this.effectName = UnityExtention.RenameWithoutClone(obj, string.Empty);

					NGUITools.SetActive(obj, true);
				}
			}

			// 契約金フラグ
			if (frontData.contract != null)
			{
				// The black background is used when the contract flag is 0 or the player is an
				// original one; all other cases use red.
				frontData.contract.spriteName = playerInfoExtends.playerInfo.contractFlag == 0
					|| playerInfoExtends.playerInfo.IsOriginal()
					? "UIparts_contract_BG_black"
					: "UIparts_contract_BG_red";
			}

			// Applies whatever image SetPlayerImage or SetAssets last stored, including null.
			if (frontData.playerImage != null)
			{
				frontData.playerImage.mainTexture = playerImage;
			}

			// Original cards hide the opening sprite; an OriginalPlayerInfoEx also gets its scout
			// opinion as profile here, which is later replaced.
			if (playerInfoExtends is OriginalPlayerInfoEx)
			{
				var original = playerInfoExtends as OriginalPlayerInfoEx;

				if (frontData.opening != null)
				{
					frontData.opening.gameObject.SetActive(false);
				}

				if (backData.profile != null)
				{
					// プロフィール
					string profile = hypenLabel.TextGetTest(original.GetScoutOpinion(), PROFILE_LENGTH
						, PROFILE_ROW, backData.profile.target.GetComponent<UILabel>());

					backData.profile.Set(profile);
				}
			}
			else if (originalInfo != null)
			{
				if (frontData.opening != null)
				{
					frontData.opening.gameObject.SetActive(false);
				}
			}

			// 残量
			if (frontData.remaining != null)
			{
				// The real remaining value is shown only in Full mode for a nonzero playerId.
				if (dispType == BigCardDispType.Full && playerInfoExtends.playerInfo.playerId != 0)
				{
					CardDefines.SetRemainingLabel(frontData.remaining, playerInfoExtends.playerInfo.remaining);
				}
				else
				{
					// 白色と残量なしの表示になる
					RemainingLabelHide();
				}
			}

			// 名前
			if (frontData.name != null)
			{
				frontData.name.text = spec.GetFullName(playerInfoExtends.IsMyself);
			}

			// エムブレム文字列
			if (frontData.teamRoman != null)
			{
				frontData.teamRoman.text = playerDefines.GetTeanNameAlphabet(spec.TeamNumber);
			}

			// チームロゴ
			if (frontData.teamLogo != null)
			{
				// Regular cards use the team stocker or, for legends, the legend logo; original
				// cards use a guild or own team logo through TeamLogoManager.
				if (originalInfo == null && !(playerInfoExtends is OriginalPlayerInfoEx))
				{
					// L-787 伝説選手の場合、所属チームを教える場所にはレジェンドロゴを設定する
					if (spec.IsLegend())
					{
						if (LegendIconDic == null)
						{
							InitLegendIconDic();
						}
						// If the legend table is empty because no atlas was assigned, the logo is
						// left unchanged.
						if (LegendIconDic.ContainsKey(BigCardSceneWorker.LegendPlayerIconType.TEAM_LOGO))
						{
							SpriteLocation.SetSprite(frontData.teamLogo, LegendIconDic[BigCardSceneWorker.LegendPlayerIconType.TEAM_LOGO]);
						}
					}
					else
					{
						SpriteLocation.SetSprite(
							frontData.teamLogo,
							teamIconStocker.GetSpriteLocation((int)spec.TeamNumber));
					}
				}
				else
				{
					frontData.teamLogo.spriteName = string.Empty;
					// 所属ギルドのチームロゴがあるかどうか
					int guildMemberTeamLogo = TeamOrganizationSceneWorker.GetGuildMemberTeamLogo(playerInfoExtends.playerInfo.teamId);

					// A positive guild logo id is used first; otherwise the stored teamLogoId is
					// used.
					if (guildMemberTeamLogo > 0)
					{
						// ギルドのチームロゴ
						MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(frontData.teamLogo, guildMemberTeamLogo, false, null);
					}
					else
					{
						// 自チームのロゴ
						MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(frontData.teamLogo, this.teamLogoId, false, null);
					}

					// For the player's own card, a copy showing the team's small logo is paired
					// with this sprite in a switch drawer, created once and kept across calls.
					if (playerInfoExtends.IsMyself && frontSpriteSwitchDrawer == null)
					{
						frontSpriteSwitchDrawer = CreateOriginalPlayerTeamLogo(frontData.teamLogo, playerInfoExtends.GetTeamNo());
					}
				}
			}

			// パラメータ
			for (int i = 0; i < playerInfoExtends.playerCapabilities.Count; ++i)
			{
				// Example: CapabilitySum 60 with boost on and paramGameEventPower 5 gives 65; for
				// an OriginalPlayerInfoEx that is then capped at OriginalDefines.ParameterMax for
				// the slot and role.
				int score = playerInfoExtends.playerCapabilities[i].CapabilitySum;

				if (spEffectBoost)
				{
					score += playerInfoExtends.playerCapabilities[i].playerParam.paramGameEventPower;
				}

				if (playerInfoExtends is OriginalPlayerInfoEx)
				{
					score = Math.Min(score, OriginalDefines.ParameterMax(
						!(playerInfoExtends.playerInfo.IsPitcher()), i));
				}

				if (frontData.paramLables[i] == null)
				{
					continue;
				}

				CardDefines.SetLabelValue(frontData.paramLables[i], score);
				// The rank sprite follows the final score, after boost and cap.
				var rank = rankIconStocker.GetSpriteLocation(CardDefines.GetBasicParamerterRank(score));
				SpriteLocation.SetSprite(frontData.paramSprites[i], rank);
			}

			// コスト
			if (frontData.cost != null)
			{
				SpriteLocation.SetSprite(frontData.cost, costIconStocker.GetSpriteLocation(spec.Cost - 1));
			}

			if (!PrimitiveExtension.IsNullOrEmpty(frontData.costStars))
			{
				for (int i = 0; i < frontData.costStars.Count; ++i)
				{
					string spriteName = string.Empty;
					if (spec.IsLegend())
					{
						// Star i is lit when i + 1 <= Cost: with Cost 3 and five stars, stars 0 to
						// 2 are lit and 3 and 4 blank; legends use the legend lit sprite.
						spriteName = (i + 1) <= spec.Cost ? "UIParts_icon_star_on_legend" : "UIParts_icon_star_blank";
					}
					else
					{
						spriteName = (i + 1) <= spec.Cost ? "UIParts_icon_star_on" : "UIParts_icon_star_blank";
					}

					if (frontData.costStars[i] != null)
					{
						frontData.costStars[i].spriteName = spriteName;
					}
				}
			}

			// レアリティ
			if (frontData.rarity != null)
			{
				if (spec.IsLegend())
				{
					// Legend rarity casts rare - 1 to the icon type; a key missing from the table
					// leaves the sprite unchanged.
					if (LegendIconDic.ContainsKey((BigCardSceneWorker.LegendPlayerIconType)(playerInfoExtends.playerInfo.rare - 1)))
					{
						SpriteLocation.SetSprite(frontData.rarity, LegendIconDic[(BigCardSceneWorker.LegendPlayerIconType)(playerInfoExtends.playerInfo.rare - 1)]);
					}
				}
				else
				{
					SpriteLocation.SetSprite(
						frontData.rarity,
						rarityIconStocker.GetSpriteLocation(playerInfoExtends.playerInfo.rare - 1));
				}

				// The widget is disabled, but its sprite has still been set above.
				if (disableRarity)
				{
					frontData.rarity.enabled = false;
				}
			}

			// 調子カスタム用データ調整.
			if (playerInfoExtends.playerInfo.currentConditions.Count == 0)
			{
				// An empty current list is replaced by the same list object as originalConditions,
				// so the condition and chart code below read the original values.
				playerInfoExtends.playerInfo.currentConditions = playerInfoExtends.playerInfo.originalConditions;
			}

			// ポジション
			if (!PrimitiveExtension.IsNullOrEmpty(frontData.position))
			{
				for (int p = 0; p < frontData.position.Count; ++p)
				{
					// Only the entry whose index equals MainPosition is active; all others are
					// hidden.
					NGUITools.SetActive(frontData.position[p], (p == (int)spec.MainPosition));
				}
			}

			// 新人マーク
			if (frontData.newCommer != null)
			{
				NGUITools.SetActive(frontData.newCommer.gameObject, (spec.Type == PlayerType.NEW_COMER));
			}

			// 現在の調子
			// 前回調子
			if (playerInfoExtends.playerInfo.currentConditions.Count != 0)
			{
				// The front condition icon and slump text are filled only in Full mode; otherwise
				// both are hidden.
				if (dispType == BigCardDispType.Full)
				{
					// The icon index is condition + 1, so -1 maps to entry 0, and a -1 condition
					// also fills the slump label.
					int currentCondition = playerInfoExtends.playerInfo.CurrentCondition();

					if (frontData.condition != null)
					{
						// 調子
						SpriteLocation.SetSprite(
							frontData.condition,
							conditionIconStocker.GetSpriteLocation(currentCondition + 1));
					}

					// 不調表記
					if (playerInfoExtends.playerInfo.CurrentCondition() == -1 && frontData.slumpLabel != null)
					{
						frontData.slumpLabel.text = GetText(TextId.PENNANT_GAME_COUNT_WC);
					}
				}
				else
				{
					if (frontData.condition != null)
					{
						frontData.condition.gameObject.SetActive(false);
					}

					if (frontData.slumpLabel != null)
					{
						frontData.slumpLabel.gameObject.SetActive(false);
					}
				}
			}

			// SPカードの場合 SP獲得数表示
			if (spec.Type == PlayerType.SP && playerInfoExtends.playerInfo.orverlapCount > 0)
			{
				// レベルがMAXの場合
				if (playerInfoExtends.playerInfo.orverlapCount >= playerInfoExtends.playerInfo.rebirthMax)
				{
					// 表示切替
					frontData.SPLevelMaxObj.SetActive(true);
					// At or above rebirthMax the max marker replaces the level sprite.
					frontData.SPLevelObj.SetActive(false);
				}
				else
				{
					// 表示切替
					frontData.SPLevelMaxObj.SetActive(false);
					// For orverlapCount 3 the sprite name below becomes UIparts_SP_level_3.
					frontData.SPLevelObj.SetActive(true);
					// SPレベル数　設定
					frontData.SPLevel.spriteName = "UIparts_SP_level_" + playerInfoExtends.playerInfo.orverlapCount;
				}
			}

			// newVersionラベル
			if (frontData.versionLabel != null)
			{
				// Every version object is hidden and the label cleared first, so a current-version
				// card shows neither.
				VersionInfo vinfo = spec.VersionInfo;

				foreach (GameObject obj in frontData.versionObjects)
				{
					obj.SetActive(false);
				}

				frontData.versionLabel.text = string.Empty;

				if (vinfo != VersionInfo.CURRENT)
				{
					// バージョン数を表示
					frontData.versionLabel.text = spec.VersionYearInfo.ToString();
					frontData.versionObjects[(int)vinfo - 1].SetActive(true);
				}
			}

			// 特殊能力
			PotentialInfoSpec potential = null;
			// Potential info is looked up only for a positive Potential id and a positive level;
			// otherwise both potential areas are hidden.
			int potentialLevel = 0;  // (1～5)
			if (spec.Potential > 0)
			{
				potentialLevel = ApplicationModel.Instance.GetPotentialLevel(playerInfoExtends.playerInfo, spec);
				if (potentialLevel > 0)
				{
					potential = ApplicationModel.Instance.GetPotentialInfoSpec(spec.Potential, potentialLevel);
				}
			}

			if (frontData.potentialArea)
			{
				NGUITools.SetActive(frontData.potentialArea, potential != null);
			}
			if (potential != null)
			{
				if (frontData.potentialName)
				{
					frontData.potentialName.text = GetText(potential.TextIdName);
				}

				if (frontData.potentialLevel)
				{
					// Level 3 gives "UIparts_potential_lv_3" in white; level 5 or more is tinted
					// PotentialColorMax.
					frontData.potentialLevel.spriteName = "UIparts_potential_lv_" + potentialLevel;
					frontData.potentialLevel.color = (potentialLevel >= PotentialLevel)
						? PotentialColorMax
						: PotentialColorNormal;
				}
			}

			TeamNo type = spec.TeamNumber;
			if (playerInfoExtends is OriginalPlayerInfoEx)
			{
				// Both condition lists become seven entries of 4, replacing what was there, which
				// places every chart point at conditionPointY[5], -226; the back team name uses
				// the fan team id.
				int temp = 4;

				playerInfoExtends.playerInfo.originalConditions = new List<int>() { temp, temp, temp, temp, temp, temp, temp };
				playerInfoExtends.playerInfo.currentConditions = new List<int>() { temp, temp, temp, temp, temp, temp, temp };

				type = (TeamNo)ApplicationModel.Instance.teamInfo.fanTeamId;
			}

			// 球団名
			if (backData.teamName != null)
			{
				// Uses the team type adjusted above, not spec.TeamNumber, for an
				// OriginalPlayerInfoEx.
				backData.teamName.Set(playerDefines.GetTeanNameAlphabet(type));
			}

			// バイオリズム
			SetBiorhythm(playerInfoExtends.playerInfo.originalConditions, playerInfoExtends.playerInfo.currentConditions, dispType);

			if (backData.teamLogo)
			{
				// Same split as the front logo, except that original cards always use the stored
				// teamLogoId with no guild lookup.
				if (originalInfo == null && !(playerInfoExtends is OriginalPlayerInfoEx))
				{
					// L-787 伝説選手の場合、所属チームを教える場所にはレジェンドロゴを設定する
					if (spec.IsLegend())
					{
						if (LegendIconDic == null)
						{
							InitLegendIconDic();
						}
						if (LegendIconDic.ContainsKey(BigCardSceneWorker.LegendPlayerIconType.TEAM_LOGO))
						{
							SpriteLocation.SetSprite(backData.teamLogo, LegendIconDic[BigCardSceneWorker.LegendPlayerIconType.TEAM_LOGO]);
						}
					}
					else
					{
						SpriteLocation.SetSprite(
							backData.teamLogo,
							teamIconStocker.GetSpriteLocation((int)spec.TeamNumber));
					}
				}
				else
				{
					backData.teamLogo.spriteName = string.Empty;
					MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(backData.teamLogo, this.teamLogoId, false, null);
					if (playerInfoExtends.IsMyself && backSpriteSwitchDrawer == null)
					{
						backSpriteSwitchDrawer = CreateOriginalPlayerTeamLogo(backData.teamLogo, playerInfoExtends.GetTeamNo());
					}
				}
			}

			// 生年月日
			if (backData.barthDay != null)
			{
				backData.barthDay.Set(spec.GetDayOfBirth(playerInfoExtends.IsMyself));
			}

			//年齢
			if (backAgeLabel != null)
			{
				// Written only when Awake found the Label_Age object.
				backAgeLabel.text = spec.GetAge(playerInfoExtends.IsMyself);
			}

			// 利きて
			if (backData.handedness != null)
			{
				backData.handedness.Set(
					PlayerDefines.GetRightAndLeft(
						spec.ThrowsType, spec.StrikesType));
			}

			// フリガナ
			if (backData.kana != null)
			{
				backData.kana.Set(spec.GetFullKanaName(playerInfoExtends.IsMyself));
			}

			// 名前
			if (backData.name != null)
			{
				backData.name.Set(spec.GetFullName(playerInfoExtends.IsMyself));
			}

			// 出身地
			if (backData.town != null)
			{
				backData.town.Set(PlayerDefines.GetHometown(spec.Hometown));
			}

			// プロフィール
			if (backData.profile != null && !(playerInfoExtends is OriginalPlayerInfoEx))
			{
				// The text is fitted with PROFILE_LENGTH and PROFILE_ROW against the target's
				// UILabel.
				string profile = hypenLabel.TextGetTest(spec.Profile, PROFILE_LENGTH
					, PROFILE_ROW, backData.profile.target.GetComponent<UILabel>());

				backData.profile.Set(profile);
			}

			// For an OriginalPlayerInfoEx this writes spec.Profile over the scout opinion set
			// earlier, so spec.Profile is what the label ends up holding.
			if (playerInfoExtends is OriginalPlayerInfoEx)
			{
				if (backData.profile != null)
				{
					// プロフィール
					string profile = hypenLabel.TextGetTest(spec.Profile, PROFILE_LENGTH
						, PROFILE_ROW, backData.profile.target.GetComponent<UILabel>());

					backData.profile.Set(profile);
				}
			}
			else if (originalInfo != null)
			{
				// Cards with originalInfo show the debut comment instead of spec.Profile; an empty
				// comment clears the label.
				if (backData.profile != null)
				{
					// プロフィール
					string baseMessage = ApplicationModel.Instance.GetOriginalPlayerDebutComment(playerInfoExtends);
					UnityEngine.Debug.Log("baseMessage : " + baseMessage);
					string message = (baseMessage != string.Empty) ? hypenLabel.TextGetTest(baseMessage, PROFILE_LENGTH, PROFILE_ROW, backData.profile.target.GetComponent<UILabel>()) : string.Empty;

					backData.profile.Set(message);
				}
			}

			// 選手タイトル
			SetPlayerTile(playerInfoExtends.playerInfo, dispType);

			// 留学パラメータ
			SetStudyAbroadParameter(playerInfoExtends.playerInfo.studyInfoList, dispType, playerInfoExtends is OriginalPlayerInfoEx || originalInfo != null);

			// 特殊能力
			if (backData.potentialArea)
			{
				// The back potential widgets mirror the front ones and add the description text.
				NGUITools.SetActive(backData.potentialArea, potential != null);
			}
			if (potential != null)
			{
				if (backData.potentialName)
				{
					backData.potentialName.text = GetText(potential.TextIdName);
				}

				if (backData.potentialLevel)
				{
					backData.potentialLevel.spriteName = "UIparts_potential_lv_" + potentialLevel;
					backData.potentialLevel.color = (potentialLevel >= PotentialLevel)
						? PotentialColorMax
						: PotentialColorNormal;
				}

				if (backData.potentialDetail)
				{
					backData.potentialDetail.text = GetText(potential.TextIdDescription);
				}
			}
		}

		/// <summary>
		/// 残量ラベルを非表示にする.
		/// 表示上白色と領域なしの表示になる.
		/// </summary>
		public void RemainingLabelHide()
		{
			// Two hyphen texts in CardDefines.ConstractNormalColor; frontData.remaining must be
			// assigned.
			frontData.remaining.text = GetText(TextId.COMM_HYPHEN) + GetText(TextId.COMM_HYPHEN);
			frontData.remaining.color = CardDefines.ConstractNormalColor;
		}

		/// <summary>
		/// 残量ラベルを表示する.
		/// </summary>
		/// <param name="remain">残量</param>
		public void RemainingLabelShow(int remain)
		{
			// Unlike SetViewData, this shows the value whatever the display mode or playerId.
			CardDefines.SetRemainingLabel(frontData.remaining, remain);
		}

		/// <summary>
		/// 留学情報を表示する.
		/// </summary>
		/// <param name="studyInfoList"></param>
		/// <param name="dispType"></param>
		/// <param name="isOriginal"></param>
		private void SetStudyAbroadParameter(List<StudyInfo> studyInfoList, BigCardDispType dispType, bool isOriginal)
		{
			// For original cards, a null or empty list shows Empty in every complete slot, and a
			// non-empty list forces Full mode so results show in any display mode.
			if (isOriginal)
			{
				if (studyInfoList == null || studyInfoList.Count == 0)
				{
					foreach (StudyAbroadParameter p in backData.studyParameterList)
					{
						if (p.Empty == null || p.Result == null)
						{
							continue;
						}

						NGUITools.SetActive(p.Empty, true);
						NGUITools.SetActive(p.Result, false);
					}
				}
				else
				{
					dispType = BigCardDispType.Full;
				}
			}

			// A null list stops here, after the original-card handling above.
			if (studyInfoList == null)
			{
				return;
			}

			// Outside Full mode every complete slot shows Empty.
			if (dispType != BigCardDispType.Full)
			{
				foreach (StudyAbroadParameter p in backData.studyParameterList)
				{
					if (p.Empty == null || p.Result == null)
					{
						continue;
					}

					NGUITools.SetActive(p.Empty, true);
					NGUITools.SetActive(p.Result, false);
				}
				return;
			}

			// i advances only at the end of a filled slot; a slot missing Empty or Result, a slot
			// past the list's end, or a slot with an unknown place leaves i unchanged.
			int i = 0;
			foreach (StudyAbroadParameter p in backData.studyParameterList)
			{
				if (p.Empty == null || p.Result == null)
				{
					continue;
				}

				if (studyInfoList.Count <= i)
				{
					NGUITools.SetActive(p.Empty, true);
					NGUITools.SetActive(p.Result, false);
					continue;
				}

				AbroadPlaceSpec abroadSpec = ApplicationModel.Instance.GetAbroadPlaceSpec(studyInfoList[i].placeId);
				// An unknown place hides both Empty and Result for this slot.
				if (abroadSpec == null)
				{
					NGUITools.SetActive(p.Empty, false);
					NGUITools.SetActive(p.Result, false);
					continue;
				}

				NGUITools.SetActive(p.Empty, false);
				NGUITools.SetActive(p.Result, true);

				p.leagueName.text = abroadSpec.LeagueName;

				// Statuses 1 and 2 share the small-success text; a status outside 0 to 4 leaves
				// text and color as they were.
				switch (studyInfoList[i].status)
				{
					case 0: // 修学中
						p.typeLabel.text = GetText(TextId.ABROAD_STUDYING);
						p.BG.color = backData.studyingColor;
						break;

					case 1: // 成功（小）
					case 2:
						p.typeLabel.text = GetText(TextId.ABROAD_SUCCESS_SMALL);
						p.BG.color = backData.successColor;
						break;

					case 3: // 成功（大）
						p.typeLabel.text = GetText(TextId.ABROAD_SUCCESS_BIG);
						p.BG.color = backData.successColor;
						break;

					case 4: // 成功（拡張枠）
						p.typeLabel.text = GetText(TextId.ABROAD_SUCCESS_EXP);
						p.BG.color = backData.successColor;
						break;

				}
				i++;
			}
		}

		/// <summary>
		/// Shows the pitcher or fielder title group, zeroes every title in it, then fills the daily
		/// and team MVP counts and each personal result; outside Full mode every count stays 0.
		/// </summary>
		private void SetPlayerTile(PlayerInfo player, BigCardDispType dispType)
		{
			bool isPitcher = player.IsPitcher();

			List<BigCardPlayerTitle> titleList = isPitcher ? pitcherDetail.titleList : fielderDetail.titleList;

			// Zeroing first clears any counts left from a previous player.
			foreach (BigCardPlayerTitle title in titleList)
			{
				title.SetPersonalResult(0);
			}

			// 野手
			if (fielderDetail.titleParent != null)
			{
				NGUITools.SetActive(fielderDetail.titleParent, !isPitcher);
			}

			// 投手
			if (pitcherDetail.titleParent != null)
			{
				NGUITools.SetActive(pitcherDetail.titleParent, isPitcher);
			}

			// 日替りMVP
			BigCardPlayerTitle dailyMvpTitle = titleList.Find(x => x != null && x.titleType == BigCardPlayerTitle.TitleType.COMMON && x.comResult == BigCardPlayerTitle.CommonPersonalResultType.DAYLY);
			// Find returns the first matching non-null title, so only one daily MVP title is set.
			if (dailyMvpTitle != null)
			{
				if (dispType != BigCardDispType.Full)
				{
					dailyMvpTitle.SetPersonalResult(0);
				}
				else
				{
					dailyMvpTitle.SetPersonalResult(player.daily_count);
				}
			}

			// チームMVP
			BigCardPlayerTitle teamMvpTitle = titleList.Find(x => x != null && x.titleType == BigCardPlayerTitle.TitleType.COMMON && x.comResult == BigCardPlayerTitle.CommonPersonalResultType.MVP);
			if (teamMvpTitle != null)
			{
				if (dispType != BigCardDispType.Full)
				{
					teamMvpTitle.SetPersonalResult(0);
				}
				else
				{
					teamMvpTitle.SetPersonalResult(player.mvp_count);
				}
			}

			// With a null personal result list, only the MVP counts are set.
			int idx = 0;
			if (player.personalResultList == null)
			{
				return;
			}


			// Each entry's position is matched to the title whose result enum value equals it: for
			// [3, 0, 5] the titles with values 0, 1 and 2 get 3, 0 and 5; entries with no matching
			// title are skipped.
			foreach (int value in player.personalResultList)
			{
				BigCardPlayerTitle title = null;

				if (isPitcher)
				{
					title = titleList.Find(x => x != null && x.titleType == BigCardPlayerTitle.TitleType.PITCHER && (int)x.pitcherResult == idx);
				}
				else
				{
					title = titleList.Find(x => x != null && x.titleType == BigCardPlayerTitle.TitleType.FIELDER && (int)x.fielderResult == idx);
				}

				if (title == null)
				{
					idx++;
					continue;
				}

				if (dispType != BigCardDispType.Full)
				{
					title.SetPersonalResult(0);
				}
				else
				{
					title.SetPersonalResult(value);
				}
				idx++;
			}
		}

		/// <summary>
		/// Outside Full mode every chart sprite, both lines and the today marker are hidden; in
		/// Full mode the original and current rows are positioned and the lines given their points.
		/// </summary>
		private void SetBiorhythm(List<int> originalConditions, List<int> currentConditions, BigCardDispType dispTYpe)
		{
			if (dispTYpe != BigCardDispType.Full)
			{
				if (biorhythm.current7 != null && biorhythm.original7 != null)
				{
					foreach (var sprite in biorhythm.original7.conditions)
					{
						if (sprite == null)
						{
							continue;
						}
						sprite.gameObject.SetActive(false);
					}

					foreach (var sprite in biorhythm.current7.conditions)
					{
						if (sprite == null)
						{
							continue;
						}
						sprite.gameObject.SetActive(false);
					}
				}

				if (biorhythm.current7.line != null)
				{
					NGUITools.SetActive(biorhythm.current7.line.gameObject, false);
				}

				if (biorhythm.original7.line != null)
				{
					NGUITools.SetActive(biorhythm.original7.line.gameObject, false);
				}

				if (biorhythm.todayEffect != null)
				{
					biorhythm.todayEffect.SetActive(false);
				}

				return;
			}

			// current, origianlのどちらかがなければ、処理を飛ばす。
			if (biorhythm.current7 != null && biorhythm.original7 != null)
			{
				// Only the current line is activated here.
				if (biorhythm.current7.line != null)
				{
					NGUITools.SetActive(biorhythm.current7.line.gameObject, true);
				}

				// Alpha is reset to 1 on every sprite, including sprites that get no condition
				// value.
				foreach (var sprite in biorhythm.original7.conditions)
				{
					if (sprite == null)
					{
						continue;
					}
					sprite.alpha = 1f;
				}

				foreach (var sprite in biorhythm.current7.conditions)
				{
					if (sprite == null)
					{
						continue;
					}
					sprite.alpha = 1f;
				}

				// Each point keeps the sprite's X and takes Y from conditionPointY: condition 2
				// gives index 3 and Y -258; values beyond the sprite count, or with null sprites,
				// are skipped and add no line point.
				List<Vector2> original = new List<Vector2>();
				for (int i = 0; i < originalConditions.Count; ++i)
				{
					if (i >= biorhythm.original7.conditions.Count)
					{
						continue;
					}

					if (biorhythm.original7.conditions[i] == null)
					{
						continue;
					}

					float x = biorhythm.original7.conditions[i].gameObject.transform.localPosition.x;
					float y = conditionPointY[originalConditions[i] + 1];

					biorhythm.original7.conditions[i].gameObject.transform.localPosition = new Vector3(x, y);
					SpriteLocation.SetSprite(
						biorhythm.original7.conditions[i],
						biorhythm.conditionMiniStocker.GetSpriteLocation(originalConditions[i] + 1));

					original.Add(new Vector2(x, y));
				}

				if (biorhythm.original7.line != null)
				{
					biorhythm.original7.line.SetPosition(original);
				}

				List<Vector2> current = new List<Vector2>();

				for (int i = 0; i < currentConditions.Count; ++i)
				{
					if (i >= biorhythm.current7.conditions.Count)
					{
						continue;
					}

					if (biorhythm.current7.conditions[i] == null)
					{
						continue;
					}

					// A current condition of -1 is drawn at that day's original height and icon,
					// so originalConditions needs an entry at the same index.
					if (currentConditions[i] == -1)
					{
						float x = biorhythm.current7.conditions[i].gameObject.transform.localPosition.x;
						float y = conditionPointY[originalConditions[i] + 1];

						biorhythm.current7.conditions[i].gameObject.transform.localPosition = new Vector3(x, y);
						SpriteLocation.SetSprite(
							biorhythm.current7.conditions[i],
							biorhythm.conditionMiniStocker.GetSpriteLocation(originalConditions[i] + 1));

						current.Add(new Vector2(x, y));
					}
					else
					{
						float x = biorhythm.current7.conditions[i].gameObject.transform.localPosition.x;
						float y = conditionPointY[currentConditions[i] + 1];

						biorhythm.current7.conditions[i].gameObject.transform.localPosition = new Vector3(x, y);
						SpriteLocation.SetSprite(
							biorhythm.current7.conditions[i],
							biorhythm.conditionMiniStocker.GetSpriteLocation(currentConditions[i] + 1));

						current.Add(new Vector2(x, y));
					}
				}

				if (biorhythm.current7.line != null)
				{
					biorhythm.current7.line.SetPosition(current);
				}

				if (biorhythm.todayEffect != null)
				{
					// The marker sits on the first current sprite, so current7.conditions needs at
					// least one entry.
					biorhythm.todayEffect.transform.localPosition =
						biorhythm.current7.conditions[0].gameObject.transform.localPosition;
				}
			}
			else
			{
				// Without both rows the chart is skipped and only the marker is hidden.
				if (biorhythm.todayEffect != null)
				{
					biorhythm.todayEffect.SetActive(false);
				}
			}
		}

		/// <summary>
		/// L-787 レジェンダリー選手用初期化処理
		/// </summary>
		private void InitLegendIconDic()
		{
			// A new table is built on every call; with no atlas source it stays empty.
			LegendIconDic = new Dictionary<BigCardSceneWorker.LegendPlayerIconType, SpriteLocation>();

			if (bigCardComponentAtlas == null)
			{
				return;
			}

			UIAtlas atlas = bigCardComponentAtlas.atlas;

			// Every entry shares the atlas of bigCardComponentAtlas and differs only in sprite
			// name.
			SpriteLocation logo = new SpriteLocation();
			logo.Atlas = atlas;
			logo.SpriteName = "UIParts_logo_legend";
			LegendIconDic.Add(BigCardSceneWorker.LegendPlayerIconType.TEAM_LOGO, logo);

			SpriteLocation rarityC = new SpriteLocation();
			rarityC.Atlas = atlas;
			rarityC.SpriteName = "UIparts_icon_rarity_legend_C";
			LegendIconDic.Add(BigCardSceneWorker.LegendPlayerIconType.RARITY_C, rarityC);

			SpriteLocation rarityB = new SpriteLocation();
			rarityB.Atlas = atlas;
			rarityB.SpriteName = "UIparts_icon_rarity_legend_B";
			LegendIconDic.Add(BigCardSceneWorker.LegendPlayerIconType.RARITY_B, rarityB);

			SpriteLocation rarityA = new SpriteLocation();
			rarityA.Atlas = atlas;
			rarityA.SpriteName = "UIparts_icon_rarity_legend_A";
			LegendIconDic.Add(BigCardSceneWorker.LegendPlayerIconType.RARITY_A, rarityA);

			SpriteLocation rarityS = new SpriteLocation();
			rarityS.Atlas = atlas;
			rarityS.SpriteName = "UIparts_icon_rarity_legend_S";
			LegendIconDic.Add(BigCardSceneWorker.LegendPlayerIconType.RARITY_S, rarityS);

			SpriteLocation raritySS = new SpriteLocation();
			raritySS.Atlas = atlas;
			raritySS.SpriteName = "UIparts_icon_rarity_legend_SS";
			LegendIconDic.Add(BigCardSceneWorker.LegendPlayerIconType.RARITY_SS, raritySS);
		}

		/// <summary>
		/// BigCard内のエフェクトの表示状態を切り替える
		/// 強い光り
		/// </summary>
		/// <param name="isActive"> 強い光りの表示状態 </param>
		public void SetActiveGrossEffect(bool isActive)
		{
			if (frontFrame.lightEffectPanel != null)
			{
				NGUITools.SetActive(frontFrame.lightEffectPanel.gameObject, isActive);
			}
		}

		/// <summary>
		/// BigCard内のエフェクトの表示状態を切り替える
		/// レア度（SR、SSRなど）枠
		/// </summary>
		/// <param name="isActive"> レア度枠の表示状態 </param>
		public void SetActiveRarityEffect(bool isActive)
		{
			if (frontFrame.effectHolder != null)
			{
				NGUITools.SetActive(frontFrame.effectHolder.gameObject, isActive);
			}
		}

		/// <summary>
		/// Same cost icon and star logic as in SetViewData, for changing the cost alone.
		/// </summary>
		public void SetCost(PlayerSpec spec)
		{
			if (frontData.cost != null)
			{
				SpriteLocation.SetSprite(frontData.cost, costIconStocker.GetSpriteLocation(spec.Cost - 1));
			}

			if (!PrimitiveExtension.IsNullOrEmpty(frontData.costStars))
			{
				for (int i = 0; i < frontData.costStars.Count; ++i)
				{
					string spriteName = string.Empty;
					if (spec.IsLegend())
					{
						spriteName = (i + 1) <= spec.Cost ? "UIParts_icon_star_on_legend" : "UIParts_icon_star_blank";
					}
					else
					{
						spriteName = (i + 1) <= spec.Cost ? "UIParts_icon_star_on" : "UIParts_icon_star_blank";
					}

					if (frontData.costStars[i] != null)
					{
						frontData.costStars[i].spriteName = spriteName;
					}
				}
			}
		}

		public void ChangeLeaderIcon(bool enable)
		{
			// The caption and leader icon are searched for below the remaining label's parent.
			GameObject captionObj = UnityExtention.FindChild(frontData.remaining.transform.parent.gameObject, "Label_Caption", true);
			GameObject leaderObj = UnityExtention.FindChild(frontData.remaining.transform.parent.gameObject, "Icon_Leader", true);

			// Without a leader icon nothing changes.
			if (leaderObj == null) { return; }

			// The leader icon replaces both the remaining value and its caption; passing false
			// swaps them back.
			if (enable)
			{
				frontData.remaining.gameObject.SetActive(false);
				captionObj.SetActive(false);
				leaderObj.SetActive(true);
			}
			else
			{
				frontData.remaining.gameObject.SetActive(true);
				captionObj.SetActive(true);
				leaderObj.SetActive(false);
			}
		}

		/// <summary>
		/// Clones the logo sprite as a sibling with the same local transform, shows the small
		/// sprite for teamNo on it, and returns a resumed SpriteSwitchDrawer over the original and
		/// the clone, or null when either is missing.
		/// </summary>
		private SpriteSwitchDrawer CreateOriginalPlayerTeamLogo(UISprite original, TeamNo teamNo)
		{
			UISprite draw = null;

			if (original != null)
			{
				GameObject drawObject = GameObject.Instantiate(original.gameObject) as GameObject;

				if (drawObject != null)
				{
					drawObject.transform.parent = original.gameObject.transform.parent;
					drawObject.transform.localPosition = original.gameObject.transform.localPosition;
					drawObject.transform.localRotation = original.gameObject.transform.localRotation;
					drawObject.transform.localScale = original.gameObject.transform.localScale;

					// Children copied with the clone are removed, so only the sprite itself is
					// duplicated.
					UnityExtention.DestroyChildren(drawObject);

					draw = drawObject.GetComponent<UISprite>();
				}
			}

			if (draw != null)
			{
				if (!draw.gameObject.activeSelf)
				{
					draw.gameObject.SetActive(true);
				}

				draw.spriteName = TeamLogoManager.GetNpbSmallSpriteName(teamNo);
			}

			if (original != null && draw != null)
			{
				SpriteSwitchDrawer drawer = new SpriteSwitchDrawer(original, draw);
				drawer.Resume();

				return drawer;
			}

			return null;
		}
	}
}
