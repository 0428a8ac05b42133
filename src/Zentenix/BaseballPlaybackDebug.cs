namespace Zentenix
{
	using UnityEngine;

	/// <summary>
	/// Debug menu and keyboard shortcuts for match playback. Override state is kept in statics so
	/// the scene debug window and playback code share one copy.
	/// </summary>
	public class BaseballPlaybackDebug : MonoBehaviour
	{
		[System.NonSerialized]
		public static bool isEnable = true;

		[SerializeField]
		private MenuParts menuParts;

		[SerializeField]
		private SceneIdData sceneIdData;

		[SerializeField]
		private QualitySettingsData qualitySettingsData;

		[SerializeField]
		private UILabel revisionLabel;

		[SerializeField]
		private CheerBgmSettingsData cheerBgmSettingsData;

		[SerializeField]
		private UmpireVoiceSettingsData umpireVoiceSettingsData;

		[SerializeField]
		private CutSceneSettingsData cutSceneSettingsData;

		private bool cutscenePlay = false;
		private int cutsceneIndex = 0;

		private BaseballCutSceneInfoList cutsceneInfoList;

		/// <summary>
		/// While true, the scene debug window's values replace the normal at-bat data;
		/// ResetIsOverride clears it on scene change.
		/// </summary>
		public static bool isOverrideSceneData = false;

		public static bool isOverrideAnimation = false;

		public static BaseballSceneDebugSceneWorker sceneDebugWorker = null;

		public class DebugOverrideParam
		{
			public ConstBaseballCommon.BattedBallType battedBallType;
			public ConstBaseballCommon.PosId battedPositionType;
			public float battedBallPositionX;
			public float battedBallPositionY;
			public float battedBallSpeed;

			public string catchAnimationName;

			public class throwParam
			{
				public ConstBaseballCommon.TargetBaseId throwTarget;
				public ConstBaseballCommon.ThrowingResult throwResult;
				public ConstBaseballCommon.PosId catchPlayer;
				public ConstBaseballCommon.CatchingResult catchResult;
				public string throwAnimationName;
			}
			public System.Collections.Generic.List<throwParam> throwParamList;
		}

		/// <summary>
		/// A single shared instance; SetBattingParameter and SetThrowingParameter overwrite its
		/// fields in place.
		/// </summary>
		public static DebugOverrideParam overrideParam = new DebugOverrideParam();

		/// <summary>
		/// Drops any override before moving between scenes so the next scene uses its own data. The
		/// checkboxes are then synced to the flags even when no override was active.
		/// </summary>
		public void ResetIsOverride()
		{
			if(sceneDebugWorker != null && isOverrideSceneData)
			{
				isOverrideSceneData = false;
				isOverrideAnimation = false;

				// Restores the at-bat data only when an override was actually applied.
				sceneDebugWorker.sceneManager.m_BaseballSceneDebugWindow.UnDoAtBatData();
			}

			if(sceneDebugWorker != null)
			{
				sceneDebugWorker.sceneManager.m_BaseballSceneDebugWindow.checkBoxSceneOverride.toggle.value = isOverrideSceneData;
				sceneDebugWorker.sceneManager.m_BaseballSceneDebugWindow.checkBoxAnimationOverride.toggle.value = isOverrideAnimation;
			}
		}

		/// <summary>
		/// Refreshes the window's displayed values from the live scene, but only for sections whose
		/// override checkbox is off, so hand-entered values are not overwritten.
		/// </summary>
		public static void UpdateParameter()
		{
			if (sceneDebugWorker != null && (sceneDebugWorker.sceneManager.m_BaseballSceneDebugWindow.checkBoxSceneOverride.toggle.value == false))
			{
				sceneDebugWorker.sceneManager.m_BaseballSceneDebugWindow.SetAllParameter();
			}

			if (sceneDebugWorker != null && (sceneDebugWorker.sceneManager.m_BaseballSceneDebugWindow.checkBoxAnimationOverride.toggle.value == false))
			{
				sceneDebugWorker.sceneManager.m_BaseballSceneDebugWindow.SetAnimationParameter();
			}
		}

		public static void SetBattingParameter(ConstBaseballCommon.BattedBallType ballType, ConstBaseballCommon.PosId posType, float x, float y, float speed)
		{
			overrideParam.battedBallType = ballType;
			overrideParam.battedPositionType = posType;
			overrideParam.battedBallPositionX = x;
			overrideParam.battedBallPositionY = y;
			overrideParam.battedBallSpeed = speed;
		}

		public static void SetThrowingParameter(string catchAnimation, System.Collections.Generic.List<DebugOverrideParam.throwParam> paramList)
		{
			overrideParam.catchAnimationName = catchAnimation;
			// Stores the caller's list reference, so later changes to that list are visible
			// through overrideParam.
			overrideParam.throwParamList = paramList;
		}


		/// <summary>
		/// 開始
		/// </summary>
		private void Start()
		{
			// Cached in a static so the static helpers can reach the debug window; it stays null
			// if no worker is found, and every use checks for that.
			sceneDebugWorker = SceneManager.FindWorker<BaseballSceneDebugSceneWorker>();
			menuParts.openParts.SetActive(true);
			menuParts.mainParts.SetActive(false);

			SetQualitySettingsLabel();

			SetRevisionLabel();
		}

		private void Update()
		{
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.GameSpeedDown))
			{
				// Steps are 0.5 or 0.1 and the scale is kept within 0 to 5. For example, 0.3 minus
				// 0.5 becomes 0, which freezes scaled time.
				float speed = Time.timeScale - 0.5f;
				Time.timeScale = Mathf.Max(0f, speed);

				BaseballMessageBox.Instance.DrawText = Time.timeScale.ToString("Speed x 0.0") + "\n";
			}

			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.GameSpeedTinyDown))
			{
				float speed = Time.timeScale - 0.1f;
				Time.timeScale = Mathf.Max(0f, speed);

				BaseballMessageBox.Instance.DrawText = Time.timeScale.ToString("Speed x 0.0") + "\n";
			}

			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.GameSpeedUp))
			{
				float speed = Time.timeScale + 0.5f;
				Time.timeScale = Mathf.Min(5f, speed);

				BaseballMessageBox.Instance.DrawText = Time.timeScale.ToString("Speed x 0.0") + "\n";
			}

			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.GameSpeedTinyUp))
			{
				float speed = Time.timeScale + 0.1f;
				Time.timeScale = Mathf.Min(5f, speed);

				BaseballMessageBox.Instance.DrawText = Time.timeScale.ToString("Speed x 0.0") + "\n";
			}

			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.SceneNext))
			{
				// Clear overrides first so the next scene does not start with the previous scene's
				// forced parameters.
				ResetIsOverride();
				// シーン送り
				BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene, new BaseballEventMessage(BaseballEventMessage.MessageType.SceneNext));
			}
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.SceneInningLast))
			{
				// 攻守交代演出に飛ぶ
				BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene, new BaseballEventMessage(BaseballEventMessage.MessageType.SceneInningLast));
			}
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.SceneLast))
			{
				// シーン送り
				BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene, new BaseballEventMessage(BaseballEventMessage.MessageType.SceneLast));
			}
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.ScenePrev))
			{
				ResetIsOverride();
				// シーン戻し
				BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene, new BaseballEventMessage(BaseballEventMessage.MessageType.ScenePrev));
			}
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.SceneReplay))
			{
				// シーンリプレイ
				BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene, new BaseballEventMessage(BaseballEventMessage.MessageType.SceneReplay));
			}
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.Idel))
			{
				BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Stadium, new BaseballEventMessage(BaseballEventMessage.MessageType.None));
			}
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.Hit))
			{
				BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Stadium, new BaseballEventMessage(BaseballEventMessage.MessageType.NotifyHit));
			}
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.HR))
			{
				BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Stadium, new BaseballEventMessage(BaseballEventMessage.MessageType.NotifyHR));
			}
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.TinyResult))
			{
				// 超速ムービー　ON/OFF
				BaseballPlayerPrefs.Toggle(BaseballPlayerPrefs.Key.TinyResult);
			}
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.AlwaysTinyResult))
			{
				// 常に超速ムービー　ON/OFF
				BaseballPlayerPrefs.Toggle(BaseballPlayerPrefs.Key.AlwaysTineResult);
			}
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.ShowFixSeconds))
			{
				// おめかし　ON/OFF
				BaseballPlayerPrefs.Toggle(BaseballPlayerPrefs.Key.ShowFixSeconds);
			}
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.SceneLoop))
			{
				// リプレイを繰り返す　ON/OFF
				BaseballPlayerPrefs.Toggle(BaseballPlayerPrefs.Key.SceneLoopMode);
			}
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.QualitySettingDown))
			{
				// QualitySetting down
				OnButtonQualityDown();
				// Reads the level after the change, so the message shows the level actually
				// applied, including at either end of the range.
				BaseballMessageBox.Instance.DrawText = string.Format("QualitySettings => {0}\n", QualitySettings.names[QualitySettings.GetQualityLevel()]);
			}
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.QualitySettingUp))
			{
				// QualitySetting up
				OnButtonQualityUp();
				BaseballMessageBox.Instance.DrawText = string.Format("QualitySettings => {0}\n", QualitySettings.names[QualitySettings.GetQualityLevel()]);
			}
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.NamePlate))
			{
				// 名前プレート 
				BaseballPlaybackEngine.nameDisplay = !BaseballPlaybackEngine.nameDisplay;
			}

			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.Pause))
			{
				if(Yto3Time.IsPause) {
					Yto3Time.Resume();
				}
				else {
					Yto3Time.Pause();
				}
			}
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.Mute))
			{
				SeHandler.Instance.MuteEnabled = !SeHandler.Instance.MuteEnabled;
			}
		}

		/// <summary>
		/// メニューの展開ボタン操作
		/// </summary>
		public void OnButtonOpen()
		{
			if(BaseballPlaybackDebug.isEnable == false)
			{
				return;
			}

			menuParts.openParts.SetActive(false);
			menuParts.mainParts.SetActive(true);

			// The cutscene list is fetched only on the first open and reused after that.
			if(cutsceneInfoList == null)
			{
				cutsceneIndex = 0;
				cutsceneInfoList = BaseballPlaybackEngine.Instance.cutSceneInfoList;

				// An empty list shows "Nothing"; the plus and minus buttons still index into it.
				if(cutsceneInfoList.cutsceneInfoList.Count > 0)
				{
					cutSceneSettingsData.cutsceneLabel.text = cutsceneInfoList.cutsceneInfoList[cutsceneIndex].name;
				}
				else
				{
					cutSceneSettingsData.cutsceneLabel.text = "Nothing";
				}

				float aisacParam = BaseballPlaybackEngine.Instance.bgmController.CurrentAisacParameter;
				cheerBgmSettingsData.aisacParamLabel.text = aisacParam.ToString();
			}
		}

		/// <summary>
		/// メニューの展開を閉じるボタン操作
		/// </summary>
		public void OnButtonClose()
		{
			menuParts.openParts.SetActive(true);
			menuParts.mainParts.SetActive(false);
		}

		/// <summary>
		/// シーン管理 : プレイシーンボタン
		/// </summary>
		public void OnButtonPlay()
		{
			try
			{
				// Non-numeric input throws and is only logged; nothing is sent in that case.
				int sceneId = int.Parse(sceneIdData.sceneIdLabel.text);
				
				BaseballMessageManager.Instance.SendEventMessage(
					BaseballMessageManager.Layer.Scene, 
					new BaseballPlaySceneDirectlyEventMessage(sceneId));
			}
			catch(System.Exception e)
			{
				UnityEngine.Debug.LogError(e);
			}
		}

		/// <summary>
		/// 歓声BGM : AISACパラメータ設定のAPPLYボタン
		/// </summary>
		public void OnButtonApply()
		{
			try
			{
				float param = float.Parse(cheerBgmSettingsData.aisacParamLabel.text);
				BaseballPlaybackEngine.Instance.bgmController.OverrideAisacParameter(param);
			}
			catch(System.Exception e)
			{
				UnityEngine.Debug.LogError(e);
			}
		}

		/// <summary>
		/// 審判ボイス : ReloadSEボタン
		/// </summary>
		public void OnButtonReload()
		{
			try
			{
				int voiceType = int.Parse(umpireVoiceSettingsData.voiceLabel.text);
				// Only voice sets 1 to 5 are accepted. A single "0" is prefixed, so 3 gives
				// "game_umpire_03".
				voiceType = Mathf.Clamp(voiceType, 1, 5);

				// The current cue sheet is removed before the new set is added, so only one umpire
				// sheet is registered at a time.
				SeHandler.Instance.Clear();
				SeHandler.Instance.RemoveCueSheet(SeID.CueCategory.GameUmpire, BaseballSettingsProxy.umpireCueSheetName);
				SeHandler.Instance.AddCueSheet(SeID.CueCategory.GameUmpire, string.Format("game_umpire_0{0}", voiceType), string.Format("iOS/game_umpire/game_umpire_0{0}.acb", voiceType));
				OnButtonClose();
			}
			catch(System.Exception e)
			{
				UnityEngine.Debug.LogError(e);
			}
		}

		/// <summary>
		/// 審判ボイス : 審判の緊張
		/// </summary>
		public void OnButtonTension()
		{
			try
			{
				float value = float.Parse(umpireVoiceSettingsData.tensionLabel.text);
				// Tension values outside 0 to 1 are clamped; for example, 1.7 becomes 1.
				value = Mathf.Clamp(value, 0f, 1f);
				
				BaseballSeUtility.umpireVoiceValue = value;
				OnButtonClose();
			}
			catch(System.Exception e)
			{
				UnityEngine.Debug.LogError(e);
			}
		}

		public void OnButtonSceneSkip()
		{
			if( BaseballMessageManager.Instance != null)
			{
				BaseballMessageManager.Instance.SendEventMessage( 
					BaseballMessageManager.Layer.Scene, 
					new BaseballEventMessage( BaseballEventMessage.MessageType.SceneSkip));
			}
		}

		public void OnButtonQualityUp()
		{
			// The true argument applies costly changes such as anti-aliasing immediately.
			QualitySettings.IncreaseLevel(true);
			SetQualitySettingsLabel();
		}

		public void OnButtonQualityDown()
		{
			QualitySettings.DecreaseLevel(true);
			SetQualitySettingsLabel();
		}

		private void SetQualitySettingsLabel()
		{
			int level = QualitySettings.GetQualityLevel();
			qualitySettingsData.qualityLabel.text = string.Format("Quality[ {0} ]", QualitySettings.names[level]);
		}

		public void OnButtonSaveSceneData()
		{
			return;
		}

		public void OnButtonSaveSceneBinaryData()
		{
			return;
		}

		public void OnButtonCutSceneMinus()
		{
			if(cutsceneInfoList != null)
			{
				cutsceneIndex--;
				// The index stops at the first entry and does not wrap round.
				cutsceneIndex = Mathf.Max(0, cutsceneIndex);
				cutSceneSettingsData.cutsceneLabel.text = cutsceneInfoList.cutsceneInfoList[cutsceneIndex].name;

				// While preview is on, the preview follows the selection immediately.
				if(cutscenePlay)
				{
					PlayCutScene(cutscenePlay, cutsceneIndex);
				}
			}
		}

		public void OnButtonCutScenePlus()
		{
			if(cutsceneInfoList != null)
			{
				cutsceneIndex++;
				// The index stops at the last entry. With an empty list this gives -1, and the
				// index used on the next line is out of range.
				cutsceneIndex = Mathf.Min(cutsceneIndex, cutsceneInfoList.cutsceneInfoList.Count - 1);
				cutSceneSettingsData.cutsceneLabel.text = cutsceneInfoList.cutsceneInfoList[cutsceneIndex].name;

				if(cutscenePlay)
				{
					PlayCutScene(cutscenePlay, cutsceneIndex);
				}
			}
		}

		public void OnButtonCutSceneOnOff()
		{
			if(cutsceneInfoList != null)
			{
				cutscenePlay = !cutscenePlay;

				if(cutscenePlay)
				{
					cutSceneSettingsData.buttonLabel.text = "On";
				}
				else
				{
					cutSceneSettingsData.buttonLabel.text = "Off";
				}

				PlayCutScene(cutscenePlay, cutsceneIndex);
			}
		}

		/// <summary>
		/// Does nothing when no BaseballSceneEventCutScenePreview exists in the scene.
		/// </summary>
		private void PlayCutScene(bool enable, int index)
		{
			var cutscenePreview = GameObject.FindObjectOfType<BaseballSceneEventCutScenePreview>();
			if(cutscenePreview != null)
			{
				cutscenePreview.debugPlay = enable;
				cutscenePreview.eventNo = index;
			}
		}

		private void SetRevisionLabel()
		{
			// When the text asset is missing, the label is cleared instead of keeping stale text.
			var res = Resources.Load("svnversion") as TextAsset;
			if(res != null)
			{
				revisionLabel.text = "rev " + res.text.Trim();
			}
			else
			{
				revisionLabel.text = string.Empty;
			}
		}

		[System.Serializable]
		private class MenuParts
		{
			public GameObject openParts;
			public GameObject mainParts;
		}

		[System.Serializable]
		private class SceneIdData
		{
			public UILabel sceneIdLabel;
		}

		[System.Serializable]
		private class QualitySettingsData
		{
			public UILabel qualityLabel;
		}

		[System.Serializable]
		private class CheerBgmSettingsData
		{
			public UILabel aisacParamLabel;
		}

		[System.Serializable]
		private class UmpireVoiceSettingsData
		{
			public UILabel voiceLabel;
			public UILabel tensionLabel;
		}

		[System.Serializable]
		private class CutSceneSettingsData
		{
			public UILabel cutsceneLabel;
			public UILabel buttonLabel;
		}
	}
}
