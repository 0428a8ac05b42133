/*
 * Builds and runs the dream scout event scene. A coroutine waits for application data,
 * instantiates the scene's UI root and loads seven list item prefabs, which other code fetches
 * through the getters. It then creates a DreamScoutSceneManager on that root and subscribes to the
 * manager's four navigation events. Update drives the manager each frame once it exists, and
 * OnDestroy disposes it. Start pushes a help id onto the top bar and lowers the top bar depth;
 * OnDestroy pops the help id, and each navigation handler restores the depth before terminating
 * the scene.
 */
using System.Collections;
using UnityEngine;
using Zentenix.Define;

namespace Zentenix
{
  public class EventDreamScoutSceneWorker : SceneWorker
  {
    private DreamScoutSceneManager m_dreamScoutSceneManager;
    private AppUIButton m_debugStartButton;

    private GameObject m_listRankingItemPrefab;
    private GameObject m_listRankingRewardItemPrefab;
    private GameObject m_listRewardItemPrefab;
    private GameObject m_listWinRewardItemPrefab;
    private GameObject m_listSelectTicketNumDrummRollItemPrefab;
    private GameObject m_listMiniCardItemPrefab;
    private GameObject m_singleMiniCardItemPrefab;

    /// <summary>
    /// Each yield waits for one asynchronous load, so the prefabs arrive one after another. The
    /// manager is created only after every prefab is stored, and nothing runs before
    /// ApplicationCore.dataReady turns true.
    /// </summary>
    private IEnumerator Start()
    {
      while(!ApplicationCore.dataReady)yield return null;
            
      // アセット取得
      AssetLoader loader = AssetLoader.Create();

      yield return loader.LoadAsync<GameObject>( AssetLoader.Type.EventDreamScout, "ui_root_eventdreamscout" );
      var scenePrefab = loader.GetAsset<GameObject>();

      var sceneRoot = Object.Instantiate(scenePrefab) as GameObject;
      sceneRoot.SetActive(false);
      loader.UnLoad( AssetLoader.Type.EventDreamScout, "ui_root_eventdreamscout" );

      // リスト系アセット読み込み
      yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventDreamScout, "ranking_list");
      this.m_listRankingItemPrefab = loader.GetAsset<GameObject>();
      yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventDreamScout, "label_item_name");
      this.m_listRankingRewardItemPrefab = loader.GetAsset<GameObject>();
      yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventDreamScout, "reward_list");
      this.m_listRewardItemPrefab = loader.GetAsset<GameObject>();
      yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventDreamScout, "item_list_1");
      this.m_listWinRewardItemPrefab = loader.GetAsset<GameObject>();
      yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventDreamScout, "label_1");
      this.m_listSelectTicketNumDrummRollItemPrefab = loader.GetAsset<GameObject>();
      yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventDreamScout, "mini_card");
      this.m_listMiniCardItemPrefab = loader.GetAsset<GameObject>();
      yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventDreamScout, "mini_card_single");
      this.m_singleMiniCardItemPrefab = loader.GetAsset<GameObject>();

      loader.UnLoadAll();

      this.Root = sceneRoot.GetComponent<UIRoot>();
      sceneRoot.gameObject.name = "Root : EventDreamScout";

      // 親が指定されていたらセットする
      if (gameObject.transform.parent != null)
      {
        sceneRoot.transform.parent = gameObject.transform.parent;
      }

      // Parenting under this worker ties the UI root's lifetime to this GameObject, so destroying
      // the worker destroys the scene UI with it.
      sceneRoot.transform.parent = this.transform;
      sceneRoot.SetActive(true);

      // The manager is built on the UIRoot's GameObject, so it exists only after the root is
      // loaded and active. Its four events map to the navigation handlers at the bottom of this
      // class.
      m_dreamScoutSceneManager = new DreamScoutSceneManager(Root.gameObject);
      m_dreamScoutSceneManager.onBack += this.OnBack;
      m_dreamScoutSceneManager.onBackToMain += this.OnBackToMain;
      m_dreamScoutSceneManager.onGotoAnotherScene += this.OnGotoAnotherScene;
      m_dreamScoutSceneManager.onGotoShopScene += this.OnGotoShopScene;

      var topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
      if (topBarWorker != null)
      {
        // ドリームスカウト用のヘルプ
        topBarWorker.HelpButton.Push(Define.UnifiedUrl.Id.DREAM_SCOUT);
      }

      // トップバーの深度一時的に下げる
      WindowManager.ChangeTopBarDepth(20, false);

      // The lowered depth is restored by WindowManager.UndoTopBarDepth in each navigation handler.
      // The manager starts last, so every handler is attached before it begins.
      m_dreamScoutSceneManager.Start();
    }

    public override void OnDestroy()
    {
      // SceneManagerに乗る前に消されるケースがあるのでnullチェック
      if (null != m_dreamScoutSceneManager)
      {
        // Clearing the field after disposal stops Update from driving a disposed manager.
        AppUIControl.ExecuteDispose(m_dreamScoutSceneManager);
        m_dreamScoutSceneManager = null;
      }
      m_listRankingItemPrefab = null;
      m_listRankingRewardItemPrefab = null;
      m_listRewardItemPrefab = null;
      m_listWinRewardItemPrefab = null;

      // シーンが終了する際に元のドリームスカウトのヘルプに戻す
      var topBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
      if (topBarWorker != null)
      {
        topBarWorker.HelpButton.Pop();
      }

      base.OnDestroy();
    }
    

    void Update()
    {
      float deltaTime = Time.deltaTime;

      if(null != m_dreamScoutSceneManager)
      {
        // Time.deltaTime is read once per frame and handed to ExecuteFrameUpdate. Nothing runs
        // while Start is still loading, because the field is null until then.
        AppUIControl.ExecuteFrameUpdate(m_dreamScoutSceneManager, deltaTime);
      }
    }

    public DreamScoutSceneManager GetSceneManager()
    {
      return this.m_dreamScoutSceneManager;
    }

    /// <summary>
    /// Every prefab getter returns null until Start has stored the matching asset.
    /// </summary>
    public GameObject GetRankingItemPrefab()
    {
      return this.m_listRankingItemPrefab;
    }

    public GameObject GetRankingRewardItemPrefab()
    {
      return this.m_listRankingRewardItemPrefab;
    }

    public GameObject GetRewardItemPrefab()
    {
      return this.m_listRewardItemPrefab;
    }

    public GameObject GetWinRewardItemPrefab()
    {
      return this.m_listWinRewardItemPrefab;
    }

    public GameObject GetSelectTicketNumDrummRollItemPrefab()
    {
      return this.m_listSelectTicketNumDrummRollItemPrefab;
    }

    public GameObject GetMiniCardItemPrefab()
    {
      return this.m_listMiniCardItemPrefab;
    }

    public GameObject GetSingleMiniCardItemPrefab()
    {
      return this.m_singleMiniCardItemPrefab;
    }

    private void OnBack(object sender, object args)
    {
      // Restores the top bar depth and ends this scene, with no scene change.
      WindowManager.UndoTopBarDepth();
      TerminateScene();
    }

    /// <summary>
    /// Restores the top bar depth lowered in Start, ends this scene, then switches to the Top scene
    /// pattern.
    /// </summary>
    private void OnBackToMain(object sender, object args)
    {
      WindowManager.UndoTopBarDepth();
      TerminateScene();
      SceneManager.ChangeScene((ScenePattern.Top));
    }

    /// <summary>
    /// args is unboxed as int before the enum cast, so a null args or a value that cannot unbox as
    /// int throws. The resulting link picks the destination through
    /// QuestDefines.GotoQuestLinkScene.
    /// </summary>
    private void OnGotoAnotherScene(object sender, object args)
    {
      WindowManager.UndoTopBarDepth();
      TerminateScene();
      CommonDefine.QuestLink link = (CommonDefine.QuestLink)(int)args;
      Quest.QuestDefines.GotoQuestLinkScene(link);
    }

    /// <summary>
    /// Same teardown as OnGotoAnotherScene, but the link is fixed to MONEY_EXCHANGE.
    /// </summary>
    private void OnGotoShopScene(object sender, object args)
    {
      WindowManager.UndoTopBarDepth();
      TerminateScene();
      Quest.QuestDefines.GotoQuestLinkScene(CommonDefine.QuestLink.MONEY_EXCHANGE);
    }
  }
}
