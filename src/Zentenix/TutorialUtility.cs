/*
 * Static helpers that forward guide readiness, the first scout player and the input guard to the
 * scene's TutorialSceneWorker. Each call first checks that the application is in the tutorial and
 * that a worker is found, and otherwise does nothing. This means the helpers can be called outside
 * the tutorial with no effect.
 */
using GuideSequence = Zentenix.Define.TutorialScenario.GuideSequence;

namespace Zentenix
{
    public class TutorialUtility
    {
        /// <summary>
        /// チュートリアル中のみガイドの準備完了を通知する
        /// </summary>
        /// <param name="id"></param>
        public static void NotifyGuideReady(GuideSequence id, UnityEngine.GameObject clickableObject = null)
        {
            //チュートリアルの時のみnotify
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
            {
                // clickableObject defaults to null and is passed on to the worker as given.
                TutorialSceneWorker tutorialSceneWorker = SceneManager.FindWorker<TutorialSceneWorker>();
                if (tutorialSceneWorker != null)
                {
                    tutorialSceneWorker.NotifyGuideReady(id, clickableObject);
                }
            }
        }

        /// <summary>
        /// Counterpart of NotifyGuideReady, with the same tutorial and worker checks, but it takes
        /// no clickable object.
        /// </summary>
        public static void NotifyGuideNotReady( GuideSequence id )
        {
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
            {
                TutorialSceneWorker tutorialSceneWorker = SceneManager.FindWorker<TutorialSceneWorker>();
                if (tutorialSceneWorker != null)
                {
                    tutorialSceneWorker.NotifyGuideNotReady(id);
                }
            }
        }

        /// <summary>
        /// ガチャの最初選手をセットする
        /// </summary>
        /// <param name="spec"></param>
        public static void NotifyFirstScoutPlayer(PlayerSpec spec)
        {
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
            {
                // Outside the tutorial, or with no worker in the scene, the spec is dropped.
                TutorialSceneWorker tutorialSceneWorker = SceneManager.FindWorker<TutorialSceneWorker>();
                if (tutorialSceneWorker != null)
                {
                    tutorialSceneWorker.NotifyScoutPlayer(spec);
                }
            }
        }

        /// <summary>
        /// ガチャの最初選手を取得する
        /// </summary>
        /// <returns></returns>
        public static PlayerSpec GetFirstScoutPlayer()
        {
            // Stays null outside the tutorial or when no worker is found, so callers get null in
            // those cases.
            PlayerSpec spec = null;
            if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
            {
                TutorialSceneWorker tutorialSceneWorker = SceneManager.FindWorker<TutorialSceneWorker>();
                if (tutorialSceneWorker != null)
                {
                    spec = tutorialSceneWorker.GetFirstScoutPlayer();
                }
            }
            return spec;
        }

        /// <summary>
        /// Passes isActive to the worker's input guard; outside the tutorial the guard is never
        /// touched.
        /// </summary>
        public static void SetInputGuard(bool isActive)
        {
            if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
            {
                TutorialSceneWorker tutorialSceneWorker = SceneManager.FindWorker<TutorialSceneWorker>();
                if (tutorialSceneWorker != null)
                {
                    tutorialSceneWorker.SetInputGuard(isActive);
                }
            }
        }

    }
}
