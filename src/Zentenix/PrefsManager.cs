/*
 * Persists user settings in Unity PlayerPrefs through a singleton component. Most properties read
 * and write PlayerPrefs directly on each access, while the asset version, the position filter, the
 * HTTP error index and the sort tables are cached in fields or dictionaries. Start must run before
 * the cached members are reliable: it clears the two home-town keys, loads the asset version and
 * error index, preloads the player-list, score and team-rank sort entries, and then sets
 * IsStarted. The sort getters and setters work on those caches and write PlayerPrefs only when a
 * value changes. HTTP errors are kept as a ten-slot ring of tab-separated strings, and the save,
 * load and clear methods share the ring position through HttpErrorIndex.
 */
namespace Zentenix
{
	using System.Collections.Generic;
	using Zentenix.ProtocolService.Param;
	using UnityEngine;

	public class PrefsManager : MonoBehaviourSingleton<PrefsManager>
	{
		public bool IsStarted { get; private set; }

		private const string KeyQuality = "Quality";

		// 選手一覧の整列を保存するKey
		private const string KeySelectPlayerSort = "SelectPlayerSort";
		// 選手一覧の投手・野手フィルタを保存するKey
		private const string KeySelectPlayerPositionCheck = "SelectPlayerPositionCheck";
		// 個人成績表示の整列を保存するKey
		private const string KeyPlayerScoreSort = "PlayerScoreSort";
		// 団体成績表示の整列を保存するKey
		private const string KeyTeamScoreSort = "TeamScoreSort";
		// 能力総合ランキング表示の整列を保存するKey
		private const string KeyTeamRankSort = "TeamRankSort";
		// パーツ名称：打撃
		private const string KeyBattingScore = "Batting";
		// パーツ名称：投手
		private const string KeyPitchingScore = "Pitching";
		// パーツ名称：守備
		private const string KeyDefenseScore = "Defense";
		// チーム全体のアナウンスの送り手名称にプレイヤーネームを使用するかどうか
		private const string KeyBaseballPlayerName = "BaseballPlayerName";
		// 野球の試合速度
		private const string KeyBaseballGameSpeedIndex = "KeyBaseballGameSpeedIndex";
		// お客様コード
		private const string KeyCustomerCode = "CustomerCode";
		// ITEMコード
		private const string KeyItemCode = "ItemCode";
		// アセットバンドルバージョン
		private const string KeyAssetVersion = "AssetVersion";

		// 個人成績表示の成績タイプ数
		private const int keyTypeNum = 2;

		// 選手の種別の数
		private const int playerTypeNum = 2;
				
		// 品質設定
		private const string KeyGraphicsQuality = "GraphicsQuality";
		private const string KeyTargetFrameRate3D = "TargetFrameRate3D";
		private const string KeyTargetFrameRateMenu = "TargetFrameRateMenu";

		// HTTP エラー情報を保存する
		private const string KeyHttpErrorIndex = "HttpErrorIndex";
		/// <summary>
		/// Each error is stored under this prefix plus a slot number from 1 to HttpErrorMaxIndex,
		/// e.g. HttpErrorInfo3.
		/// </summary>
		private const string KeyHttpErrorInfo = "HttpErrorInfo";
		private const int HttpErrorMaxIndex = 10;

		// ドリスカ マルチメガネ 確認を省略する
		private const string KeyDreamScoutGlassesConfirm = "KeyDreamScoutGlassesConfirm";
		// 特殊練習 ドリンク確認を省略する
		private const string KeyTrainingCampProteinConfirm = "KeyTrainingCampProteinConfirm";
		// 不適切な文言を含む場合通知を送らない
		private const string KeyMessageFilter = "KeyMessageFilter";

		/// <summary>
		/// Cached copy of the stored asset version, filled in Start; the property compares against
		/// it to skip redundant writes.
		/// </summary>
		[SerializeField]
		string _AssetVersion;

		/// <summary>
		/// Start deletes this key and KeyHomeTownSceneChangeActiveRoot on every launch, so both
		/// flags revert to their getter defaults (false and true) each session.
		/// </summary>
		public string KeyHomeTownSceneChangeActiveCamera = "KeyHomeTownSceneChangeActiveCamera";
		[SerializeField]
		bool	_HomeTownSceneChangeActiveCamera;
		public string KeyHomeTownSceneChangeActiveRoot = "KeyHomeTownSceneChangeActiveRoot";
		bool	_HomeTownSceneChangeActiveRoot;
		/// <summary>
		/// Cached filter value; Start loads it from PlayerPrefs, and the property writes back only
		/// on change.
		/// </summary>
		[SerializeField]
		bool	_SelectPlayerPositionCheck;

		public string KeyWebViewNoMore = "WebViewNoMore";
		public string KeyWebViewInformationConfirmTime = "WebViewInformationConfirmTime";

		public string KeyOwnerGuildChatAutoUpdate = "OwnerGuildChatAutoUpdate";
		public string KeyGvgAutoUpdate = "GvgAutoUpdate";

		/// <summary>
		/// Slot number of the most recently saved HTTP error, 1..HttpErrorMaxIndex, or 0 when none
		/// has been saved since the last clear.
		/// </summary>
		int _HttpErrorIndex;

		// 選手一覧整列情報
		Dictionary<string, int> SelectPlayerSortPrefs = new Dictionary<string, int>();

		/// <summary>
		/// Cache of personal score, team score and team rank sort values, keyed by their
		/// PlayerPrefs key; Start fills it with -1 for keys that were never saved.
		/// </summary>
		Dictionary<string, int> ScoreSortPrefs = new Dictionary<string, int>();

		/// <summary>
		/// Gets one entry per personal score key added in Start, and is set true once SetScoreSort
		/// stores that type.
		/// </summary>
		List<bool> PlayerDefaultFlagList = new List<bool>();

		List<bool> TeamDefaultFlagList = new List<bool>();

		/// <summary>
		/// Team rank order is packed four categories per key, so five keys hold the 17 categories:
		/// Part1..Part4 hold four each, and Part5 holds the last one.
		/// </summary>
		List<string> KeyTeamRankPart = new List<string>() { "Part1", "Part2", "Part3", "Part4", "Part5" };


		[SerializeField]
		public string Quality
		{
			get
			{
				return PlayerPrefs.GetString(KeyQuality, "Good");
			}
			set
			{
				PlayerPrefs.SetString(KeyQuality, value);
				// Flushed at once, as are CustomerCode and ItemCode; the other setters leave their
				// writes pending until Save or DeleteHomeTown flushes them.
				PlayerPrefs.Save();
			}
		}

		[SerializeField]
		public string CustomerCode
		{
			get
			{
				// Returns null when the code has never been stored or has been cleared.
				return PlayerPrefs.GetString(KeyCustomerCode, null);
			}
			set
			{
				// Null or empty clears the stored key instead of saving an empty string.
				if (string.IsNullOrEmpty(value))
				{
					PlayerPrefs.DeleteKey(KeyCustomerCode);
				}
				else
				{
					PlayerPrefs.SetString(KeyCustomerCode, value);
				}
				PlayerPrefs.Save();
			}
		}

		[SerializeField]
		public string ItemCode
		{
			get
			{
				return PlayerPrefs.GetString(KeyItemCode, null);
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					PlayerPrefs.DeleteKey(KeyItemCode);
				}
				else
				{
					PlayerPrefs.SetString(KeyItemCode, value);
				}
				PlayerPrefs.Save();
			}
		}

		public string AssetVersion
		{
			get
			{
				return _AssetVersion;
			}
			set
			{
				// Writes only on change and does not flush. Empty or null deletes the key, and
				// Start then reloads it as an empty string.
				if (_AssetVersion != value)
				{
					_AssetVersion = value;
					if (string.IsNullOrEmpty(value))
					{
						PlayerPrefs.DeleteKey(KeyAssetVersion);
					}
					else
					{
						PlayerPrefs.SetString(KeyAssetVersion, value);
					}
				}
			}
		}

		public bool BaseballPlayerName
		{
			get
			{
				// Stored as 1/0; an unset key defaults to 1, so this reads true until it is set
				// false.
				return PlayerPrefs.GetInt(KeyBaseballPlayerName, 1) == 1;
			}
			set
			{
				PlayerPrefs.SetInt(KeyBaseballPlayerName, value ? 1 : 0);
			}
		}

		/// <summary>
		/// 試合速度を保存
		/// </summary>
		public int BaseballGameSpeedIndex
		{
			get
			{
				return PlayerPrefs.GetInt(KeyBaseballGameSpeedIndex, 0);
			}
			set
			{
				PlayerPrefs.SetInt(KeyBaseballGameSpeedIndex, value);
			}
		}

		/// <summary>
		/// 野手・投手選択情報
		/// </summary>
		public bool SelectPlayerPositionCheck
		{
			get
			{
				return _SelectPlayerPositionCheck;
			}
			set
			{
				// Skipping equal values avoids a redundant write; Start relies on this setter to
				// sync the field with the stored value.
				if (_SelectPlayerPositionCheck != value)
				{
					_SelectPlayerPositionCheck = value;
					PlayerPrefs.SetInt(KeySelectPlayerPositionCheck, _SelectPlayerPositionCheck ? 1 : 0);
				}
			}
		}

		/// <summary>
		/// ホームタウンに戻る際にカメラを0にするかどうかの選択したか
		/// </summary>
		public bool HomeTownSceneChangeActiveCamera
		{
			get
			{
				// Defaults to false, and Start deletes the key, so a value set here lasts only
				// until the next launch.
				return PlayerPrefs.GetInt(KeyHomeTownSceneChangeActiveCamera, 0) == 1;
			}
			set
			{
				PlayerPrefs.SetInt(KeyHomeTownSceneChangeActiveCamera, value ? 1 : 0);
			}
		}

		/// <summary>
		/// ホームタウンに戻る際に前一覧を削除するかどうかの選択したか
		/// </summary>
		public bool HomeTownSceneChangeActiveRoot
		{
			get
			{
				// Defaults to true and, like the camera flag, is cleared by Start on each launch.
				return PlayerPrefs.GetInt(KeyHomeTownSceneChangeActiveRoot, 1) == 1;
			}
			set
			{
				PlayerPrefs.SetInt(KeyHomeTownSceneChangeActiveRoot, value ? 1 : 0);
			}
		}

		/// <summary>
		/// 品質設定
		/// </summary>
		public int GraphicsQuality
		{
			get
			{
				return PlayerPrefs.GetInt(KeyGraphicsQuality, 0);
			}
			set
			{
				PlayerPrefs.SetInt(KeyGraphicsQuality, value);
			}
		}

		/// <summary>
		/// 3Dシーン後のフレームレート設定
		/// </summary>
		public int TargetFrameRate3D
		{
			get
			{
				// When nothing is stored, returns whatever Application.targetFrameRate is at the
				// moment of the read.
				return PlayerPrefs.GetInt(KeyTargetFrameRate3D, Application.targetFrameRate);
			}
			set
			{
				PlayerPrefs.SetInt(KeyTargetFrameRate3D, value);
			}
		}

		/// <summary>
		/// メニュー画面後のフレームレート設定
		/// </summary>
		public int TargetFrameRateMenu
		{
			get
			{
				return PlayerPrefs.GetInt(KeyTargetFrameRateMenu, Application.targetFrameRate);
			}
			set
			{
				PlayerPrefs.SetInt(KeyTargetFrameRateMenu, value);
			}
		}

		/// <summary>
		/// WebView のポップアップ表示
		/// </summary>
		[SerializeField]
		public bool WebViewNoMore
		{
			get
			{
				return PlayerPrefs.GetInt(KeyWebViewNoMore, 0) == 1;
			}
			set
			{
				PlayerPrefs.SetInt(KeyWebViewNoMore, value ? 1 : 0);
			}
		}

		/// <summary>
		/// WebView のポップアップ表示
		/// </summary>
		[SerializeField]
		public string WebViewInformationConfirmTime
		{
			get
			{
				return PlayerPrefs.GetString(KeyWebViewInformationConfirmTime, string.Empty);
			}
			set
			{
				PlayerPrefs.SetString(KeyWebViewInformationConfirmTime, value);
			}
		}

		/// <summary>
		/// HTTP エラーの情報 NO
		/// </summary>
		public int HttpErrorIndex
		{
			get
			{
				return _HttpErrorIndex;
			}
			set
			{
				// SaveHttpError advances the index through this setter, so the stored ring
				// position stays in step with the cache.
				if (_HttpErrorIndex != value)
				{
					_HttpErrorIndex = value;
					PlayerPrefs.SetInt(KeyHttpErrorIndex, _HttpErrorIndex);
				}
			}
		}

		/// <summary>
		/// 自動更新を有効にする（オーナー派）
		/// </summary>
		[SerializeField]
		public bool OwnerGuildChatAutoUpdate
		{
			get
			{
				return PlayerPrefs.GetInt(KeyOwnerGuildChatAutoUpdate, 0) == 1;
			}
			set
			{
				PlayerPrefs.SetInt(KeyOwnerGuildChatAutoUpdate, value ? 1 : 0);
			}
		}

		/// <summary>
		/// 自動更新を有効にする（GVG）
		/// </summary>
		[SerializeField]
		public bool GvgAutoUpdate
		{
			get
			{
				return PlayerPrefs.GetInt(KeyGvgAutoUpdate, 1) == 1;
			}
			set
			{
				PlayerPrefs.SetInt(KeyGvgAutoUpdate, value ? 1 : 0);
			}
		}


		/// <summary>
		/// ドリスカ マルチメガネ 確認を省略する か
		/// </summary>
		public bool DreamScoutGlassesConfirm
		{
			get
			{
				return PlayerPrefs.GetInt(KeyDreamScoutGlassesConfirm, 1) == 1;
			}
			set
			{
				PlayerPrefs.SetInt(KeyDreamScoutGlassesConfirm, value ? 1 : 0);
			}
		}

		/// <summary>
		/// 特殊練習 ドリンク確認を省略する
		/// </summary>
		public bool TrainingCampProteinConfirm
		{
			get
			{
				return PlayerPrefs.GetInt(KeyTrainingCampProteinConfirm, 1) == 1;
			}
			set
			{
				PlayerPrefs.SetInt(KeyTrainingCampProteinConfirm, value ? 1 : 0);
			}
		}
		/// <summary>
		/// 不適切な文言を含む場合通知を送らない
		/// </summary>
		public bool MessageFilterEnabled
		{
			get
			{
				return PlayerPrefs.GetInt(KeyMessageFilter, 0) == 1;
			}
			set
			{
				PlayerPrefs.SetInt(KeyMessageFilter, value ? 1 : 0);
			}
		}
		/// <summary>
		/// Unity calls this once before the first frame update; the caches it builds feed the sort
		/// getters and setters, and IsStarted signals when they are ready.
		/// </summary>
		void Start()
		{
			// Clearing these keys on each launch makes the two home-town flags session-only.
			PlayerPrefs.DeleteKey(KeyHomeTownSceneChangeActiveCamera);
			PlayerPrefs.DeleteKey(KeyHomeTownSceneChangeActiveRoot);

			_AssetVersion = PlayerPrefs.GetString(KeyAssetVersion, string.Empty);

			// 選手一覧整列
			string key = string.Empty;
			// One pass per ListType name. Keys are built as prefix + keyType + '_' + panelType +
			// '_' + playerType, e.g. keyType 1, panel 0 and player 2 give SelectPlayerSort1_0_2.
			int panelTypeNum = System.Enum.GetNames(typeof(SelectPlayerListPanel.ListType)).Length;
			for (int panelType = 0; panelType < panelTypeNum; panelType++)
			{
				for (int keyType = 1; keyType <= keyTypeNum; keyType++)
				{
					for (int playerType = 1; playerType <= playerTypeNum; playerType++)
					{
						key = KeySelectPlayerSort + keyType + "_" + panelType + "_" + playerType;
						// The check keeps Add from throwing on a key the cache already holds.
						if (SelectPlayerSortPrefs.ContainsKey(key))
						{
							continue;
						}

						// -1 marks a sort that was never saved.
						SelectPlayerSortPrefs.Add(key, PlayerPrefs.GetInt(key, -1));
					}
				}
			}
			// Goes through the setter, which updates the field and rewrites the key only if the
			// stored value differs from the serialized field.
			SelectPlayerPositionCheck = (PlayerPrefs.GetInt(KeySelectPlayerPositionCheck, 0) == 0) ? false : true;

			// 個人成績表示
			PlayerDefaultFlagList = new List<bool>();
			// Each flag list gets one false for each score key newly added below, in Part order
			// 0..2.
			TeamDefaultFlagList = new List<bool>();
			// Parts 0..2 are passed to CreateTypeKey; any value it does not map yields an empty
			// suffix, so the bare prefix becomes the key.
			int partNum = 3;
			for (int Part = 0; Part < partNum; Part++)
			{
				key = KeyPlayerScoreSort + CreateTypeKey(Part);
				if (ScoreSortPrefs.ContainsKey(key))
				{
					continue;
				}

				ScoreSortPrefs.Add(key, PlayerPrefs.GetInt(key, -1));
				PlayerDefaultFlagList.Add(false);
			}
			for (int Part = 0; Part < partNum; Part++)
			{
				key = KeyTeamScoreSort + CreateTypeKey(Part);
				if (ScoreSortPrefs.ContainsKey(key))
				{
					continue;
				}

				ScoreSortPrefs.Add(key, PlayerPrefs.GetInt(key, -1));
				TeamDefaultFlagList.Add(false);
			}
			// 能力総合ランキング表示
			int partIndex = 0;
			// Walks the 17 categories four per key: partIndex advances after i = 3, 7, 11 and 15,
			// so Part1..Part5 are each loaded once and Part5 covers only i = 16.
			for (int i = 0; i < 17; i++)
			{
				key = KeyTeamRankSort + KeyTeamRankPart[partIndex];
				if (ScoreSortPrefs.ContainsKey(key))
				{
					// Even when the key is already cached, partIndex must still advance so later
					// iterations reach the next key.
					if (((i + 1) % 4) == 0)
					{
						partIndex++;
					}

					if (partIndex >= KeyTeamRankPart.Count)
					{
						break;
					}
					continue;
				}
				else
				{
					ScoreSortPrefs.Add(key, PlayerPrefs.GetInt(key, -1));
					if (((i + 1) % 4) == 0)
					{
						partIndex++;
					}

					if (partIndex >= KeyTeamRankPart.Count)
					{
						break;
					}
				}
			}
			// Restores the ring position so the next SaveHttpError continues after the last slot
			// written.
			_HttpErrorIndex = PlayerPrefs.GetInt(KeyHttpErrorIndex, 0);

			IsStarted = true;
		}



		/// <summary>
		/// Flushes all pending PlayerPrefs writes, including those from setters that do not save
		/// themselves.
		/// </summary>
		public void Save()
		{
			PlayerPrefs.Save();
		}


		/// <summary>
		/// 整列情報の返却
		/// </summary>
		/// <param name="panelType">パネル種別</param>
		/// <param name="isFieldPlayers">フィールド選手か</param>
		/// <param name="keyType">キータイプ</param>
		public int GetSelectPlayerSort(int panelType, bool isFieldPlayers, int keyType)
		{
			// Field players map to player type 1 and others to 2, matching the keys preloaded in
			// Start.
			int PlayerType = 1;
			if (!isFieldPlayers)
			{
				PlayerType = 2;
			}

			string key = KeySelectPlayerSort + keyType + "_" + panelType + "_" + PlayerType;
			if (SelectPlayerSortPrefs.ContainsKey(key))
			{
				return SelectPlayerSortPrefs[key];
			}
			else
			{
				// Keys outside the ranges preloaded in Start are loaded lazily here, with 0 rather
				// than -1 as the unset default.
				SelectPlayerSortPrefs.Add(key, PlayerPrefs.GetInt(key, 0));
				return SelectPlayerSortPrefs[key];
			}
		}


		/// <summary>
		/// 整列情報の保存
		/// </summary>
		/// <param name="panelType">パネル種別</param>
		/// <param name="isFieldPlayers">フィールド選手か</param>
		/// <param name="keyType">キータイプ</param>
		/// <param name="param">パラメータ</param>
		public void SetSelectPlayerSort(int panelType, bool isFieldPlayers, int keyType, int param)
		{
			int PlayerType = 1;
			if (!isFieldPlayers)
			{
				PlayerType = 2;
			}
			string key = KeySelectPlayerSort + keyType + "_" + panelType + "_" + PlayerType;

			// The key must already be cached, by Start or GetSelectPlayerSort, or the dictionary
			// indexer throws KeyNotFoundException. The value is written only when it changes.
			if (param != SelectPlayerSortPrefs[key])
			{
				SelectPlayerSortPrefs[key] = param;

				PlayerPrefs.SetInt(key, param);
			}
		}



		/// <summary>
		/// キー名作成
		/// </summary>
		private string CreateTypeKey(int type)
		{
			// Maps a PlayerType value to its key suffix; unmatched values give an empty suffix.
			switch (type)
			{
				case (int)SelectPlayerManageList.PlayerType.Batting:
					return KeyBattingScore;
				case (int)SelectPlayerManageList.PlayerType.Pitching:
					return KeyPitchingScore;
				case (int)SelectPlayerManageList.PlayerType.Defense:
					return KeyDefenseScore;
				default:
					return string.Empty;
			}
		}


		/// <summary>
		/// 個人成績表示整列情報の返却
		/// </summary>
		/// <param name="type">種別</param>
		public int GetScoreSort(int type, int scoreType)
		{
			// scoreType 1 selects personal score keys, and any other value selects team score
			// keys.
			string key = (scoreType == 1) ? KeyPlayerScoreSort + CreateTypeKey(type) : KeyTeamScoreSort + CreateTypeKey(type);
			if (ScoreSortPrefs.ContainsKey(key))
			{
				return ScoreSortPrefs[key];
			}
			else
			{
				// Keys that were never cached return 0; keys cached by Start but never saved
				// return -1.
				return 0;
			}
		}

		/// <summary>
		/// 個人成績表示整列情報の保存
		/// </summary>
		/// <param name="parameter">パラメータ</param>
		/// <param name="sort">整列</param>
		/// <param name="type">種別</param>
		public void SetScoreSort(int parameter, int sort, int type, int scoreType, int def = 1)
		{
			string key = (scoreType == 1) ? KeyPlayerScoreSort + CreateTypeKey(type) : KeyTeamScoreSort + CreateTypeKey(type);
			// Packs the three values into one int, e.g. def 1, parameter 5 and sort 2 give 10502.
			int digit = CreateDigit(parameter, sort, def);

			// A flag is set only when the type index lies within the list and scoreType is 1 or 2.
			if (scoreType == 1 && PlayerDefaultFlagList.Count > type)
			{
				PlayerDefaultFlagList[type] = true;
			}

			if (scoreType == 2 && TeamDefaultFlagList.Count > type)
			{
				TeamDefaultFlagList[type] = true;
			}

			// Uncached keys are ignored, and the write happens only when the packed value differs.
			if (ScoreSortPrefs.ContainsKey(key) && digit != ScoreSortPrefs[key])
			{
				ScoreSortPrefs[key] = digit;
				PlayerPrefs.SetInt(key, digit);
			}
		}

		private int CreateDigit(int parameter, int sort, int def = 1)
		{
			int digit = 0;

			// Sort and parameter take two decimal digits each, with def above them; values of 100
			// or more spill into the next field.
			digit = 10000 * def + parameter * 100 + sort;

			return digit;
		}

		/// <summary>
		/// Inverse of CreateDigit: 10502 gives sort 2, parameter 5 and setting 1.
		/// </summary>
		public static void AnalysisPlayerScoreDigit(int value, out int parameter, out int sort, out int setting)
		{
			int tmp = value;
			sort = tmp % 100;
			tmp -= sort;
			tmp = tmp / 100;
			parameter = tmp % 100;
			setting = tmp / 100;
		}



		/// <summary>
		/// 能力総合ランキング整列情報の保存
		/// </summary>
		/// <param name="customList">並び順</param>
		public void SetTeamRankDataCustom(List<TeamRankingValue.RankingDataCategory> customList)
		{
			int partIndex = 0;
			int digit = 0;

			string key = KeyTeamRankSort + KeyTeamRankPart[0];

			// customList needs at least 17 entries. Category i goes into base-100 digit i % 4,
			// e.g. codes 3, 1, 2, 5 pack as 3 + 1*100 + 2*10000 + 5*1000000 = 5020103. After every
			// fourth entry, and after i = 16, the packed value is stored and the next Part key
			// begins.
			for (int i = 0; i < 17; i++)
			{

				digit += (int)(customList[i]) * (int)System.Math.Pow(100, (i % 4));

				if (((i + 1) % 4) == 0 || i == 16)
				{
					ScoreSortPrefs[key] = digit;
					PlayerPrefs.SetInt(key, digit);

					partIndex++;
					digit = 0;

					if (partIndex >= KeyTeamRankPart.Count)
					{
						break;
					}
					key = KeyTeamRankSort + KeyTeamRankPart[partIndex];
				}

			}
		}

		/// <summary>
		/// 能力総合ランキング整列情報の返却
		/// </summary>
		public List<TeamRankingValue.RankingDataCategory> GetTeamRankDataCustom()
		{
			List<TeamRankingValue.RankingDataCategory> customList = new List<TeamRankingValue.RankingDataCategory>();

			int partIndex = 0;
			string key = KeyTeamRankSort + KeyTeamRankPart[0];

			// A missing or negative Part1 value means no custom order was saved, so an empty list
			// is returned.
			if (!ScoreSortPrefs.ContainsKey(key) || ScoreSortPrefs[key] < 0)
			{
				return customList;
			}

			int digit = ScoreSortPrefs[key];

			for (int i = 0; i < 17; i++)
			{
				// Reads the lowest two digits first, matching the packing order, so 5020103 yields
				// 3, 1, 2, 5.
				int categoryCode = digit % 100;
				customList.Add((TeamRankingValue.RankingDataCategory)categoryCode);

				digit -= categoryCode;
				digit = digit / 100;

				if (((i + 1) % 4) == 0)
				{
					partIndex++;
					if (partIndex >= KeyTeamRankPart.Count)
					{
						break;
					}
					key = KeyTeamRankSort + KeyTeamRankPart[partIndex];
					// Part2..Part5 are read straight from the cache, which Start populates.
					digit = ScoreSortPrefs[key];
				}
			}

			return customList;
		}

		/// <summary>
		/// Only flushes PlayerPrefs; the home-town keys themselves are deleted in Start.
		/// </summary>
		public void DeleteHomeTown()
		{
			PlayerPrefs.Save();
		}


		public void SaveHttpError(int errorCode, string message)
		{
			string dateTime = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
			// -1 is stored when no ApplicationCore instance exists.
			int connectType = -1;
			if (MonoBehaviourSingleton<ApplicationCore>.IsExist)
			{
				connectType = MonoBehaviourSingleton<ApplicationCore>.Instance.GetNetworkConnectionType();
			}

			// Tab-separated date, code, connection type and message. LoadHttpError splits on tabs
			// into at most four parts, so tabs inside the message survive.
			string s = string.Format("{0}\t{1}\t{2}\t{3}",
				dateTime,
				errorCode,
				connectType,
				message);

			// Picks the next ring slot in 1..10: index 0 gives 1, 3 gives 4, and 10 wraps to 1,
			// overwriting the oldest entry.
			int nextIndex = (HttpErrorIndex % HttpErrorMaxIndex) + 1;


			PlayerPrefs.SetString(KeyHttpErrorInfo + nextIndex, s);
			HttpErrorIndex = nextIndex;
		}

		public HttpError LoadHttpError(int index)
		{
			// Valid slots are 1..HttpErrorMaxIndex; 0 means no entry.
			if (index == 0 || index > HttpErrorMaxIndex)
			{
				return null;
			}

			var s = PlayerPrefs.GetString(KeyHttpErrorInfo + index, string.Empty);
			if (string.IsNullOrEmpty(s))
			{
				return null;
			}

			var token = s.Split(new char[] { '\t' }, 4);
			if (token.Length < 3)
			{
				return null;
			}

			int errorCode;
			if (!int.TryParse(token[1], out errorCode))
			{
				return null;
			}

			// Three parts is the older record format without a connection type, read with -1 in
			// its place.
			if (token.Length == 3)
			{
				// connectTypeが無い古いデータ
				int connectType = -1;
				return new HttpError { dateTime = token[0], errorCode = errorCode, connectType = connectType, message = token[2] };
			}

			int connectTypeOfError;
			if (!int.TryParse(token[2], out connectTypeOfError))
			{
				return null;
			}

			return new HttpError { dateTime = token[0], errorCode = errorCode, connectType = connectTypeOfError, message = token[3] };
		}

		public List<HttpError> LoadAllHttpError()
		{
			var list = new List<HttpError>();
			// The slot after the newest is the oldest, e.g. index 3 reads slots 4..10 and then
			// 1..3; empty slots are skipped.
			int lastIndex = (HttpErrorIndex % HttpErrorMaxIndex) + 1;

			// データは古い順に格納する
			for (int i = lastIndex; i <= HttpErrorMaxIndex; ++i)
			{
				var error = LoadHttpError(i);
				if (error != null)
				{
					list.Add(error);
				}
			}
			for (int i = 1; i < lastIndex; ++i)
			{
				var error = LoadHttpError(i);
				if (error != null)
				{
					list.Add(error);
				}
			}

			return list;
		}

		public void RemoveAllHttpError()
		{
			for (int i = 1; i <= HttpErrorMaxIndex; ++i)
			{
				PlayerPrefs.DeleteKey(KeyHttpErrorInfo + i);
			}
			PlayerPrefs.DeleteKey(KeyHttpErrorIndex);
			// The field is reset directly, because the setter would write the just-deleted index
			// key back into PlayerPrefs.
			_HttpErrorIndex = 0;
		}
	}
}
