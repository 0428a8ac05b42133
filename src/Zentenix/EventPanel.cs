/*
 * Base panel that animates itself in and out with one UIPlayTween and lets subclasses fill in
 * their content through Action. Awake creates the tween component and sets State to Deactive. Open
 * plays tween group 1 and moves State to Playing when the tween finishes. Close plays tween group
 * 2 and destroys the GameObject when it ends, or at once if nothing can play. Awake must run
 * before Open, which uses playTween without a null check.
 */
using UnityEngine;

namespace Zentenix
{
	public class EventPanel : MonoBehaviourExtends
	{
		/// <summary>
		/// Deactive covers both "never opened" and "closed"; Close uses it to tell whether an open
		/// animation ever started.
		/// </summary>
		public enum PanelState : int
		{
			Deactive = 0,
			Opening = 1,
			Playing = 2,
			Closing = 3,
		}
		
		public PanelState State { get; private set; }

        public override void Awake ()
        {
            State = PanelState.Deactive;
            // Tween再生用のコンポーネントを追加
            playTween = gameObject.AddComponent<UIPlayTween>();
            // 自身のアニメーションを再生
            playTween.tweenTarget = gameObject;
            playTween.includeChildren = true;
            playTween.resetOnPlay = true;
        }

#region アニメーション関連

        protected UIPlayTween playTween;
        private const int TweenGroupOpen = 1;
        private const int TweenGroupClose = 2;
        
        public UILabel TitleLabel;
        public GameObject AdvertisingsArea;
        public UISprite AdvertisingsIcon;
        
        /// <summary>
        /// 開くアニメーションを開始
        /// </summary>
        public void Open()
        {
            State = PanelState.Opening;
            playTween.tweenTarget = gameObject;
            playTween.tweenGroup = TweenGroupOpen;
            playTween.Play(true);
            // EventDelegate.Set replaces any callbacks already on onFinished, so a later Close
            // swaps this callback for its own and the panel never switches to Playing after a
            // close has begun.
            EventDelegate.Set(playTween.onFinished, () =>
            {
                State = PanelState.Playing;
            });

            if(SeHandler.Instance != null) {
                SeHandler.Instance.Play(7);
            }
        }

        public void Close()
        {
            // A panel that was never opened, or has no tween component, is destroyed immediately
            // with no closing animation or sound.
            if (playTween == null || State == PanelState.Deactive)
            {
                State = PanelState.Deactive;
                Destroy(gameObject);
                return;
            }
            State = PanelState.Closing;
            playTween.tweenTarget = gameObject;
            playTween.tweenGroup = TweenGroupClose;
            EventDelegate.Set(playTween.onFinished, () =>
            {
                State = PanelState.Deactive;
				
				Destroy(gameObject);
            });
            playTween.Play(true);
            // If no tween in group 2 started, the panel would stay in Closing with nothing to
            // finish it, so it is destroyed here directly.
            if (!playTween.IsPlaying())
            {
                State = PanelState.Deactive;
                Destroy(gameObject);
            }

            if(SeHandler.Instance != null) {
                SeHandler.Instance.Play(8);
            }
        }

        public void SetTitle(string title)
        {
            TitleLabel.text = title;
        }

        public void SetAdvertisings(string designId) {
            // A null or empty design ID hides the advertising area instead of giving the icon an
            // empty sprite name.
            if( string.IsNullOrEmpty(designId) ) {
                NGUITools.SetActive(AdvertisingsArea, false);
                return;
            }
            NGUITools.SetActive(AdvertisingsArea, true);
            AdvertisingsIcon.spriteName = designId;
        }
        
        // パネルの動作を行う処理(引数はInstantiate時のコールバック)
        public virtual void Action(object obj = null) {
            
        }
#endregion
	}
}
