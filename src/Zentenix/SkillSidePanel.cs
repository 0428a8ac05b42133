/*
 * Drives the skill screen's side panel, which switches between the skill setting panel, the
 * synthesis list and the material window. Initialize sorts the UIPlayTween components on the
 * setting and synthesis buttons into open and close lists and routes every button to OnClick. Each
 * tab button's isEnabled flag records which panel is open: the open tab's button is disabled.
 * OnClick reads those flags, then plays the clicked panel's open tweens and the previous panel's
 * close tweens. SetSkillCenterInfomation must run before the synthesis tab is clicked, because
 * that branch reads the stored facility info.
 */
namespace Zentenix
{
	using Define;
	using Define.Skill;
	using System;
	using System.Collections.Generic;
	using CommonDefine = Define.CommonDefine;
	using UrlId = Define.UnifiedUrl.Id;

	/// <summary>
	/// スキル画面のサイドパネル
	/// </summary>
	public class SkillSidePanel : UIElement
	{
		#region define
		/// <summary>
		/// Serializable so Unity can show and assign the button references in the inspector;
		/// SkillOrder and SkillMaterial may be left empty, because Initialize then looks them up by
		/// child name.
		/// </summary>
		[Serializable]
		public class ButtonGroup
		{
			public UIButtonCustom SkillSetting;
			public UIButtonCustom SkillSynthesis;
			public UIButtonCustom SkillCenter;
			public UIButtonCustom SkillOrder;				// ShortCutMenu起動
			public UIButtonCustom SkillMaterial;			// スキル素材変更画面起動
			public UILabel        InstitutionLevel;
			public UIButtonCustom GoToMain;
		};
		#endregion

		#region filed
		public ButtonGroup Buttons;
		public SkillSettingPanel SettingPanel;
		public SkillSynthesisListPanel SynthesisPanel;
		public SkillCenterDetailPanel CenterPanel;

		// Skillセンターレベル情報
		private SkillFacilityInfo m_skillFacilityInfo;

		/// <summary>
		/// Taken from the SkillSceneWorker during Initialize and stays null if no such worker is
		/// found; OnClick opens and closes it directly.
		/// </summary>
		private SkillChangeMaterialSelectWindow m_skillChangeMaterialSelectWindow;	// スキル素材選択
		#endregion

		#region private field
		/// <summary>
		/// Filled by Initialize: open-setting tweens come from the setting button, close-setting
		/// tweens from the synthesis button, and the synthesis pair the other way round.
		/// </summary>
		private List<UIPlayTween> m_openSetPanelTweens;
		private List<UIPlayTween> m_closeSetPanelTweens;
		private List<UIPlayTween> m_openSynthesisPanelTweens;
		private List<UIPlayTween> m_closeSynthesisPanelTweens;
		#endregion

		#region UnityMethod
		void Start()
		{
		}
		#endregion

		#region public method
		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="transition"></param>
		public void Initialize(CommonDefine.Transition transition)
		{
			// A new ButtonColorController is added on each call; the first SetButtonList argument
			// is the initially highlighted button, synthesis when entering with
			// Transition.SkillSynthesis and setting otherwise.
			var buttonColorController = this.gameObject.AddComponent<ButtonColorController>();
			if (buttonColorController != null)
			{
				{
					var buttonList = new List<string>() { "Button_Skill_Setting", "Button_Skill_Synthesis", "Button_Skill_Change" };
					if (transition == CommonDefine.Transition.SkillSynthesis)
					{
						buttonColorController.SetButtonList("Button_Skill_Synthesis", buttonList);
					}
					else
					{
						buttonColorController.SetButtonList("Button_Skill_Setting", buttonList);
					}
				}
			}
			if (this.Buttons.SkillOrder == null)
			{
				// Fallback lookup that also searches inactive children; once the button is found,
				// the ShortCutMenu scene is registered so the menu can be opened from OnClick.
				var buttonObject = UnityExtention.FindChild(this.gameObject, "Button_Team_Organization", includeInactive: true);
				if (buttonObject != null)
				{
					this.Buttons.SkillOrder = buttonObject.GetComponent<UIButtonCustom>();
					// ショートカットメニュー利用可能状態にする
					SceneManager.AddScene(ScenePattern.ShortCutMenu);
				}
			}
			if (this.Buttons.SkillMaterial == null)
			{
				// The material button is also found by name when unassigned, and its child label
				// gets the localized material-change text.
				var objButton = UnityExtention.FindChild(gameObject, "Button_Skill_Change", includeInactive: true);
				if (objButton != null)
				{
					this.Buttons.SkillMaterial = objButton.GetComponent<UIButtonCustom>();
					var labelButton = objButton.GetComponentInChildren<UILabel>();
					if (labelButton != null)
					{
						labelButton.text = this.GetText(TextId.SKILLCHANGE_MATERIAL);
					}
				}
			}

			this.m_openSetPanelTweens = new List<UIPlayTween>();
			this.m_closeSetPanelTweens = new List<UIPlayTween>();
			this.m_openSynthesisPanelTweens = new List<UIPlayTween>();
			this.m_closeSynthesisPanelTweens = new List<UIPlayTween>();
			// On the setting button, tweens aimed at the object named "Skill_Synthesis" hide the
			// synthesis list, and every other tween opens the setting panel.
			var tweens = this.Buttons.SkillSetting.gameObject.GetComponents<UIPlayTween>();
			foreach (var tween in tweens)
			{
				if (tween.tweenTarget.name == "Skill_Synthesis")
				{
					this.m_closeSynthesisPanelTweens.Add(tween);
				}
				else
				{
					this.m_openSetPanelTweens.Add(tween);
				}
				// Disabled so the tween does not fire through its own click handling; it only runs
				// when OnClick passes it to CoPlayTemporaryAll.
				tween.enabled = false;
			}
			tweens = this.Buttons.SkillSynthesis.gameObject.GetComponents<UIPlayTween>();
			foreach (var tween in tweens)
			{
				if (tween.tweenTarget.name == "Skill_Synthesis")
				{
					// includeChildren is turned off only for the tweens that open the synthesis
					// list.
					tween.includeChildren = false;
					this.m_openSynthesisPanelTweens.Add(tween);
				}
				else
				{
					this.m_closeSetPanelTweens.Add(tween);
				}
				tween.enabled = false;
			}
			// The material button's tweens are disabled but not collected, so the material window
			// is shown and hidden only through its Open and Close calls.
			tweens = this.Buttons.SkillMaterial.gameObject.GetComponents<UIPlayTween>();
			foreach (var tween in tweens)
			{
				tween.enabled = false;
			}

			// All buttons share one handler, which tells them apart through UIButton.current.
			EventDelegate.Add(this.Buttons.SkillSetting.onClick, this.OnClick);
			EventDelegate.Add(this.Buttons.SkillSynthesis.onClick, this.OnClick);
			EventDelegate.Add(this.Buttons.SkillCenter.onClick, this.OnClick);
			if (this.Buttons.SkillOrder != null)
			{
				EventDelegate.Add(this.Buttons.SkillOrder.onClick, this.OnClick);
			}
			if (this.Buttons.SkillMaterial != null)
			{
				EventDelegate.Add(this.Buttons.SkillMaterial.onClick, this.OnClick);
			}
			EventDelegate.Add(this.Buttons.GoToMain.onClick, this.OnClick);
			// Starting state: the setting tab counts as open, because its button is disabled.
			this.Buttons.SkillSetting.isEnabled = false;
			this.Buttons.SkillSynthesis.isEnabled = true;
			this.Buttons.SkillCenter.isEnabled = true;
			this.Buttons.GoToMain.isEnabled = true;


			var worker = SceneManager.FindWorker<SkillSceneWorker>();
			if (worker != null)
			{
				this.m_skillChangeMaterialSelectWindow = worker.GetChagneMaterialSelectWindow();
			}

			// Set last, after every handler is attached.
			Basic.AllowInput = true;
		}
		#endregion

		#region event method
		/// <summary>
		/// クリック処理
		/// </summary>
		private void OnClick()
		{
			// Captured before any branch changes isEnabled, so these flags describe the panel open
			// before this click. For example, with the setting tab open and synthesis clicked,
			// isOpenSkillSettingPanel is true and the close-setting tweens play.
			var isOpenSkillSettingPanel = !this.Buttons.SkillSetting.isEnabled;
			var isOpenSkillSynthesisPanel = !this.Buttons.SkillSynthesis.isEnabled;
			var isOpenSkillMaterialPanel = !this.Buttons.SkillMaterial.isEnabled;

			{
				if (UIButton.current == this.Buttons.SkillSetting)
				{
					// トップバー側のヘルプボタンを表示
					TopBarSceneWorker tBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
					if (tBarWorker != null)
					{
						tBarWorker.HelpButton.SetSceneId(UrlId.SKILL_OVERALL);
					}

					// ファーストチュートリアル
					if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.SKILL_SETTING))
					{
						FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.SKILL_SETTING, () => { });
					}

					// 先頭へスクロール
					SettingPanel.ResetScrollView();

					this.Buttons.SkillSetting.isEnabled = false;
					this.Buttons.SkillSynthesis.isEnabled = true;
					this.Buttons.SkillMaterial.isEnabled = true;
					this.SettingPanel.ResetMiniCard();
					SeHandler.Instance.Play(SystemSeID.WindowSlideIn);
					SeHandler.Instance.Play(SystemSeID.Click);

					// The setting panel always slides in; the synthesis list slides out only if it
					// was the open panel.
					StartCoroutine(NGUIExtensions.CoPlayTemporaryAll(
						 this.m_openSetPanelTweens.ToArray()
						,null
						,waitOneFrame: true
						));
					if (isOpenSkillSynthesisPanel)
					{
						StartCoroutine(NGUIExtensions.CoPlayTemporaryAll(
							 this.m_closeSynthesisPanelTweens.ToArray()
							, null
							, waitOneFrame: true
							));
					}
					if (isOpenSkillMaterialPanel)
					{
						this.m_skillChangeMaterialSelectWindow.Close();
					}
				}
				else if (UIButton.current == this.Buttons.SkillSynthesis)
				{
					// トップバー側のヘルプボタンを表示
					TopBarSceneWorker tBarWorker = SceneManager.FindWorker<TopBarSceneWorker>();
					if (tBarWorker != null)
					{
						tBarWorker.HelpButton.SetSceneId(UrlId.SKILL_BUILD);
					}

					// ファーストチュートリアル
					if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.SKILL_SYNTHESIS))
					{
						FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.SKILL_SYNTHESIS, () => { });
					}

					var institutionList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInstitutionSpecList();

					// The list is rebuilt for the CreatableSkillLevel of the facility info stored
					// by SetSkillCenterInfomation.
					StartCoroutine(SynthesisPanel.RefleshSynthesisList(this.m_skillFacilityInfo.spec.CreatableSkillLevel));
					// The synthesis tab is marked open and the other two become clickable again.
					this.Buttons.SkillSynthesis.isEnabled = false;
					this.Buttons.SkillSetting.isEnabled = true;
					this.Buttons.SkillMaterial.isEnabled = true;
					SeHandler.Instance.Play(SystemSeID.Click);

					StartCoroutine(NGUIExtensions.CoPlayTemporaryAll(
						 this.m_openSynthesisPanelTweens.ToArray()
						,null
						,waitOneFrame: true
						));
					if (isOpenSkillSettingPanel)
					{
						StartCoroutine(NGUIExtensions.CoPlayTemporaryAll(
							 this.m_closeSetPanelTweens.ToArray()
							, null
							, waitOneFrame: true
							));
					}
					if (isOpenSkillMaterialPanel)
					{
						this.m_skillChangeMaterialSelectWindow.Close();
					}
				}
				else if (UIButton.current == this.Buttons.SkillCenter)
				{
					// The center button only plays sounds here; no tab state or tween changes.
					SeHandler.Instance.Play(SystemSeID.DialogOpen);
					SeHandler.Instance.Play(SystemSeID.Click);
				}
				// ショートカットメニュー起動
				else if (UIButton.current == this.Buttons.SkillOrder)
				{
					// The shortcut menu opens without changing any tab flags.
					SeHandler.Instance.Play(SystemSeID.DecideA);
					ShortcutMenuSceneWorker.OpenShortCutMenu();
				}
				else if (UIButton.current == this.Buttons.GoToMain)
				{
					SeHandler.Instance.Play(SystemSeID.Cancel);
					// Returns through this element's Close, with no tab state change.
					this.Close(null);
				}
				else if (UIButton.current == this.Buttons.SkillMaterial)
				{
					if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.SKILL_MATERIAL))
					{
						FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.SKILL_MATERIAL, () => { });
					}

					// Both tab buttons become clickable and the material button is marked open, so
					// the material window counts as the open panel from now on.
					this.Buttons.SkillSynthesis.isEnabled = true;
					this.Buttons.SkillSetting.isEnabled = true;
					this.Buttons.SkillMaterial.isEnabled = false;
					this.m_skillChangeMaterialSelectWindow.Open(null);
					SeHandler.Instance.Play(SystemSeID.Click);
					// Whichever tab panel was open before this click slides out while the material
					// window opens.
					if (isOpenSkillSettingPanel)
					{
						StartCoroutine(NGUIExtensions.CoPlayTemporaryAll(
							 this.m_closeSetPanelTweens.ToArray()
							, null
							, waitOneFrame: true
							));
					}
					if (isOpenSkillSynthesisPanel)
					{
						StartCoroutine(NGUIExtensions.CoPlayTemporaryAll(
							 this.m_closeSynthesisPanelTweens.ToArray()
							, null
							, waitOneFrame: true
							));
					}
				}
			}
		}


		/// <summary>
		/// スキル開発センターの情報を設定する
		/// </summary>
		public void SetSkillCenterInfomation(SkillFacilityInfo info)
		{
			// Stored for the synthesis branch of OnClick, which reads spec.CreatableSkillLevel
			// from it.
			this.m_skillFacilityInfo = info;
			// The label shows the localized level text followed by the number, so a level of 3
			// gives that text with "3" appended.
			this.Buttons.InstitutionLevel.text = this.GetText(TextId.COMM_PARAMETER_LEVEL) + this.m_skillFacilityInfo.spec.Level.ToString();

			// The detail panel gets the same info object as the side panel.
			this.CenterPanel.SetDetails(this.m_skillFacilityInfo);
		}
		#endregion
	}
}
