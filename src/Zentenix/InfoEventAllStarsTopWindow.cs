/*
 * Shows an event information window with six tabs: the overview and rules, personal ranking, guild
 * mid-term ranking, guild final ranking, personal milestone rewards and guild milestone rewards.
 * Each tab is drawn as one scrollable list. The constructor looks up the header labels, tab
 * toggles, close button and scroll view, and wires their handlers. Open takes five server
 * responses, sorts their reward lists, fills the header through Setup and opens the base window.
 * The base window then raises onOpen, and OnOpen picks the starting tab. Each tab builder clears
 * the scroll view and appends rows through the Add helpers and the shared
 * InformationDialogUtility, reading the stored responses as shared state. Open must therefore
 * finish before any tab can draw.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
  /// <summary>
  /// InfoEventAllStarsTopWindow.
  /// </summary>
  public class InfoEventAllStarsTopWindow : AppUIWindow
  {
    /// <summary>
    /// 初期表示する情報タブ.
    /// </summary>
    public enum ActiveInfoTab
    {
      // 全球観戦イベント - 開催概要、ルール
      Overview,
      // 全球観戦イベント - 個人貢献度ランキング
      RankingPersonal,
      // 全球観戦イベント - ギルド中間貢献度ランキング
      MiddleRankingGuild,
      // 全球観戦イベント - ギルド最終貢献度ランキング
      FinalRankingGuild,
      // 全球観戦イベント - 個人マラソン報酬
      AchievedPersonal,
      // 全球観戦イベント - ギルドマラソン報酬
      AchievedGuild,
      // ランキング画面の報酬ボタンから開くタブ (上の別名)
      personal_ranking_reward = RankingPersonal,
      /// <summary>
      /// These aliases share their values with RankingPersonal, MiddleRankingGuild and
      /// FinalRankingGuild, so the OnOpen switch handles them under those case labels without
      /// needing cases of their own.
      /// </summary>
      guild_middle_ranking_reward = MiddleRankingGuild,
      guild_ranking_reward = FinalRankingGuild,
    }

    /// <summary>
    /// The members take the implicit values 0, 1 and 2. AddRankingTable uses those values as array
    /// positions, so Small reads "S", Middle reads "M" and Large reads "L".
    /// </summary>
    private enum RankingTablePass
    {
      Small,
      Middle,
      Large,
    }

    /// <summary>
    /// Each value is the largest reward count that the layout of the same name can hold. These
    /// values are compared against the count and are never used as indexes.
    /// </summary>
    private enum RankingTableSize
    {
      Small = 2,
      Middle = 4,
      Large = 8,
    }

    /// <summary>
    /// These are the suffixes of the S, M and L layout child objects, indexed by RankingTablePass.
    /// </summary>
    private readonly string[] m_tablePass = new string[] { "S", "M", "L", };
    /// <summary>
    /// This is extra height added under each measured ranking row.
    /// </summary>
    private readonly float rankingTableBlank = 2f;

    // 初期表示する情報.
    private ActiveInfoTab m_activeInfo;

    // タイトル.
    private AppUILabel m_titleLabel;
    /// <summary>
    /// Header labels that Setup fills once per Open: the event period with its caption, and the
    /// reward receipt deadline with its caption.
    /// </summary>
    private AppUILabel m_eventLimitTimeLabel;
    private AppUILabel m_eventLimitTitleLabel;
    private AppUILabel m_eventRewardLimitTimeLabel;
    private AppUILabel m_eventRewardLimitTitleLabel;

    /// <summary>
    /// Unlike the other tab labels, this one is kept in a field because Setup resets its colour and
    /// dims it when the mid-term ranking is switched off.
    /// </summary>
    private UILabel m_middleRankingGuildToggleLabel;

    /// <summary>
    /// One toggle per tab. Each toggle's onChange handler rebuilds its tab when the value becomes
    /// true, and OnOpen reads startsActive and sets value to choose the starting tab.
    /// </summary>
    private UIToggle m_overviewToggle;
    private UIToggle m_rankingPersonalToggle;
    private UIToggle m_middleRankingGuildToggle;
    private UIToggle m_finalRankingGuildToggle;
    private UIToggle m_achievedPersonalToggle;
    private UIToggle m_achievedGuildToggle;

    /// <summary>
    /// Looked up under Panel_InfoEventAllStars. Its click closes the window.
    /// </summary>
    private AppUIButton m_closeButton;

    // スクロールビューコントローラ
    private AppUIScrollViewController m_scrollViewController;

    /// <summary>
    /// Event-wide data read by the header, the overview tab, the mid-term period row and the
    /// last-update check in AddRankingInfo, which uses eventStatus.
    /// </summary>
    private GetGvgEventInfo.Response m_getGvgEventInfoResponse;
    /// <summary>
    /// Holds the sorted reward detail lists, the ranking and milestone reward tables, the GP rate
    /// list and the caution texts that close each tab.
    /// </summary>
    private GetGvgDialogInfo.Response m_getGvgDialogInfoResponce;
    /// <summary>
    /// Personal rank, points, next rank, next points and last update. Its point value also decides
    /// which personal milestones are marked as cleared.
    /// </summary>
    private GetGvgTeamScore.Response m_getGvgPersonalScoreResponse;
    /// <summary>
    /// Mid-term guild score. Only the mid-term ranking tab reads it.
    /// </summary>
    private GetGvgGuildMiddleScore.Response m_getGvgGuildMiddleScoreResponse;
    /// <summary>
    /// Final guild score. Both the final ranking tab and the guild milestone tab read it.
    /// </summary>
    private GetGvgGuildScore.Response m_getGvgGuildFinalScoreResponse;

    /// <summary>
    /// Only OnOpen sets this to true. Every Setup* tab builder returns early while it is false.
    /// </summary>
    private bool m_isOpened;
    /// <summary>
    /// Read and cleared by the six change handlers, so only the first tab build after Open skips
    /// the sound.
    /// </summary>
    private bool m_isFirst;

    /// <summary>
    /// Created in Open, not in the constructor, because it needs prefabs from the parent scene
    /// manager. Tab builders therefore depend on Open having run first.
    /// </summary>
    private InformationDialogUtility m_informationUtil;

    private Dictionary<int, PlayerInfo> m_dicPlayerInfo;

    /// <summary>
    /// Stores the requested starting tab and binds the UI. No content is built here; that waits for
    /// Open and the onOpen event.
    /// </summary>
    public InfoEventAllStarsTopWindow(AppUIControl parent, GameObject go, InfoEventAllStarsTopWindow.ActiveInfoTab activeInfo)
        : base(parent, go, AppUIWindow.Type.None, true, true)
    {
      m_activeInfo = activeInfo;
      InitializeUI();
    }

    public override void Dispose()
    {
      base.Dispose();
    }

    /// <summary>
    /// Finds each widget by its hierarchy path. The label lookups go through GetLabel, and the tab
    /// toggles are searched under PanelRoot. Every tab block follows the same pattern, and
    /// subscribing to onOpen comes last.
    /// </summary>
    public void InitializeUI()
    {
      // The title and header labels sit under fixed paths inside the Panel_InfoEventAllStars root.
      // Their text is filled later, in Setup.
      m_titleLabel = GetLabel("Panel_InfoEventAllStars/SceneBG/Label_Title");
      m_eventLimitTimeLabel = GetLabel("Panel_InfoEventAllStars/EventLimit/Label_Text_Time");
      m_eventLimitTitleLabel = GetLabel("Panel_InfoEventAllStars/EventLimit/Label_Text_Title");
      m_eventRewardLimitTimeLabel = GetLabel("Panel_InfoEventAllStars/RewardLimit/Label_Text_Time");
      m_eventRewardLimitTitleLabel = GetLabel("Panel_InfoEventAllStars/RewardLimit/Label_Text_Title");

      // タブ - 開催概要とルール
      {
        // Each tab block finds its toggle under Tab_set, adds its change handler, and then writes
        // the caption from the text table into the toggle's Label child. A missing toggle or label
        // just skips that block.
        GameObject toggleObj = null;

        // The same variable is reassigned to the Label child further down, so the second search
        // runs relative to the toggle and not to PanelRoot.
        if ((toggleObj = UnityExtention.FindChildPath(PanelRoot, "Tab_set/Tab_Overview")) != null)
        {
          m_overviewToggle = toggleObj.GetComponent<UIToggle>();
          EventDelegate.Add(m_overviewToggle.onChange, OnChangeOverview);
          if ((toggleObj = UnityExtention.FindChildPath(toggleObj, "Label")) != null)
          {
            UILabel toggleLabel = toggleObj.GetComponent<UILabel>();
            if (toggleLabel != null)
            {
              toggleLabel.text = GetText(TextId.EVENT_ALLSTARS_WEB_OVERVIEW_TAB);
              toggleLabel.NoLocalize();
            }
          }
        }
      }

      // タブ - 個人貢献度ランキング
      {
        GameObject toggleObj = null;

        // Personal ranking tab. Its handler rebuilds SetupRankingPersonal content.
        if ((toggleObj = UnityExtention.FindChildPath(PanelRoot, "Tab_set/Tab_Ranking_Personal")) != null)
        {
          m_rankingPersonalToggle = toggleObj.GetComponent<UIToggle>();
          EventDelegate.Add(m_rankingPersonalToggle.onChange, OnChangeRankingPersonal);
          if ((toggleObj = UnityExtention.FindChildPath(toggleObj, "Label")) != null)
          {
            UILabel toggleLabel = toggleObj.GetComponent<UILabel>();
            if (toggleLabel != null)
            {
              toggleLabel.text = GetText(TextId.EVENT_ALLSTARS_WEB_RANKINGPERSONAL_TAB);
              toggleLabel.NoLocalize();
            }
          }
        }
      }

      // タブ - ギルド中間貢献度ランキング
      {
        GameObject toggleObj = null;

        // The mid-term guild tab is the object named Tab_Ranking_Guild2, while the final guild tab
        // below is Tab_Ranking_Guild.
        if ((toggleObj = UnityExtention.FindChildPath(PanelRoot, "Tab_set/Tab_Ranking_Guild2")) != null)
        {
          m_middleRankingGuildToggle = toggleObj.GetComponent<UIToggle>();
          EventDelegate.Add(m_middleRankingGuildToggle.onChange, OnChangeMiddleRankingGuild);
          if ((toggleObj = UnityExtention.FindChildPath(toggleObj, "Label")) != null)
          {
            // Stored in a field rather than a local, so Setup can change its colour later.
            m_middleRankingGuildToggleLabel = toggleObj.GetComponent<UILabel>();
            if (m_middleRankingGuildToggleLabel != null)
            {
              m_middleRankingGuildToggleLabel.text = GetText(TextId.EVENT_ALLSTARS_WEB_INTERIM_RANKINGGUILD_TAB);
              m_middleRankingGuildToggleLabel.NoLocalize();
            }
          }
        }
      }

      // タブ - ギルド最終貢献度ランキング
      {
        GameObject toggleObj = null;

        // Final guild ranking tab, backed by rankingDetailGuild and rankingRewardGuildList.
        if ((toggleObj = UnityExtention.FindChildPath(PanelRoot, "Tab_set/Tab_Ranking_Guild")) != null)
        {
          m_finalRankingGuildToggle = toggleObj.GetComponent<UIToggle>();
          EventDelegate.Add(m_finalRankingGuildToggle.onChange, OnChangeFinalRankingGuild);
          if ((toggleObj = UnityExtention.FindChildPath(toggleObj, "Label")) != null)
          {
            UILabel toggleLabel = toggleObj.GetComponent<UILabel>();
            if (toggleLabel != null)
            {
              toggleLabel.text = GetText(TextId.EVENT_ALLSTARS_WEB_RANKINGGUILD_TAB);
              toggleLabel.NoLocalize();
            }
          }
        }
      }

      // タブ - 個人マラソン報酬
      {
        GameObject toggleObj = null;

        // Personal milestone tab, which compares milestones against the personal score.
        if ((toggleObj = UnityExtention.FindChildPath(PanelRoot, "Tab_set/Tab_Achieved_Personal")) != null)
        {
          m_achievedPersonalToggle = toggleObj.GetComponent<UIToggle>();
          EventDelegate.Add(m_achievedPersonalToggle.onChange, OnChangeAchievedPersonal);
          if ((toggleObj = UnityExtention.FindChildPath(toggleObj, "Label")) != null)
          {
            UILabel toggleLabel = toggleObj.GetComponent<UILabel>();
            if (toggleLabel != null)
            {
              toggleLabel.text = GetText(TextId.EVENT_ALLSTARS_WEB_ACHIEVEDPERSONAL_TAB);
              toggleLabel.NoLocalize();
            }
          }
        }
      }

      // タブ - ギルドマラソン報酬
      {
        GameObject toggleObj = null;

        // Guild milestone tab, which compares milestones against the final guild score.
        if ((toggleObj = UnityExtention.FindChildPath(PanelRoot, "Tab_set/Tab_Achieved_Guild")) != null)
        {
          m_achievedGuildToggle = toggleObj.GetComponent<UIToggle>();
          EventDelegate.Add(m_achievedGuildToggle.onChange, OnChangeAchievedGuild);
          if ((toggleObj = UnityExtention.FindChildPath(toggleObj, "Label")) != null)
          {
            UILabel toggleLabel = toggleObj.GetComponent<UILabel>();
            if (toggleLabel != null)
            {
              toggleLabel.text = GetText(TextId.EVENT_ALLSTARS_WEB_ACHIEVEDGUILD_TAB);
              toggleLabel.NoLocalize();
            }
          }
        }
      }

      // The close button is optional. If it is missing, no handler is attached.
      m_closeButton = GetButton("Panel_InfoEventAllStars/Button_Close");
      if (m_closeButton != null)
      {
        m_closeButton.onClick += OnClickClose;
      }

      // スクロールビューコントローラ
      {
        // The scroll view and scroll bar are found by name directly under PanelRoot. The
        // controller built from them holds every row that the tabs add.
        GameObject scrollView_go = UnityExtention.FindChildPath(PanelRoot, "Scroll View");
        GameObject scrollbar_go = UnityExtention.FindChildPath(PanelRoot, "Scroll Bar");
        m_scrollViewController = new AppUIScrollViewController(scrollView_go, scrollbar_go);
      }

      m_dicPlayerInfo = new Dictionary<int, PlayerInfo>();

      // OnOpen runs when the base window raises onOpen, which happens after base.Open in Setup.
      onOpen += OnOpen;
    }

    /// <summary>
    ///  更新.
    /// </summary>
    public override void Update(float elapsedTime)
    {
      base.Update(elapsedTime);
    }

    /// <summary>
    /// Open
    /// </summary>
    public override void Open(object args)
    {
      // Open expects exactly five responses in a fixed order: event info, dialog info, personal
      // score, guild mid-term score and guild final score. Any other count leaves the window
      // unopened.
      object[] parameter = (object[])args;

      if (parameter.Length != 5)
      {
        return;
      }

      // ParentScene is cast directly to the scene manager, which supplies every row prefab by
      // name, both here and in the Add helpers.
      InfoEventAllStarsSceneManager manager = (InfoEventAllStarsSceneManager)ParentScene;

      // 生成
      GameObject explanatoryItem = manager.GetPrefabObject("label_listitem_explanatorytext");
      // These prefabs are handed to InformationDialogUtility, which draws blank spacers,
      // explanatory text, small titles and the player, manager and item reward rows.
      GameObject blankItemPrefab = manager.GetPrefabObject("listitem_blank_24");
      GameObject titleItemPrefab = manager.GetPrefabObject("listitem_title_small");
      GameObject playerItemPrefab = manager.GetPrefabObject("listitem_set_player");
      GameObject managerItemPrefab = manager.GetPrefabObject("listitem_set_manager");
      GameObject omakeItemPrefab = manager.GetPrefabObject("listitem_set_omake");

      // The utility appends to the same scroll view controller as this class's own Add helpers, so
      // their rows interleave in exactly the order the tab builders call them.
      m_informationUtil = new InformationDialogUtility(m_scrollViewController,
                                                       blankItemPrefab,
                                                       explanatoryItem,
                                                       titleItemPrefab,
                                                       playerItemPrefab,
                                                       managerItemPrefab,
                                                       omakeItemPrefab,
                                                       manager.m_miniCardPrefab);

      // Tab content is not built until OnOpen sets this flag, so toggle changes that fire during
      // setup do nothing.
      m_isOpened = false;
      // Marks the first tab selection, so the opening tab does not play the switch sound.
      m_isFirst = true;

      // The casts assume the fixed order that the comment above describes. An object of another
      // type at any index throws an InvalidCastException here.
      m_getGvgEventInfoResponse = (GetGvgEventInfo.Response)parameter[0];
      m_getGvgDialogInfoResponce = (GetGvgDialogInfo.Response)parameter[1];

      // initialize
      {
        // 中間貢献度ランキング
        {
          // 報酬対象キャラクター
          m_getGvgDialogInfoResponce.middleRankingDetailGuild.miniPlayerInfoList.Sort((a, b) => {
            // Sorts ascending by order; for example, orders 3, 1, 2 become 1, 2, 3. List.Sort is
            // not stable, so entries with equal order can land in either relative position. The
            // lists are sorted in place on the stored response, which is the order the tab
            // builders later display.
            return a.order - b.order;
          });

          // 報酬対象キャラクターのステ
          m_getGvgDialogInfoResponce.middleRankingDetailGuild.managerCardInfoList.Sort((a, b) => {
            return a.order - b.order;
          });

          // 報酬対象アイテム
          m_getGvgDialogInfoResponce.middleRankingDetailGuild.itemInfoList.Sort((a, b) => {
            return a.order - b.order;
          });
        }

        // ギルド貢献度ランキング
        {
          // The final guild reward lists are sorted the same way as the mid-term ones above.
          m_getGvgDialogInfoResponce.rankingDetailGuild.miniPlayerInfoList.Sort((a, b) => {
            return a.order - b.order;
          });

          m_getGvgDialogInfoResponce.rankingDetailGuild.managerCardInfoList.Sort((a, b) => {
            return a.order - b.order;
          });

          m_getGvgDialogInfoResponce.rankingDetailGuild.itemInfoList.Sort((a, b) => {
            return a.order - b.order;
          });
        }

        // 個人貢献度ランキング
        {
          // The personal ranking reward lists are sorted the same way.
          m_getGvgDialogInfoResponce.rankingDetailPersonal.miniPlayerInfoList.Sort((a, b) => {
            return a.order - b.order;
          });

          m_getGvgDialogInfoResponce.rankingDetailPersonal.managerCardInfoList.Sort((a, b) => {
            return a.order - b.order;
          });

          m_getGvgDialogInfoResponce.rankingDetailPersonal.itemInfoList.Sort((a, b) => {
            return a.order - b.order;
          });
        }

        // ギルドマラソン
        {
          // 注目報酬対象キャラクター
          m_getGvgDialogInfoResponce.achievedDetailGuild.miniPlayerInfoList.Sort((a, b) => {
            // The guild milestone highlight lists are sorted the same way.
            return a.order - b.order;
          });

          // 注目報酬対象キャラクターのステ
          m_getGvgDialogInfoResponce.achievedDetailGuild.managerCardInfoList.Sort((a, b) => {
            return a.order - b.order;
          });

          // 注目報酬対象アイテム
          m_getGvgDialogInfoResponce.achievedDetailGuild.itemInfoList.Sort((a, b) => {
            return a.order - b.order;
          });
        }

        // 個人マラソン
        {
          // 注目報酬対象キャラクター
          m_getGvgDialogInfoResponce.achievedDetailPersonal.miniPlayerInfoList.Sort((a, b) => {
            // The personal milestone highlight lists are sorted the same way.
            return a.order - b.order;
          });

          // 注目報酬対象キャラクターのステ
          m_getGvgDialogInfoResponce.achievedDetailPersonal.managerCardInfoList.Sort((a, b) => {
            return a.order - b.order;
          });

          // 注目報酬対象アイテム
          m_getGvgDialogInfoResponce.achievedDetailPersonal.itemInfoList.Sort((a, b) => {
            return a.order - b.order;
          });
        }
      }

      // The three score responses are stored after the sorting and before Setup, which does not
      // read them itself.
      m_getGvgPersonalScoreResponse = (GetGvgTeamScore.Response)parameter[2];
      m_getGvgGuildMiddleScoreResponse = (GetGvgGuildMiddleScore.Response)parameter[3];
      m_getGvgGuildFinalScoreResponse = (GetGvgGuildScore.Response)parameter[4];

      // Setup fills the header labels and then calls base.Open.
      Setup();
    }

    /// <summary>
    /// OnOpen
    /// </summary>
    public void OnOpen(System.Object sender, System.Object args)
    {
      // The flag is set before selecting the tab, otherwise the Setup methods would return early.
      m_isOpened = true;

      // Only the requested tab is built at this point. The other tabs build their content when the
      // user selects them.
      switch (m_activeInfo)
      {
      case InfoEventAllStarsTopWindow.ActiveInfoTab.Overview:
        // A toggle that already starts active will not raise onChange when set to true again, so
        // its content is built directly. Otherwise setting value raises the change handler, which
        // builds the content.
        if (m_overviewToggle.startsActive == true)
        {
          SetupOverview();
        }
        else
        {
          m_overviewToggle.value = true;
        }
        break;
      // Same pattern for the personal ranking tab: build directly if the toggle already starts
      // active, otherwise set its value.
      case InfoEventAllStarsTopWindow.ActiveInfoTab.RankingPersonal:
        if (m_rankingPersonalToggle.startsActive == true)
        {
          SetupRankingPersonal();
        }
        else
        {
          m_rankingPersonalToggle.value = true;
        }
        break;
      // Same pattern for the mid-term guild tab.
      case InfoEventAllStarsTopWindow.ActiveInfoTab.MiddleRankingGuild:
        if (m_middleRankingGuildToggle.startsActive == true)
        {
          SetupMiddleRankingGuild();
        }
        else
        {
          m_middleRankingGuildToggle.value = true;
        }
        break;
      // Same pattern for the final guild tab.
      case InfoEventAllStarsTopWindow.ActiveInfoTab.FinalRankingGuild:
        if (m_finalRankingGuildToggle.startsActive == true)
        {
          SetupFinalRankingGuild();
        }
        else
        {
          m_finalRankingGuildToggle.value = true;
        }
        break;
      // Same pattern for the personal milestone tab.
      case InfoEventAllStarsTopWindow.ActiveInfoTab.AchievedPersonal:
        if (m_achievedPersonalToggle.startsActive == true)
        {
          SetupAchievedPersonal();
        }
        else
        {
          m_achievedPersonalToggle.value = true;
        }
        break;
      // Same pattern for the guild milestone tab.
      case InfoEventAllStarsTopWindow.ActiveInfoTab.AchievedGuild:
        if (m_achievedGuildToggle.startsActive == true)
        {
          SetupAchievedGuild();
        }
        else
        {
          m_achievedGuildToggle.value = true;
        }
        break;
      }
    }

    /// <summary>
    /// Setup
    /// </summary>
    private void Setup()
    {
      // タイトルバー
      {
        // The event name from the event info response is substituted into the title text.
        var replace_Dic = new Dictionary<TextWildCard, string>()
        {
          { TextWildCard.FIGHTING_WEB_EVENT_NAME, m_getGvgEventInfoResponse.name /*"全球観戦イベント名"*/ },
        };
        m_titleLabel.Text = GetText(TextId.EVENT_ALLSTARS_WEB_TITLE, replace_Dic);

        // Period caption, followed by the start and end strings from the response substituted into
        // the period text.
        m_eventLimitTitleLabel.Text = GetText(TextId.EVENT_ALLSTARS_WEB_PERIOD_TEXT);

        replace_Dic.Clear();
        replace_Dic = new Dictionary<TextWildCard, string>()
        {
          { TextWildCard.FIGHTING_WEB_START_AT, m_getGvgEventInfoResponse.startAt /*"イベント開始日時"*/ },
          { TextWildCard.FIGHTING_WEB_END_AT, m_getGvgEventInfoResponse.endAt /*"イベント終了日時"*/ },
        };
        m_eventLimitTimeLabel.Text = GetText(TextId.EVENT_ALLSTARS_WEB_PERIOD, replace_Dic);

        // Reward receipt caption. The receipt deadline comes from closeAt, which is placed under
        // the FIGHTING_WEB_MAINTENANCE_DATE wildcard.
        m_eventRewardLimitTitleLabel.Text = GetText(TextId.EVENT_ALLSTARS_WEB_PRESENT_PERIOD_TEXT);

        replace_Dic.Clear();
        replace_Dic = new Dictionary<TextWildCard, string>()
        {
          { TextWildCard.FIGHTING_WEB_MAINTENANCE_DATE, m_getGvgEventInfoResponse.closeAt /*"報酬受取期限"*/ },
        };
        m_eventRewardLimitTimeLabel.Text = GetText(TextId.EVENT_ALLSTARS_WEB_RANKING_RECEIVE_PERIOD, replace_Dic);
      }

      // Resets the label colour first, since it is only dimmed below when mid-term ranking is
      // disabled.
      m_middleRankingGuildToggleLabel.color = Color.white;

      // The mid-term guild ranking tab is greyed out and disabled unless the event reports that
      // mid-term ranking is enabled with a value of 1. The label colour is only changed when the
      // toggle has the button component.
      if (m_getGvgEventInfoResponse.isMiddleRankingEnable != 1)
      {
        // Only a UIButtonCustom on the toggle's own object is disabled. The toggle component
        // itself is left as it is.
        var button = m_middleRankingGuildToggle.gameObject.GetComponent<UIButtonCustom>();
        if (button != null)
        {
          button.isEnabled = false;
          m_middleRankingGuildToggleLabel.color = new Color32(73, 73, 73, 255);
        }
      }

      // The window itself opens only after every label has been filled, and that later triggers
      // OnOpen.
      base.Open();
    }

    /// <summary>
    /// Setup
    /// </summary>
    private void SetupOverview()
    {
      // Ignored until OnOpen has run, because toggle events can arrive before the window is open.
      if (m_isOpened == false)
      {
        return;
      }

      // Each tab rebuilds the whole scroll list from the beginning.
      m_scrollViewController.RemoveAll();

      {// 開催概要とルール.
        // The title of the overview section carries the event name, as the window title does.
        var replace_Dic = new Dictionary<TextWildCard, string>(){ { TextWildCard.FIGHTING_WEB_EVENT_NAME, m_getGvgEventInfoResponse.name }, };

        AddTitle(GetText(TextId.EVENT_ALLSTARS_WEB_OVERVIEW_TITLE_1, replace_Dic));
        // The event description text from the server follows the title directly.
        m_informationUtil.AddText(m_getGvgEventInfoResponse.eventExplainText, true, null);
        // Adds the web how-to button row. Its click opens OnClickHowtoButton's web view.
        AddHowtoButton(GetText(TextId.EVENT_ALLSTARS_WEB_GO_WEB_BTN));
        m_informationUtil.AddDetailTitle(GetText(TextId.EVENT_ALLSTARS_WEB_OVERVIEW_TITLE_2));
        // Header row and one row per GP rate entry, in the order the server sent them, since this
        // list is never sorted.
        AddGPTable(m_getGvgDialogInfoResponce.gpRateInfoList);
        m_informationUtil.AddText(m_getGvgDialogInfoResponce.overviewCautionText, true, null);
      }

      // Called after every row for the tab has been appended.
      m_scrollViewController.Open(true);
    }

    /// <summary>
    /// Builds two sections: the reward showcase from rankingDetailPersonal, then the player's own
    /// ranking summary, the bracket reward table and the caution text.
    /// </summary>
    private void SetupRankingPersonal()
    {
      if (m_isOpened == false)
      {
        return;
      }

      m_scrollViewController.RemoveAll();

      // 上位報酬 - 報酬.
      {
        AddTitle(GetText(TextId.EVENT_ALLSTARS_WEB_RANKING_TITLE_1));

        // These lists were sorted by order in Open, so players, managers and items appear in that
        // order.
        GachaItemDetailInfo detailInfo = m_getGvgDialogInfoResponce.rankingDetailPersonal;
        m_informationUtil.AddDetailPlayer(detailInfo.miniPlayerInfoList);
        // The special-effect note is shown only when at least one reward player has an event point
        // or parameter bonus.
        var info = detailInfo.miniPlayerInfoList.FirstOrDefault(obj =>
        {
          return obj.minInfo.pointEventPower > 0 || obj.minInfo.parameterEventPower > 0;
        });
        if (info != null)
        {
          m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_SPECIAL_EFFECT_EXPLAIN), true);
        }
        // Manager cards and items follow the players and the optional special-effect note.
        m_informationUtil.AddDetailManager(detailInfo.managerCardInfoList);
        m_informationUtil.AddDetailItem(detailInfo.itemInfoList);
      }

      // 上位報酬 - 個人ランキング.
      {
        m_informationUtil.AddDetailTitle(GetText(TextId.EVENT_ALLSTARS_WEB_RANKING_TITLE_2));

        // Uses the personal score for the rank, last update, point and next-rank lines.
        AddRankingInfo(m_getGvgPersonalScoreResponse.rank, m_getGvgPersonalScoreResponse.lastUpdateAt, m_getGvgPersonalScoreResponse.point,
                       m_getGvgPersonalScoreResponse.nextRank, m_getGvgPersonalScoreResponse.nextPoint);

        // The player's own rank decides which bracket row is highlighted. A rank of 0 highlights
        // none.
        AddRankingTable(m_getGvgDialogInfoResponce.rankingRewardPersonalList, m_getGvgPersonalScoreResponse.rank);

        // The personal caution text ends the tab.
        m_informationUtil.AddText(m_getGvgDialogInfoResponce.rankingPersonalCautionText, true, null);
      }

      m_scrollViewController.Open(true);
    }

    /// <summary>
    /// Same structure as the personal ranking tab, but it starts with a period row and uses the
    /// mid-term guild data.
    /// </summary>
    private void SetupMiddleRankingGuild()
    {
      if (m_isOpened == false)
      {
        return;
      }

      m_scrollViewController.RemoveAll();

      // This tab alone shows its own period, which runs from the event start to the mid-term
      // cutoff.
      AddRankingAt(GetText(TextId.EVENT_ALLSTARS_WEB_INTERIM_RANKING_LIMIT),
                   m_getGvgEventInfoResponse.startAt, m_getGvgEventInfoResponse.middleAt);

      // ギルド中間貢献度ランキング - 報酬.
      {
        AddTitle(GetText(TextId.EVENT_ALLSTARS_WEB_GUILD_INTERIM_RANKING_TITLE_1));

        // Reward showcase taken from the mid-term detail lists sorted in Open.
        GachaItemDetailInfo detailInfo = m_getGvgDialogInfoResponce.middleRankingDetailGuild;
        m_informationUtil.AddDetailPlayer(detailInfo.miniPlayerInfoList);
        var info = detailInfo.miniPlayerInfoList.FirstOrDefault(obj =>
        {
          return obj.minInfo.pointEventPower > 0 || obj.minInfo.parameterEventPower > 0;
        });
        if (info != null)
        {
          m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_SPECIAL_EFFECT_EXPLAIN), true);
        }
        m_informationUtil.AddDetailManager(detailInfo.managerCardInfoList);
        m_informationUtil.AddDetailItem(detailInfo.itemInfoList);
      }

      // ギルド中間貢献度ランキング - ランキング.
      {
        m_informationUtil.AddDetailTitle(GetText(TextId.EVENT_ALLSTARS_WEB_GUILD_INTERIM_RANKING_TITLE_2));

        AddRankingInfo(m_getGvgGuildMiddleScoreResponse.rank, m_getGvgGuildMiddleScoreResponse.lastUpdateAt, m_getGvgGuildMiddleScoreResponse.point,
                       m_getGvgGuildMiddleScoreResponse.nextRank, m_getGvgGuildMiddleScoreResponse.nextPoint);

        // The guild's mid-term rank decides which bracket row is highlighted.
        AddRankingTable(m_getGvgDialogInfoResponce.middleRankingRewardGuildList, m_getGvgGuildMiddleScoreResponse.rank);

        // Uses the same guild caution text as the final guild tab.
        m_informationUtil.AddText(m_getGvgDialogInfoResponce.rankingGuildCautionText, true, null);
      }

      m_scrollViewController.Open(true);
    }

    /// <summary>
    /// Same structure as the mid-term tab, without the period row, and uses the final guild data.
    /// </summary>
    private void SetupFinalRankingGuild()
    {
      if (m_isOpened == false)
      {
        return;
      }

      m_scrollViewController.RemoveAll();

      // ギルド最終貢献度ランキング - 報酬.
      {
        AddTitle(GetText(TextId.EVENT_ALLSTARS_WEB_GUILD_RANKING_TITLE_1));

        // Reward showcase taken from rankingDetailGuild.
        GachaItemDetailInfo detailInfo = m_getGvgDialogInfoResponce.rankingDetailGuild;
        m_informationUtil.AddDetailPlayer(detailInfo.miniPlayerInfoList);
        var info = detailInfo.miniPlayerInfoList.FirstOrDefault(obj =>
        {
          return obj.minInfo.pointEventPower > 0 || obj.minInfo.parameterEventPower > 0;
        });
        if (info != null)
        {
          m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_SPECIAL_EFFECT_EXPLAIN), true);
        }
        m_informationUtil.AddDetailManager(detailInfo.managerCardInfoList);
        m_informationUtil.AddDetailItem(detailInfo.itemInfoList);
      }

      // ギルド最終貢献度ランキング - ランキング.
      {
        m_informationUtil.AddDetailTitle(GetText(TextId.EVENT_ALLSTARS_WEB_GUILD_RANKING_TITLE_2));

        AddRankingInfo(m_getGvgGuildFinalScoreResponse.rank, m_getGvgGuildFinalScoreResponse.lastUpdateAt, m_getGvgGuildFinalScoreResponse.point,
                       m_getGvgGuildFinalScoreResponse.nextRank, m_getGvgGuildFinalScoreResponse.nextPoint);

        // The guild's final rank decides which bracket row is highlighted.
        AddRankingTable(m_getGvgDialogInfoResponce.rankingRewardGuildList, m_getGvgGuildFinalScoreResponse.rank);

        m_informationUtil.AddText(m_getGvgDialogInfoResponce.rankingGuildCautionText, true, null);
      }

      m_scrollViewController.Open(true);
    }

    /// <summary>
    /// Builds the reward showcase from achievedDetailPersonal, then the personal milestone tables
    /// and the caution text.
    /// </summary>
    private void SetupAchievedPersonal()
    {
      if (m_isOpened == false)
      {
        return;
      }

      m_scrollViewController.RemoveAll();

      // 注目報酬 - 報酬.
      {
        AddTitle(GetText(TextId.EVENT_ALLSTARS_WEB_ACHIEVED_TITLE_1));

        // Showcase lists for personal milestones, sorted by order in Open.
        GachaItemDetailInfo detailInfo = m_getGvgDialogInfoResponce.achievedDetailPersonal;
        m_informationUtil.AddDetailPlayer(detailInfo.miniPlayerInfoList);
        var info = detailInfo.miniPlayerInfoList.FirstOrDefault(obj =>
        {
          return obj.minInfo.pointEventPower > 0 || obj.minInfo.parameterEventPower > 0;
        });
        if (info != null)
        {
          m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_SPECIAL_EFFECT_EXPLAIN), true);
        }
        m_informationUtil.AddDetailManager(detailInfo.managerCardInfoList);
        m_informationUtil.AddDetailItem(detailInfo.itemInfoList);
      }

      // 注目報酬 - 個人マラソン報酬.
      {
        m_informationUtil.AddDetailTitle(GetText(TextId.EVENT_ALLSTARS_WEB_ACHIEVED_TITLE_2));

        // The personal milestones are checked against the same score that the personal ranking tab
        // shows.
        AddAchievedTable(m_getGvgDialogInfoResponce.achievedRewardPersonalList, m_getGvgPersonalScoreResponse.point);

        m_informationUtil.AddText(m_getGvgDialogInfoResponce.achievedPersonalCautionText, true, null);
      }

      m_scrollViewController.Open(true);
    }

    /// <summary>
    /// Builds the reward showcase from achievedDetailGuild, then the guild milestone tables and the
    /// caution text.
    /// </summary>
    private void SetupAchievedGuild()
    {
      if (m_isOpened == false)
      {
        return;
      }

      m_scrollViewController.RemoveAll();

      // 注目報酬 - 報酬.
      {
        AddTitle(GetText(TextId.EVENT_ALLSTARS_WEB_GUILD_ACHIEVED_TITLE_1));

        // Showcase lists for guild milestones, sorted by order in Open.
        GachaItemDetailInfo detailInfo = m_getGvgDialogInfoResponce.achievedDetailGuild;
        m_informationUtil.AddDetailPlayer(detailInfo.miniPlayerInfoList);
        var info = detailInfo.miniPlayerInfoList.FirstOrDefault(obj =>
        {
          return obj.minInfo.pointEventPower > 0 || obj.minInfo.parameterEventPower > 0;
        });
        if (info != null)
        {
          m_informationUtil.AddText(GetText(TextId.EVENT_FIGHTING_WEB_SPECIAL_EFFECT_EXPLAIN), true);
        }
        m_informationUtil.AddDetailManager(detailInfo.managerCardInfoList);
        m_informationUtil.AddDetailItem(detailInfo.itemInfoList);
      }

      // 注目報酬 - ギルドマラソン報酬.
      {
        m_informationUtil.AddDetailTitle(GetText(TextId.EVENT_ALLSTARS_WEB_GUILD_ACHIEVED_TITLE_2));

        // The guild milestone progress uses the final guild score and not the mid-term score.
        AddAchievedTable(m_getGvgDialogInfoResponce.achievedRewardGuildList, m_getGvgGuildFinalScoreResponse.point);

        m_informationUtil.AddText(m_getGvgDialogInfoResponce.achievedGuildCautionText, true, null);
      }

      m_scrollViewController.Open(true);
    }

    /// <summary>
    /// Appends one section title row. The prefab is fetched from the scene manager on every call.
    /// If the scroll view returns no row, nothing is filled.
    /// </summary>
    private void AddTitle(string str)
    {
      InfoEventAllStarsSceneManager manager = (InfoEventAllStarsSceneManager)ParentScene;

      GameObject tableTitle = manager.GetPrefabObject("listitem_title");
      GameObject titleItemObj = m_scrollViewController.AddItemWithUIDragScrollView(tableTitle);

      if (titleItemObj != null)
      {
        titleItemObj.SetActive(true);

        // ボタンは消す
        {
          GameObject button = null;
          if ((button = UnityExtention.FindChildPath(titleItemObj, "Button_Changeview")) != null)
          {
            // The shared title prefab carries a change-view button that this window does not use,
            // so it is hidden on each row.
            button.SetActive(false);
          }
        }

        // テキスト
        {
          GameObject item_go = null;

          if ((item_go = UnityExtention.FindChildPath(titleItemObj, "Label_Title")) != null)
          {
            UILabel titleLabel = item_go.GetComponent<UILabel>();
            if (titleLabel != null)
            {
              // The text is written to the Label_Title child, and missing children are skipped.
              titleLabel.text = str;
              titleLabel.NoLocalize();
            }
          }
        }
      }
    }

    /// <summary>
    /// Works like AddTitle, but uses the event-start title prefab and writes to its Label_Text
    /// child. There is no button to hide.
    /// </summary>
    private void AddTitleEventStart(string str)
    {
      InfoEventAllStarsSceneManager manager = (InfoEventAllStarsSceneManager)ParentScene;

      GameObject tableTitle = manager.GetPrefabObject("listitem_title_eventstart");
      GameObject titleItemObj = m_scrollViewController.AddItemWithUIDragScrollView(tableTitle);

      if (titleItemObj != null)
      {
        titleItemObj.SetActive(true);

        // テキスト
        {
          GameObject item_go = null;

          if ((item_go = UnityExtention.FindChildPath(titleItemObj, "Label_Text")) != null)
          {
            UILabel titleLabel = item_go.GetComponent<UILabel>();
            if (titleLabel != null)
            {
              titleLabel.text = str;
              titleLabel.NoLocalize();
            }
          }
        }
      }
    }

    /// <summary>
    /// Appends one header row, then one row per rate entry, then a blank spacer. An empty list
    /// still produces the header and the spacer.
    /// </summary>
    private void AddGPTable(List<GuildPointBoostSetting> gpTable)
    {
      // members tag
      InfoEventAllStarsSceneManager manager = (InfoEventAllStarsSceneManager)ParentScene;
      {
        GameObject someTitleTag = manager.GetPrefabObject("listitem_table_gp_title");
        GameObject someItemObj = m_scrollViewController.AddItemWithUIDragScrollView(someTitleTag);

        if (someItemObj != null)
        {
          SpriteAdjust(someItemObj);
          someItemObj.SetActive(true);

          {
            GameObject item_go = null;

            // Header captions are matched to columns by child name. Column 5 is written before
            // column 4 here and in the data rows, so the order of the blocks has no effect.
            if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableTitleText_set/Label_TableTitleText_1")) != null)
            {
              UILabel msg = item_go.GetComponent<UILabel>();
              if (msg != null)
              {
                msg.text = GetText(TextId.EVENT_ALLSTARS_WEB_OVERVIEW_SUBTITLE_GP);
                msg.NoLocalize();
              }
            }

            if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableTitleText_set/Label_TableTitleText_2")) != null)
            {
              UILabel msg = item_go.GetComponent<UILabel>();
              if (msg != null)
              {
                msg.text = GetText(TextId.EVENT_ALLSTARS_WEB_OVERVIEW_SUBTITLE_STRENGTH);
                msg.NoLocalize();
              }
            }

            if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableTitleText_set/Label_TableTitleText_3")) != null)
            {
              UILabel msg = item_go.GetComponent<UILabel>();
              if (msg != null)
              {
                msg.text = GetText(TextId.EVENT_ALLSTARS_WEB_OVERVIEW_SUBTITLE_SKILL_MATERIAL);
                msg.NoLocalize();
              }
            }

            if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableTitleText_set/Label_TableTitleText_5")) != null)
            {
              UILabel msg = item_go.GetComponent<UILabel>();
              if (msg != null)
              {
                msg.text = GetText(TextId.EVENT_ALLSTARS_WEB_OVERVIEW_SUBTITLE_YP);
                msg.NoLocalize();
              }
            }

            if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableTitleText_set/Label_TableTitleText_4")) != null)
            {
              UILabel msg = item_go.GetComponent<UILabel>();
              if (msg != null)
              {
                msg.text = GetText(TextId.EVENT_ALLSTARS_WEB_OVERVIEW_SUBTITLE_EVENTPOINT);
                msg.NoLocalize();
              }
            }
          }
        }
      }

      // members
      foreach (var rate in gpTable)
      {
        // The data row prefab is fetched again for each entry, and each row is cleared by
        // SpriteAdjust before it is shown.
        GameObject someTitleTag = manager.GetPrefabObject("listitem_table_gp");
        GameObject someItemObj = m_scrollViewController.AddItemWithUIDragScrollView(someTitleTag);

        if (someItemObj != null)
        {
          SpriteAdjust(someItemObj);
          someItemObj.SetActive(true);

          {
            GameObject item_go = null;

            if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableText_set/Label_TableText_1")) != null)
            {
              UILabel msg = item_go.GetComponent<UILabel>();
              if (msg != null)
              {
                var replace_Dic = new Dictionary<TextWildCard, string>()
                {
                  { TextWildCard.FIGHTING_WEB_GUILD_POINT, rate.useGuildPoint.ToString() },
                };
                // The guild point cost is shown as a raw number with no scaling.
                msg.text = GetText(TextId.EVENT_ALLSTARS_WEB_OVERVIEW_GP, replace_Dic);
                msg.NoLocalize();
              }
            }

            if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableText_set/Label_TableText_2")) != null)
            {
              UILabel msg = item_go.GetComponent<UILabel>();
              if (msg != null)
              {
                var replace_Dic = new Dictionary<TextWildCard, string>()
                {
                  { TextWildCard.FIGHTING_WEB_STRENGTH, ((int)((rate.parameterRate * 100) - 100)).ToString() },
                };
                // parameterRate is a multiplier shown as a percentage bonus: 1.25 displays 25. A
                // rate of 1 or less means no bonus and shows "-", which also avoids showing a
                // negative value.
                msg.text = rate.parameterRate <= 1 ? "-" : GetText(TextId.EVENT_ALLSTARS_WEB_OVERVIEW_STRENGTH_MAGNIFICATION, replace_Dic);
                msg.NoLocalize();
              }
            }

            if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableText_set/Label_TableText_3")) != null)
            {
              UILabel msg = item_go.GetComponent<UILabel>();
              if (msg != null)
              {
                var replace_Dic = new Dictionary<TextWildCard, string>()
                {
                  { TextWildCard.FIGHTING_WEB_SKILL_MATERIAL, ((int)rate.skillMaterialRate).ToString() },
                };
                // The skill material rate is truncated toward zero by the int cast, so 2.9 shows
                // as 2.
                msg.text = GetText(TextId.EVENT_ALLSTARS_WEB_OVERVIEW_SKILL_MATERIAL_MAGNIFICATION, replace_Dic);
                msg.NoLocalize();
              }
            }

            if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableText_set/Label_TableText_5")) != null)
            {
              UILabel msg = item_go.GetComponent<UILabel>();
              if (msg != null)
              {
                var replace_Dic = new Dictionary<TextWildCard, string>()
                {
                  { TextWildCard.FIGHTING_WEB_GUILD_YP, ((int)rate.ypRate).ToString() },
                };
                // The YP rate is truncated the same way.
                msg.text = GetText(TextId.EVENT_ALLSTARS_WEB_OVERVIEW_YP_MAGNIFICATION, replace_Dic);
                msg.NoLocalize();
              }
            }

            if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableText_set/Label_TableText_4")) != null)
            {
              UILabel msg = item_go.GetComponent<UILabel>();
              if (msg != null)
              {
                var replace_Dic = new Dictionary<TextWildCard, string>()
                {
                  { TextWildCard.FIGHTING_WEB_GUILD_POINT, ((int)rate.eventPointRate).ToString() },
                };
                // The event point rate is substituted under the same FIGHTING_WEB_GUILD_POINT
                // wildcard as column 1, but with a different text id. The value is also truncated
                // by the int cast.
                msg.text = GetText(TextId.EVENT_ALLSTARS_WEB_OVERVIEW_EVENTPOINT_MAGNIFICATION, replace_Dic);
                msg.NoLocalize();
              }
            }
          }
        }
      }

      // The spacer is added even when no rows were added.
      m_informationUtil.AddBlank();
    }

    /// <summary>
    /// Appends the how-to button row. The label text is set, and OnClickHowtoButton is attached to
    /// the UIButton on the row's root.
    /// </summary>
    private void AddHowtoButton(string str)
    {
      InfoEventAllStarsSceneManager manager = (InfoEventAllStarsSceneManager)ParentScene;
      GameObject buttonObj = manager.GetPrefabObject("buttonhowtoplay");

      GameObject buttonItemObj = m_scrollViewController.AddItemWithUIDragScrollView(buttonObj);

      if (buttonItemObj != null)
      {
        buttonItemObj.SetActive(true);

        // ボタン表示を修正.
        GameObject label_go = null;

        if ((label_go = UnityExtention.FindChildPath(buttonItemObj, "Label")) != null)
        {
          UILabel label = label_go.GetComponent<UILabel>();
          if (label != null)
          {
            label.text = str;
            label.NoLocalize();
          }
        }

        UIButton button = buttonItemObj.GetComponent<UIButton>();
        if (button != null)
        {
          // Every rebuild of the overview creates a new button row, so the handler is added to
          // that new instance.
          EventDelegate.Add(button.onClick, OnClickHowtoButton);
        }

        // The spacer is added only when the button row was created, because it sits inside the
        // null check.
        m_informationUtil.AddBlank();
      }
    }

    /// <summary>
    /// Appends the own-standing summary: rank, last update time, current points and the next
    /// target. Each label lives under the TableText_set_S child of the listitem_rank prefab.
    /// </summary>
    private void AddRankingInfo(int rank, string lastUpdate, long point, int nextRank, long nextPoint)
    {
      InfoEventAllStarsSceneManager manager = (InfoEventAllStarsSceneManager)ParentScene;

      GameObject tableTitle = manager.GetPrefabObject("listitem_rank");
      GameObject titleItemObj = m_scrollViewController.AddItemWithUIDragScrollView(tableTitle);

      if (titleItemObj != null)
      {
        SpriteAdjust(titleItemObj);
        titleItemObj.SetActive(true);

        GameObject item_go = null;

        // Each label is looked up by name and skipped if missing, so a prefab without one of these
        // children still works.
        if ((item_go = UnityExtention.FindChildPath(titleItemObj, "TableText_set_S/Label_TableText_Rank")) != null)
        {
          UILabel titleText = item_go.GetComponent<UILabel>();
          if (titleText != null)
          {
            // Rank 0 means the player or guild has no rank yet and is shown as "-".
            string valueStr = rank == 0 ? "-" : rank.ToString();
            var replace_Dic = new Dictionary<TextWildCard, string>(){ { TextWildCard.FIGHTING_WEB_RANKING, valueStr }, };
            titleText.text = GetText(TextId.EVENT_ALLSTARS_WEB_RANKING_RANKING, replace_Dic);
            titleText.NoLocalize();
          }
        }

        if ((item_go = UnityExtention.FindChildPath(titleItemObj, "TableText_set_S/Label_TableText_RankTime")) != null)
        {
          UILabel titleText = item_go.GetComponent<UILabel>();
          if (titleText != null)
          {
            // The last update time is only shown while eventStatus equals 2. In every other status
            // the label is blanked.
            if (m_getGvgEventInfoResponse.eventStatus == 2)
            {
              // The last-update string is substituted into the text as it comes from the server.
              var replace_Dic = new Dictionary<TextWildCard, string>() { { TextWildCard.FIGHTING_WEB_LAST_UPDATE, lastUpdate }, };
              titleText.text = GetText(TextId.EVENT_ALLSTARS_WEB_RANKING_NOW_TIME, replace_Dic);
            }
            else
            {
              titleText.text = string.Empty;
            }
            titleText.NoLocalize();
          }
        }

        if ((item_go = UnityExtention.FindChildPath(titleItemObj, "TableText_set_S/Label_TableText_Point")) != null)
        {
          UILabel titleText = item_go.GetComponent<UILabel>();
          if (titleText != null)
          {
            // A score of 0 is shown as a placeholder instead of the number.
            string valueStr = point == 0 ? "- " : point.ToString();
            var replace_Dic = new Dictionary<TextWildCard, string>(){ { TextWildCard.FIGHTING_WEB_POINT, valueStr }, };
            titleText.text = GetText(TextId.EVENT_ALLSTARS_WEB_RANKING_NOW_POINT, replace_Dic);
            titleText.NoLocalize();
          }
        }

        if ((item_go = UnityExtention.FindChildPath(titleItemObj, "TableText_set_S/Label_TableText_NextRank")) != null)
        {
          UILabel titleText = item_go.GetComponent<UILabel>();
          // This shows the rank and points needed to move up.
          if (titleText != null)
          {
            // Defaults to "-" and is replaced only when a next rank exists.
            string str = "-";
            // nextRank 0 means there is no next rank to aim for, so the next-points text is
            // replaced by "-".
            if (nextRank != 0)
            {
              var replace_Dic = new Dictionary<TextWildCard, string>()
              {
                { TextWildCard.FIGHTING_WEB_NEXT_RANKING, nextRank.ToString() },
                { TextWildCard.FIGHTING_WEB_NEXT_POINT, nextPoint.ToString() },
              };
              // For example, nextRank 12 with nextPoint 3400 fills both wildcards of the
              // next-point text.
              str = GetText(TextId.EVENT_ALLSTARS_WEB_RANKING_NEXT_POINT, replace_Dic);
            }

            titleText.text = str;
            titleText.NoLocalize();
          }
        }

        // The spacer is added only when the summary row was created.
        m_informationUtil.AddBlank();
      }
    }

    /// <summary>
    /// Appends a header row, one row per reward bracket and a blank spacer. An empty bracket list
    /// leaves only the header and the spacer. The own-rank highlight needs selfRank on the same
    /// scale as the bracket ranks.
    /// </summary>
    private void AddRankingTable(List<GvgRankingRewardInfo> rankingTable, int selfRank)
    {
      InfoEventAllStarsSceneManager manager = (InfoEventAllStarsSceneManager)ParentScene;
      // members tag
      {
        GameObject someTitleTag = manager.GetPrefabObject("listitem_table_reward_rank_title");
        GameObject someItemObj = m_scrollViewController.AddItemWithUIDragScrollView(someTitleTag);

        if (someItemObj != null)
        {
          SpriteAdjust(someItemObj);
          someItemObj.SetActive(true);

          GameObject item_go = null;

          // The condition and reward column captions are written to the header row.
          if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableTitleText_set/Label_TableTitleText_1")) != null)
          {
            UILabel titleText = item_go.GetComponent<UILabel>();
            if (titleText != null)
            {
              titleText.text = GetText(TextId.EVENT_ALLSTARS_WEB_RANKING_TITLE_CONDITION);
              titleText.NoLocalize();
            }
          }

          if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableTitleText_set/Label_TableTitleText_2")) != null)
          {
            UILabel titleText = item_go.GetComponent<UILabel>();
            if (titleText != null)
            {
              titleText.text = GetText(TextId.EVENT_ALLSTARS_WEB_RANKING_TITLE_REWARD);
              titleText.NoLocalize();
            }
          }
        }
      }

      // members
      {
        // The bracket row prefab is fetched once and reused for every row.
        GameObject tableItem = manager.GetPrefabObject("listitem_table_reward_rank");
        // Ranking rows carry only their upper rank; the lower bound is derived while iterating,
        // starting from first place.
        int minRank = 1;

        // Sorted here rather than trusting server order, because the derived lower bounds depend
        // on strictly ascending ranks.
        foreach (var rankInfo in rankingTable.OrderBy(ri => ri.rank))
        {
          // Rows that fail to be added skip all layout work, but minRank still moves forward
          // below, so later brackets keep correct bounds.
          GameObject someItemObj = m_scrollViewController.AddItemWithUIDragScrollView(tableItem);

          if (someItemObj != null)
          {
            GameObject item_go = null;
            SpriteAdjust(someItemObj);
            someItemObj.SetActive(true);

            string activePass;
            // Picks the row layout by reward count: up to 2 rewards uses S, 3–4 uses M, more than
            // 4 uses L. The enum values of RankingTableSize are the thresholds, while
            // RankingTablePass indexes m_tablePass, so the two enums and the string array must
            // stay in the same order.
            if (rankInfo.rewardItemList.Count <= (int)RankingTableSize.Small)
            {
              activePass = m_tablePass[(int)RankingTablePass.Small];
            }
            else if (rankInfo.rewardItemList.Count <= (int)RankingTableSize.Middle)
            {
              activePass = m_tablePass[(int)RankingTablePass.Middle];
            }
            else
            {
              activePass = m_tablePass[(int)RankingTablePass.Large];
            }

            // Every layout variant is toggled so that only the chosen one is visible, and each is
            // moved to the origin so the bounds below measure only that variant.
            foreach (string pass in m_tablePass)
            {
              // The text and background sets share the same suffix, so each size needs both
              // children, "TableText_set_" and "TableBg_set_", in the prefab.
              if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableText_set_" + pass)) != null)
              {
                item_go.SetActive(activePass == pass ? true : false);
                item_go.transform.localPosition = Vector3.zero;
              }

              if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableBg_set_" + pass)) != null)
              {
                item_go.SetActive(activePass == pass ? true : false);
                item_go.transform.localPosition = Vector3.zero;
              }
            }

            // 再計算.
            var newBounds = NGUIMath.CalculateRelativeWidgetBounds(someItemObj.transform, someItemObj.transform, false, true);
            // The row height is the measured height of the visible variant plus rankingTableBlank;
            // for example, a measured height of 60 gives a row height of 62.
            m_scrollViewController.AdjustItemSize(someItemObj, newBounds.size.y + rankingTableBlank);

            // コライダーも調整.
            BoxCollider collider;
            if ((collider = someItemObj.GetComponent<BoxCollider>()) != null)
            {
              // The collider is resized to the same height so drag and scroll input covers the
              // whole resized row and not the prefab's default size.
              collider.size = new Vector3(collider.size.x, newBounds.size.y + rankingTableBlank, collider.size.z);
            }

            if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableText_set_" + activePass + "/Label_TableText_1")) != null)
            {
              UILabel titleText = item_go.GetComponent<UILabel>();
              if (titleText != null)
              {
                var replace_Dic = new Dictionary<TextWildCard, string>();
                // The lower bound is always printed. The upper bound is added only for a wider
                // bracket.
                replace_Dic.Add(TextWildCard.FIGHTING_WEB_RANKING, minRank.ToString());
                string minStr = GetText(TextId.EVENT_ALLSTARS_WEB_RANKING_CONDITION, replace_Dic);
                string maxStr = string.Empty;
                // A single-rank bracket, such as first place, shows one rank; a wider bracket
                // shows "min～max", e.g. "4～10".
                if (minRank != rankInfo.rank)
                {
                  replace_Dic.Clear();
                  replace_Dic = new Dictionary<TextWildCard, string>();
                  replace_Dic.Add(TextWildCard.FIGHTING_WEB_RANKING, rankInfo.rank.ToString());
                  maxStr = "～" + GetText(TextId.EVENT_ALLSTARS_WEB_RANKING_CONDITION, replace_Dic);
                }
                titleText.text = minStr + maxStr;
                titleText.NoLocalize();
              }
            }

            if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableText_set_" + activePass + "/Label_TableText_2")) != null)
            {
              UILabel titleText = item_go.GetComponent<UILabel>();
              if (titleText != null)
              {
                string rewardStr = string.Empty;
                bool isSecond = false;
                // Rewards are joined one per line, and no separator is added before the first
                // entry.
                foreach (var item in rankInfo.rewardItemList)
                {
                  if (isSecond == true)
                  {
                    rewardStr += System.Environment.NewLine;
                  }

                  // Each reward's display name is built from its present type, id and count by the
                  // text manager.
                  rewardStr += MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName((CommonDefine.PresentType)item.type, item.id, item.num);

                  isSecond = true;
                }

                // For example, three rewards produce three lines in a single label, which is why
                // the layout size depends on the reward count.
                titleText.text = rewardStr;
                titleText.NoLocalize();
              }
            }

            // Highlights the bracket containing the player's own rank. minRank is the first rank
            // of this bracket, so a rank of 0 (unranked, shown as "-") never matches because
            // minRank starts at 1. Example: brackets ending at 1, 3 and 10 cover 1, 2–3 and 4–10;
            // a self rank of 5 lights the third row only.
            if (minRank <= selfRank && selfRank <= rankInfo.rank)
            {
              // The normal backgrounds are hidden and the active ones shown, all inside the chosen
              // size set only.
              if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableBg_set_" + activePass + "/TableBg_1")) != null)
              {
                item_go.SetActive(false);
              }
              if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableBg_set_" + activePass + "/TableBg_2")) != null)
              {
                item_go.SetActive(false);
              }
              if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableBg_set_" + activePass + "/TableBg_1_active")) != null)
              {
                item_go.SetActive(true);
              }
              if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableBg_set_" + activePass + "/TableBg_2_active")) != null)
              {
                item_go.SetActive(true);
              }
            }
          }

          // Each bracket's lower bound is the previous bracket's upper rank plus one, so this only
          // works while the rows are walked in ascending rank order as the OrderBy above ensures.
          // Gaps or duplicates in the server list would shift every following lower bound.
          minRank = rankInfo.rank + 1;
        }
      }

      // The spacer follows the table, even when it has no rows.
      m_informationUtil.AddBlank();
    }

    /// <summary>
    /// Draws two tables from the same milestone list: a highlighted subset, then the full list.
    /// Both use the same score for the cleared check, so a highlighted milestone appears twice,
    /// marked the same way both times.
    /// </summary>
    private void AddAchievedTable(List<GvgAchievedRewardInfo> achievedTable, long point)
    {
      InfoEventAllStarsSceneManager manager = (InfoEventAllStarsSceneManager)ParentScene;

      // Attention.
      {
        // タイトル.
        {
          // Caption row of the highlighted section.
          GameObject tableTitle = manager.GetPrefabObject("listitem_table_reward_marathon_pickuptitle");
          GameObject titleItemObj = m_scrollViewController.AddItemWithUIDragScrollView(tableTitle);
          if (titleItemObj != null)
          {
            SpriteAdjust(titleItemObj);
            titleItemObj.SetActive(true);

            GameObject item_go = null;
            if ((item_go = UnityExtention.FindChildPath(titleItemObj, "TableTitleText_set/Label_TableTitleText")) != null)
            {
              UILabel titleText = item_go.GetComponent<UILabel>();
              if (titleText != null)
              {
                titleText.text = GetText(TextId.EVENT_ALLSTARS_WEB_ACHIEVED_TAB_ATTENTION_REWARD);
                titleText.NoLocalize();
              }
            }
          }
        }

        // タブ行タイトル.
        {
          // Column header row for the highlighted table.
          GameObject tableTitle = manager.GetPrefabObject("listitem_table_reward_marathon_title");
          GameObject titleItemObj = m_scrollViewController.AddItemWithUIDragScrollView(tableTitle);
          if (titleItemObj != null)
          {
            SpriteAdjust(titleItemObj);
            titleItemObj.SetActive(true);

            GameObject item_go = null;
            if ((item_go = UnityExtention.FindChildPath(titleItemObj, "TableTitleText_set/Label_TableTitleText_1")) != null)
            {
              UILabel titleText = item_go.GetComponent<UILabel>();
              if (titleText != null)
              {
                titleText.text = GetText(TextId.EVENT_ALLSTARS_WEB_ACHIEVED_TITLE_CONDITION);
                titleText.NoLocalize();
              }
            }

            if ((item_go = UnityExtention.FindChildPath(titleItemObj, "TableTitleText_set/Label_TableTitleText_2")) != null)
            {
              UILabel titleText = item_go.GetComponent<UILabel>();
              if (titleText != null)
              {
                titleText.text = GetText(TextId.EVENT_ALLSTARS_WEB_ACHIEVED_TITLE_REWARD);
                titleText.NoLocalize();
              }
            }
          }
        }

        // members
        foreach (var ai in achievedTable.Where(ai => ai.isAttention > 0).OrderBy(ai => ai.isAttention).ThenBy(ai => ai.point))
        {
          // Only entries with isAttention above 0 are listed, ordered by isAttention and then by
          // point. For example, (isAttention 2, point 500), (1, 900) and (1, 300) show as 300,
          // 900, 500. Entries with 0 appear only in the full list.
          AddAchieved(ai, point);
        }

        // The spacer closes the highlighted section, even when no entry qualified.
        m_informationUtil.AddBlank();
      }

      // リスト.
      // タイトル.
      {
        // Caption row of the full reward list.
        GameObject tableTitle = manager.GetPrefabObject("listitem_table_reward_marathon_rewardlisttitle");
        GameObject titleItemObj = m_scrollViewController.AddItemWithUIDragScrollView(tableTitle);
        if (titleItemObj != null)
        {
          SpriteAdjust(titleItemObj);
          titleItemObj.SetActive(true);

          GameObject item_go = null;
          if ((item_go = UnityExtention.FindChildPath(titleItemObj, "TableTitleText_set/Label_TableTitleText")) != null)
          {
            UILabel titleText = item_go.GetComponent<UILabel>();
            if (titleText != null)
            {
              titleText.text = GetText(TextId.EVENT_ALLSTARS_WEB_ACHIEVED_TAB_REWARD_LIST);
              titleText.NoLocalize();
            }
          }
        }
      }

      // タブ行タイトル.
      {
        // The same column header prefab and captions as the highlighted table.
        GameObject tableTitle = manager.GetPrefabObject("listitem_table_reward_marathon_title");
        GameObject titleItemObj = m_scrollViewController.AddItemWithUIDragScrollView(tableTitle);
        if (titleItemObj != null)
        {
          SpriteAdjust(titleItemObj);
          titleItemObj.SetActive(true);

          GameObject item_go = null;
          if ((item_go = UnityExtention.FindChildPath(titleItemObj, "TableTitleText_set/Label_TableTitleText_1")) != null)
          {
            UILabel titleText = item_go.GetComponent<UILabel>();
            if (titleText != null)
            {
              titleText.text = GetText(TextId.EVENT_ALLSTARS_WEB_ACHIEVED_TITLE_CONDITION);
              titleText.NoLocalize();
            }
          }

          if ((item_go = UnityExtention.FindChildPath(titleItemObj, "TableTitleText_set/Label_TableTitleText_2")) != null)
          {
            UILabel titleText = item_go.GetComponent<UILabel>();
            if (titleText != null)
            {
              titleText.text = GetText(TextId.EVENT_ALLSTARS_WEB_ACHIEVED_TITLE_REWARD);
              titleText.NoLocalize();
            }
          }
        }
      }

      // members.
      foreach (var ai in achievedTable.OrderBy(ai => ai.point))
      {
        // Every milestone is listed in ascending point order, including those already shown above.
        AddAchieved(ai, point);
      }

      m_informationUtil.AddBlank();
    }

    /// <summary>
    /// Appends one milestone row: the point condition, the reward names, an icon from the first
    /// reward, and the cleared marks when the score reaches the condition.
    /// </summary>
    private void AddAchieved(GvgAchievedRewardInfo achievedInfo, long point)
    {
      InfoEventAllStarsSceneManager manager = (InfoEventAllStarsSceneManager)ParentScene;

      GameObject tableItem = manager.GetPrefabObject("listitem_table_reward_marathon");
      GameObject someItemObj = m_scrollViewController.AddItemWithUIDragScrollView(tableItem);

      if (someItemObj != null)
      {
        SpriteAdjust(someItemObj);
        someItemObj.SetActive(true);

        GameObject item_go = null;

        if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableText_set/Label_TableText_1")) != null)
        {
          UILabel titleText = item_go.GetComponent<UILabel>();
          if (titleText != null)
          {
            // The condition shows the milestone's required points as a raw number.
            var replace_Dic = new Dictionary<TextWildCard, string>(){ { TextWildCard.FIGHTING_WEB_POINT, achievedInfo.point.ToString() }, };
            titleText.text = GetText(TextId.EVENT_ALLSTARS_WEB_ACHIEVED_CONDITION, replace_Dic);
            titleText.NoLocalize();
          }
        }

        if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableText_set/Label_TableText_2")) != null)
        {
          UILabel titleText = item_go.GetComponent<UILabel>();
          if (titleText != null)
          {
            string rewardStr = string.Empty;
            bool isSecond = false;
            foreach (var item in achievedInfo.rewards)
            {
              if (isSecond == true)
              {
                rewardStr += System.Environment.NewLine;
              }

              // Reward names are joined one per line, just as in the ranking table rows.
              rewardStr += MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName((CommonDefine.PresentType)item.type, item.id, item.num);

              isSecond = true;
            }

            titleText.text = rewardStr;
            titleText.NoLocalize();
          }
        }

        // The icon is chosen only from the first reward, so a milestone with an empty rewards list
        // would fail here. Player-type rewards use the player icon object and every other type
        // uses the item icon.
        switch ((CommonDefine.PresentType)achievedInfo.rewards[0].type)
        {
        // Both player present types share the player icon path.
        case CommonDefine.PresentType.FRIEND_PLAYER:
        case CommonDefine.PresentType.MY_PLAYER:
          {
            if ((item_go = UnityExtention.FindChildPath(someItemObj, "Icon_Item")) != null)
            {
              item_go.SetActive(false);
            }

            if ((item_go = UnityExtention.FindChildPath(someItemObj, "Icon_Item_Player")) != null)
            {
              item_go.SetActive(true);

              UISprite itemIconSprite = item_go.GetComponent<UISprite>();
              if (itemIconSprite != null)
              {
                // Player rewards take their sprite name from GetAchievedItemIconName.
                ItemImageUtility.SetSprite(itemIconSprite, ApplicationModel.GetAchievedItemIconName((CommonDefine.PresentType)achievedInfo.rewards[0].type, achievedInfo.rewards[0].id));
              }
            }
          }
          break;
        default:
          {
            if ((item_go = UnityExtention.FindChildPath(someItemObj, "Icon_Item")) != null)
            {
              item_go.SetActive(true);

              UISprite itemIconSprite = item_go.GetComponent<UISprite>();
              if (itemIconSprite != null)
              {
                // Other rewards take their sprite name from GetRewardIconSpriteName, using the
                // item inventory pattern.
                ItemImageUtility.SetSprite(itemIconSprite, ApplicationModel.GetRewardIconSpriteName(ScenePattern.ItemInventory, (CommonDefine.PresentType)achievedInfo.rewards[0].type, achievedInfo.rewards[0].id));
              }
            }

            if ((item_go = UnityExtention.FindChildPath(someItemObj, "Icon_Item_Player")) != null)
            {
              item_go.SetActive(false);
            }
          }
          break;
        }

        // クリア済ならチェック.
        if (point >= achievedInfo.point)
        {
          // Cleared means the score is at least the requirement; for example, a score of 1000
          // clears a 1000-point milestone but not a 1001-point one. Rows that are not cleared keep
          // the prefab's default backgrounds and icon state.
          if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableBg_set/Icon_Clear")) != null)
          {
            item_go.SetActive(true);
          }

          if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableBg_set/TableBg_1_clear")) != null)
          {
            item_go.SetActive(true);
          }
          if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableBg_set/TableBg_2_clear")) != null)
          {
            item_go.SetActive(true);
          }

          if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableBg_set/TableBg_1")) != null)
          {
            item_go.SetActive(false);
          }
          if ((item_go = UnityExtention.FindChildPath(someItemObj, "TableBg_set/TableBg_2")) != null)
          {
            item_go.SetActive(false);
          }
        }
      }
    }

    private void OnClickHowtoButton()
    {
      // Opens the how-to page by its URL id. No extra arguments are passed.
      WebViewHelper.Open(UnifiedUrl.Id.URL_ID_FIGHTING_WEB_HOWTOPLAY, null);
    }

    /// <summary>
    /// Called on table rows before they are activated. Rows without a UISprite on their root are
    /// left as they are.
    /// </summary>
    private void SpriteAdjust(GameObject item)
    {
      UISprite sprite = item.GetComponent<UISprite>();
      if (sprite == null) { return; }

      // Enabled explicitly in case the prefab root has the sprite switched off.
      sprite.enabled = true;
      // Clears the row's background sprite while keeping the component enabled, so the row keeps
      // its widget bounds without showing the prefab image.
      sprite.spriteName = string.Empty;
    }

    /// <summary>
    /// Appends a period row with a caption and a start–end time, using the same period text id as
    /// the window header. No spacer is added after it.
    /// </summary>
    private void AddRankingAt(string title, string startAt, string endAt)
    {
      InfoEventAllStarsSceneManager manager = (InfoEventAllStarsSceneManager)ParentScene;

      // イベント開催期間
      GameObject eventLimit = manager.GetPrefabObject("listitem_EventLimit");
      GameObject eventLimitItemObj = m_scrollViewController.AddItemWithUIDragScrollView(eventLimit);

      if (eventLimitItemObj != null)
      {
        eventLimitItemObj.SetActive(true);

        // テキスト
        GameObject item_go = null;
        if ((item_go = UnityExtention.FindChildPath(eventLimitItemObj, "Label_Text_Title")) != null)
        {
          UILabel titleText = item_go.GetComponent<UILabel>();
          if (titleText != null)
          {
            // The caption is passed in by the caller; currently that is the mid-term ranking
            // cutoff text.
            titleText.text = title;
            titleText.NoLocalize();
          }
        }

        if ((item_go = UnityExtention.FindChildPath(eventLimitItemObj, "Label_Text_Time")) != null)
        {
          UILabel timeText = item_go.GetComponent<UILabel>();
          if (timeText != null)
          {
            var replace_Dic = new Dictionary<TextWildCard, string>()
            {
              { TextWildCard.FIGHTING_WEB_START_AT, startAt /*"イベント開始日時"*/ },
              { TextWildCard.FIGHTING_WEB_END_AT, endAt /*"イベント終了日時"*/ },
            };
            // The start and end strings are substituted as they are.
            timeText.text = GetText(TextId.EVENT_ALLSTARS_WEB_PERIOD, replace_Dic);
            timeText.NoLocalize();
          }
        }
      }
    }

    // -------------------------------------------------------------------------

    private void OnChangeOverview()
    {
      // onChange fires both when a toggle turns on and when it turns off, so only the toggle
      // becoming active rebuilds the list.
      if (m_overviewToggle.value == true)
      {
        // 初回はSEを鳴らさない
        if (m_isFirst != true)
        {
          SeHandler.Instance.Play((int)CommonDefine.Se.SE_1018);
        }
        SetupOverview();
        // This is cleared after the first content build, whichever tab it was.
        m_isFirst = false;
      }
    }

    /// <summary>
    /// Same handling as OnChangeOverview, for the personal ranking tab.
    /// </summary>
    private void OnChangeRankingPersonal()
    {
      if (m_rankingPersonalToggle.value == true)
      {
        // 初回はSEを鳴らさない
        if (m_isFirst != true)
        {
          SeHandler.Instance.Play((int)CommonDefine.Se.SE_1018);
        }
        SetupRankingPersonal();
        m_isFirst = false;
      }
    }

    /// <summary>
    /// Same handling for the mid-term guild tab.
    /// </summary>
    private void OnChangeMiddleRankingGuild()
    {
      if (m_middleRankingGuildToggle.value == true)
      {
        // 初回はSEを鳴らさない
        if (m_isFirst != true)
        {
          SeHandler.Instance.Play((int)CommonDefine.Se.SE_1018);
        }
        SetupMiddleRankingGuild();
        m_isFirst = false;
      }
    }

    /// <summary>
    /// Same handling for the final guild tab.
    /// </summary>
    private void OnChangeFinalRankingGuild()
    {
      if (m_finalRankingGuildToggle.value == true)
      {
        // 初回はSEを鳴らさない
        if (m_isFirst != true)
        {
          SeHandler.Instance.Play((int)CommonDefine.Se.SE_1018);
        }
        SetupFinalRankingGuild();
        m_isFirst = false;
      }
    }

    /// <summary>
    /// Same handling for the personal milestone tab.
    /// </summary>
    private void OnChangeAchievedPersonal()
    {
      if (m_achievedPersonalToggle.value == true)
      {
        // 初回はSEを鳴らさない
        if (m_isFirst != true)
        {
          SeHandler.Instance.Play((int)CommonDefine.Se.SE_1018);
        }
        SetupAchievedPersonal();
        m_isFirst = false;
      }
    }

    /// <summary>
    /// Same handling for the guild milestone tab.
    /// </summary>
    private void OnChangeAchievedGuild()
    {
      if (m_achievedGuildToggle.value == true)
      {
        // 初回はSEを鳴らさない
        if (m_isFirst != true)
        {
          SeHandler.Instance.Play((int)CommonDefine.Se.SE_1018);
        }
        SetupAchievedGuild();
        m_isFirst = false;
      }
    }

    /// <summary>
    /// Matches the signature of the close button's onClick event and closes the window through the
    /// base Close.
    /// </summary>
    private void OnClickClose(System.Object sender, System.Object args)
    {
      Close();
    }
  }
}
