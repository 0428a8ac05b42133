/*
 * Runs the Gekito Japan event scene. A coroutine waits for application data, instantiates the
 * scene's UI root, loads two list item prefabs and creates a GekitoJapanSceneManager whose events
 * it subscribes to; it then activates the root and sets IsReady. Events from the manager are
 * re-raised through this worker's own public events with the worker as sender, so outside code
 * subscribes here rather than on the manager. Outside code can also open specific manager windows,
 * start an NPB team logo load that Update collects when its loader finishes, and route quest links
 * to main menu cues.
 */
using System.Collections;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.Player;


/// <summary>
/// 激闘列島のメインのシーンワーカー
/// </summary>
namespace Zentenix
{
  public class EventGekitoJapanSceneWorker : SceneWorker
  {
	//------------------------------------------
	// Member
	//------------------------------------------
    private AppUIButton m_debugStartButton;

    /// <summary>
    /// Filled by Start. This field holds the "label_item_name" prefab, returned by
    /// GetNowRankingListItemPrefab. The ranking field below holds "ranking_list", returned by
    /// GetTop100RankingListItemPrefab.
    /// </summary>
    private GameObject m_listItemLabelPrefab;
    private GameObject m_listItemRankingPrefab;

    private GekitoJapanSceneManager m_gekitoJapanSceneManager;

    /// <summary>
    /// Set true only as the last step of Start, after the manager exists and the root is active.
    /// Callers can poll it before using GetSceneManager or the Open methods.
    /// </summary>
    public bool IsReady = false;
    public event AppUIEventHandler onStartMatch = null;
    public event AppUIEventHandler onBackToMain = null;
    public event AppUIEventHandler onBackToExciteMatch = null;
    public event AppUIEventHandler onCloseExciteMatchResultPanel = null;
    public event AppUIEventHandler onGotoGekitoJapanTop = null;
    public event AppUIEventHandler onCancelMatchRivalTeam = null;
    public event AppUIEventHandler onVictoryRoadContinueMatch = null;
    public event AppUIEventHandler onGotoQuestLink = null;

    /// <summary>
    /// Non-null only while a logo load started by LoadNpbTeamLogoTexture is pending; Update clears
    /// it once the load is done.
    /// </summary>
    private AssetLoader m_teamLogoLoader;

    /// <summary>
    /// Null from the start of a logo load until Update collects the finished texture.
    /// </summary>
    private Texture m_npbTeamLogoMiddleTexture;

    private int m_eventId;
    public int EventId
    {
      get
      {
        return this.m_eventId;
      }
      set
      {
        this.m_eventId = value;
      }
    }

	//------------------------------------------
	// Methods
	//------------------------------------------
	/// <summary>
	/// 初期化
	/// </summary>
    private IEnumerator Start()
    {
      while (!ApplicationCore.dataReady) yield return null;

      // アセット取得
      AssetLoader loader = AssetLoader.Create();
      
      yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventGekitoJapan,"ui_root_eventgekitojapan");
      var scenePrefab = loader.GetAsset<GameObject>();
      var sceneRoot = Object.Instantiate(scenePrefab) as GameObject;
      sceneRoot.SetActive(false);
      loader.UnLoad(AssetLoader.Type.EventGekitoJapan,"ui_root_eventgekitojapan");

      //Listの読み込み
      yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventGekitoJapan,"label_item_name");
      this.m_listItemLabelPrefab = loader.GetAsset<GameObject>();

      yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventGekitoJapan,"ranking_list");
      this.m_listItemRankingPrefab = loader.GetAsset<GameObject>();

      loader.UnLoadAll();

      // UIRoot取得
      this.Root = sceneRoot.GetComponent<UIRoot>();
      
      sceneRoot.gameObject.name = "Root : EventGekitoJapan";
      // 親が指定されていたらセットする
      if (gameObject.transform.parent != null)
      {
        sceneRoot.transform.parent = gameObject.transform.parent;
      }

      sceneRoot.transform.parent = this.transform;
      
      // Six manager events are routed to the forwarding handlers in the Input Events section,
      // which re-raise them from this worker.
      this.m_gekitoJapanSceneManager = new GekitoJapanSceneManager(Root.gameObject);
      this.m_gekitoJapanSceneManager.onBackToMain += this.OnBackToMain;
      this.m_gekitoJapanSceneManager.onBackToExciteMatch += this.OnBackToExciteMatch;
      this.m_gekitoJapanSceneManager.onStartMatch += this.OnStartMatch;
      this.m_gekitoJapanSceneManager.onCloseExciteMatchResultPanel += this.OnCloseExciteMatchResultPanel;
      this.m_gekitoJapanSceneManager.onGotoAnotherScene += this.OnGotoAnotherScene;
      this.m_gekitoJapanSceneManager.onVictoryRoadContinueMatch += this.OnVictoryRoadContinueMatch;

      var topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
      if (null != topBarWorker)
      {
        // The help id pushed here is popped in OnDestroy.
        topBarWorker.HelpButton.Push(UnifiedUrl.Id.EVENT_GEKITO_JAPAN);
      }
      // The root is activated only after the manager and its handlers are in place.
      sceneRoot.SetActive(true);

      IsReady = true;
    }

    public override void OnDestroy()
    {
      // The manager is null if the object is destroyed before Start reaches its creation, so
      // disposal is skipped in that case.
      if (null != this.m_gekitoJapanSceneManager)
      {
        AppUIControl.ExecuteDispose(this.m_gekitoJapanSceneManager);
        this.m_gekitoJapanSceneManager = null;
      }

      TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
      if (null != worker) worker.HelpButton.Pop();

      base.OnDestroy();
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
      float deltaTime = Time.deltaTime;

      // Polls the pending logo load once per frame. When the load finishes, the texture is kept,
      // the loader's assets are unloaded and the loader is dropped, so polling stops until the
      // next LoadNpbTeamLogoTexture call.
      if (this.m_teamLogoLoader != null)
      {
        if ( m_teamLogoLoader.isDone )
        {
          this.m_npbTeamLogoMiddleTexture = m_teamLogoLoader.GetAsset<Texture>();
          this.m_teamLogoLoader.UnLoadAll();
          this.m_teamLogoLoader = null;
        }
      }

      if (null != this.m_gekitoJapanSceneManager)
      {
        // Advances the manager by this frame's Time.deltaTime; this is skipped until Start creates
        // the manager.
        AppUIControl.ExecuteFrameUpdate(this.m_gekitoJapanSceneManager, deltaTime);
      }
    }
    /// <summary>
    /// GekitoJapanSceneManagerの取得
    /// </summary>
    public GekitoJapanSceneManager GetSceneManager()
    {
      return this.m_gekitoJapanSceneManager;
    }

    /// <summary>
    /// デバッグスタートボタンを押した時の処理
    /// </summary>
    private void OnClickDebugStartButton(object sender,object args)
    {
      AppUIButton button = (AppUIButton)sender;
      button.Visible = false;

      // Replaces the manager field with a fresh manager on the same root and starts it at once. No
      // event handlers are attached to this instance.
      this.m_gekitoJapanSceneManager = new GekitoJapanSceneManager(Root.gameObject);
      m_gekitoJapanSceneManager.Start();
    }

    public void LoadNpbTeamLogoTexture(CommonDefine.BaseballTeamType npbTeamId)
    {
      // Clears the previous texture first, so the field reads null until Update picks up the
      // result from the new loader.
      m_npbTeamLogoMiddleTexture = null;

      m_teamLogoLoader = AssetLoader.Create();
      // The loader is handed to TeamLogoManager to start the load. The field tracks only the
      // newest loader, so a call made before completion replaces it.
      TeamLogoManager.LoadNpbTeamLogoMiddleAsync(m_teamLogoLoader, npbTeamId);
    }
    
    public void LoadNpbTeamLogoToTexture(Texture2D texture, Define.Player.TeamNo teamNo)
    {
    }

    public void SetNpbTeamLogoToSprite(UISprite sprite, TeamNo npbTeamId)
    {
      // Passes the sprite and team number to the TeamLogoManager singleton.
      TeamLogoManager logoManager = MonoBehaviourSingleton<TeamLogoManager>.Instance;
      logoManager.SetNpbTeamLogoWidget(sprite, npbTeamId);
    }

    /// <summary>
    /// Top100リストアイテムprefab取得
    /// </summary>
    /// <returns></returns>
    public GameObject GetTop100RankingListItemPrefab()
    {
      return this.m_listItemRankingPrefab;
    }
    /// <summary>
    /// マッチングリストアイテムprefab取得
    /// </summary>
    /// <returns></returns>
    public GameObject GetNowRankingListItemPrefab()
    {
      return this.m_listItemLabelPrefab;
    }

    public void OpenTop()
    {
      // Each Open method does nothing while the manager is null, that is, before Start creates it
      // or after OnDestroy.
      if(m_gekitoJapanSceneManager != null)
      {
        this.m_gekitoJapanSceneManager.GetWindow(GekitoJapanSceneManager.WindowType.Top).Open();
      }
    }

    public void OpenRivalAppearEffect(CommonDefine.BaseballTeamType npbTeamId,bool isRare,bool isVictory)
    {
      if(m_gekitoJapanSceneManager != null)
      {
        // The window receives one object array in the fixed order team, rare flag, victory flag,
        // so its Open must read the elements in that order.
        object[] param = new object[]{npbTeamId,isRare,isVictory};
        this.m_gekitoJapanSceneManager.GetWindow(GekitoJapanSceneManager.WindowType.RivalTeamAppear).Open(param);
      }
    }

    public void OpenEarnedGekitoPointWindow(Zentenix.ProtocolService.StartExciteMatchEventGame.Response response)
    {
      if(m_gekitoJapanSceneManager != null)
      {
        this.m_gekitoJapanSceneManager.GetWindow(GekitoJapanSceneManager.WindowType.MatchResult).Open(response);
      }
    }

    public void OpenContinue(object args)
    {
      if(m_gekitoJapanSceneManager != null)
      {
        this.m_gekitoJapanSceneManager.GetWindow(GekitoJapanSceneManager.WindowType.Continue).Open(args);
      }
    }
	//------------------------------------------
	// Input Events
	//------------------------------------------
   private void OnBackToMain(object sender, object args)
   {
     // Forwarders like this one re-raise the manager's event with this worker as sender and pass
     // args through unchanged. With no subscriber, the event is dropped.
     if(null != onBackToMain)
     {
        onBackToMain(this,args);
      }
   }
   
   private void OnBackToExciteMatch(object sender, object args)
   {
     if(null != onBackToExciteMatch)
     {
       onBackToExciteMatch(this,args);
     }
   }
   private void OnCloseExciteMatchResultPanel(object sender, object args)
   {
	  if(null != onCloseExciteMatchResultPanel)
	  {
	  onCloseExciteMatchResultPanel(this,args);
	  }
   }
   private void OnStartMatch(object sender, object args)
   {
     if(null != onStartMatch)
     {
       onStartMatch(this,args);
     }
   }
   private void OnCancelMatchRivalTeam(object sender, object args)
   {
   }
   private void OnVictoryRoadContinueMatch(object sender,object args)
   {
     if(null != onVictoryRoadContinueMatch)
     {
       onVictoryRoadContinueMatch(this,args);
     }
   }
   private void OnGotoAnotherScene(object sender, object args)
   {
     // args is unboxed as int before the enum cast, so a null or non-int payload throws.
     // Subscribers to onGotoQuestLink receive the boxed enum value, not the raw int.
     CommonDefine.QuestLink link = (CommonDefine.QuestLink)(int)args;
     
     if(null != onGotoQuestLink)
     {
       onGotoQuestLink(this,link);
     }
   }


  /// <summary>
  /// Maps a quest link to a main menu cue posted through PostCue, with each case naming its
  /// FuncButton id. OWNER_INFORMATION instead adds the owner information scene through
  /// SceneManager, and any other link is ignored.
  /// </summary>
  public void GotoQuestLinkScene(Zentenix.Define.CommonDefine.QuestLink questLink)
  {
    switch (questLink)
    {
      case CommonDefine.QuestLink.MONEY_EXCHANGE: // WD.商店
		this.PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Shop));
        break;
      
      case CommonDefine.QuestLink.SCOUT: // WD.スカウトメンバー
		this.PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Scout));
        break;
      
      case CommonDefine.QuestLink.PLAYER_SORT: // WD.オーダー
       	this.PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.OrderChange));
        break;
      
      case CommonDefine.QuestLink.PENNANT_MODE: // WD.ペナント
		this.PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Pennant));
        break;
        
      case CommonDefine.QuestLink.HOMETOWN:
		this.PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.HomeTown));
        break;
      
      case CommonDefine.QuestLink.EXCITE_MATCH: // ハイライトマッチ
		this.PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.ExciteMatch));
        break;
      
      case CommonDefine.QuestLink.EVENT_SKILL:
		this.PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Skill));
        break;
      
      case CommonDefine.QuestLink.SUPPORT:
		this.PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Support));
        break;
      
      case CommonDefine.QuestLink.STUDY_ABROAD: //留学
		this.PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.StudyAbroad));
        break;
      
      case CommonDefine.QuestLink.ORIGINAL: // オリジナルメンバー
		this.PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Original));
        break;
      
      case CommonDefine.QuestLink.FAN_CLUB: //ファンクラブ
		this.PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.FanClub));
        break;
      
      case CommonDefine.QuestLink.TRAINING: //練習
		this.PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Traning));
        break;
        
      case CommonDefine.QuestLink.OWNER_INFORMATION:
        SceneManager.AddScene((ScenePattern.OwnerInformation));
        break;

      default:
        break;
    }
  }
  }
}
