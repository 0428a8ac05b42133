/*
 * Scene worker for the all-stars event that loads the list, scoreboard and label prefabs the event
 * windows instantiate and hands them out through getters. Start runs as a coroutine: it waits for
 * application data, then loads each prefab in turn through a single AssetLoader and raises the top
 * bar depth at the end. Each frame, Update forwards elapsed time to the scene manager if one is
 * set, and OnDestroy disposes that manager before base cleanup. Close and link handlers end the
 * scene, either returning to the top scene or opening the main menu function for a quest link.
 */
namespace Zentenix
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
    using Zentenix.Define;
    using Zentenix.ProtocolService;
    using Zentenix.ProtocolService.Param;

	/// <summary>
	/// オールスターイベントシーン.
	/// </summary>
	public class EventAllStarsSceneWorker : SceneWorker
	{
		/// <summary>
		/// Update and OnDestroy check this for null, so neither acts while it is unset.
		/// </summary>
		EventAllStarsSceneManager m_eventAllStarsSceneManager;

        GameObject m_ownGuildTeamListPrefab;
        GameObject m_enemyGuildTeamListPrefab;
        GameObject m_logListPrefab;
        GameObject m_rankingListPrefab;
        GameObject m_rewardListPrefab;

        GameObject m_scoreBoardPrefab;

        GameObject m_listSelectTicketNumDrummRollItemPrefab;

        GameObject m_rentalResultPrefab;
        GameObject m_rankingrewardListPrefab;

        /// <summary>
        /// Public list, starts empty.
        /// </summary>
        public List<GuildMemberInfo> m_ownGuilMemberList				= new List<GuildMemberInfo>();

        public event AppUIEventHandler onGotoQuestLink;

		/// <summary>
		/// BasicFieldの初期化.
		/// </summary>
		public override void Awake()
		{
			Basic = new UIElement.BasicField();
		
			//ベース
			base.Awake();
		}

		/// <summary>
		/// Polls once per frame until ApplicationCore.dataReady is true, then loads prefabs one at
		/// a time. GetAsset is read right after each load, so each assignment must follow its own
		/// LoadAsync.
		/// </summary>
		private IEnumerator Start()
		{
			while (ApplicationCore.dataReady == false)
			{
				yield return null;
			}

			AssetLoader loader = AssetLoader.Create();

			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventAllStars, EventAllStarsSceneManager.m_ownGuildTeamListPrefabName);
			m_ownGuildTeamListPrefab = loader.GetAsset<GameObject>();

            yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventAllStars, EventAllStarsSceneManager.m_enemyGuildTeamListPrefabName);
            m_enemyGuildTeamListPrefab = loader.GetAsset<GameObject>();

            yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventAllStars, EventAllStarsSceneManager.m_logListPrefabName);
            m_logListPrefab = loader.GetAsset<GameObject>();

            yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventAllStars, EventAllStarsSceneManager.m_rankingtListPrefabName);
            m_rankingListPrefab = loader.GetAsset<GameObject>();

            yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventAllStars, EventAllStarsSceneManager.m_rewardListPrefabName);
            m_rewardListPrefab = loader.GetAsset<GameObject>();

            // The scoreboard is the only prefab here loaded from the UI asset type rather than the
            // event's own.
            yield return loader.LoadAsync<GameObject>(AssetLoader.Type.UI, "panel_scoreboard_root_new");
            m_scoreBoardPrefab = loader.GetAsset<GameObject>();

            // The label prefab becomes the drumroll item; the drag area prefab below becomes the
            // rental result prefab, and the item-name label becomes the ranking reward list
            // prefab.
            yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventAllStars, EventAllStarsSceneManager.m_labelPrefabName);
            m_listSelectTicketNumDrummRollItemPrefab = loader.GetAsset<GameObject>();

            yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventAllStars, EventAllStarsSceneManager.m_dragAreaPrefabName);
            m_rentalResultPrefab = loader.GetAsset<GameObject>();

            yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventAllStars, EventAllStarsSceneManager.m_labelTimeNamePrefabName);
            m_rankingrewardListPrefab = loader.GetAsset<GameObject>();

            // Set only after all loads have finished, so it comes after the coroutine's last frame
            // wait.
            WindowManager.ChangeTopBarDepth(20, false);
		}

		/// <summary>
		/// The manager is disposed through AppUIControl before base.OnDestroy, then the reference
		/// and prefab fields are cleared.
		/// </summary>
		public override void OnDestroy()
		{
			if (m_eventAllStarsSceneManager != null)
			{
				AppUIControl.ExecuteDispose(m_eventAllStarsSceneManager);
				m_eventAllStarsSceneManager = null;
            }
			
			//ベースのOnDestroy
			base.OnDestroy();

            m_ownGuildTeamListPrefab = null;
            m_enemyGuildTeamListPrefab = null;
            m_logListPrefab = null;
            m_rankingListPrefab = null;
            m_rewardListPrefab = null;
            m_scoreBoardPrefab = null;
            m_rentalResultPrefab = null;
            m_rankingrewardListPrefab = null;
        }

        /// <summary>
        /// Frame delta time is passed to the manager through AppUIControl rather than calling its
        /// Update directly.
        /// </summary>
        void Update()
        {
            float elapsedTime = Time.deltaTime;

            if (m_eventAllStarsSceneManager != null)
            {
                AppUIControl.ExecuteFrameUpdate(m_eventAllStarsSceneManager, elapsedTime);
            }
        }

		public override void OnRemovedWorker(SceneWorker removedWorker)
		{
			//ベースの実行
			base.OnRemovedWorker(removedWorker);
		}

		public EventAllStarsSceneManager GetSceneManager()
		{
			return m_eventAllStarsSceneManager;
		}

		private void OnBack(object sender, object args)
		{
		}

		/// <summary>
		/// Ends this scene first, then switches to the top scene.
		/// </summary>
		private void OnBackToMain(object sender, object args)
		{
			TerminateScene();
			SceneManager.ChangeScene(ScenePattern.Top);
		}

		/// <summary>
		/// Only a QuestLink value acts; any other args, including null, is ignored.
		/// </summary>
		private void OnGotoAnotherScene(object sender, object args)
		{
            if (args is CommonDefine.QuestLink)
            {
                CommonDefine.QuestLink questLink = (CommonDefine.QuestLink)args;
                GotoQuestLinkScene(questLink);
            }
		}

        /// <summary>
        /// Each getter returns null until Start has loaded its prefab.
        /// </summary>
        public GameObject GetOwnGuildTeamListPrefab()
        {
            return m_ownGuildTeamListPrefab;
        }

        public GameObject GetEnemyGuildTeamListPrefab()
        {
            return m_enemyGuildTeamListPrefab;
        }

        public GameObject GetLogListPrefab()
        {
            return m_logListPrefab;
        }

        public GameObject GetRankingListPrefab()
        {
            return m_rankingListPrefab;
        }

        public GameObject GetRewardListPrefab()
        {
            return m_rewardListPrefab;
        }

        public GameObject GetScoreBoardPrefab()
        {
            return m_scoreBoardPrefab;
        }

        public GameObject GetSelectTicketNumDrummRollItemPrefab()
        {
            return m_listSelectTicketNumDrummRollItemPrefab;
        }

        public GameObject GetRentalResultPrefab()
        {
            return m_rentalResultPrefab;
        }

        public GameObject GetRankingRewardListPrefab()
        {
            return m_rankingrewardListPrefab;
        }

        /// <summary>
        /// Most links post a main menu function button cue; SquadChange adds the owner information
        /// scene instead. TerminateScene runs after the switch on every path, including links with
        /// no case.
        /// </summary>
        public void GotoQuestLinkScene(CommonDefine.QuestLink questLink)
        {
            switch (questLink)
            {
                case CommonDefine.QuestLink.Shop:
                    PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Shop));
                    break;
                case CommonDefine.QuestLink.Scout:
                    PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Scout));
                    break;
                case CommonDefine.QuestLink.OrderConvert:
                    PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.OrderChange));
                    break;
                case CommonDefine.QuestLink.Banner:
                    PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Pennant));
                    break;
                case CommonDefine.QuestLink.HomeTown:
                    PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.HomeTown));
                    break;
                case CommonDefine.QuestLink.Excite:
                    PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.ExciteMatch));
                    break;
                case CommonDefine.QuestLink.Skill:
                    PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Skill));
                    break;
                case CommonDefine.QuestLink.Supporter:
                    PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Support));
                    break;
                case CommonDefine.QuestLink.StudyAbroad:
                    PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.StudyAbroad));
                    break;
                case CommonDefine.QuestLink.Original:
                    PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Original));
                    break;
                case CommonDefine.QuestLink.FanClub:
                    PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.FanClub));
                    break;
                case CommonDefine.QuestLink.Training:
                    PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Traning));
                    break;
                case CommonDefine.QuestLink.SquadChange:
                    SceneManager.AddScene(ScenePattern.OwnerInformation);
                    break;
                default:
                    break;
            }

            TerminateScene();
        }
	}
}
