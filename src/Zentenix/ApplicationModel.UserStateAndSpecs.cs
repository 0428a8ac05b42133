/*
 * Holds runtime state for the signed-in user and answers lookups into loaded master data, as a
 * singleton component that survives scene loads. Server data arrives through property setters.
 * Depending on the setter, it is imported into derived tables, snapshotted for local stamina
 * regeneration, or used to start and stop CountDownTimer components whose finish callbacks write 0
 * back through the same setter. Update extrapolates stamina from the last snapshot each frame and
 * schedules or clears the local stamina notification. Master data is read through AssetLoader
 * coroutines, and update-difference entries decide by date whether a dated asset bundle replaces a
 * default spec. The remaining getters answer by ID, by two-key tables or by list search, mostly
 * returning null or an empty value on a miss, and two of them compute a price and a combined
 * effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;
using Player = Zentenix.Define.Player;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace Zentenix
{
	/// <summary>
	/// アプリケーション実行時の情報をまとめたクラス.
	/// </summary>
	public partial class ApplicationModel : MonoBehaviourSingleton<ApplicationModel>
	{
		/// <summary>
		/// スタミナ満タン呼び出しのチェックを行わない為の値.
		/// </summary>
		public bool useOverMp = true;
		/// <summary>
		/// スタミナ回復通知のテキスト.
		/// </summary>
		private string notificationMpMessage = string.Empty;

		/// <summary>
		/// バナー取得用データ.
		/// </summary>
		public DateTime updateBannerDateTime = new DateTime(1);
		/// <summary>
		/// バナー更新の必要有無
		/// </summary>
		public bool IsUpdateBanner = true;
		/// <summary>
		/// トーナメント用のバナー
		/// </summary>
		public List<ProtocolService.Param.BannerInfo> tournamentBannarInfoList = new List<ProtocolService.Param.BannerInfo>();
		/// <summary>
		/// トーナメント用のステータス
		/// </summary>
		public List<TournamentStatus> tournamentStatusList = new List<TournamentStatus>();

		/// <summary>
		/// ドリームキャンペーンで選択した項目を保持する
		/// </summary>
		public int selectDreamMatchPanel = -1;


		/// <summary>
		/// 記念碑のステータス.
		/// </summary>
		private int _monumentStatus = -1;

		/// <summary>
		/// 記念碑のステータス for フォロー.
		/// </summary>
		private int _followMonumentStatus = -1;

		/// <summary>
		/// イクサイトイベント中かどうか
		/// </summary>
		public bool exciteEvent = false;

		/// <summary>
		/// Keyed by a long identifier, with one OriginalPlayerSet per key.
		/// </summary>
		private Dictionary<long,OriginalPlayerSet> originalPlayerInfoDictionary = new Dictionary<long, OriginalPlayerSet>(); 

		#region パラメータ計算用マスター

		#region blparam_name
		/// <summary>
		/// A fixed 5 by 5 integer grid, so both indexes run from 0 to 4.
		/// </summary>
		[SerializeField]
		private int[,] battingLinkageAroundPointTable = new int[5, 5];

		/// <summary>
		/// Pairs each aptitude level with an integer point value through a RankSelector.
		/// </summary>
		[SerializeField]
		private RankSelector<CommonDefine.AptitudeLevel, int> battingLinkageSelfPointSelector = 
			new RankSelector<CommonDefine.AptitudeLevel, int>();


		/// <summary>
		/// Integer points keyed by player condition type.
		/// </summary>
		[SerializeField]
		private Dictionary<Player.ConditionType, int> battingLinkageConditionPointTable =
			new Dictionary<Player.ConditionType, int>();

		/// <summary>
		/// One point spec per profile linkage point type.
		/// </summary>
		[SerializeField]
		private Dictionary<ProfileBattingLinkagePoint.Type, ProfileBattingLinkagePointSpec>
			battingLinkageProfilePointSpecTable = new Dictionary<ProfileBattingLinkagePoint.Type, ProfileBattingLinkagePointSpec>();

		/// <summary>
		/// Pairs manager card rarity with an integer point value.
		/// </summary>
		[SerializeField]
		private RankSelector<Player.Rarity, int> battingLinkageManagerRarityPointSelector = 
			new RankSelector<Player.Rarity, int>();

		#endregion


		#region player_param

		/// <summary>
		/// This selector and the four below take an integer and yield a basic rank spec, or a
		/// Player.Rank for batting, fielding or pitching aptitude and for popularity.
		/// </summary>
		[SerializeField]
		private RankSelector<int, PlayerParamBasicRankSpec> playerParamBasicRankSpecSelector =
			new RankSelector<int, PlayerParamBasicRankSpec>();

		[SerializeField]
		private RankSelector<int, Player.Rank> playerParamBattingAptitudeRankSelector =
			new RankSelector<int, Player.Rank>();

		[SerializeField]
		private RankSelector<int, Player.Rank> playerParamFieldingAptitudeRankSelector =
			new RankSelector<int, Player.Rank>();

		[SerializeField]
		private RankSelector<int, Player.Rank> playerParamPitchingAptitudeRankSelector =
			new RankSelector<int, Player.Rank>();

		[SerializeField]
		private RankSelector<int, Player.Rank> playerParamPopularityRankSelector =
			new RankSelector<int, Player.Rank>();

		#endregion

		#region cardframe

		/** プレイヤーカード用テーブル */
		private Dictionary<int,PlayerCardFrameTeamTable> playerCardFrameSpecCategoryTable = new Dictionary<int, PlayerCardFrameTeamTable>();

		/** マネージャーカード用テーブル */
		private Dictionary<int, PlayerCardFrameTeamTable> managerCardFrameSpecCategoryTable = new Dictionary<int, PlayerCardFrameTeamTable>();

		/** プレイヤーカード用テーブル */
		private Dictionary<int, PlayerCardBackgroundSpec> playerCardBackgroundSpecTable = new Dictionary<int, PlayerCardBackgroundSpec>();

		/** マネージャーカード用テーブル */
		private Dictionary<int, PlayerCardBackgroundSpec> managerCardBackgroundSpecTable = new Dictionary<int, PlayerCardBackgroundSpec>();
		#endregion

		#region sectretary
		/// <summary>
		/// Each key maps to an array of secretary line sets rather than to a single set.
		/// </summary>
		private Dictionary<int, SecretarySerifSet[]> secretarySerifTable = new Dictionary<int, SecretarySerifSet[]>();
		#endregion
		#endregion

		#region 選手カードや監督カードで選ばれているボタンの色を取得する
		/// <summary>
		/// Start and end colours, as RGBA bytes, for the highlight on a selected card button; the
		/// end colour is opaque white.
		/// </summary>
		public Color32 buttonSelectColorFrom = new Color32 (0xfe, 0xd5, 0x2d, 0xff);
		public Color32 buttonSelectColorTo = new Color32 (0xff, 0xff, 0xff, 0xff);
		#endregion

		// サーバーから取得するデータ
		#region データ

        /// <summary>
        /// アカウント情報.
        /// </summary>
		[HideInInspector]
		public AccountInfo AccountInfo { get; set; }

        /// <summary>
        /// 球団情報.
        /// </summary>
		public ProtocolService.Param.TeamInfo teamInfo
		{
			get
			{
				return _teamInfo;
			}
			set
			{
				// ImportTeamInfo runs before the backing field is replaced, so during the import
				// the teamInfo getter still returns the previous team.
				ImportTeamInfo(value);
				_teamInfo = value;
			}
		}

        /// <summary>
        /// 各種ポイント情報.
        /// </summary>
		public ProtocolService.Param.PointInfo pointInfo
		{
			get
			{
				return _pointInfo;
			}
			set
			{
				// useOverMp is true when stamina is at or above its cap, for example mp 120 with
				// maxmp 100, and then Update leaves mp as the server sent it instead of
				// overwriting it with the regenerated value.
				if (value.maxmp <= value.mp) {
					useOverMp = true;
				} else {
					useOverMp = false;
				}
				_pointInfo = value;

				// This snapshot of mp and of the home town timer is the base from which Update
				// extrapolates regeneration, and every assignment of pointInfo restarts it.
				lastMp = _pointInfo.mp;
				lastMpUpdateTime = VariableSpeedTime.HomeTownTimer();
				
				// Below the cap, clearing notificationUpdated makes the next Update schedule the
				// recovery notification from the freshly computed remaining time; at or above the
				// cap, the pending notification is cleared at once.
				if (_pointInfo.mp < value.maxmp) {
					// スタミナ回復までの残り時間が進んでしまうので、あえてリセットしない
					notificationUpdated = false;
				}else {
					MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications
					.Reset(LocalNotificationHelper.NotifyKey.MP);
				}
			}
		}

        /// <summary>
        /// 施設情報.
        /// </summary>
		public List<ProtocolService.Param.FacilityInfo> facilityInfo
		{
			get
			{
				return _facilityInfo;
			}
			set
			{
				// Imported before the backing field changes, in the same order as teamInfo.
				ImportFacilityInfo(value);
				_facilityInfo = value;
			}
		}

        /// <summary>
        /// スカウトボーナス報酬情報.
        /// </summary>
		public ProtocolService.Param.ScoutBonusInfo scoutBonusInfo
		{
			get
			{
				return _scoutBonusInfo;
			}
			set
			{
				// Unlike the other import setters, this one stores the field first, so
				// ImportScoutBonusInfo already sees the new value through scoutBonusInfo.
				_scoutBonusInfo = value;
				ImportScoutBonusInfo(value);
			}
		}

		/// <summary>
		/// 日付.
		/// </summary>
		public string updateBannerTime
		{
			get
			{
				return _updateBannerTime;
			}
			set
			{
				_updateBannerTime = value;
				// A null or empty string is stored but leaves the banner state untouched.
				if(!string.IsNullOrEmpty(value))
				{
					DateTime updateTime;
					// A failed parse leaves updateTime at DateTime.MinValue. Because
					// updateBannerDateTime starts at one tick rather than MinValue, even an
					// unparsable first value flags a banner update.
					DateTime.TryParse(value , out updateTime);
					// Only a change of time raises IsUpdateBanner; resending the same time keeps
					// whatever value the flag already has.
					if(updateBannerDateTime != updateTime)
					{
						IsUpdateBanner = true;
						updateBannerDateTime = updateTime;
					}
				}
			}
		}

		/// <summary>
		/// 機能制御URl.
		/// </summary>
		/// <returns>URl.</returns>
		/// <param name="type">Type.</param>
		public string GetFunctionControlUrl(FunctionControl.Functiontype type)
		{
			// With no control list loaded, or no entry whose functionId equals the enum value,
			// there is no URL and null is returned.
			if(functionConrolInfoList == null)
			{
				return null;
			}
			ProtocolService.Param.FunctionControlInfo controlInfo = functionConrolInfoList.Find(f => f.functionId == (int)type);
			if(controlInfo == null)
			{
				return null;
			}

			return controlInfo.url;
		}

		/// <summary>
		/// 機能制御ステータス.
		/// </summary>
		/// <returns>ステータス.</returns>
		/// <param name="type">Type.</param>
		public FunctionControl.Controlstate GetFunctionControlStatus(FunctionControl.Functiontype type)
		{
			// A missing list and a missing entry both count as ON, so a function stays enabled
			// unless the server lists it with another state.
			if(functionConrolInfoList == null)
			{
				return FunctionControl.Controlstate.ON;
			}
			ProtocolService.Param.FunctionControlInfo controlInfo = functionConrolInfoList.Find(f => f.functionId == (int)type);
			if(controlInfo == null)
			{
				return FunctionControl.Controlstate.ON;
			}

			// The stored integer is cast straight to the enum, so a value outside the enum's
			// members comes back as that raw number.
			return (FunctionControl.Controlstate)controlInfo.controlState;
		}

		// 施設情報

		/// <summary>
		/// 選手トレーニングキャンプ終了時間.
		/// </summary>
        public long trainingCampEndTime
        {
            get
            {
                return _trainingCampEndTime;
            }
			set
			{
				_trainingCampEndTime = value;
				// The finish callback sets this property to 0. That runs the setter again, and
				// through UpdateTrainingCampState it destroys the timer and clears trainingCamp.
				trainingCamp = UpdateTrainingCampState (value, trainingCamp, ref trainingCampTimer,
					delegate {
						trainingCampEndTime = 0;
					});
			}
        }

        /// <summary>
        /// 選手トレーニングキャンプ中かどうか.
        /// </summary>
		public bool trainingCamp
        {
            get
            {
                return _trainingCamp;
            }
            // Only the timer logic in trainingCampEndTime changes this flag.
            private set
            {
                _trainingCamp = value;
            }
        }

        /// <summary>
        /// 選手トレーニングキャンプ終了延長時間.
        /// </summary>
		public long trainingCampDefermentTime
		{
			get
			{
				return _trainingCampDefermentTime;
			}
			set
			{
				_trainingCampDefermentTime = value;
				// Same timer pattern as trainingCampEndTime, driving the deferment flag with its
				// own timer.
				trainingCampDeferment = UpdateTrainingCampState(value,trainingCampDeferment,ref trainingCampDefermentTimer,
					delegate {
						trainingCampDefermentTime = 0;
					});
			}
		}

        /// <summary>
        /// 選手トレーニングキャンプ延長中かどうか.
        /// </summary>
		public bool trainingCampDeferment
		{
			get
			{
				return _trainingCampDeferment;
			}
			private set
			{
				_trainingCampDeferment = value;
			}
		}

		/// <summary>
		/// 選手トレーニングキャンプボーナス終了時間.
		/// </summary>
		public long trainingCampBonusTime
		{
			get
			{
				return _trainingCampBonusTime;
			}
			set
			{
				_trainingCampBonusTime = value;
				// Same timer pattern, driving the bonus flag; when the timer finishes, this
				// property is written back to 0.
				trainingCampBonus = UpdateTrainingCampState (value, trainingCampBonus, ref trainingCampBonusTimer,
					delegate {
						trainingCampBonusTime = 0;
					});
			}
		}

		/// <summary>
		/// 選手トレーニングキャンプボーナス中かどうか.
		/// </summary>
		public bool trainingCampBonus
		{
			get
			{
				return _trainingCampBonus;
			}
			private set
			{
				_trainingCampBonus = value;
			}
		}

		/// <summary>
		/// トレーナー出現終了時間.
		/// </summary>
		public long trainerAppearanceTime
		{
			get
			{
				return _trainerAppearanceTime;
			}
			set
			{
				_trainerAppearanceTime = value;
				// Same timer pattern for trainer appearance, with a separate timer so it can run
				// alongside the camp timers.
				trainerAppearance = UpdateTrainingCampState (value, trainerAppearance, ref trainerAppearanceTimer,
					delegate {
						trainerAppearanceTime = 0;
					});
			}
		}
		/// <summary>
		/// トレーナー出現中かどうか.
		/// </summary>
		public bool trainerAppearance
		{
			get
			{
				return _trainerAppearance;
			}
			private set
			{
				_trainerAppearance = value;
			}
		}

		/// <summary>
		/// タイマー状態更新.
		/// </summary>
		/// <returns>更新後のフラグ.</returns>
		/// <param name="value">Value.</param>
		/// <param name="baseFlag">Base flag.</param>
		/// <param name="timer">Timer.</param>
		/// <param name="finishAct">Finish act.</param>
		private bool UpdateTrainingCampState (long value, bool baseFlag, ref CountDownTimer timer ,System.Action finishAct)
		{
			// 時間がありフラグがoffならフラグ変更
			if (baseFlag == false && value > 0) {
				// A timer left over from an earlier run is destroyed first, so each state has at
				// most one CountDownTimer attached through its ref field.
				if (timer != null) {
					Destroy (timer);
					timer = null;
				}
				// The new timer is a component on this singleton's GameObject. The seconds value
				// is cast to int, so a value of 90 becomes a span of 1 minute 30 seconds.
				timer = gameObject.AddComponent<CountDownTimer>();
				// 生成したタイマーに終了時間を設定
				TimeSpan ts = new TimeSpan(0, 0, (int)value);
				timer.SetEndTime(ts, false, true,true);
				// タイマー終了時にコールバック登録
				timer.SetFinishCallback(delegate {
					// The callback runs the owner's finish action, which writes 0 through the
					// owning property and so re-enters this method with value 0, taking the branch
					// below.
					finishAct();
				});

				return true;
			}else if (value <= 0) {
				// タイマーが生成されていれば削除
				if (timer != null) {
					Destroy (timer);
					timer = null;
				}
				return false;
			}
			// When the flag is already on and the time is still positive, the running timer is
			// kept and a new end time does not restart it, so the flag is returned unchanged.
			return baseFlag;
		}

		/// <summary>
		/// 記念碑の表示状態
		/// </summary>
		public int monumentStatus
		{
			get
			{
				return _monumentStatus;
			}
			set
			{
				// The value is written only when it differs, which has the same result here as a
				// plain assignment.
				if(value != _monumentStatus)
				{
					_monumentStatus = value;
				}
			}
		}

        /// <summary>
        /// フォロー相手の施設情報.
        /// </summary>
		public List<ProtocolService.Param.FacilityInfo> followFacilityInfo
		{
			get
			{
				return _followFacilityInfo;
			}
			set
			{
				// Imported before the backing field changes, in the same order as the own-team
				// facility setter.
				ImportFollowFacilityInfo(value);
				_followFacilityInfo = value;
			}
		}
		
		/// <summary>
		/// フォロー相手の企業事業所数.
		/// </summary>
		public Dictionary <long , ProtocolService.Param.FacilityInfo> followCapitalizedFacilityInfoDictonary
		{
			// Unlike the own-team dictionaries, these two follow dictionaries have no initializer,
			// so they stay null until this class assigns them through the private setters.
			get;
			private set;
		}

		/// <summary>
		/// フォロー相手の施設情報.
		/// </summary>
		public Dictionary <long , ProtocolService.Param.FacilityInfo> followBallClubFacilityInfoDictonary
		{
			get;
			private set;
		}

		/// <summary>
		/// フォロー用記念碑の表示状態
		/// </summary>
		public int followMonumentStatus
		{
			get
			{
				return _followMonumentStatus;
			}
			set
			{
				if(value != _followMonumentStatus)
				{
					_followMonumentStatus = value;
				}
			}
		}

		/// <summary>
		/// 自分のイクサイトイベント終了時間.
		/// </summary>
		public int exciteEventEndTime
		{
			get
			{
				return _exciteEventEndTime;
			}
			set
			{
				_exciteEventEndTime = value;
				// Same timer pattern for the excite event flag, here driven by an int end time.
				exciteEvent = UpdateTrainingCampState (value, exciteEvent, ref exciteEventTimer,
					delegate {
						exciteEventEndTime = 0;
					});
			}
		}

		/// <summary>
		/// 自分のドリームスカウトキャンペーン終了時間.
		/// </summary>
		public long dreamScoutEndTime
		{
			get
			{
				return _dreamScoutEndTime;
			}
			set
			{
				_dreamScoutEndTime = value;
				// Same timer pattern for the dream scout flag; when the timer finishes, this
				// property is written back to 0.
				dreamScout = UpdateTrainingCampState (value, dreamScout, ref dreamScoutTimer,
					delegate {
						dreamScoutEndTime = 0;
					});
			}
		}

		/// <summary>
		/// 企業事業所数.
		/// </summary>
		public Dictionary <long , ProtocolService.Param.FacilityInfo> capitalizedFacilityInfoDictonary
		{
			// Initialized empty, so reads return an empty dictionary rather than null before any
			// facility import.
			get;
			private set;
		} = new Dictionary<long, ProtocolService.Param.FacilityInfo>();

		/// <summary>
		/// 施設情報.
		/// </summary>
		public Dictionary <long , ProtocolService.Param.FacilityInfo> ballClubFacilityInfoDictonary
		{
			get;
			private set;
		} = new Dictionary<long, ProtocolService.Param.FacilityInfo>();

		#endregion

		#region マスターデータ
		/// <summary>
		/// プレイヤーパラメータ定義.
		/// </summary>
		public List<PlayerParamDefinesSpec> playerParamDefinsSpec
		{
			// These master lists have no initializer, so they are null until assigned inside this
			// class; callers can read them but not replace them.
			get;
			private set;
		}

		/// <summary>
		/// チームロゴプリセット.
		/// </summary>
		public List<TeamLogoPresetSpec> teamlogoPresetSpecList
		{
			get;
			private set;
		}

		/// <summary>
		/// シート内容.
		/// </summary>
		public List<AtlasLoadedInfoSpec> atlasLoadedInfoSpec
		{
			get;
			private set;
		}

		/// <summary>
		/// コンディション補正設定.
		/// </summary>
		public Dictionary<ConditionCorrection.Conditioncorrectiontype ,ConditionCorrectionSpec> conditionCorrectionSpec
		{
			get;
			private set;
		}
		#endregion

		public override void Awake()
		{
			// base.Awake runs first. DontDestroyOnLoad then keeps this object, its timers and its
			// stamina clock alive across scene loads, and both monument statuses are reset to -1
			// on every Awake.
			base.Awake();
			DontDestroyOnLoad(gameObject);
			_monumentStatus = -1;
			_followMonumentStatus = -1;
		}

		private void Update()
		{
			// Nothing is extrapolated while lastMpUpdateTime is zero or less; the pointInfo setter
			// gives it its value from the home town timer.
			if (lastMpUpdateTime > 0.0f) {
				float elapsedTime = VariableSpeedTime.HomeTownTimer() - lastMpUpdateTime;
				// mpupspeed is a per-hour rate: at 60 per hour, 120 elapsed seconds give 2 points.
				float recoveredMp = elapsedTime * pointInfo.mpupspeed / 3600f;
				if (useOverMp == false) {
					// mp is rebuilt from the snapshot rather than incremented, so frame timing
					// adds no drift. The int cast drops fractions and Min caps the result at
					// maxmp.
					pointInfo.mp = Math.Min(pointInfo.maxmp, (int)(lastMp + recoveredMp));
				}
				// Both times are in seconds at the same rate. With maxmp 100 and a rate of 60 per
				// hour, a full bar takes 6000 seconds and lastMp 40 corresponds to 2400 seconds,
				// so after 600 elapsed seconds 3000 seconds remain.
				float fullRecoveryTime = pointInfo.maxmp / (pointInfo.mpupspeed / 3600f);
				float lastMpTime = lastMp / (pointInfo.mpupspeed / 3600f);
				MpFullRecoveryRemainTime = fullRecoveryTime - (lastMpTime + elapsedTime);
				// Past the full point the remaining time is clamped to 0, so the notification
				// branch below clears rather than schedules.
				if (MpFullRecoveryRemainTime <= 0.0f) {
					MpFullRecoveryRemainTime = 0.0f;
				}
			}

			// The notification is touched once per change: the pointInfo setter clears
			// notificationUpdated, and this block reschedules the notification and then sets the
			// flag again.
			if (notificationUpdated == false) {
				if (MpFullRecoveryRemainTime <= 0.0f) {
					MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications
						.Reset(LocalNotificationHelper.NotifyKey.MP);
				} else {
					// The remaining time is passed as whole seconds, truncated, together with the
					// text from SetNotificationMpMessage.
					MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications
						.Set(LocalNotificationHelper.NotifyKey.MP, (long)MpFullRecoveryRemainTime, notificationMpMessage);
				}
				notificationUpdated = true;
			}
		}

		/// <summary>
		/// スタミナ回復通知のテキストを設定.
		/// </summary>
		public void SetNotificationMpMessage()
		{
			// Until this runs, notifications are scheduled with the empty message the field starts
			// with.
			notificationMpMessage = GetText(TextId.OPTION_NOTICE_MP_RECOVERY);
		}

		/// <summary>
		/// Resourcesからspecファイルの読み込み開始.
		/// </summary>
		/// <returns></returns>
		public Coroutine LoadMasterData()
		{
			// Returns the started coroutine so callers can yield on it until CoLoadMasterData has
			// finished.
			return StartCoroutine(CoLoadMasterData());
		}

		public Coroutine PreloadMasterData()
		{
			// Returns the started coroutine so callers can wait until the early specs are in
			// place.
			return StartCoroutine(CoPreloadMasterData());
		}

		/// <summary>
		/// マスターデータを先に読み込む必要があるものを読み込む.
		/// </summary>
        private IEnumerator CoPreloadMasterData()
        {
			// One loader serves all three loads. Each GetAsset call follows its own LoadAsync
			// before the next load begins.
			var loader = AssetLoader.Create();
			//エラーコード取得
			yield return loader.LoadAsync<TextAsset>(AssetLoader.Type.SpecTsv, "errorcode");

			var errorTextAsset = loader.GetAsset<TextAsset>();
			// The error code table is optional at this point: a missing asset or missing text is
			// skipped.
			if(errorTextAsset != null && errorTextAsset.text != null)
			{
				ApplicationCore.Instance.ErrorCodeManager.AddErrorCodeSpecListTsvImage(errorTextAsset.text);
			}

			//UIのStatic初期化
			AppUIProcessingIcon.InitializeSystem();
			AppUIAssetLoadingIcon.InitializeSystem();

			//Tipsテキストデータを取得
			yield return loader.LoadAsync<TipsTextDataSpecList>(AssetLoader.Type.Spec, "TipsTextDataSpecList");
			var tipsTextDataSpecList = loader.GetAsset<TipsTextDataSpecList>();
			this.tipsTextDataSpec = tipsTextDataSpecList.list;

			//統合URLデータを取得
			yield return loader.LoadAsync<UnifiedUrlSpecList>(AssetLoader.Type.Spec, "UnifiedUrlSpecList");
			var unifiedUrlSpecList = loader.GetAsset<UnifiedUrlSpecList>();
			this.unifiedUrlSpec = unifiedUrlSpecList.list;

			//シーンIDをキーにしたDictionaryを作成
			this.unifiedUrlSpedDic = new Dictionary<int, UnifiedUrlSpec> ();
			// Scene IDs key the dictionary; if two specs share a scene ID, the later one in the
			// list wins.
			foreach (UnifiedUrlSpec spec in this.unifiedUrlSpec) {
				this.unifiedUrlSpedDic [spec.SceneId] = spec;
			}

			// Releases what this loader loaded once all three results have been stored in fields.
			loader.UnLoadAll();
			loader = null;
        }
		#region AssetBundessDownload
		/// <summary>
		/// 更新を含むデータを差し替え必要かを判定するフラグ.
		/// </summary>
		/// <returns><c>true</c>, if update was checked, <c>false</c> otherwise.</returns>
		/// <param name="checkDate">Check date.</param>
		public bool CheckUpdate(DateTime checkDate)
		{
			// Returns false without looking at any dates when load timing is off, when there are
			// no difference specs, or when no team with a non-zero ID is loaded.
			if (LoadDateTime == false || 
				updateDifferenceSpec.IsNullOrEmpty () || 
				teamInfo == null || 
				teamInfo.teamId == 0) {
				return false;
			}
			foreach(UpdateDifferenceSpec spec in updateDifferenceSpec)
			{
				// Dates must match yyyy/MM/dd HH:mm:ss exactly and are read with the invariant
				// culture; any other format makes ParseExact throw.
				DateTime updateDate = DateTime.ParseExact(spec.UpdateDate, "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
				// Returns true as soon as one entry's date is strictly earlier than checkDate, so
				// the order of the list does not matter.
				if(checkDate.CompareTo(updateDate) > 0)
				{
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// 更新日を過ぎているか判定し、読み込み種別と日付文字列を返す.
		/// </summary>
		/// <returns><c>true</c>, if update was checked, <c>false</c> otherwise.</returns>
		/// <param name="checkDate">Check date.</param>
		/// <param name="type">Type.</param>
		/// <param name="date">Date.</param>
		private bool CheckUpdate(DateTime checkDate, out AssetLoader.Type type, out string date)
		{
			// The date counts as passed only when the current real server time is strictly later
			// than it.
			if(RealServerTime.GetCurrentRealTime().CompareTo(checkDate) > 0)
			{
				type = AssetLoader.Type.SpecUpdate;
				// The suffix is an underscore followed by the zero-padded year, month and day, so
				// month 3 and day 7 appear as 03 and 07.
				date = "_"
					+ checkDate.Year.ToString("0000")
						+ checkDate.Month.ToString("00")
					+ checkDate.Day.ToString("00");
				return true;
			}
			// Before the date, the default spec type and an empty suffix are returned.
			type = AssetLoader.Type.Spec;
			date = string.Empty;
			return false;
		}
		/// <summary>
		/// スペック更新によって読み込むスペックを切り替える対象となる
		/// 差分スペック情報から更新データを抜き出す.
		/// </summary>
		/// <param name="differenceType">Difference type.</param>
		/// <param name="defaultAssetName">Default asset name.</param>
		/// <param name="assetName">Asset name.</param>
		/// <param name="type">Type.</param>
		/// <param name="date">Date.</param>
		private void ShiftUpdateData (int differenceType, string defaultAssetName, out string assetName, out AssetLoader.Type type, out string date)
		{
			// On a null list the defaults stand: the given asset name, the plain Spec type and no
			// suffix.
			List<UpdateDifferenceSpec> specList = GetUpdateDifferenceSpec (differenceType);
			assetName = defaultAssetName;
			type = AssetLoader.Type.Spec;
			date = string.Empty;
			if (specList != null) {
				// The list is sorted newest first, so the first entry whose date has passed is the
				// latest update that applies.
				specList.Sort (delegate(UpdateDifferenceSpec x, UpdateDifferenceSpec y) {
					return SortUpdateData(x, y);
				});
				bool assetChange = false;
				foreach (UpdateDifferenceSpec spec in specList) {
					// Each CheckUpdate call rewrites type and date. Once a match is found no
					// further calls are made, so the matched entry's values are kept; if nothing
					// matches, the last call leaves Spec and an empty suffix.
					if (assetChange == false && CheckUpdate (DateTime.ParseExact (spec.UpdateDate, "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), out type, out date)) {
						assetName = spec.AssetbundleName;
						// The chosen entry and every older entry after it are removed from
						// updateDifferenceSpec, so newer entries that are not yet due remain for
						// later checks.
						updateDifferenceSpec.Remove (spec);
						assetChange = true;
					} else if (assetChange) {
						updateDifferenceSpec.Remove (spec);
					}
				}
			}
		}
		#pragma warning disable 168
		/// <summary>
		/// スペック差し替え切り替え場所でのリストの並び替え処理.
		/// </summary>
		/// <returns>The update data.</returns>
		/// <param name="a">比較対象A.</param>
		/// <param name="b">比較対象B.</param>
		private int SortUpdateData(UpdateDifferenceSpec a, UpdateDifferenceSpec b)
		{
			DateTime dateA = DateTime.ParseExact(a.UpdateDate, "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
			DateTime dateB = DateTime.ParseExact (b.UpdateDate, "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
			// 新しい日付を先頭にする
			if (dateA.CompareTo (dateB) < 0) {
				return 1; 
			} else if (dateA.CompareTo (dateB) > 0) {
				return -1;
			}
			return 0;
		}
		#pragma warning restore 168
		#endregion

		#region 	// AssetBundle化時のリソースロード分岐用
		/// <summary>
		/// スペック読み込み.
		/// </summary>
		/// <param name="loader">Loader.</param>
		/// <param name="specName">Spec name.</param>
		/// <param name="action">Action.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		private Coroutine LoadSpec<T>(AssetLoader loader, string specName, Action<T> action) where T : Object
		{
			// Starts CoLoadSpec with an explicitly given asset name.
			return StartCoroutine(CoLoadSpec<T>(loader, specName, action));
		}

		/// <summary>
		/// スペック読み込み.
		/// </summary>
		/// <param name="loader">Loader.</param>
		/// <param name="action">Action.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		private Coroutine LoadSpec<T>(AssetLoader loader, Action<T> action) where T : ScriptableObject
		{
			// The asset name is the type's own name, so a spec type called X loads the asset named
			// X.
			return StartCoroutine(CoLoadSpec<T>(loader, typeof(T).Name, action));
		}

		/// <summary>
		/// スペック読み込み.
		/// </summary>
		/// <param name="loader">Loader.</param>
		/// <param name="specName">Spec name.</param>
		/// <param name="action">Action.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		private IEnumerator CoLoadSpec<T>(AssetLoader loader, string specName, Action<T> action) where T : Object
		{
			// A null loader, an empty name or a missing asset ends the coroutine silently, so
			// action never runs and the caller's previous data stays in place.
			if (loader == null || string.IsNullOrEmpty(specName)) {
				yield break;
			}
			// This path always uses the plain Spec type, never the dated update variant.
			yield return loader.LoadAsync<T>(AssetLoader.Type.Spec, specName);
			T asset = loader.GetAsset<T>();
			if (asset == null) {
				yield break;
			}
			action.Call(asset);
		}
		#endregion

		#region プレイヤー

        /// <summary>
        /// プレイヤー情報取得
        /// </summary>
        /// <param name="cardId">プレイヤーID.</param>
        /// <returns>プレイヤー情報.</returns>
		public PlayerSpec GetPlayerSpec(int cardId)
		{
			PlayerSpec spec;
			// Null on an unknown card ID.
			return playerSpecDictionary.TryGetValue(cardId, out spec) ? spec : null;
		}

        /// <summary>
        /// プレイヤー情報リスト.
        /// </summary>
        /// <returns>プレイヤー情報</returns>
		public List<PlayerSpec> GetPlayerSpecList()
		{
			return playerSpec;
		}

		/// <summary>
		/// 超プレイヤーカード切り替えに使用するプレイヤータイプの文字列を取得.
		/// </summary>
		/// <param name="type">超プレイヤーカード切り替えに使用するプレイヤータイプ.</param>
		/// <returns>The SP card type string.</returns>
		public string GetSPCardTypeString(Player.SPCardType type)
		{
			return spCardTypeStringDictionary[type];
		}

		#endregion

		#region 監督スペック

		/// <summary>
		/// 監督スペックを返す（プレイヤー）
		/// </summary>
		/// <returns>監督スペック</returns>
		/// <param name="cardId">カードIDに対応する監督スペックが返される</param>
		public ManagerSpec GetManagerSpec(int cardId)
		{
			ManagerSpec spec;
			return managerSpecDictionary.TryGetValue(cardId, out spec) ? spec : null;
		}


		/// <summary>
		/// カードIDに紐づく
		/// 監督カードテキストスペック情報を取得.
		/// </summary>
		/// <returns>監督カードテキストスペック.</returns>
		/// <param name="cardId">カードID.</param>
		/// <param name="effectLevel">効果レベル.</param>
		public ManagerTextSpec GetManagerTextSpec (int cardId, int effectLevel)
		{
			ManagerTextSpec spec;
			// Looks up by card ID and effect level together through the two-key table; null unless
			// both match an entry.
			return managerTextSpecDictionary.TryGetValue (cardId, effectLevel, out spec) ? spec : null;
		}

		/// <summary>
		/// 監督スペックリストを返す（プレイヤー）
		/// </summary>
		/// <returns>監督スペックリスト</returns>
		public List<ManagerSpec> GetManagerSpecList()
		{
			return managerSpec;
		}
		#endregion

	

		#region 監督パラメータ

		public ManagerParameterEffectSpec GetManagerParameterEffectSpec(int type, int rare)
		{
			ManagerParameterEffectSpec spec;
			
			// Keyed by effect type and rarity together; null on a miss.
			return managerParameterEffectSpecTable.TryGetValue(type, rare, out spec) ? spec : null;
		}

		public ManagerParameterPowerupEffectSpec GetManagerParameterPowerupEffectSpec(int type, int powerUpCount)
		{
			ManagerParameterPowerupEffectSpec spec = null;
			// Power-up levels 1 through powerUpCount are folded together. With a count below 1 the
			// loop does not run.
			for (int i = 1; i <= powerUpCount; i++) {
				ManagerParameterPowerupEffectSpec sp;
				// Levels with no table entry are skipped rather than ending the loop.
				managerParameterPowerupEffectSpecTable.TryGetValue (type, i, out sp);
				if (sp != null) {
					if (spec == null) {
						spec = new ManagerParameterPowerupEffectSpec ();
						// The first level that is found becomes the base, produced through
						// DeepCopyUtils.DeepCopy.
						spec = (ManagerParameterPowerupEffectSpec)DeepCopyUtils.DeepCopy (sp);
					} else {
						// Each later level replaces every targeting field, so the highest level
						// found decides the targets.
						spec.TargetPlayerType			=	sp.TargetPlayerType;		
						spec.TargetTeam					=	sp.TargetTeam;		
						spec.TargetCostMin				=	sp.TargetCostMin;		
						spec.TargetCostMax				=	sp.TargetCostMax;		
						spec.TargetRarityMin			=	sp.TargetRarityMin;		
						spec.TargetRarityMax			=	sp.TargetRarityMax;
						spec.TargetPosition				=	sp.TargetPosition;
						// Stat fields add up across levels: BattingPower 3 at level 1 and 5 at
						// level 2 give 8.
						spec.EmotionalStrength			+=	sp.EmotionalStrength;
						spec.RightBattingControl		+=	sp.RightBattingControl;
						spec.LeftBattingControl			+=	sp.LeftBattingControl;
						spec.DispBattingControl			+=	sp.DispBattingControl;
						spec.BattingEye					+=	sp.BattingEye;
						spec.BattingPower				+=	sp.BattingPower;
						spec.RunningAbility				+=	sp.RunningAbility;
						spec.RunningTechnology			+=	sp.RunningTechnology;
						spec.DispRunningAbility			+=	sp.DispRunningAbility;
						spec.Bunt						+=	sp.Bunt;
						spec.DispDefence				+=	sp.DispDefence;
						spec.Catching					+=	sp.Catching;
						spec.Shoulder					+=	sp.Shoulder;
						spec.Throwing					+=	sp.Throwing;
						spec.CatcherLead				+=	sp.CatcherLead;
						spec.PitcherReaction			+=	sp.PitcherReaction;
						spec.CatcherReaction			+=	sp.CatcherReaction;
						spec.FirstReaction				+=	sp.FirstReaction;
						spec.SecondReaction				+=	sp.SecondReaction;
						spec.ThirdReaction				+=	sp.ThirdReaction;
						spec.ShortstopReaction			+=	sp.ShortstopReaction;
						spec.OutfieldReaction			+=	sp.OutfieldReaction;
						spec.PhysicalStrength			+=	sp.PhysicalStrength;
						spec.BallSpeed					+=	sp.BallSpeed;
						spec.BallPower					+=	sp.BallPower;
						spec.BallControl				+=	sp.BallControl;
						spec.PitchesVarietyLv0			+=	sp.PitchesVarietyLv0;
						spec.PitchesVarietyLv1			+=	sp.PitchesVarietyLv1;
						spec.PitchesVarietyLv2			+=	sp.PitchesVarietyLv2;
						spec.PitchesVarietyLv3			+=	sp.PitchesVarietyLv3;
						spec.PitchesVarietyLv4			+=	sp.PitchesVarietyLv4;
						spec.PitchesVarietyLv5			+=	sp.PitchesVarietyLv5;
						spec.PitchesVarietyLv6			+=	sp.PitchesVarietyLv6;
						spec.PitchesVarietyLv7			+=	sp.PitchesVarietyLv7;
						spec.PitchesVarietyLv8			+=	sp.PitchesVarietyLv8;
						spec.PitchesVarietyLv9			+=	sp.PitchesVarietyLv9;
						spec.PitchesVarietyLv10			+=	sp.PitchesVarietyLv10;
					}
				}
			}
			// Null when no level in the range had an entry.
			return spec;
		}
		#endregion

		#region 施設スペック

		/// <summary>
		/// 野球部施設情報を取得.
		/// </summary>
		/// <returns>野球部施設情報</returns>
		/// <param name="id">施設ID</param>
		public BaseballBuildingSpec GetBaseballBuildingSpec(int id)
		{
			BaseballBuildingSpec spec;
			return baseballBuildingSpecDictionary.TryGetValue(id, out spec) ? spec : null;
		}

		/// <summary>
		/// 野球部施設使用可能野球部レベルを取得.
		/// </summary>
		/// <returns>野球部施設使用可能野球部レベル</returns>
		/// <param name="type">施設タイプ</param>
		public int GetBallClubBuildingUsableLevel(int type)
		{
			BallClubBuildingInitSpec spec;
			// An unknown facility type gives usable level 0.
			return ballClubBuildingInitSpecDictionary.TryGetValue(type, out spec) ? spec.UsableLevel : 0;
		}

		/// <summary>
		/// 野球部施設レベルスペック取得
		/// 自分の野球部レベルに対応したレベルスペックを返す.
		/// </summary>
		/// <returns>レベルスペック.</returns>
		/// <param name="level">野球部レベル.</param>
		public BallClubBuildingInitSpec GetBallClubBuildingLevelSpec(int level)
		{
			// Returns the first init spec whose UsableLevel equals level, in the dictionary's
			// value order, or null when none does; each call builds a new list.
			return ballClubBuildingInitSpecDictionary.Values
				.ToList()
				.Find(x => x.UsableLevel == level);
		}

		/// <summary>
		/// 野球部施設情報を取得.
		/// </summary>
		/// <returns>野球部施設情報</returns>
		/// <param name="type">施設タイプ</param>
		/// <param name="level">施設Level</param>
		public BaseballBuildingSpec GetBaseballBuildingSpec(int type, int level)
		{
			BaseballBuildingSpec spec;
			// Keyed by facility type and level together; null on a miss.
			return baseballBuildingSpecLevelTable.TryGetValue(type, level, out spec) ? spec : null;
		}

		/// <summary>
		/// 企業事業所施設情報を取得.
		/// </summary>
		/// <returns>事業所施設情報</returns>
		/// <param name="id">施設ID</param>
		public TownInstitutionSpec GetCapitalizedBuildingSpec(int id)
		{
			TownInstitutionSpec spec;
			return capitalizedBuildingSpecDictionary.TryGetValue(id, out spec) ? spec : null;
		}

		/// <summary>
		/// 企業リスト取得.
		/// </summary>
		/// <returns>企業リスト.</returns>
		/// <param name="id">Identifier.</param>
		public CompanySpec GetCapitalizedCompanySpec(int id)
		{
			CompanySpec spec;
			return capitalizedCompanySpecDictionary.TryGetValue(id, out spec) ? spec : null;
		}

		/// <summary>
		/// 企業事業所施設情報を取得.
		/// </summary>
		/// <returns>事業所施設情報</returns>
		/// <param name="companyID">企業ID.</param>
		/// <param name="level">施設Level</param>
		public TownInstitutionSpec GetCapitalizedBuildingSpec(int companyID, int level)
		{
			TownInstitutionSpec spec ;
			// Keyed by company ID and level together; null on a miss.
			return capitalizedCompanySpecLevelTable.TryGetValue(companyID, level, out spec) ? spec : null;
		}

		/// <summary>
		/// 企業名前を取得.
		/// </summary>
		/// <returns>The capitalized building spec company name.</returns>
		/// <param name="campanyId">Campany identifier.</param>
		public string GetCapitalizedBuildingSpecCompanyName (int campanyId)
		{
			// Searches the building list by company ID rather than using a dictionary, and takes
			// the first entry found; no match gives an empty string.
			TownInstitutionSpec spec = capitalizedBuildingSpec.Find(i => i.CompanyId == campanyId);
			if( spec != null ){ 		
				return spec.CompanyName;
			}
			return string.Empty;
		}
		/// <summary>
		///企業ＩＤをデザインでのIDに変換する.
		/// </summary>
		/// <returns>The capitalized building design identifier.</returns>
		/// <param name="companyId">Company identifier.</param>
		public string GetCapitalizedBuildingDesignId(int companyId)
		{
			CompanySpec spec = GetCapitalizedCompanySpec(companyId);
			// An unknown company gives an empty string.
			return spec != null? spec.Image : string.Empty;
		}

		/// <summary>
		/// 建設完了価格.
		/// </summary>
		/// <returns>The complete price.</returns>
		/// <param name="remain_sec">残り秒数.</param>
		public int GetBuildCompletePrice(long remain_sec)
		{
			// The shared price list is re-sorted ascending by BaseSecond on every call, which also
			// leaves it in that order for any other reader.
			buildCompletePriceSpec.Sort (delegate(BuildCompletePriceSpec x, BuildCompletePriceSpec y) {
				if (x.BaseSecond < y.BaseSecond) {
					return -1;
				} else if (x.BaseSecond > y.BaseSecond) {
					return 1;
				}
				return 0;
			});
			int max = buildCompletePriceSpec.Count - 1;
			int index = 0;
			// 要素が足りない場合は 0
			if (max <= 0) {
				// With fewer than two points there is no segment to interpolate, so the price is
				// 0.
				return 0;
			}
			// 現在のindexを取得
			for (index = 0; index < max; index++) {
				// Stops at the first point whose next neighbour lies beyond remain_sec; if there
				// is no such point, index ends at max.
				if (remain_sec < buildCompletePriceSpec [index + 1].BaseSecond) {
					break;
				}
			}
			if (index > max) {
				index = max;
			}

			if (index <= 0) {
				// Times before the second point use the first segment, even when they are below
				// the first point's BaseSecond.
				return CalcCompletePrice (remain_sec, buildCompletePriceSpec [0].Price, buildCompletePriceSpec [0],
					buildCompletePriceSpec [1]);
			} else if (index < max) {
				return CalcCompletePrice (remain_sec, buildCompletePriceSpec [index].Price, buildCompletePriceSpec [index],
					buildCompletePriceSpec [index + 1]);
			}
			// At or past the last point, the final segment is extended. With points (0 s, 0),
			// (3600 s, 100) and (7200 s, 150) and 9000 s left, index reaches 2 and the price is
			// 100 plus 5400 / 72, that is 175.
			return CalcCompletePrice (remain_sec, buildCompletePriceSpec [max - 1].Price, buildCompletePriceSpec [max - 1],
				buildCompletePriceSpec [max]);
		}

		/// <summary>
		/// 建設完了価格の計算.
		/// </summary>
		/// <returns>The complete price.</returns>
		/// <param name="remainSec">Remain sec.</param>
		/// <param name="basePrice">Base price.</param>
		/// <param name="preBuild">Pre build.</param>
		/// <param name="nextBuild">Next build.</param>
		private int CalcCompletePrice (long remainSec, long basePrice,
			BuildCompletePriceSpec preBuild, BuildCompletePriceSpec nextBuild)
		{
			long	preSeconds	= preBuild.BaseSecond;
			long	nextSeconds	= nextBuild.BaseSecond;
			int		prePrice	= preBuild.Price;
			int		nextPrice	= nextBuild.Price;
			// The remaining time and the segment are both shifted so that the segment starts at
			// zero.
			remainSec	-= preSeconds;
			nextSeconds	-= preSeconds;
			nextPrice	-= prePrice;
			// Linear interpolation, where nextSeconds / nextPrice is the number of seconds per
			// price unit. On the segment from (0 s, 0) to (3600 s, 100), 1800 s gives 1800 / 36 =
			// 50.
			double	price	= remainSec / ((double)nextSeconds / (double)nextPrice) + basePrice;

			// The result is truncated to int; anything below 1, including negative results,
			// becomes 0.
			return price >= 1 ? (int)price : 0;
		}

		/// <summary>
		/// 相性効果施設紐づけスペックリスト取得.
		/// </summary>
		/// <returns>相性効果施設紐づけスペックリスト.</returns>
		/// <param name="companyId">企業ID.</param>
		public List<TownInstitutionCompatibilitySpec> GetTownInstitutionCompatibilitySpecList(int companyId)
		{
			// Matches the company on either side of a pairing; FindAll yields an empty list when
			// nothing matches.
			List<TownInstitutionCompatibilitySpec> ret = townInstitutionCompatibilitySpec.FindAll(x => x.CompanyId == companyId || x.TargetCompanyId == companyId);
			if (ret == null) {
				ret = new List<TownInstitutionCompatibilitySpec>();
			}
			return ret;
		}

		#endregion

		#region エフェクトイベントテキストスペック

		/// <summary>
		/// エフェクトイベントエフェクトIDからエフェクトイベントテキストを取得する.
		/// </summary>
		/// <returns>エフェクトイベントテキスト．</returns>
		/// <param name="eventEffectId">エフェクトイベントエフェクトID.</param>
		public EffectEventTextSpec GetEffectEventTextSpec(int eventEffectId)
		{
			// First entry with the effect ID, or null.
			return effectEventTextSpec.Find(x => x.EventEffectId == eventEffectId);
		}

		#endregion

        #region フライトオブジェクトスペック

		/// <summary>
		/// フライトオブジェクトスペックリストを取得する.
		/// </summary>
		/// <returns>フライトオブジェクトスペックリスト.</returns>
		public List<FlightObjectSpec> GetFlightObjectSpecList()
		{
			return flightObjectSpec;
		}

		/// <summary>
		/// フライトオブジェクト 画像展開用スペックリストを取得
		/// </summary>
		/// <returns>画像展開用スペックリスト.</returns>
		/// <param name="objectId">フライトオブジェクトID.</param>
		public List<FlightObjectSpriteSpec> GetFlightObjectSpriteSpecList(long objectId)
		{
			// All sprite entries for one object ID, in list order.
			return flightObjectSpriteSpec.FindAll(x => x.ObjectId == objectId);
		}
        #endregion

        #region 超プレイヤーカード用モデル選択テーブル

		/// <summary>
		/// スペシャルなプレイヤーカード用モデル選択テーブル.
		/// </summary>
		/// <returns>スペシャルプレイヤーカード用モデルデータ</returns>
		/// <param name="pType">P type.</param>
		/// <param name="spType">Sp type.</param>
		/// <param name="pKind">P kind.</param>
		public SpecialNowprintingCardSpec GetSpecialNowprintingCardSpec(int pType , int spType, int pKind)
		{
			SpecialNowprintingCardSpec spec = null;
			int position = 0;
			// The list supplies only a count of positions. Each position 0, 1, 2 and so on is
			// looked up together with pType in the two-key table.
			foreach (SpecialNowprintingCardSpec n in spNowprintingCardSpec) {
				spec = spNowprintingCardSpecDic.TryGetValue (position, pType, out spec) ? spec : null;
				// Stops at the first position whose entry also matches both the SP player type and
				// the player kind.
				if (spec != null && spec.SpPlayerType == spType && spec.PlayerKind == pKind) {
					break;
				}
				position++;
			}
			return spec;
		}
		#endregion

        #region 記念碑スペック

		/// <summary>
		/// 記念碑スペック取得.
		/// </summary>
		/// <returns>記念碑情報.</returns>
		public MonumentInfoSpec GetMonumentInfoSpecList(int monumentType)
		{
			// Only the first entry of the given monument type is returned; null when none exists.
			List<MonumentInfoSpec> monumentSpec = monumentInfoSpec.FindAll (x => x.MonumentType == monumentType);
			if (monumentSpec.Count == 0) {
				return null;
			}
			return monumentSpec[0];
		}
		#endregion
	}
}
