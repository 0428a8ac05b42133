/*
 * Builds and owns the shortcut menu scene. Start waits for application data, loads the menu
 * prefab, places it under this worker and creates a ShortCutMenuSceneManager with the PlayerInfo
 * passed as a scene parameter. OpenMenuScene uses that PlayerInfo to pick which window opens.
 * Panels call CoTransitionScene to send cues to the BigCard, TeamOrganization and ExciteMatch
 * scenes before this scene ends. The worker also ends itself when certain other workers are
 * removed, and on destroy it reactivates the roots of the organization and big card scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class ShortcutMenuSceneWorker : SceneWorker
    {
        ShortCutMenuSceneManager m_shortCutMenuSceneManager = null;

        // Use this for initialization
        IEnumerator Start()
        {
            // Polls once per frame until the application reports its data as ready; nothing below
            // runs before that.
            while (!ApplicationCore.dataReady)
            {
                yield return null;
            }

            AssetLoader loader = AssetLoader.Create();
            yield return loader.LoadAsync<GameObject>(AssetLoader.Type.ShortCutMenu, "ui_root_shortcutmenu");
            GameObject scenePrefab = loader.GetAsset<GameObject>();
            GameObject sceneRoot = Object.Instantiate(scenePrefab) as GameObject;
            // The instance stays inactive until it is reparented under this worker, and is
            // switched on just before the manager is created.
            sceneRoot.SetActive(false);
            loader.UnLoad(AssetLoader.Type.ShortCutMenu, "ui_root_shortcutmenu");

            Root = sceneRoot.GetComponent<UIRoot>();
            sceneRoot.gameObject.name = "Root : ShortCutMenu";

            // Only the first parameter is used, cast to PlayerInfo. Without parameters info stays
            // null, and OpenMenuScene then opens the organization window instead of the
            // strengthening one.
            object[] param = SceneManager.GetParameter(ScenePattern.ShortCutMenu);
            PlayerInfo info = null;
            if (param != null && param.Length > 0)
            {
                info = (PlayerInfo)param[0];
            }

            //親がいるー
            if (gameObject.transform.parent != null)
            {
                sceneRoot.transform.parent = gameObject.transform.parent;
            }

            // 親子登録
            sceneRoot.transform.parent = this.transform;

            sceneRoot.SetActive(true);

            // Managerをゲームオブジェクトにアタッチ
            m_shortCutMenuSceneManager = new ShortCutMenuSceneManager(Root.gameObject);
            m_shortCutMenuSceneManager.onBack += new AppUIEventHandler(OnBack);
            m_shortCutMenuSceneManager.onGotoAnotherScene += new AppUIEventHandler(OnGotoAnotherScene);
            m_shortCutMenuSceneManager.SetPlayerInfo(info);
            m_shortCutMenuSceneManager.Start();

            yield break;
        }

        /// <summary>
        /// Reactivates the root objects of the team organization and big card workers when they are
        /// still registered, as this scene is torn down.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            var worker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
            if (worker != null)
            {
                NGUITools.SetActive(worker.Root.gameObject, true);
            }

            var card = SceneManager.FindWorker<BigCardSceneWorker>();
            if (card != null)
            {
                NGUITools.SetActive(card.Root.gameObject, true);
            }
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Ends this scene when a BigCard worker is removed while a TeamOrganization worker
        /// remains. It also ends when any of the Skill, StudyAbroad, Support or Training workers is
        /// removed.
        /// </summary>
        public override void OnRemovedWorker(SceneWorker removedWorker)
        {
            base.OnRemovedWorker(removedWorker);

            // ルート画面が閉じられた時
            if (removedWorker is BigCardSceneWorker && SceneManager.FindWorker<TeamOrganizationSceneWorker>() != null)
            {
                TerminateScene();
            }

            if (removedWorker is SkillSceneWorker ||
                removedWorker is StudyAbroadSceneWorker ||
                removedWorker is SupportSceneWorker ||
                removedWorker is TrainingSceneWorker)
            {
                TerminateScene();
            }
        }

        public ShortCutMenuSceneManager GetSceneManager()
        {
            return m_shortCutMenuSceneManager;
        }

        void OnBack(object sender, object args)
        {
            // 直前のシーンの情報を破壊
            TerminateScene();
        }

        void OnBackToMain(object sender, object args)
        {
            WindowManager.UndoTopBarDepth();
            TerminateScene();
            SceneManager.ChangeScene(ScenePattern.Top);
        }

        void OnGotoAnotherScene(object sender, object args)
        {
        }

        /// <summary>
        /// Only for patterns other than BigCard, it posts cues in order and waits on each one. The
        /// BigCard data cue carries the chosen pattern, then the TeamOrganization UI cue follows,
        /// and for Shop an extra ExciteMatch terminate cue is sent. In every case the shortcut
        /// scene then terminates.
        /// </summary>
        public IEnumerator CoTransitionScene(ScenePattern pattern)
        {
            if (pattern != ScenePattern.BigCard)
            {
                yield return PostCue(new BigCardCue(Cue.Category.Data, BigCardCue.Id.DecideTransitionMenu).With(pattern));
                yield return PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.TransitionPlayerScene));

                if (pattern == ScenePattern.Shop)
                {
                    yield return PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.TerminateScene));
                }
            }

            TerminateScene();
        }

        /// <summary>
        /// Does nothing when no ShortcutMenuSceneWorker is registered.
        /// </summary>
        public static void OpenShortCutMenu()
        {
            var worker = SceneManager.FindWorker<ShortcutMenuSceneWorker>();
            if (worker == null)
            {
                return;
            }

            worker.OpenMenuScene();
        }

        /// <summary>
        /// A null PlayerInfo opens the organization window; any PlayerInfo opens the strengthening
        /// window.
        /// </summary>
        public void OpenMenuScene()
        {
            if (m_shortCutMenuSceneManager.GetPlayerInfo() == null)
            {
                m_shortCutMenuSceneManager.OpenOrganizationWindow(this, null);
            }
            else
            {
                m_shortCutMenuSceneManager.OpenStrengtheningWindow(this, null);
            }
        }
    }
}
