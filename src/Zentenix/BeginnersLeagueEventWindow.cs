/*
 * Plays a run of secretary dialogue messages for a beginners league event, walking message
 * categories in the fixed order Goal, Entry, Succeed. Open unpacks an argument array (event type,
 * starting message type, progress response, sound id), and Setup hides the panel children and
 * images, fetches the select window from the parent scene manager and starts playback.
 * StartMessage picks the spec list of the current category, skipping categories that have none,
 * and OpenMessage builds a new AppUIEventPlayer for each spec, with wildcard values read from the
 * progress response. When a player starts closing, ToNextMessage moves on to the next spec or
 * category. During an Entry message the select window opens, and its answer sets the status this
 * window closes with.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using BeginnersLeagueEventType = Zentenix.Define.CommonDefine.BeginnersLeagueEventType;
using PresentType = Zentenix.Define.CommonDefine.PresentType;

namespace Zentenix
{
	public class BeginnersLeagueEventWindow : AppUIWindow
	{
		/// <summary>
		/// Result passed to Close; Invalid is an alias of None, so the two compare equal.
		/// </summary>
		public enum CloseStatus
		{
			None,
			End,
			OK,
			Cancel,
			Invalid = None,	// 選択なしで閉じた
		}

		private	BeginnersLeagueEventType				m_eventType;
		private	GetBeginnersLeagueProgress.Response		m_getBeginnersLeagueProgressResponse;

		/// <summary>
		/// Position in m_messageTypeList of the category now playing; once it reaches Count,
		/// StartMessage closes the window.
		/// </summary>
		private int										m_currentMessageTypeIndex;
		/// <summary>
		/// Position in m_currentBeginnersEventSpecList of the spec now shown; it is reset to 0
		/// whenever a new category starts.
		/// </summary>
		private int										m_currentEventSpecIndex;

		/// <summary>
		/// Playback order of categories. Open maps the requested starting type to its position
		/// here, so earlier categories are skipped: a starting type of Entry gives index 1, and
		/// Goal never plays.
		/// </summary>
		private List<BeginnersLeagueEvent.MessageType>	m_messageTypeList = new List<BeginnersLeagueEvent.MessageType>()
		{
			BeginnersLeagueEvent.MessageType.Goal,
			BeginnersLeagueEvent.MessageType.Entry,
			BeginnersLeagueEvent.MessageType.Succeed,
		};

		private GameObject									m_goBG;
		/// <summary>
		/// Event images keyed by ImageId from the image spec table; OpenMessage shows at most one
		/// of them, chosen by the spec's Imageid.
		/// </summary>
		private Dictionary<int, GameObject>					m_dicImage;

		private	BeginnersLeagueSelectWindow					m_selectWindow;
		private	AppUIEventPlayer							m_eventPlayer;
		private List<BeginnersLeagueEventSpec>				m_currentBeginnersEventSpecList;
		/// <summary>
		/// Status used when messages run out; Setup sets End, and the select window's answer
		/// changes it to OK or Cancel.
		/// </summary>
		private CloseStatus									m_closeStatus;

		/// <summary>
		/// Sound effect played once, when the first message finishes opening; -1 means no sound,
		/// and OnOpenMessage sets it back to -1 after playing.
		/// </summary>
		private int soundId = -1;

		public BeginnersLeagueEventWindow(AppUIControl parent, GameObject go)
			: base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
		}
		/// <summary>
		/// The current event player is disposed as well, because OpenMessage creates one player per
		/// spec.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			if (m_eventPlayer != null)
			{
				m_eventPlayer.Dispose();
				m_eventPlayer = null;
			}
		}
		/// <summary>
		/// Looks up one child object per image spec under the event panel; Dictionary.Add throws if
		/// two specs share an ImageId.
		/// </summary>
		public void InitializeUI()
		{
			m_goBG      = GetGameObjectFromPath("Panel_Secretary_Event/EventWindow");
			m_dicImage  = new Dictionary<int, GameObject>();

			GameObject	go;

			// メッセージ毎の画像を用意
			Dictionary<int, BeginnersLeagueEventImageSpec> dic = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBeginnersLeagueEventImageSpecDictionary();
			foreach (BeginnersLeagueEventImageSpec spec in dic.Values)
			{
				string	path	= "Panel_Secretary_Event/EventWindow/Panel/" + spec.ImageName;
					
				m_dicImage.Add(spec.ImageId, GetGameObjectFromPath(path));
			}
		}
		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}

		/// <summary>
		/// args must be an object[] holding the event type, the starting message type and the sound
		/// id as boxed ints, plus the progress response at index 2; a null array returns without
		/// opening.
		/// </summary>
		public override void Open(object args)
		{
			object[]	param = (object[])args;
			if (param == null)
			{
				return;
			}

			m_eventType					= (BeginnersLeagueEventType)(int)param[0];
			// FindIndex compares by integer value and returns -1 when the type is not in
			// m_messageTypeList.
			m_currentMessageTypeIndex	= m_messageTypeList.FindIndex(x => (int)x == (int)param[1]);
			m_getBeginnersLeagueProgressResponse	= param[2] as GetBeginnersLeagueProgress.Response;
			soundId = (int)param[3];
			Setup();
		}

		private void Setup()
		{
			m_currentEventSpecIndex = 0;

			// Buttonのオブジェクトを非表示にしておく
			for (int i = 0; i < m_goBG.transform.childCount; i++)
			{
				m_goBG.transform.GetChild(i).gameObject.SetActive(false);
			}
			// 画像は全て非表示にしておく
			foreach (GameObject image in m_dicImage.Values)
			{
				image.SetActive(false);
			}

			// 選択ウィンドウを取得
			BeginnersLeagueSceneManager sceneManager = (BeginnersLeagueSceneManager)ParentScene;
			if (sceneManager == null){
				return;
			}
			// The select window is fetched once and reused on later opens.
			if (m_selectWindow == null)
			{
				m_selectWindow = (BeginnersLeagueSelectWindow)sceneManager.GetWindow(BeginnersLeagueSceneManager.WindowType.Select);
			}

			// デフォルトの終了ステータスを設定
			m_closeStatus = CloseStatus.End;

			// 再生
			StartMessage();
		}

		/// <summary>
		/// Finds the next category that has specs and shows its first spec. A category whose list
		/// is null is skipped by recursion: if index 0 (Goal) has no list, it moves to 1 (Entry),
		/// and if Succeed at 2 has none either, the window closes with m_closeStatus.
		/// </summary>
		private void StartMessage()
		{
			// ロード中にメッセージテーブルがnullの場合があるため、チェック
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.GetBeginnersLeagueEventSpecList(m_eventType) == null)
			{
				Close(CloseStatus.End);
				return;
			}

			// まずは最後のメッセージかどうか
			if (m_messageTypeList.Count <= m_currentMessageTypeIndex)
			{
				Close(m_closeStatus);
				return;
			}

			// 開始条件のメッセージリストを取得
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.GetBeginnersLeagueEventSpecList(m_eventType, m_messageTypeList[m_currentMessageTypeIndex]) == null)
			{
				// メッセージ無し
				// 次のメッセージを出す
				m_currentMessageTypeIndex++;
				if (m_messageTypeList.Count > m_currentMessageTypeIndex){
					StartMessage();
				} else {
					Close(m_closeStatus);
				}
				return;
			}

			m_currentBeginnersEventSpecList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBeginnersLeagueEventSpecList(m_eventType, m_messageTypeList[m_currentMessageTypeIndex]);
			m_currentEventSpecIndex = 0;

			OpenMessage();
		}


		/// <summary>
		/// Shows the spec at m_currentEventSpecIndex in a new player and wires the player's open
		/// and close-start events back to this window.
		/// </summary>
		private void OpenMessage()
		{
			// メッセージリストから順番に表示を開始
			BeginnersLeagueEventSpec spec = m_currentBeginnersEventSpecList[m_currentEventSpecIndex];

			// オープン中の場合は強制的に閉じる
			if (m_eventPlayer != null)
			{
				m_eventPlayer.Dispose();
				m_eventPlayer = null;
			}

			// The previous player is disposed first, so only one player and its handlers stay
			// live.
			m_eventPlayer = new AppUIEventPlayer(this, MonoBehaviourSingleton<ApplicationModel>.Instance.prefabSimpleEventPlayer);

			// 現在の情報を記録し、宣言する場合のメッセージに変更しておく
			TextWildCard	v1 = (TextWildCard)629;
			string			v2 = GetTotalQuestNum();
			TextWildCard	t1 = TextWildCard.BEGINNER_REWARD_ITEM_NAME;
			string			t2 = GetTotalRewardItemName(0);
			TextWildCard	r1 = TextWildCard.BEGINNER_RANK;
			string			r2 = GetOwnerTeamRank();
			TextWildCard	n1 = TextWildCard.BEGINNER_TEAM;
			string			n2 = GetCurrentTeamName();
			TextWildCard	z1 = TextWildCard.BEGINNER_CONDITION;
			string			z2 = GetQuestCondition(0);
			TextWildCard	y1 = (TextWildCard)76;
			string			y2 = GetOwnerQuestCondition(0);
			TextWildCard	x1 = TextWildCard.ITEM_NAME;
			string			x2 = GetRewardItemName(0);
			TextWildCard	w1 = TextWildCard.BEGINNER_VICTORY_REWARD_ITEM_NAME;
			string			w2 = GetRewardItemName(0);
			TextWildCard	u1 = TextWildCard.BEGINNER_ITEM;
			string			u2 = GetPresentItemName(0);
			TextWildCard	s1 = TextWildCard.BEGINNER_RIVAL_RANK;
			string			s2 = GetCurrentTeamRank();

			// The collection initializer calls Add, so every key must be distinct or construction
			// throws.
			Dictionary<TextWildCard, string> messagesReplacement = new Dictionary<TextWildCard, string>()
			{
				{v1, v2},
				{t1, t2},
				{r1, r2},
				{n1, n2},
				{z1, z2},
				{y1, y2},
				{x1, x2},
				{w1, w2},
				{u1, u2},
				{s1, s2},
			};
			
			// Holds one entry per serif in the set, each entry the same dictionary instance; if
			// GetSerifSet returns null, the list stays empty.
			List<Dictionary<TextWildCard, string>>	wildCardsDicList	= new List<Dictionary<TextWildCard, string>>();
			
			SecretarySerifSet[] secretarySerifSet = TextSecretaryTable.GetSerifSet(spec.Selifid);
			if (secretarySerifSet != null)
			{
				foreach (SecretarySerifSet value in secretarySerifSet)
				{
					wildCardsDicList.Add(messagesReplacement);
				}
			}

			// Player arguments: serif id, per-serif replacements, and nulls for the random-text
			// flags and the text.
			object[]	args = new object[] { spec.Selifid, wildCardsDicList, /*randomTextIndexFlags*/null, /*text*/null };
			for (int i = 0; i < m_goBG.transform.childCount; i++)
			{
				m_goBG.transform.GetChild(i).gameObject.SetActive(false);
			}

			foreach (GameObject image in m_dicImage.Values)
			{
				image.SetActive(false);
			}

			// Entry specs show no image; a spec with a known image shows the panel children and
			// that image and opens this window; any other spec closes this window with None,
			// passing false to SetTogetherTop when Blur is 1 and true otherwise. In every branch
			// the player is still opened below.
			if (m_messageTypeList[m_currentMessageTypeIndex] == BeginnersLeagueEvent.MessageType.Entry)
			{
				// 参戦宣言は画像の表示は行わない
				m_eventPlayer.SetTogetherTop(false);
			}
			else if (m_dicImage.ContainsKey(spec.Imageid))
			{
				m_eventPlayer.SetTogetherTop(true);
				for (int i = 0; i < m_goBG.transform.childCount; i++)
				{
					m_goBG.transform.GetChild(i).gameObject.SetActive(true);
				}
				m_dicImage[spec.Imageid].SetActive(true);
				Open();
			}
			else
			{
				// メッセージを表示しない場合は
				if (spec.Blur == 1)
				{
					m_eventPlayer.SetTogetherTop(false);
				}
				else
				{
					m_eventPlayer.SetTogetherTop(true);	
				}
				Close(CloseStatus.None);
			}

			// Handlers are attached after the branch, so all three cases play the text;
			// OnOpenMessage detaches itself after its first call.
			m_eventPlayer.onOpened	+= OnOpenMessage;
			m_eventPlayer.onCloseStart	+= OnCloseMessage;
			m_eventPlayer.Open(args);
		}

		/// <summary>
		/// Moves to the next spec in the current category, or else to the next category through
		/// StartMessage, which closes the window once categories run out. With 2 specs, index 1
		/// becomes 2 and fails the Count check, so the category index moves on.
		/// </summary>
		private void ToNextMessage()
		{
			m_currentEventSpecIndex++;
			if (m_currentBeginnersEventSpecList.Count > m_currentEventSpecIndex)
			{
				OpenMessage();
			}
			else
			{
				m_currentMessageTypeIndex++;
				m_currentEventSpecIndex = 0;
				StartMessage();
			}
		}

		/// <summary>
		/// Runs when the player finishes opening. It plays the pending sound once, and for Entry
		/// messages it blocks advancing with DisableNext and opens the select window, whose close
		/// result decides what follows.
		/// </summary>
		private void OnOpenMessage(object sender, object args)
		{
			if (m_eventPlayer != null)
			{
				m_eventPlayer.onOpened-= OnOpenMessage;
			}
			if (soundId >= 0)
			{
				SeHandler.Instance.Play(soundId);
				soundId = -1;
			}

			if (m_messageTypeList[m_currentMessageTypeIndex] == BeginnersLeagueEvent.MessageType.Entry)
			{
				m_eventPlayer.DisableNext(true);

				if (m_selectWindow != null)
				{
					m_selectWindow.onClose += OnCloseSelectWindow;
					m_selectWindow.Open(m_eventType);
				}
			}
		}

		/// <summary>
		/// Runs when the player starts closing; it disposes the player and moves straight on to the
		/// next message.
		/// </summary>
		private void OnCloseMessage(object sender, object args)
		{
			if (m_eventPlayer != null)
			{
				m_eventPlayer.onClose-= OnCloseMessage;
			}
			if (m_eventPlayer != null)
			{
				m_eventPlayer.Dispose();
				m_eventPlayer = null;
			}
			ToNextMessage();
		}

		/// <summary>
		/// The select window passes its CloseStatus as a boxed int. For every choice the text
		/// player is force-closed and disposed first. Entry and Challenge set OK and close this
		/// window at once; Late and Ready set Cancel and continue with the following messages, so
		/// Cancel is reported when those run out. None takes none of the branches.
		/// </summary>
		private void OnCloseSelectWindow(object sender, object args)
		{
			if (m_selectWindow != null)
			{
				m_selectWindow.onClose -= OnCloseSelectWindow;
			}

			BeginnersLeagueSelectWindow.CloseStatus closeStatus = (BeginnersLeagueSelectWindow.CloseStatus)(int)args;

			// 参加不参加どちらの場合も、テキスト表示を終了させておく
			if (m_eventPlayer != null)
			{
				// The field is checked again after ForceClose because OnCloseMessage, if raised by
				// it, disposes and clears m_eventPlayer.
				m_eventPlayer.ForceClose();
				if (m_eventPlayer != null)
				{
					m_eventPlayer.Dispose();
					m_eventPlayer = null;
				}
			}

			if (closeStatus == BeginnersLeagueSelectWindow.CloseStatus.Entry)
			{
				m_closeStatus = CloseStatus.OK;
				Close(m_closeStatus);
			}

			if (closeStatus == BeginnersLeagueSelectWindow.CloseStatus.Late)
			{
				m_closeStatus = CloseStatus.Cancel;
				ToNextMessage();
			}

			if (closeStatus == BeginnersLeagueSelectWindow.CloseStatus.Challenge)
			{
				m_closeStatus = CloseStatus.OK;
				Close(m_closeStatus);
			}

			if (closeStatus == BeginnersLeagueSelectWindow.CloseStatus.Ready)
			{
				m_closeStatus = CloseStatus.Cancel;
				ToNextMessage();
			}
		}


		/////////////////// ここから先はアクセサ ////////////////

		private string GetTotalQuestNum()
		{
			// The total quest number is the count of match sets.
			return m_getBeginnersLeagueProgressResponse.matchSets.Count.ToString();
		}
		
		/// <summary>
		/// Returns empty when the list is null or too short; index 0 with an empty list gives Count
		/// 0 &lt;= 0, so empty.
		/// </summary>
		private string GetTotalRewardItemName(int index)
		{
			if(m_getBeginnersLeagueProgressResponse.totalRewardItems == null
			|| m_getBeginnersLeagueProgressResponse.totalRewardItems.Count <= index)
			{
				return string.Empty;
			}
			
			RewardInfo	item = m_getBeginnersLeagueProgressResponse.totalRewardItems[index];
			return MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName((PresentType)item.type, item.id, item.num);
		}
		
		private string GetRewardItemName(int index)
		{
			if(m_getBeginnersLeagueProgressResponse.questInfo.rewardItems == null
			|| m_getBeginnersLeagueProgressResponse.questInfo.rewardItems.Count <= index)
			{
				return string.Empty;
			}
			
			RewardInfo	item = m_getBeginnersLeagueProgressResponse.questInfo.rewardItems[index];
			return MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName((PresentType)item.type, item.id, item.num);
		}
		
		private string GetPresentItemName(int index)
		{
			if(m_getBeginnersLeagueProgressResponse.questInfo.questItems == null || m_getBeginnersLeagueProgressResponse.questInfo.questItems.Count <= index)
			{
				return string.Empty;
			}
			
			RewardInfo	item = m_getBeginnersLeagueProgressResponse.questInfo.questItems[index];
			return MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName((PresentType)item.type, item.id, item.num);
		}

		/// <summary>
		/// Takes the home team of the first match in the match set whose progress equals the
		/// response's progress, then returns that team's name from rankings through GetText. If no
		/// set matches, homeTeamId stays 0 and the lookup searches for team id 0.
		/// </summary>
		private string GetCurrentTeamName()
		{
			int	currentProgress	= m_getBeginnersLeagueProgressResponse.progress;
			int	homeTeamId		= 0;
			
			foreach (var matchSet in m_getBeginnersLeagueProgressResponse.matchSets)
			{
				if(matchSet.progress == currentProgress)
				{
					homeTeamId	= matchSet.matches[0].homeTeamId;
					break;
				}
			}
			
			foreach (var ranking in m_getBeginnersLeagueProgressResponse.rankings)
			{
				if(ranking.teamId == homeTeamId)
				{
					return GetText(ranking.teamName);
				}
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Same lookup as GetCurrentTeamName, but returns the ranking's teamRank as text.
		/// </summary>
		private string GetCurrentTeamRank()
		{
			int	currentProgress	= m_getBeginnersLeagueProgressResponse.progress;
			int	homeTeamId		= 0;

			foreach (var matchSet in m_getBeginnersLeagueProgressResponse.matchSets)
			{
				if(matchSet.progress == currentProgress)
				{
					homeTeamId = matchSet.matches[0].homeTeamId;
					break;
				}
			}
			
			foreach (var ranking in m_getBeginnersLeagueProgressResponse.rankings)
			{
				if(ranking.teamId == homeTeamId)
				{
					return ranking.teamRank.ToString();
				}
			}
			
			return string.Empty;
		}

		private string GetOwnerTeamRank()
		{
			// The own team appears in rankings with team id -1.
			const int IDOwnerTeamId = -1;

			foreach (PennantRanking ranking in m_getBeginnersLeagueProgressResponse.rankings)
			{
				if(ranking.teamId == IDOwnerTeamId)
				{
					return ranking.teamRank.ToString();
				}
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Returns the quest condition parameter at index, or empty when the list is null or too
		/// short.
		/// </summary>
		private string GetQuestCondition(int index)
		{
			if(m_getBeginnersLeagueProgressResponse.questInfo.conditionParams != null && m_getBeginnersLeagueProgressResponse.questInfo.conditionParams.Count > index)
			{
				return m_getBeginnersLeagueProgressResponse.questInfo.conditionParams[index];
			}
			
			return string.Empty;
		}
		
		/// <summary>
		/// Returns the entry of currentStatus at index, or empty when it is null or too short.
		/// </summary>
		private string GetOwnerQuestCondition(int index)
		{
			if(m_getBeginnersLeagueProgressResponse.currentStatus != null && m_getBeginnersLeagueProgressResponse.currentStatus.Count > index)
			{
				return m_getBeginnersLeagueProgressResponse.currentStatus[index];
			}

			return string.Empty;
		}

	}
}
