using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Zentenix;
using Zentenix.Define;

namespace Zentenix
{
	public class OptionSoundDialog : UIElement
	{
		public UISlider BgmVolume;
		public UISlider SeVolume;
		public UIToggle MuteToggle;
		public UIToggle MuteToggleSe;
		public UIButtonCustom CloseButton;

		private void Start()
		{
			EventDelegate.Add(BgmVolume.onChange, OnBgmChange);
			BgmVolume.onDragFinished = OnBgmChange;
			EventDelegate.Add(SeVolume.onChange, OnSeChange);
			SeVolume.onDragFinished = OnSeChange;

			EventDelegate.Add(MuteToggle.onChange, OnMute);
			EventDelegate.Add(MuteToggleSe.onChange, OnMute);
			EventDelegate.Add(CloseButton.onClick, OnClose);
			Basic.AllowInput = true;
		}

		private IEnumerator PanelClose(GameObject obj)
		{
			yield return StartCoroutine(CoActionTween(obj));

			NGUITools.SetActive(gameObject, false);
#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID
			// UIButtonSoundにより、SE再生が行われるので、1フレーム待つ
			yield return new WaitForEndOfFrame();
#endif
		}

		public void SetParameter()
		{
			BgmVolume.value = SoundVolume.Bgm;
			SeVolume.value = SoundVolume.Se;
			MuteToggle.value = MuteToggle.startsActive = SoundVolume.IsMuteBgm;
			MuteToggleSe.value = MuteToggleSe.startsActive = SoundVolume.IsMuteSe;
			TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker>();
			if (topBar != null)
			{
				topBar.HelpButton.Push(UnifiedUrl.Id.HELP);
				topBar.HelpButton.SetSceneId(UnifiedUrl.Id.GAMEPLAY_OPTION_SOUND);
			}
		}

		private void OnMute()
		{
			SoundVolume.IsMuteBgm = MuteToggle.value;
			BGMHandler.UpdateVolume();

			SoundVolume.IsMuteSe = MuteToggleSe.value;
			SeHandler.Instance.MuteEnabled = MuteToggleSe.value;

			if(!MuteToggle.value)
			{
				BGMHandler.RestartBGM();
			}
			if(!MuteToggleSe.value)
			{
				SeHandler.SeVolume(SoundVolume.Se);
			}
			SoundVolume.Save();
			SeHandler.Instance.Play(SystemSeID.Click);
		}

		private void OnBgmChange()
		{
			SoundVolume.Bgm = BgmVolume.value;
			BGMHandler.UpdateVolume();
			SoundVolume.Save();
		}

		private void OnSeChange()
		{
			SoundVolume.Se = SeVolume.value;
			SeHandler.SeVolume(SoundVolume.Se);
			SoundVolume.Save();
		}

		private void OnClose()
		{
			StartCoroutine(PanelClose(CloseButton.gameObject));
			SeHandler.Instance.Play(SystemSeID.Cancel);
			TopBarSceneWorker topBar = SceneManager.FindWorker<TopBarSceneWorker>();
			if (topBar != null)
			{
				topBar.HelpButton.Pop();
			}
		}
	}
}
