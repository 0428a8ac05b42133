/*
 * Plays one cut scene from the engine's list, chosen by eventNo, whenever debugPlay is on. The
 * screen fades out behind the closed UI and every UI is hidden. A cut-scene player added to this
 * object then plays the scene, and the fade back in may show a pending digest or replay banner.
 */
namespace Zentenix
{
    using System.Collections;

    /// <summary>
    /// デバッグメニューから選んだカットシーンを試しに再生する.
    /// BaseballPlaybackDebug sets debugPlay and eventNo; while debugPlay is on, every at-bat plays
    /// that cut scene from BaseballPlaybackEngine.cutSceneInfoList.
    /// </summary>
    public class BaseballSceneEventCutScenePreview : BaseballSceneEvent
    {
        public bool debugPlay;
        public int eventNo;

        public override bool Enabled
        {
            get { return debugPlay; }
        }

        public override void Reset()
        {
        }

        public override void Enter()
        {
        }

        protected override IEnumerator CoPlay()
        {
            var info = BaseballPlaybackEngine.Instance.cutSceneInfoList.GetCutSceneInfo(eventNo);
            // An eventNo with no entry ends the step immediately, with no fade and the UI left as
            // it was.
            if (info == null)
            {
                yield break;
            }

            yield return StartCoroutine(this.FadeOutWitEvent());
            BaseballUISelector.Instance.HideAll();

            var isWaiting = true;
            // Each play adds another BaseballCutScenePlayer component to this object.
            var cutScenePlayer = this.gameObject.AddComponent<BaseballCutScenePlayer>();
            cutScenePlayer.Play(info.name, () =>
            {
                isWaiting = false;
            });
            // Polls once per frame until the player's finish callback clears isWaiting.
            while (isWaiting)
            {
                yield return null;
            }

            yield return StartCoroutine(this.FadeInWithEvent());
        }

        public override void Exit()
        {
        }
    }
}
