/*
 * Runs the sound settings dialog: BGM and sound-effect volume sliders and a mute toggle, all bound
 * to SoundVolume. Awake adds one UIPlayTween that serves both the open and the close tween groups.
 * Start delays Initialize, which hooks the handlers, loads the current values and plays the open
 * tween. Finish plays the close tween and, when it ends, posts OptionClose and destroys the
 * dialog.
 */
using UnityEngine;
using System.Collections;

namespace Zentenix
{
	public class ConfigPanel : MonoBehaviourExtends
	{
		private const int TweenGroupOpen = 3;
		private const int TweenGroupClose = 4;

		public UISlider BgmVolumeSlider;
		public UISlider SeVolumeSlider;
		public UIToggle MuteToggle;
		public UIToggle BlurToggle;
		
		private UIPlayTween playTween;

		/// <summary>
		/// Set at the end of Initialize. Until then the handlers return at once, so assigning the
		/// stored values to the widgets, which can fire their onChange, writes nothing back and
		/// saves nothing.
		/// </summary>
		private bool isStarted = false;

		public override void Awake()
		{
			base.Awake();
			playTween = this.gameObject.AddComponent<UIPlayTween>();
			playTween.tweenTarget = this.gameObject;
			playTween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
			playTween.includeChildren = true;
			// resetOnPlay restarts the tweens from the beginning on each Play, and EnableThenPlay
			// activates the target first if it is disabled.
			playTween.resetOnPlay = true;
		}

		void Start()
		{
			// 開いた瞬間はボタンが反応しないように
			Invoke(Initialize, 0.1f);
		}

		void Initialize()
		{

			EventDelegate.Add(MuteToggle.onChange, this.OnChangeToggle);
			MuteToggle.value = MuteToggle.startsActive = SoundVolume.IsMuteBgm;

			EventDelegate.Add(BgmVolumeSlider.onChange, this.OnChangeSlider);
			BgmVolumeSlider.onDragFinished = delegate() { OnDragFinishgdSlider(BgmVolumeSlider); };
			BgmVolumeSlider.value = SoundVolume.Bgm;

			EventDelegate.Add(SeVolumeSlider.onChange, this.OnChangeSlider);
			SeVolumeSlider.onDragFinished = delegate() { OnDragFinishgdSlider(SeVolumeSlider); };
			SeVolumeSlider.value = SoundVolume.Se;

			EventDelegate.Add(BlurToggle.onChange, this.OnChangeToggle);

			// 開くアニメーションを開始
			StartCoroutine(CoAnimationPlay(this.gameObject, TweenGroupOpen));

			isStarted = true;
		}

		/// <summary>
		/// UIボタンクリック
		/// </summary>
		public void OnClickButton()
		{
			switch (UIButton.current.name)
			{
			case "Button_Close":
				break;
			}
		}

		/// <summary>
		/// UIトグル変更
		/// </summary>
		public void OnChangeToggle()
		{
			if (isStarted == false)
			{
				return;
			}
			switch (UIToggle.current.name)
			{
			case "Checkbox_Mute":
				SoundVolume.IsMuteBgm = MuteToggle.value;
				BGMHandler.UpdateVolume();
				// The single mute toggle drives both BGM and sound-effect muting, and the setting
				// is saved on each change.
				SeHandler.Instance.MuteEnabled = MuteToggle.value;

				// ミュートを解除したら、BGMの再生状況をリセット
				if (MuteToggle.value == false)
				{
					BGMHandler.RestartBGM();
				}
				else
				{
				}
				SoundVolume.Save();
				break;
			case "Checkbox_Blur":
				//ブラー機能がなくなったので非表示
				break;
			}
		}

		/// <summary>
		/// UIスライダー変更
		/// </summary>
		public void OnChangeSlider()
		{
			if (isStarted == false)
			{
				return;
			}
			// Slider changes apply the new volume live but do not save it; saving happens in
			// OnDragFinishgdSlider when the drag ends.
			switch (UIProgressBar.current.name)
			{
			case "ColoredSlider_BGM":
				SoundVolume.Bgm = UIProgressBar.current.value;
				BGMHandler.UpdateVolume();
				break;
			case "ColoredSlider_SE":
				SoundVolume.Se = UIProgressBar.current.value;
				SeHandler.SeVolume(SoundVolume.Se);
				break;
			}
		}

		/// <summary>
		/// UIスライダードラッグ終了
		/// </summary>
		public void OnDragFinishgdSlider(UISlider slider)
		{
			if (isStarted == false)
			{
				return;
			}
			if (slider == BgmVolumeSlider)
			{
				SoundVolume.Bgm = slider.value;
				BGMHandler.UpdateVolume();
			}
			else if (slider == SeVolumeSlider)
			{
				SoundVolume.Se = slider.value;
				SeHandler.SeVolume(SoundVolume.Se);
			}
			SoundVolume.Save();
		}

		/// <summary>
		/// 終了処理開始
		/// </summary>
		public void Finish()
		{
			// 閉じるアニメーションを開始
			StartCoroutine(CoAnimationPlay(this.gameObject, TweenGroupClose, delegate() {
				OnCloseAnimationFinish();
			}));
		}

		/// <summary>
		/// 閉めるアニメーション終了
		/// </summary>
		public void OnCloseAnimationFinish()
		{
			PostCue(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.OptionClose));
			Destroy(this.gameObject);
		}

		private IEnumerator CoAnimationPlay(GameObject target, int tweenGroup, EventDelegate.Callback callback = null)
		{
			// 次のフレームで実行（NGUIで正しいパスを得るため）
			yield return 0;
			
			playTween.tweenTarget = target;
			playTween.tweenGroup = tweenGroup;
			playTween.Play(true);
			if (callback == null)
			{
				// Clearing when no callback is passed stops an earlier callback from running at
				// the end of the open tween; Set replaces rather than adds, so at most one
				// callback stays attached.
				playTween.onFinished.Clear();
			}
			else
			{
				EventDelegate.Set(playTween.onFinished, callback);
			}
		}
	}
}
