/*
 * Runs a news panel with three buttons: pennant news, enforce news and a pennant reward summary. A
 * NewsPanelOpen cue on the MainMenu stream delivers both news lists and sets up the outline
 * buttons. It then builds the News list through NewsListSet, which adds one NewsListValue row per
 * entry to the shared scroll-view controller. Switching between list buttons empties that
 * controller and rebuilds it. A PennantRewardDataSet cue composes the reward text into Reward.Lbl,
 * and the Reward button only swaps NewsObj for RewardObj. Start must run before any cue or
 * opening, because it creates the controller and registers this receiver.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;

using ProtocolService = Zentenix.ProtocolService;

namespace Zentenix
{
    public class NewsPanel : UIElement,
	ICueReceiverBase,
	ICueReceiver<MainMenuCue>
	{
		[Serializable]
		public class ButtonGroup
		{
			public UIButton News;
			public UIButton Enforce;
            public UIButton Reward;
		}

		[Serializable]
		public class RewardWidgets
		{
			public UILabel Lbl;
			public UISprite RankLogo;
            public UIScrollView ScrollView;
            
		}

        const float ListAnimationDeley = 0.1f;
        const int ListMaxNum = 6;
        const int ListItemHeight = 64;
        const float ListStartAnimationDeley = 0.0f;

		/* 閉じるボタン */
		public UIButton CloseButton;
		public UIButton RewardCloseButton;
		public UIButton OutLineButton;
		public UIButton PennantOutLineButton;
		public UIScrollView ScrollView;
		public UIScrollBar ScrollBar;
		public GameObject ListPrefab;
        public GameObject NewsObj;
        public GameObject RewardObj;
        public ButtonGroup Buttons;
        public RewardWidgets Reward;
		MainMenuCue.NewsType newsType;

		List<ProtocolService.Param.NewsInfo> newsList = new List<ProtocolService.Param.NewsInfo>();
		List<ProtocolService.Param.NewsInfo> enforceList = new List<ProtocolService.Param.NewsInfo>();

		/// <summary>
		/// Maps leagueRankType to the rank logo sprite; a rank type missing from this map leaves
		/// RankLogo's current sprite unchanged.
		/// </summary>
		private Dictionary< int , string > LeagueRankIcon = new Dictionary<int,string>()
        {
            {(int)ProtocolService.Param.RankType.StarD, "UIParts_icon_league_D"},
            {(int)ProtocolService.Param.RankType.StarC, "UIParts_icon_league_C"},
            {(int)ProtocolService.Param.RankType.StarB, "UIParts_icon_league_B"},
            {(int)ProtocolService.Param.RankType.StarA, "UIParts_icon_league_A"},
            {(int)ProtocolService.Param.RankType.StarS, "UIParts_icon_league_S"},
            {(int)ProtocolService.Param.RankType.StarSS, "UIParts_icon_league_SS"} 
        };

		public void Start()
		{
			 // CoOpen, CoPlay and NewsListSet dereference this controller without a null check, so
			 // it has to exist before the panel opens or receives NewsPanelOpen.
			 m_rewardScrollView = new AppUIScrollViewController(ScrollView.gameObject, ScrollBar.gameObject);  
           
			AddCueReceiver(Cue.Stream.MainMenu, this);
		
			EventDelegate.Add(CloseButton.onClick, PanelClose);
            EventDelegate.Add(RewardCloseButton.onClick, PanelClose);
			UIButton[] btns = new UIButton[] { Buttons.News, Buttons.Enforce,Buttons.Reward };
			UIButtonDelegater.DelegateAddAll(OnClickButtons, btns);
            // NewsPanelOpen sets every toggle on this button to true, so each opening starts on
            // the News selection.
            toggles = Buttons.News.GetComponents<UIToggle>();
		}

      

		public override void OnDestroy()
		{
			base.OnDestroy();
			ListPrefab = null;

			// Unregistering here stops further MainMenu cues from reaching this destroyed panel,
			// and the controller is disposed only once because it is nulled after.
			RemoveCueReceiver(this);

			if (m_rewardScrollView != null)
			{
				m_rewardScrollView.Dispose();
				m_rewardScrollView = null;
			}
		}

        protected override System.Collections.IEnumerator CoPlay(object o)
        {
			// The 0.6 second wait comes before the list view opens and before the base play
			// coroutine. Input is re-enabled only after both finish.
			yield return new WaitForSeconds(0.6f);
			m_rewardScrollView.Open();
			yield return StartCoroutine(base.CoPlay(o));
            AllowInput = true;
        }

        protected override IEnumerator CoOpen(object o)
        {
            // Input stays off through the opening sequence and comes back at the end, after the
            // help entry is pushed and any first-time description has been started.
            AllowInput = false;
			SeHandler.Instance.Play((int)Zentenix.Audio.SystemSeNameIndex.UI_NEWS);
            m_rewardScrollView.Open();
            yield return StartCoroutine(base.CoOpen(o));
			topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
			if (topBarWorker != null)
			{
				// Pushes the News help entry. OnClickButtons pops it and pushes the entry for the
				// chosen button, and ClosePabel pops it on close.
				topBarWorker.HelpButton.Push(UnifiedUrl.Id._08);
			}

			if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.PENNANT_NEWS))
			{
				FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.PENNANT_NEWS, () =>
				{
				});
			}

			AllowInput = true;
        }

        Cue.CallBackTable<MainMenuCue> callBackTable;

        public void OnReceivedCue(MainMenuCue cue)
        {
            // The table is built on the first cue and reused; it holds handlers only for
            // NewsPanelOpen and PennantRewardDataSet.
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<MainMenuCue>()
                {
                    { MainMenuCue.Id.NewsPanelOpen, OnReceivedCue_NewsPanelOpen },
                    { MainMenuCue.Id.PennantRewardDataSet, OnReceivedCue_PennantRewardDataSet},
                                      
                };
            }
            callBackTable.Execute(cue);
        }

		private void OnReceivedCue_NewsPanelOpen(MainMenuCue cue)
        {

            foreach (var toggle in toggles)
            {
                toggle.Set(true);
            }
			// Resetting newsType to News keeps OnClickButtons' same-button check matching the list
			// built at the end of this method.
			newsType = MainMenuCue.NewsType.News;

            List<MainMenuCue.NewsParam> param = (List<MainMenuCue.NewsParam>)cue.parameter;
			// Clearing first stops a repeated opening from adding OpenOutLine to each button a
			// second time.
			OutLineButton.onClick.Clear();
			PennantOutLineButton.onClick.Clear();

			// On pennant day 1 or 7, or in a beginner season, both outline buttons are disabled
			// and left with no click handler.
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay == 1 || MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay == 7 || MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason())
			{
				OutLineButton.isEnabled = false;
				PennantOutLineButton.isEnabled =false;
			}
			else
			{
				OutLineButton.isEnabled =true;
				PennantOutLineButton.isEnabled = true;
				EventDelegate.Add(OutLineButton.onClick,OpenOutLine);
				EventDelegate.Add(PennantOutLineButton.onClick, OpenOutLine);
			}
			

			// Each entry replaces the stored list for its type, and entries of other types are
			// ignored. A type absent from the cue keeps the list from the previous opening.
			foreach (var newselem in param)
			{
				if (newselem.newsType == MainMenuCue.NewsType.News)
				{
					newsList.Clear();
					newsList = newselem.newsList;
				}
				else if (newselem.newsType == MainMenuCue.NewsType.Enforce)
				{
					enforceList.Clear();
					enforceList = newselem.newsList;
				}
			}
            
            // Passing open as true makes NewsListSet call Open() instead of opening the scroll
            // view and enabling input itself.
            NewsListSet(MainMenuCue.NewsType.News,true);
		}

        private string RewardText(List<ProtocolService.Param.RewardInfo> items)
        {
            string names = string.Empty;
            // Item names are joined with the delimiter between them. For three items, position
            // runs 1, 2, 3 and Count > position holds only for the first two, giving two
            // delimiters. An empty list returns an empty string.
            int position = 1;
            foreach (var item in items)
            {
                names += MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName((CommonDefine.PresentType)item.type, item.id, item.num);
                if (items.Count > position) names += GetText(TextId.COMM_DELIMITER);
                position++;
            }

            return names;

        }
		private void OnReceivedCue_PennantRewardDataSet(MainMenuCue cue)
        {
            
			// The rank type picks the logo and also, further down, whether pennant rows use the
			// rank wording or the bottom-place wording.
			int rankType = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueRankType;
			if (LeagueRankIcon.ContainsKey(rankType))
			{
				Reward.RankLogo.spriteName = LeagueRankIcon[rankType];
			}
            ProtocolService.GetPennantReward.Response data = (ProtocolService.GetPennantReward.Response)cue.parameter;
            Reward.Lbl.text = string.Empty;
			// Sections are appended in a fixed order: CS champion, CS ranks, pennant ranks,
			// interleague, then training. Each header is written only before its section's first
			// row. Every SetWildCard sits just before the GetText whose text uses it, and
			// PENNANT_REWARD_01 and _02 are reused line by line.
			string _labelString = "";

			// クライマックスシリーズ報酬内容設定用
			// CS優勝の報酬
			if (data.champion.Count > 0)
			{
				_labelString += GetText(TextId.MAIN_CT) + "\n";
				if (data.champion.Count > 0)
				{
					SetWildCard(TextWildCard.PENNANT_REWARD_01, RewardText(data.champion[0].item));
					_labelString += GetText(TextId.MAIN_VICTORY_REWARD) + "\n";
					if (data.champLeague.Count > 0)
					{
						// PENNANT_REWARD_01 is set again, now to the league champion items, for
						// the line that follows.
						SetWildCard(TextWildCard.PENNANT_REWARD_01, RewardText(data.champLeague));
						_labelString += GetText(TextId.MAIN_CT_REWARD);
					}
				}
				_labelString += "\n";
			}

			// CS出場報酬
			// クライマックス予選通過時はチームランキングと合致するので不要
			for (int i = 0; i < data.climax.Count; i++)
			{
				if (i == 0)_labelString += "\n" + GetText(TextId.MAIN_CS) + "\n";
				SetWildCard(TextWildCard.PENNANT_REWARD_01, data.climax[i].no.ToString());
				SetWildCard(TextWildCard.PENNANT_REWARD_02, RewardText(data.climax[i].item));
				_labelString += GetText(TextId.MAIN_RANK_REWARD);
				if (data.climax[i].no == 1) _labelString += GetText(TextId.MAIN_CS_REWARD);
				_labelString += "\n";
				// The participation line is appended once, after the last CS rank row, so it
				// appears only when there is at least one CS row.
				if (data.participation.Count > 0 && i == data.climax.Count - 1)
				{
					SetWildCard(TextWildCard.PENNANT_REWARD_01, RewardText(data.participation));
					_labelString += GetText(TextId.MAIN_CS_PARTICIPATION) + "\n";
				}
			}
		
			// チームランキング
			for (int i = 0; i < data.pennant.Count; i++)
			{
				if (i == 0) _labelString += "\n" + GetText(TextId.MAIN_PENNANT_RACE) + "\n";
				SetWildCard(TextWildCard.PENNANT_REWARD_01, data.pennant[i].no.ToString());
				SetWildCard(TextWildCard.PENNANT_REWARD_02, RewardText(data.pennant[i].item));

                // Rank types numbered at or below StarD use the bottom-place reward wording
                // instead of the rank wording.
                if (rankType > (int)ProtocolService.Param.RankType.StarD)
				{
					_labelString += GetText(TextId.MAIN_RANK_REWARD);
				}
				else
				{
					// 順位設定がないリーグは最下位
					_labelString += GetText(TextId.MAIN_STRENGTHENING_REWARD);
				}

				// Pennant rows ranked at or above climaxRank get the CS participation note, only
				// above StarD. With climaxRank 3, rows 1 to 3 get it and row 4 does not; with 0,
				// no row does.
				if (data.climaxRank > 0 )
                {
                    if (data.pennant[i].no <= data.climaxRank && rankType > (int)ProtocolService.Param.RankType.StarD && data.climaxRank > 0)
                    {
                        _labelString += GetText(TextId.MAIN_CLIMAX_PARTICIPATION);
                    }
                }
				_labelString += "\n";
			}
			
			// 交流戦報酬内容設定用
			// 勝利数優勝の場合
			for (int i = 0; i < data.interleague.Count; i++)
			{
				if (i == 0)
				{
                    _labelString += "\n" + GetText(TextId.MAIN_INTERLEAGUE) + "\n";

					// The win-league reward line goes right after the interleague header, before
					// the first interleague rank row.
					if (data.winLeague.Count > 0)
					{
						SetWildCard(TextWildCard.PENNANT_REWARD_01, RewardText(data.winLeague));
                        _labelString += GetText(TextId.MAIN_INTERLEAGUE_REWARD) + "\n";
                    }
				}
				SetWildCard(TextWildCard.PENNANT_REWARD_01, data.interleague[i].no.ToString());
				SetWildCard(TextWildCard.PENNANT_REWARD_02, RewardText(data.interleague[i].item));
                _labelString += GetText(TextId.MAIN_RANK_REWARD) + "\n";
			}

			// トレーニングマッチ
			for (int i = 0; i < data.training.Count; i++)
			{
				if (i == 0)
				{
					_labelString += "\n" + GetText(TextId.MAIN_STRENGTHENING_MATCH) + "\n";
				}

				SetWildCard(TextWildCard.PENNANT_REWARD_01, data.training[i].no.ToString());
				SetWildCard(TextWildCard.PENNANT_REWARD_02, RewardText(data.training[i].item));
				// 順位設定がないリーグは最下位
				_labelString += GetText(TextId.MAIN_STRENGTHENING_REWARD) +"\n";
				
			}

            Reward.Lbl.UpdateNGUIText();
            Vector2 size = NGUIText.CalculatePrintedSize(_labelString);
			
            Reward.Lbl.width = Mathf.CeilToInt(size.x);
            Reward.Lbl.height = (int)size.y;
            // Text up to 368 tall fits without scrolling, so the scroll view is turned off; taller
            // text turns it on.
            if ( Reward.Lbl.height <= 368 )
            {
                Reward.ScrollView.enabled = false;
            }else{
                Reward.ScrollView.enabled = true;
            }
            // The label settings are loaded again after width and height change, so the wrap below
            // uses the new width set as rectWidth.
            Reward.Lbl.UpdateNGUIText();

            // Wrap width is the width of the sized label.
            NGUIText.rectWidth = Reward.Lbl.width;
            string resultText = string.Empty;
            NGUIText.WrapText(_labelString, out resultText, false);
            Reward.Lbl.text = resultText;
		}

		private void OnClickButtons()
		{
			SeHandler.Instance.Play((int)Zentenix.Audio.SystemSeNameIndex.UI_NEWS_MODESET);
			// Stays News when the pressed button is neither Enforce nor Reward.
			MainMenuCue.NewsType newsType = MainMenuCue.NewsType.News;

            // The old help entry is popped before the new one is pushed, so the panel keeps one
            // entry even when the same button is pressed again.
            if (topBarWorker != null) topBarWorker.HelpButton.Pop();
			if (UIButton.current == Buttons.Enforce)
			{
				newsType = MainMenuCue.NewsType.Enforce;
				if (topBarWorker != null) topBarWorker.HelpButton.Push(UnifiedUrl.Id._09);
			}
            else if (UIButton.current == Buttons.Reward)
            {
				newsType = MainMenuCue.NewsType.Reward;
                Reward.ScrollView.ResetPosition();
                if (topBarWorker != null) topBarWorker.HelpButton.Push(UnifiedUrl.Id._10);
            }
            else if (topBarWorker != null)
            {
				topBarWorker.HelpButton.Push(UnifiedUrl.Id._08);
            }

			// Pressing the button already shown stops here, after the help entry swap.
			if (newsType == this.newsType)
			{
				return;
            }
            // Input is turned off only for the list buttons. NewsListSet turns it back on after
            // rebuilding, but the Reward path returns before that point.
            if( UIButton.current != Buttons.Reward )
            AllowInput = false;

			this.newsType = newsType;
			if (m_rewardScrollView != null)
			{
				// Removes the previous list's rows before NewsListSet adds the new ones; the
				// Reward view does not use these rows.
				m_rewardScrollView.RemoveAll();
			}
            
            NewsListSet(this.newsType);
		}

		private void PanelClose()
		{
			// The close cue is posted first; ClosePabel then closes the panel and pops the help
			// entry.
			PostCue(new MainMenuCue(Cue.Category.Data, MainMenuCue.Id.NewsPanelClose));
            SeHandler.Instance.Play((int)Zentenix.Audio.SystemSeNameIndex.UI_PAGEDOWN);
			ClosePabel();
		}

		private void OpenOutLine()
		{
            // Builds a one-event list with fixed ids and passes only the list to the EventPlayer
            // scene; the group object just holds it.
            ProtocolService.Param.EventGroup eventGroup = new ProtocolService.Param.EventGroup();
			ProtocolService.Param.EventInfo eventInfo = new ProtocolService.Param.EventInfo();
            eventInfo.effectSet = new ProtocolService.Param.EventEffectSet();
			eventInfo.eventId = 10273;
			eventInfo.specificOperation = 216;
			eventInfo.serifs1 = 1616;
			eventGroup.eventInfoList = new List<ProtocolService.Param.EventInfo>();
			eventGroup.eventInfoList.Add(eventInfo);
			SeHandler.Instance.Play((int)Zentenix.Audio.SystemSeNameIndex.UI_DECIDE);
			SceneManager.AddScene(ScenePattern.EventPlayer, eventGroup.eventInfoList);
		}

		private void ShowReward()
		{
			NewsObj.SetActive(false);
			RewardObj.SetActive(true);
		}

		private void NewsListSet(MainMenuCue.NewsType type ,bool open = false)
		{
            // The news view is shown by default, and ShowReward reverses this for any type other
            // than News or Enforce.
            NewsObj.SetActive(true);
            RewardObj.SetActive(false);
			List<ProtocolService.Param.NewsInfo> list = new List<ProtocolService.Param.NewsInfo>();
			if (type == MainMenuCue.NewsType.News)
			{
				list = newsList;
			}
			else if (type == MainMenuCue.NewsType.Enforce)
			{
				list = enforceList;
			}
			else
			{
				// 報酬
				ShowReward();
				return;
			}

            List<GameObject> listObj = new List<GameObject>();
			foreach (var elem in list)
			{
                // Every row gets PennantLinqJump as its action, so following a News link from any
                // row closes this panel.
                GameObject child = m_rewardScrollView.AddItem(ListPrefab);
                listObj.Add(child);

				child.GetComponent<NewsListValue>().SetNewsText(elem, type, PennantLinqJump);
			}

            
            // Without open, the controller is opened directly and input re-enabled, which ends the
            // input lock set in OnClickButtons.
            if( open ) Open();
            else
            {
                m_rewardScrollView.Open();
                AllowInput = true;
            }
		}

		// リンク押した時の処理
		private void PennantLinqJump(ProtocolService.Param.NewsInfo info)
		{
			
			ClosePabel();
		}

		private void ClosePabel()
		{
			Close();
            if (topBarWorker != null) topBarWorker.HelpButton.Pop();
		}
        private AppUIScrollViewController m_rewardScrollView = null;
        /// <summary>
        /// Set in CoOpen and null when no top bar worker is found; every use here checks for null
        /// first.
        /// </summary>
        TopBarSceneWorker topBarWorker;
        private UIToggle[] toggles;
	}
}
