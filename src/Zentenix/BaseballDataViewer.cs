/*
 * Debug viewer that builds one preview baseball player and lets its card, look and uniform be
 * changed live. Start waits for application data and avatar assets, fills the shared previewParam
 * and asks BaseballPreviewHelper.Create for a character; the helper answers through
 * OnFinishCreateCharacter, which replaces the old character, prints its spec and wraps its
 * Animator so arrow keys can swap clips. Each UI callback that accepts its input edits fields of
 * that same previewParam and calls Create again, so every change rebuilds the character, and
 * helmetEnable picks the role on each rebuild.
 */
using Zentenix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Zentenix.Baseball;
using Zentenix.Define.Player;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class BaseballDataViewer : MonoBehaviour
	{
		/// <summary>
		/// The UniformEdit shortcut shows either the preview panel or both edit panels together,
		/// never a mix.
		/// </summary>
		[Serializable]
		public class PanelGroup
		{
			public GameObject PreviewPlayerSpec;
			public GameObject EditPlayerSpec;
			public GameObject EditUniformInfo;
		}

		/// <summary>
		/// cardId is the card on display; OnPlayerSpecNext and OnPlayerSpecPrev step it and copy it
		/// into cardIdInputField.
		/// </summary>
		[Serializable]
		public class PreviewGroup
		{
			public int cardId;
			public InputField cardIdInputField;
			public Text playerSpecText;
		}
		
		/// <summary>
		/// Read as text in OnEndEditUniformInfo; the numeric fields are parsed and clamped there,
		/// and unparsable text leaves the stored value unchanged.
		/// </summary>
		[Serializable]
		public class UniformGroup
		{
			public InputField uniformId;
			public InputField capId;
			public InputField teamFontId;
			public InputField teamFontColor;
			public InputField teamLogo;
			public InputField npbId;
		}
		
		/// <summary>
		/// Each dropdown's selected index is cast straight to the matching enum in
		/// UpdatePreviewPlayerSpec, so option order must follow enum order; Face is the one read by
		/// its caption text instead.
		/// </summary>
		[Serializable]
		public class EditPlayerSpecGroup
		{
			public Dropdown BodyType;
			public InputField BodyHeight;
			public Dropdown PantsType;
			public Dropdown WristbandType;
			public Dropdown WristbandColor;
			public Dropdown ElbowpadType;
			public Dropdown ShinguardType;
			public Dropdown Undershirt;
			public Dropdown HairModel;
			public Dropdown HairTexture;
			public InputField BackName;
			public InputField JerseyNumber;
			public Dropdown Face;
			public Dropdown Glove;
			public Dropdown BattingGlove;
			public Dropdown EyeGlasses;
		}

		public PanelGroup Panels = new PanelGroup();
		/// <summary>
		/// Edited by the edit panel; UpdatePlayerSpec makes it the spec in previewParam, replacing
		/// one loaded by card id.
		/// </summary>
		[SerializeField] private PlayerSpec previewPlayerSpec;
		/// <summary>
		/// Becomes previewParam.uniform in Start and is the target of OnEndEditUniformInfo.
		/// </summary>
		[SerializeField] private UniformInfo uniformInfo;
		public PreviewGroup Preview = new PreviewGroup();
		public UniformGroup Uniform = new UniformGroup();
		public EditPlayerSpecGroup EditPlayerSpec = new EditPlayerSpecGroup();

		/// <summary>
		/// Name of the override controller's first clip; PreviewAnimationClip replaces the clip in
		/// that slot.
		/// </summary>
		private string originalClipName = string.Empty;
		private Animator animator;
		private AnimatorOverrideController animationController;
		/// <summary>
		/// Clips cycled by the arrow keys; while this is null or empty the arrow keys do nothing.
		/// </summary>
		private List<AnimationClip> animationClip;
		private int animationIndex;
		private BaseballPreviewCharacter previewCharacter;
		/// <summary>
		/// Starts false, so the first build uses the InField role; true switches rebuilds to
		/// Batter.
		/// </summary>
		private bool helmetEnable;
		/// <summary>
		/// One parameter object reused by every Create call, so settings not touched by a callback
		/// carry over between rebuilds.
		/// </summary>
		private BaseballPreviewCharacter.Param previewParam = new BaseballPreviewCharacter.Param();
		
		private List<string> skinList = new List<string>{ "黄1", "黄2", "黄3", "白", "黒1", "黒2", "茶1", "茶2" };
		/// <summary>
		/// Labels for OutputPlayerSpec, looked up by each enum's integer value, so every list must
		/// keep its enum's order and length.
		/// </summary>
		private List<string> faceList = new List<string>(){"黄1", "白1", "黄2", "黄3", "黄4", "黒1", "茶1", "黒2", "白2", "白3", "茶2", "茶3", "黒3", "黄5"};
		private List<string> hairModelList = new List<string>(){ "襟短", "襟普通", "襟短2", "襟長", "襟短3" };
		private List<string> hairTextureList = new List<string>(){ "金くせ毛", "茶パンチ", "黒くせ毛", "黒パンチ", "かりあげ", "もみあげ" };
		private List<string> bodyList = new List<string>() { "やせ", "普通", "肥満" };
		private List<string> gloveList = new List<string>(){ "茶", "黒", "赤", "青", "橙" };
		private List<string> elblowList = new List<string>(){ "なし", "肘腕", "肘のみ" };
		private List<string> wristbandList = new List<string>(){ "なし", "手短", "手長", "中" };
		private List<string> wristbandColorList = new List<string>(){ "黒", "赤", "青", "白" , "チーム"};
		private List<string> shinguardList = new List<string>(){ "なし", "あり" };
		private List<string> battingGloveList = new List<string>(){ "なし", "黒", "赤", "青", "白" , "チーム"};
		private List<string> pantsList = new List<string>(){ "短い", "長い" };
		private List<string> undershirtList = new List<string>(){ "半袖", "7分丈", "長袖" };
		/// <summary>
		/// Added to the EyeGlasses dropdown in Start; AddOptions appends, so the cast of the
		/// selected index to GlassType assumes the dropdown starts empty.
		/// </summary>
		private List<string> eyeglassesOptionList = new List<string>(){ "None", "SportsBlack", "SportsBlue", "SportsRed", "SportsMetal", "SportsGold", "SportsWhite", "CellBlack", "CellBlue", "CellRed", "CellMetal", "CellGold", "CellWhite", "WireBlack", "WireBlue", "WireRed", "WireMetal", "WireGold", "WireWhite" };
		
		private IEnumerator Start()
		{
			// Picks the last entry of the project's quality list.
			QualitySettings.SetQualityLevel(QualitySettings.names.Length - 1);
			
			Panels.PreviewPlayerSpec.SetActive(true);
			Panels.EditPlayerSpec.SetActive(false);
			Panels.EditUniformInfo.SetActive(false);
			
			// Lets the viewer run on its own by loading the ApplicationCore scene when no instance
			// exists yet.
			if(MonoBehaviourSingleton<ApplicationCore>.IsExist == false)
			{
				SceneManager.AddScene(ScenePattern.ApplicationCore);
			}
			// Waits one frame at a time, because GetPlayerSpec below needs the loaded data.
			while (ApplicationCore.dataReady == false)
			{
				yield return null;
			}
			// Avatar assets must finish loading before the first Create call.
			yield return StartCoroutine(BaseballPlayerAvatar.CoLoadAssets());

			previewParam.uniform = uniformInfo;
			previewParam.teamSide = ConstBaseballCommon.TeamSide.Home;
			previewParam.playerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(1);
			previewParam.role = helmetEnable == true ? ConstBaseballScene.Role.Batter : ConstBaseballScene.Role.InField;
			// Create reports the finished character through this callback.
			previewParam.callback = this.OnFinishCreateCharacter;

			Preview.cardIdInputField.text = Preview.cardId.ToString();
			
			// Turns each label into a dropdown option, in list order.
			List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
			foreach(string option in this.eyeglassesOptionList)
			{
				options.Add(new Dropdown.OptionData(option));
			}
			this.EditPlayerSpec.EyeGlasses.AddOptions(options);
			
			// First build; later builds come from the UI callbacks.
			BaseballPreviewHelper.Create(previewParam);
		}
		
		private void Update()
		{}
		
		private void LateUpdate()
		{
			this.PollKeyboard();
		}

		private void PollKeyboard()
		{
			if(Input.GetKeyDown(KeyCode.RightArrow) == true)
			{
				if(this.animationClip != null && this.animationClip.Count > 0)
				{
					this.animationIndex++;
					// Wraps past the end: with 3 clips, index 2 becomes 3 and then 0.
					this.animationIndex = this.animationIndex > (this.animationClip.Count - 1) ? 0 : this.animationIndex;
					this.PreviewAnimationClip(this.animationIndex);
				}
			}
			
			if(Input.GetKeyDown(KeyCode.LeftArrow) == true)
			{
				if(this.animationClip != null && this.animationClip.Count > 0)
				{
					this.animationIndex--;
					// Wraps below zero: with 3 clips, index 0 becomes -1 and then 2.
					this.animationIndex = this.animationIndex < 0 ? (this.animationClip.Count - 1) : this.animationIndex;
					this.PreviewAnimationClip(this.animationIndex);
				}
			}

			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.UniformEdit) == true)
			{
				// Both edit panels take the old state of the preview panel, so one press swaps the
				// two views.
				bool preview = this.Panels.PreviewPlayerSpec.activeSelf;
				this.Panels.PreviewPlayerSpec.SetActive(!preview);
				this.Panels.EditPlayerSpec.SetActive(preview);
				this.Panels.EditUniformInfo.SetActive(preview);
			}

			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.UniformHelmet) == true)
			{
				// Without a character the press is ignored and the flag stays put; otherwise the
				// role in previewParam only follows at the next rebuild.
				if(this.previewCharacter != null)
				{
					this.helmetEnable = !this.helmetEnable;
					this.previewCharacter.SetHelmet(this.helmetEnable);
				}
			}
			
			if(KeyboardShortcut.Invoke(KeyboardShortcut.Key.UniformLog) == true)
			{
				this.OutputPlayerSpec();
			}

		}
			
		/// <summary>
		/// A null result is ignored and the current character stays on screen.
		/// </summary>
		private void OnFinishCreateCharacter(BaseballPreviewCharacter preview)
		{
			if(preview != null)
			{
				// Destroys the previous character so only one exists after each rebuild.
				if(this.previewCharacter != null)
				{
					UnityEngine.Object.Destroy(this.previewCharacter.gameObject);
					this.previewCharacter = null;
				}

				if(this.previewParam.playerSpec != null)
				{
					this.DrawPlayerSpec(this.previewParam.playerSpec);
				}
				
				this.previewCharacter = preview;
				this.previewCharacter.transform.position = Vector3.zero;
				// A fresh character does not know the helmet state, so it is applied again.
				this.previewCharacter.SetHelmet(this.helmetEnable);

				// Takes the Animator on the new character.
				this.animator = this.previewCharacter.GetComponentInChildren<Animator>();
				// The override controller wraps the character's own controller, and the name of
				// its first clip becomes the slot that PreviewAnimationClip fills; clips[0] needs
				// at least one clip there.
				if(this.animator != null)
				{
					this.animationController = new AnimatorOverrideController();
					this.animationController.runtimeAnimatorController = this.animator.runtimeAnimatorController;
					this.animator.runtimeAnimatorController = this.animationController;
					this.originalClipName = this.animationController.clips[0].originalClip.name;
				}
				else
				{
					// Without an Animator, animationController and originalClipName keep their
					// earlier values.
					Debug.LogError("not found baseball player object! please put baseball player prefab in this scene.");
				}
				
			}
		}
		
		private void SetAnimationClip(List<AnimationClip> clip)
		{
			this.animationClip = clip;
			Debug.Log(clip.Count + " animation clip set");
			this.animationIndex = 0;
			this.PreviewAnimationClip(this.animationIndex);
		}
		
		/// <summary>
		/// Needs animator and animationController from OnFinishCreateCharacter; puts the model back
		/// at the origin, facing forward, as each new clip starts.
		/// </summary>
		private void PreviewAnimationClip(int index)
		{
			this.animationController[this.originalClipName] = this.animationClip[index];
			this.animator.transform.position = Vector3.zero;
			this.animator.transform.rotation = Quaternion.identity;
		}

		/// <summary>
		/// Copies every edit control into previewPlayerSpec and then rebuilds; any exception is
		/// logged and skips the rebuild, while fields set before the failing one stay changed.
		/// </summary>
		private void UpdatePreviewPlayerSpec()
		{
			try
			{
				this.previewPlayerSpec.Body = (BodyType)this.EditPlayerSpec.BodyType.value;
				this.previewPlayerSpec.PantsHem = (PantsHemType)this.EditPlayerSpec.PantsType.value;
				this.previewPlayerSpec.Wristband = (WristbandType)this.EditPlayerSpec.WristbandType.value;
				this.previewPlayerSpec.WristbandState = (WristbandColor)this.EditPlayerSpec.WristbandColor.value;
				this.previewPlayerSpec.ElbowCap = (ElbowPadType)this.EditPlayerSpec.ElbowpadType.value;
				this.previewPlayerSpec.ShinGuard = (ShinGuardType)this.EditPlayerSpec.ShinguardType.value;
				this.previewPlayerSpec.Undershirt = (UndershirtType)this.EditPlayerSpec.Undershirt.value;
				this.previewPlayerSpec.HairModel = (HairModel)this.EditPlayerSpec.HairModel.value;
				this.previewPlayerSpec.HairTexture = (HairTexture)this.EditPlayerSpec.HairTexture.value;
				// Enum.Parse throws when the caption is not an enum name, which lands in the catch
				// below.
				this.previewPlayerSpec.Face = (FaceType)Enum.Parse(typeof(FaceType), this.EditPlayerSpec.Face.captionText.text);
				this.previewPlayerSpec.Glove = (GlobeType)this.EditPlayerSpec.Glove.value;
				this.previewPlayerSpec.BattingGlove = (BattingGloveType)this.EditPlayerSpec.BattingGlove.value;
				this.previewPlayerSpec.Glass = (GlassType)this.EditPlayerSpec.EyeGlasses.value;
				// An empty text field keeps the current value instead of clearing it.
				if(string.IsNullOrEmpty(this.EditPlayerSpec.BodyHeight.text) == false)
				{
					// Non-numeric text throws FormatException here, caught below.
					this.previewPlayerSpec.BodyHeight = int.Parse(this.EditPlayerSpec.BodyHeight.text);
				}
				if(string.IsNullOrEmpty(this.EditPlayerSpec.BackName.text) == false)
				{
					this.previewPlayerSpec.BackName = this.EditPlayerSpec.BackName.text;
				}
				if(string.IsNullOrEmpty(this.EditPlayerSpec.JerseyNumber.text) == false)
				{
					this.previewPlayerSpec.JerseyNumber = this.EditPlayerSpec.JerseyNumber.text;
				}
				this.UpdatePlayerSpec();
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
			}
		}
		
		/// <summary>
		/// Puts the edited spec into previewParam, recomputes the role from helmetEnable and
		/// rebuilds.
		/// </summary>
		public void UpdatePlayerSpec()
		{
			this.previewParam.playerSpec = this.previewPlayerSpec;
			this.previewParam.role = helmetEnable == true ? ConstBaseballScene.Role.Batter : ConstBaseballScene.Role.InField;
			BaseballPreviewHelper.Create(previewParam);
		}

		/// <summary>
		/// The index is ignored; the whole edit panel is read again.
		/// </summary>
		public void OnValueChangePlayerSpec(int index)
		{
			this.UpdatePreviewPlayerSpec();
		}
		
		/// <summary>
		/// An empty edit is ignored; any other text triggers a full reread of the panel.
		/// </summary>
		public void OnEndEditPlayerSpec(string str)
		{
			if(string.IsNullOrEmpty(str) == true)
			{
				return;
			}
			this.UpdatePreviewPlayerSpec();
		}

		/// <summary>
		/// Text that is not an integer changes nothing; cardId is stored only after a successful
		/// parse.
		/// </summary>
		public void OnChangePlayerSpec(string text)
		{
			int cardId;
			if(int.TryParse(text, out cardId) == true)
			{
				this.previewParam.playerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(cardId);
				this.previewParam.role = helmetEnable == true ? ConstBaseballScene.Role.Batter : ConstBaseballScene.Role.InField;
				this.Preview.cardId = cardId;
				BaseballPreviewHelper.Create(previewParam);
			}
		}
		
		/// <summary>
		/// For example cardId 5 becomes 6, the field shows "6", and the spec for card 6 is loaded
		/// and built.
		/// </summary>
		public void OnPlayerSpecNext()
		{
			this.Preview.cardId++;
			this.Preview.cardIdInputField.text = this.Preview.cardId.ToString();
			this.OnChangePlayerSpec(this.Preview.cardIdInputField.text);
		}

		public void OnPlayerSpecPrev()
		{
			this.Preview.cardId--;
			this.Preview.cardIdInputField.text = this.Preview.cardId.ToString();
			this.OnChangePlayerSpec(this.Preview.cardIdInputField.text);
		}

		/// <summary>
		/// Builds one line per spec field for the preview panel's text.
		/// </summary>
		private void DrawPlayerSpec(PlayerSpec playerSpec)
		{
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.AppendLine( string.Format( "Name : {0} {1}", playerSpec.LastName, playerSpec.FirstName));
			strBuilder.AppendLine( string.Format( "BackName : {0}", playerSpec.BackName));
			strBuilder.AppendLine( string.Format( "BackNumber : {0}", playerSpec.JerseyNumber));
			strBuilder.AppendLine( string.Format( "Height {0}", playerSpec.BodyHeight));
			strBuilder.AppendLine( string.Format( "Weight {0}", playerSpec.BodyWeight));
			strBuilder.AppendLine( string.Format( "Skin: {0}", playerSpec.Skin));
			strBuilder.AppendLine( string.Format( "Face : {0}", playerSpec.Face));
			strBuilder.AppendLine( string.Format( "HairModel : {0}", playerSpec.HairModel));
			strBuilder.AppendLine( string.Format( "HairTexture : {0}", playerSpec.HairTexture));
			strBuilder.AppendLine( string.Format( "Glass : {0}", playerSpec.Glass));
			strBuilder.AppendLine( string.Format( "Body : {0}", playerSpec.Body));
			strBuilder.AppendLine( string.Format( "Bat : {0}", playerSpec.Bat));
			strBuilder.AppendLine( string.Format( "Glove : {0}", playerSpec.Glove));
			strBuilder.AppendLine( string.Format( "ElbowCap : {0}", playerSpec.ElbowCap));
			strBuilder.AppendLine( string.Format( "Wristband : {0}", playerSpec.Wristband));
			strBuilder.AppendLine( string.Format( "WristbandState : {0}", playerSpec.WristbandState));
			strBuilder.AppendLine( string.Format( "ShinGuard : {0}", playerSpec.ShinGuard));
			strBuilder.AppendLine( string.Format( "BattingGlove : {0}", playerSpec.BattingGlove));
			strBuilder.AppendLine( string.Format( "PantsHem : {0}", playerSpec.PantsHem));
			strBuilder.AppendLine( string.Format( "Undershirt : {0}", playerSpec.Undershirt));
			strBuilder.AppendLine( string.Format( "BattingGlove : {0}", playerSpec.BattingGlove));
			this.Preview.playerSpecText.text = strBuilder.ToString();
		}

		/// <summary>
		/// Logs one tab-separated row of labels; the bare tabs keep empty columns so later values
		/// hold their positions, and each enum value must fall inside its list or the lookup
		/// throws.
		/// </summary>
		private void OutputPlayerSpec()
		{
			StringBuilder strBuilder = new StringBuilder();
			strBuilder.AppendFormat("{0}", this.faceList[(int)this.previewPlayerSpec.Face]);
			strBuilder.AppendFormat( "\t{0}", this.hairModelList[(int)this.previewPlayerSpec.HairModel]);
			strBuilder.AppendFormat( "\t{0}", this.hairTextureList[(int)this.previewPlayerSpec.HairTexture]);
			strBuilder.AppendFormat( "\t" );
			strBuilder.AppendFormat( "\t{0}", this.bodyList[(int)this.previewPlayerSpec.Body]);
			strBuilder.AppendFormat( "\t" );
			strBuilder.AppendFormat( "\t{0}", this.gloveList[(int)this.previewPlayerSpec.Glove]);
			strBuilder.AppendFormat( "\t{0}", this.elblowList[(int)this.previewPlayerSpec.ElbowCap]);
			strBuilder.AppendFormat( "\t" );
			strBuilder.AppendFormat( "\t{0}", this.wristbandList[(int)this.previewPlayerSpec.Wristband]);
			strBuilder.AppendFormat( "\t{0}", this.wristbandColorList[(int)this.previewPlayerSpec.WristbandState]);
			strBuilder.AppendFormat( "\t{0}", this.shinguardList[(int)this.previewPlayerSpec.ShinGuard]);
			strBuilder.AppendFormat( "\t{0}", this.battingGloveList[(int)this.previewPlayerSpec.BattingGlove]);
			strBuilder.AppendFormat( "\t{0}", this.pantsList[(int)this.previewPlayerSpec.PantsHem]);
			strBuilder.AppendFormat( "\t{0}", this.undershirtList[(int)this.previewPlayerSpec.Undershirt]);
			
			Debug.Log(strBuilder.ToString());
		}

		/// <summary>
		/// str only gates the call; all six uniform fields are read again on each edit.
		/// </summary>
		public void OnEndEditUniformInfo(string str)
		{
			try
			{
				if(string.IsNullOrEmpty(str) == true)
				{
					return;
				}
				int capId = 0;
				if(int.TryParse(this.Uniform.capId.text, out capId) == true)
				{
					// Clamps to 0..39: "45" is stored as 39 and "-3" as 0.
					this.uniformInfo.capId = Mathf.Clamp(capId, 0, 39);
				}
				int uniformId = 0;
				if(int.TryParse(this.Uniform.uniformId.text, out uniformId) == true)
				{
					this.uniformInfo.uniformId = Mathf.Clamp(uniformId, 0, 39);
				}
				int teamFontId = 0;
				if(int.TryParse(this.Uniform.teamFontId.text, out teamFontId) == true)
				{
					this.uniformInfo.teamFontId = Mathf.Clamp(teamFontId, 0, 14);
				}
				int teamFontColor = 0;
				if(int.TryParse(this.Uniform.teamFontColor.text, out teamFontColor) == true)
				{
					this.uniformInfo.teamFontColor = Mathf.Clamp(teamFontColor, 0, 16);
				}
				if(string.IsNullOrEmpty(this.Uniform.teamLogo.text) == false)
				{
					this.uniformInfo.teamFontLogo = this.Uniform.teamLogo.text;
				}
				// Empty or non-numeric text sets -1; a number is clamped to 0..11.
				int npbId = -1;
				if(int.TryParse(this.Uniform.npbId.text, out npbId) == true)
				{
					previewParam.uniform.npbTeamId = Mathf.Clamp(npbId, 0, 11);
				}
				else
				{
					previewParam.uniform.npbTeamId = -1;
				}
				BaseballPreviewHelper.Create(previewParam);
			}
			catch(Exception e)
			{
				Debug.LogError(e.Message);
			}
		}
		
		/// <summary>
		/// On means Home, off means Away.
		/// </summary>
		public void OnEndEditTeamSideToggle(bool check)
		{
			this.previewParam.teamSide = check == true ? ConstBaseballCommon.TeamSide.Home : ConstBaseballCommon.TeamSide.Away;
			BaseballPreviewHelper.Create(previewParam);
		}
	}
}
