/*
 * Runs a panel for editing the home and visitor uniform, cap and team-name lettering, with a 3D
 * preview character that is rebuilt after each change. A UniformSetup cue loads the current
 * uniform data into the per-side, per-category `select` table, rebuilds the color palette and
 * starts a coroutine that creates the preview model; the panel expects this cue after Start.
 * Buttons, toggles, the palette and the page spinner then change `select`, and ChangeModel turns
 * that table into a UniformInfo for the current side and applies it to the preview. A separate
 * 12-team mode picks a preset team instead of custom parts. Decide and cancel report the result to
 * the owner screen through cues and then close the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{
	public class UniformLogoEditUniformPanel : UIElement, ICueReceiver<UniformLogoEditCue>
	{
		[SerializeField]
		public WidgetsCollection widgets;
		[SerializeField]
		public DispCollection disp;
		[SerializeField]
		public GameObject prefabModel;
		/// <summary>
		/// Handle returned by BaseballPreviewHelper.Create in CoCreateModel; OnDestroy passes it
		/// back to BaseballPreviewHelper.Destroy.
		/// </summary>
		private BaseballPreviewCharacter.Param previewParam;
		/// <summary>
		/// Set only when the preview callback OnCreateModel fires; until then ChangeModel and
		/// setCamera return early at their null checks.
		/// </summary>
		private BaseballPreviewCharacter previewModel;
		[SerializeField]
		public ModelCameraTransformCollection cameraTargetOffset;
		[SerializeField]
		public UIScrollView scrollView;
		[SerializeField]
		public GameObject prefabColorItem;
		[SerializeField]
		public UniformLogoEditUniformSwipe uniformSwipe;
		[SerializeField]
		public int teamLogo;
		private bool isPremium;
		private int fanTeamId;
		private bool isDisp12TeamSelect;
		[SerializeField]
		public GameObject goLoadIconPlace;

		const int ConvertTeamLogoLength = 8;	//!< チームロゴ変換文字列最大値

		/// <summary>
		/// Values double as indexes into uniformList (Home 0, Visitor 1); Num is the side count
		/// used by the setup loop.
		/// </summary>
		private enum Side
		{
			Home = 0,
			Visitor,

			Num,
		}

		private enum Category
		{
			None = 0,
			Uniform,
			Cap,
			Name,
			TeamNo,

			Num,
		}

		/// <summary>
		/// Values are used directly as indexes into Select.color, so their order must match the
		/// three color slots.
		/// </summary>
		private enum ColorTab
		{
			Index1st = 0,
			Index2nd,
			Index3rd,

			Num,
		}

		private enum HeadType
		{
			Cap = 0,
			Helmet,
		}

		[System.Serializable]
		public class WidgetsCollection
		{
			public UIToggle toggleUniform;
			public UIToggle toggleCap;
			public UIToggle toggleName;
			public UIToggle toggleColor1st;
			public UIToggle toggleColor2nd;
			public UIToggle toggleColor3rd;

			public UIButton buttonDecide;
			public UIButton buttonCancel;
			public UIButton button12TeamDecide;
			public UIButton button12TeamCancel;
			public UIButton buttonSideToVisitor;
			public UIButton buttonSideToHome;
			public UIButton buttonRandom;
			public UIButton button12team;
			public UIButton buttonOriginal;
			public UIButton buttonLeft;
			public UIButton buttonRight;
			public UIButton buttonCap;
			public UIButton buttonHelmet;

			public GameObject goModelPosition;
			public Camera cameraModel;
			public Light lightFront;
			public GameObject teamLogoBG;
			public GameObject teamLogoEdit;
			public GameObject goCategorySelect;
			public GameObject go12TeamSelect;
		}

		[System.Serializable]
		public class DispCollection
		{
			public GameObject goPage;
			public GameObject goTeamName;
			public GameObject goHome;
			public GameObject goVisitor;
		}

		[System.Serializable]
		public class ModelCameraTransform
		{
			public Vector3 from;
			public Vector3 scale;
		}

		[System.Serializable]
		public class ModelCameraTransformCollection
		{
			public ModelCameraTransform uniform;
			public ModelCameraTransform cap;
			public ModelCameraTransform name;
		}

		//制御情報
		public class UniformTeamLogo
		{
			public List<ProtocolService.Param.UniformInfo> uniformInfoList;
			public int teamLogo;
			public bool isPremium;
			public int fanTeamId;
		}

		/// <summary>
		/// Editing state for one side and category: type is the chosen spec index (for TeamNo, a
		/// team number, or -1 for none), type_max is the number of specs, and color holds three
		/// palette indexes. color_tab selects the slot that a palette click writes to.
		/// </summary>
		private class Select
		{
			public ColorTab color_tab;
			public int[] color;
			public int type;
			public int type_max;
			public Select()
			{
				color_tab = ColorTab.Index1st;
				type = 0;
				type_max = 0;
				color = new int[3];
			}
		}

		private AppUIScrollViewController scrollViewController;

		private Cue.CallBackTable<UniformLogoEditCue> callBackTable = null;

		/// <summary>
		/// Holds both sides for all four categories, so switching side or tab keeps each side's
		/// choices. The Name entry uses only color[0], and TeamNo uses only type.
		/// </summary>
		private Dictionary<Side, Dictionary<Category, Select>> select = new Dictionary<Side, Dictionary<Category, Select>>
		{
			{ Side.Home, new Dictionary<Category, Select>{
					{ Category.Uniform, new Select()},
					{ Category.Cap, new Select()},
					{ Category.Name, new Select()},
					{ Category.TeamNo, new Select()},
				}
			},
			{ Side.Visitor, new Dictionary<Category, Select>{
					{ Category.Uniform, new Select()},
					{ Category.Cap, new Select()},
					{ Category.Name, new Select()},
					{ Category.TeamNo, new Select()},
				}
			}
		};

		/// <summary>
		/// Remembers cap or helmet per side so the choice comes back when the side changes or a
		/// rebuilt model finishes loading.
		/// </summary>
		private Dictionary<Side,HeadType> head_type_dic = new Dictionary<Side,HeadType>
		{
			{ Side.Home, HeadType.Cap },
			{ Side.Visitor, HeadType.Cap },
		};

		/// <summary>
		/// Working copy sent with the decide cues; index 0 is home and 1 is visitor, and
		/// ChangeModel replaces one entry on each rebuild.
		/// </summary>
		private List<ProtocolService.Param.UniformInfo> uniformList;

		private Side select_side = Side.Home;
		private Category select_category = Category.None;
		/// <summary>
		/// Number of palette colors; an exclusive upper bound for the random color picks in
		/// setRandom.
		/// </summary>
		private int select_color_max = 0;

		/// <summary>
		/// While true, ChangeModel returns at once, so a batch of state changes triggers a single
		/// rebuild at the end.
		/// </summary>
		private bool changeModelDisable;
		/// <summary>
		/// False during setup so palette toggles set by code stay silent; CoCreateModel sets it to
		/// true once the panel is shown.
		/// </summary>
		private bool is_initialized = false;

		private AppUISpinButton m_spinButtonUniformSelect = null;

		private AppUIProcessingIcon processingIcon;

		//各オブジェクトの初期化
		public void Awake()
		{
			// Subscribes to the edit cue stream early, so a UniformSetup cue posted before Start
			// still arrives.
			AddCueReceiver(Cue.Stream.UniformLogoEdit, this);
		}
		public void Start()
		{
			is_initialized = false;

			//Cueを再購読する
			RemoveCueReceiver(this);
			// Removing first keeps the Awake registration from becoming a second subscription.
			AddCueReceiver(Cue.Stream.UniformLogoEdit, this);

			//discideボタン
			EventDelegate.Add(this.widgets.buttonDecide.onClick, OnClick);
			EventDelegate.Add(this.widgets.buttonCancel.onClick, OnClick);
			EventDelegate.Add(this.widgets.button12TeamDecide.onClick, OnClick);
			EventDelegate.Add(this.widgets.button12TeamCancel.onClick, OnClick);

			//ランダムボタン
			EventDelegate.Add(this.widgets.buttonRandom.onClick, OnClick);

			//左右ボタン
			EventDelegate.Add(this.widgets.buttonLeft.onClick, OnClick);
			EventDelegate.Add(this.widgets.buttonRight.onClick, OnClick);

			//カップ/ヘルメット表示切替
			EventDelegate.Add(this.widgets.buttonHelmet.onClick, OnClick);
			EventDelegate.Add(this.widgets.buttonCap.onClick, OnClick);

			//sideボタン
			EventDelegate.Add(this.widgets.buttonSideToVisitor.onClick, OnClick_SideToVisitor);
			EventDelegate.Add(this.widgets.buttonSideToHome.onClick, OnClick_SideToHome);

			//12テーム選択ボタン
			EventDelegate.Add(this.widgets.button12team.onClick, OnClick);
			EventDelegate.Add(this.widgets.buttonOriginal.onClick, OnClick);

			//トグル
			EventDelegate.Add(this.widgets.toggleUniform.onChange, OnChange);
			EventDelegate.Add(this.widgets.toggleCap.onChange, OnChange);
			EventDelegate.Add(this.widgets.toggleName.onChange, OnChange);
			EventDelegate.Add(this.widgets.toggleColor1st.onChange, OnChange);
			EventDelegate.Add(this.widgets.toggleColor2nd.onChange, OnChange);
			EventDelegate.Add(this.widgets.toggleColor3rd.onChange, OnChange);

			// InputFieldにバリデートチェック設定
			UIInput uiInput = this.disp.goTeamName.GetComponentInChildren<UIInput>();
			if(uiInput != null)
			{
				//アルファベットのみを有効とする
				uiInput.onValidate = OnValidateInput;

				//文字数変更時に処理
				EventDelegate.Add(uiInput.onChange, OnChangeLogo);
			}

			changeModelDisable = false;

			// The two arrow buttons act as one spinner; setUI later replaces its value range with
			// the current category's spec count.
			m_spinButtonUniformSelect = new AppUISpinButton(widgets.buttonLeft.gameObject, widgets.buttonRight.gameObject, 5, 0, 10, true);
			m_spinButtonUniformSelect.onChanged += OnChangedUniformIndex;
			m_spinButtonUniformSelect.onSelected += OnSelectedUniformIndex;

			//カラー一覧初期化
			scrollViewController = new AppUIScrollViewController(scrollView.gameObject, null);

			//12テームリストを作成
			toggle12TeamList = new List<Toggle12Team>();
			List<Define.Player.TeamNo> teamNoList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetNPBSortingOrder();
			int count = 1;
			foreach (Define.Player.TeamNo teamNo in teamNoList)
			{
				// Teams at or above NpcTeam001 are skipped, so only the league teams get toggles.
				if (teamNo >= Define.Player.TeamNo.NpcTeam001)	//カットしているチームがあるので　闇チームは除く
				{
					continue;
				}

				// count goes up only when a toggle is found, so Toggle_Team_1, _2, … are given to
				// the kept teams in the sorting order; a team with no matching child gets none and
				// does not use up a number.
				GameObject toggle12teamObject = UnityExtention.FindChildPath(this.widgets.go12TeamSelect, "Toggle_Team_" + count);
				if (toggle12teamObject == null)
				{
					continue;
				}

				//チームロゴ画像を差し替え
				GameObject logotObject = UnityExtention.FindChildPath(toggle12teamObject, "Team_Logo");
				if (logotObject != null)
				{
					UISprite spriteLogo = logotObject.GetComponent<UISprite>();
					spriteLogo.spriteName = TeamLogoManager.GetNpbSmallSpriteName(teamNo);
				}

				//リスト格納
				Toggle12Team toggle12Team = new Toggle12Team(toggle12teamObject.GetComponent<UIToggle>(), teamNo);
				EventDelegate.Add(toggle12Team.toggle.onChange, OnChange12Team);
				toggle12TeamList.Add(toggle12Team);
				count++;
			}
		}

		public void Update()
		{
			float deltaTime = Time.deltaTime;
			// Advances the spinner by the frame time; the spinner is created in Start, so this
			// relies on Start having run.
			m_spinButtonUniformSelect.Update( deltaTime );
		}

		// 終了
		public override void OnDestroy()
		{
			m_spinButtonUniformSelect.Finalize();
			m_spinButtonUniformSelect = null;
			widgets = null;
			disp = null;
			prefabModel = null;
			scrollView = null;
			prefabColorItem = null;
			uniformSwipe = null;
			// Releases the preview created by CoCreateModel before the references are dropped.
			BaseballPreviewHelper.Destroy(previewParam);
			previewParam = null;
			previewModel = null;

			if(scrollViewController != null)
			{
				scrollViewController.Dispose();
				scrollViewController = null;
			}

			// Unsubscribes from the cue stream before the base class teardown runs.
			RemoveCueReceiver(this);
			base.OnDestroy();
		}

		/// <summary>
		/// Fires on each arrow step: it updates the stored index and the page label but does not
		/// rebuild the model. OnSelectedUniformIndex does the rebuild.
		/// </summary>
		private void OnChangedUniformIndex(System.Object sender, System.Object args)
		{
			SeHandler.Play(SystemSeID.Click);

			AppUISpinButton spinner = (AppUISpinButton) sender;
			if( spinner != null )
			{
				select[select_side][select_category].type = spinner.CurrentValue;
				setUINowPage(select[select_side][select_category].type);
			}
		}

		private void OnSelectedUniformIndex(System.Object sender, System.Object args)
		{
			AppUISpinButton spinner = (AppUISpinButton) sender;
			if( spinner != null )
			{
				select[select_side][select_category].type = spinner.CurrentValue;
				setUINowPage(select[select_side][select_category].type);
			}
			
			// Uniform, Cap and Name all rebuild the model; None and TeamNo do not.
			switch(select_category)
			{
			case Category.Uniform:
				ChangeModel();
				break;
			case Category.Cap:
				ChangeModel();
				break;
			case Category.Name:
				ChangeModel();
				break;
			}
			// A newly selected spec may use fewer color slots, so the color tabs are checked
			// again.
			UpdateColorTab();
		}

		private void OnClick()
		{
			//ロゴ決定
			if(UIButton.current == widgets.buttonDecide)
			{
				SeHandler.Play(SystemSeID.Click);

				// Both sides get the home input's text, since one team name is shared by home and
				// visitor.
				uniformList[0].teamFontLogo = UnityExtention.FindChild(disp.goTeamName, "Input_Team_Name", true).GetComponent<UIInput>().value;
				uniformList[1].teamFontLogo = UnityExtention.FindChild(disp.goTeamName, "Input_Team_Name", true).GetComponent<UIInput>().value;
				// -1 marks the saved uniform as custom rather than a 12-team preset.
				uniformList[0].npbTeamId = -1;
				uniformList[1].npbTeamId = -1;
				PostCue(new OwnerInformationCue(Cue.Category.UI, OwnerInformationCue.Id.UpdateUniform).With(uniformList));
				PostCue(new UniformLogoEditCue(Cue.Category.UI, UniformLogoEditCue.Id.Close));
			}

			//12チーム
			if (UIButton.current == widgets.button12TeamDecide)
			{
				SeHandler.Play(SystemSeID.Click);
				// Only premium users can apply a preset team; others get a two-button dialog that
				// offers the shop.
				if (isPremium)
				{
					//12チームロゴ決定
					PostCue(new OwnerInformationCue(Cue.Category.UI, OwnerInformationCue.Id.Update12TeamUniform).With(uniformList[0].npbTeamId));
					PostCue(new UniformLogoEditCue(Cue.Category.UI, UniformLogoEditCue.Id.Close));
				}
				else 
				{
					//ショップへのダイアログを表示
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(GetText(TextId.COMM_CONFIRM)
																							, GetText(TextId.OWNER_UNIFORM_INFORM_SHOP)
																							, GetText(TextId.COMM_GO_SHOP)
																							, GetText(TextId.COMM_CANCEL)
																							, (res) =>
						{
							// Left goes to the shop and closes the panel; Right only plays the
							// cancel sound and leaves the panel open.
							switch (res)
							{
							//ショップ移動
							case SystemDialogManager.Button.Left:
								SeHandler.Play(SystemSeID.Click);
								OwnerInformationSceneWorker worker = SceneManager.FindWorker<OwnerInformationSceneWorker>();
								if (worker != null)
								{
									worker.GotoShop();
								}
								PostCue(new UniformLogoEditCue(Cue.Category.UI, UniformLogoEditCue.Id.Close));
								break;

							//キャンセル
							case SystemDialogManager.Button.Right:
								SeHandler.Play(SystemSeID.Cancel);
								break;
							}
						}, false, false);
				}
				
			}

			//キャンセル
			if(UIButton.current == widgets.buttonCancel
			|| UIButton.current == widgets.button12TeamCancel)
			{
				SeHandler.Play(SystemSeID.Cancel);

				// Posting NoUpdateUniform tells the owner screen to keep its saved uniform before
				// the panel closes.
				PostCue(new OwnerInformationCue(Cue.Category.UI, OwnerInformationCue.Id.NoUpdateUniform));
				PostCue(new UniformLogoEditCue(Cue.Category.UI, UniformLogoEditCue.Id.Close));
			}

			//ランダムボタン
			if(UIButton.current == widgets.buttonRandom)
			{
				SeHandler.Play(SystemSeID.Click);

				setRandom();
			}

			//ヘルメット
			if(UIButton.current == widgets.buttonHelmet)
			{
				SeHandler.Play(SystemSeID.Click);
				widgets.buttonHelmet.gameObject.SetActive(false);
				widgets.buttonCap.gameObject.SetActive(true);
				head_type_dic[select_side] = HeadType.Helmet;
				if(previewModel) {
					previewModel.SetHelmet(true);
				}
			}

			//カップ
			if(UIButton.current == widgets.buttonCap)
			{
				SeHandler.Play(SystemSeID.Click);
				widgets.buttonHelmet.gameObject.SetActive(true);
				widgets.buttonCap.gameObject.SetActive(false);
				head_type_dic[select_side] = HeadType.Cap;
				if(previewModel) {
					previewModel.SetHelmet(false);
				}
			}

			//12チーム選択ボタン
			if (UIButton.current == widgets.button12team
			|| UIButton.current == widgets.buttonOriginal)
			{
				// Each press switches between the category editor and the 12-team grid.
				Set12TeamSelect(!isDisp12TeamSelect);
			}
		}
		
		//アルファベット以外を除外する
		char OnValidateInput( string text, int charIndex, char addedChar )
		{
			//アルファベット大文字
			if ( 'A' <= addedChar && addedChar <= 'Z' ) {
				return addedChar;
			}
			//アルファベット小文字
			if ( 'a' <= addedChar && addedChar <= 'z' ) {
				return addedChar;
			}
			return '\0';
		}

		/// <summary>
		/// Runs on each text change: once the text has at least 8 characters
		/// (ConvertTeamLogoLength), the whole string is lowercased, so "ABCDEFGH" becomes
		/// "abcdefgh"; shorter text keeps its case.
		/// </summary>
		private void OnChangeLogo()
		{
			UIInput uiInput = this.disp.goTeamName.GetComponentInChildren<UIInput>();
			if(uiInput == null) { return; }

			//一定文字数以上は小文字化
			string value = uiInput.value;
			if(value.Length >= ConvertTeamLogoLength)
			{
				uiInput.value = value.ToLower();
			}
		}

		/// <summary>
		/// Switching sides rebuilds the model from the other side's table, then redraws the
		/// category UI so tabs, page and palette show that side's values.
		/// </summary>
		private void OnClick_SideToVisitor()
		{
			SeHandler.Play(SystemSeID.Click);
			select_side = Side.Visitor;
			disp.goHome.SetActive(false);
			disp.goVisitor.SetActive(true);
			ChangeModel();
			setDisp(select_category);
		}

		private void OnClick_SideToHome()
		{
			SeHandler.Play(SystemSeID.Click);
			select_side = Side.Home;
			disp.goHome.SetActive(true);
			disp.goVisitor.SetActive(false);
			ChangeModel();
			setDisp(select_category);
		}

		/// <summary>
		/// Ignored while a model load is in progress; otherwise rebuilds the model so the preview
		/// shows the typed name.
		/// </summary>
		public void onSubmit_input()
		{
			if(ProgressHelper.IsLoading()) { return; }

			ChangeModel();
		}

		/// <summary>
		/// Each toggle is handled only when it turns on; the off event raised by the group partner
		/// is ignored. Category toggles redraw the UI, and color tabs change which slot the palette
		/// writes to and move the palette highlight.
		/// </summary>
		private void OnChange()
		{
			if(UIToggle.current == widgets.toggleUniform)
			{
				if(widgets.toggleUniform.value)
				{
					SeHandler.Play(SystemSeID.Click);
					setDisp(Category.Uniform);
				}
			}

			if(UIToggle.current == widgets.toggleCap)
			{
				if(widgets.toggleCap.value)
				{
					SeHandler.Play(SystemSeID.Click);
					setDisp(Category.Cap);
				}
			}

			if(UIToggle.current == widgets.toggleName)
			{
				if(widgets.toggleName.value)
				{
					SeHandler.Play(SystemSeID.Click);
					setDisp(Category.Name);
				}
			}

			if(UIToggle.current == widgets.toggleColor1st)
			{
				if(widgets.toggleColor1st.value)
				{
					SeHandler.Play(SystemSeID.Click);
					select[select_side][select_category].color_tab = ColorTab.Index1st;
					setUISelectColor();
				}
			}

			if(UIToggle.current == widgets.toggleColor2nd)
			{
				if(widgets.toggleColor2nd.value)
				{
					SeHandler.Play(SystemSeID.Click);
					select[select_side][select_category].color_tab = ColorTab.Index2nd;
					setUISelectColor();
				}
			}

			if(UIToggle.current == widgets.toggleColor3rd)
			{
				if(widgets.toggleColor3rd.value)
				{
					SeHandler.Play(SystemSeID.Click);
					select[select_side][select_category].color_tab = ColorTab.Index3rd;
					setUISelectColor();
				}
			}
		}

		private List<Toggle12Team> toggle12TeamList;

		private class Toggle12Team
		{
			public UIToggle toggle;
			public Define.Player.TeamNo teamNo;

			public Toggle12Team(UIToggle _toggle, Define.Player.TeamNo _teamNo)
			{
				toggle = _toggle;
				teamNo = _teamNo;
			}
		}

		/// <summary>
		/// Writes the chosen team to both sides, since a preset team covers home and visitor. The
		/// model is rebuilt only on the toggle that turned on.
		/// </summary>
		private void OnChange12Team()
		{
			foreach (Toggle12Team toggle12team in toggle12TeamList)
			{
				if (UIToggle.current == toggle12team.toggle)
				{
					select[Side.Home][Category.TeamNo].type = (int)toggle12team.teamNo;
					select[Side.Visitor][Category.TeamNo].type = (int)toggle12team.teamNo;
					if (UIToggle.current.value)
					{
						ChangeModel();
					}
					break;
				}
			}
		}

		/// <summary>
		/// Callback for the first preview creation: it parents the model under goModelPosition,
		/// matches its layer so the model camera renders it, applies the current state and ends the
		/// loading started in CoCreateModel.
		/// </summary>
		private void OnCreateModel(BaseballPreviewCharacter preview)
		{
			previewModel = preview;

			if(widgets.goModelPosition == null) { return; }
			previewModel.transform.position = widgets.goModelPosition.transform.position;
			previewModel.transform.parent = widgets.goModelPosition.transform;
			NGUITools.SetLayer(preview.transform.gameObject, widgets.goModelPosition.layer);
			setCamera();
			ChangeModel();
			this.uniformSwipe.SetModelGameObject(this.widgets.goModelPosition);
			ProgressHelper.EndLoading();
		}

		/// <summary>
		/// Callback after each SetUniformInfo call from ChangeModel: it removes the spinner icon,
		/// restores the side's head type, ends the loading begun in ChangeModel and moves the model
		/// back from its hidden offset to goModelPosition.
		/// </summary>
		private void OnSetupModel(BaseballPreviewCharacter preview)
		{
			if(widgets.goModelPosition == null) { return; }

			if (processingIcon != null)
			{
				AppUIProcessingIcon.Destroy(processingIcon);
				processingIcon = null;
			}
			if(head_type_dic[select_side] == HeadType.Helmet) {
				previewModel.SetHelmet(true);
			}
			else {
				previewModel.SetHelmet(false);
			}
			ProgressHelper.EndLoading();
			previewModel.transform.position = widgets.goModelPosition.transform.position;
			setCamera();
		}

		/// <summary>
		/// Finds which palette item raised the event and, when it turned on, stores that item's
		/// palette index (its TagObj) in the slot of the active color tab. For example, with tab
		/// 2nd active, clicking item 7 sets color[1] = 7 and rebuilds the model.
		/// </summary>
		private void OnChangeColor()
		{
			UIToggle[] toggles = this.scrollView.GetComponentsInChildren<UIToggle>();
			foreach(UIToggle toggle in toggles)
			{
				if(UIToggle.current == toggle)
				{
					if(toggle.value)
					{
						if(is_initialized) {
							SeHandler.Play(SystemSeID.Click);
						}
						
						int index = (int)select[select_side][select_category].color_tab;
						select[select_side][select_category].color[index] = (int)toggle.gameObject.GetComponent<UIElement>().TagObj;
						ChangeModel();
					}
				}
			}
		}

		/// <summary>
		/// Builds a fresh UniformInfo for the current side from `select`, stores it in uniformList
		/// and applies it to the preview. The model is hidden until OnSetupModel reports that the
		/// new setup is done.
		/// </summary>
		private void ChangeModel()
		{
			if(changeModelDisable) { return; }
			if(!previewModel) { return; }

			//パラメータ設定
			ProtocolService.Param.UniformInfo select = new ProtocolService.Param.UniformInfo();
			select.capId = this.select[select_side][Category.Cap].type;
			select.uniformId = this.select[select_side][Category.Uniform].type;
			select.teamFontId = this.select[select_side][Category.Name].type;
			select.npbTeamId = this.select[select_side][Category.TeamNo].type;
			// Outside 12-team mode the team number is always sent as -1, so the preview uses the
			// custom parts.
			if (!isDisp12TeamSelect)
			{
				select.npbTeamId = -1;
			}

			select.capColor = new List<int>();
			foreach(int ID in this.select[select_side][Category.Cap].color)
			{
				select.capColor.Add(ID);
			}

			select.uniformColor = new List<int>();
			foreach(int ID in this.select[select_side][Category.Uniform].color)
			{
				select.uniformColor.Add(ID);
			}

			// The team name has a single color, so only slot 0 of the Name selection is used.
			select.teamFontColor = this.select[select_side][Category.Name].color[0];

			select.teamFontLogo = UnityExtention.FindChild(disp.goTeamName, "Input_Team_Name", true).GetComponent<UIInput>().value;
			// An empty name becomes a single space, the same substitution used when uniform data
			// is loaded.
			if(select.teamFontLogo == null || select.teamFontLogo == string.Empty) { select.teamFontLogo = " "; }
			
			//ホーム or ビジターのコントロールデータ格納
			uniformList[(int)select_side] = select;
			uniformList[(int)Side.Visitor].npbTeamId = select.npbTeamId;
			uniformList[(int)Side.Home].npbTeamId = select.npbTeamId;

			//モデル作成
			BaseballPreviewCharacter.Param param = new BaseballPreviewCharacter.Param();
			param.uniform = uniformList[(int)select_side];
			// The fixed player spec id decides which body the preview uses.
			param.playerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(100003);
			param.callback = OnSetupModel;
			if(select_side == Side.Home) {
				param.teamSide = ConstBaseballCommon.TeamSide.Home;
			}
			else {
				param.teamSide = ConstBaseballCommon.TeamSide.Visitor;
			}
			param.teamLogo = teamLogo;
			// Paired with EndLoading in OnSetupModel; onSubmit_input checks this loading state and
			// ignores input while it is set.
			ProgressHelper.BeginLoading(false);

			// Any earlier icon is removed first, so rapid changes leave only one loading icon.
			if (processingIcon != null)
			{
				AppUIProcessingIcon.Destroy(processingIcon);
				processingIcon = null;
			}
			
			//アイコン　くるくる
			processingIcon = AppUIProcessingIcon.Create(goLoadIconPlace);

			//非表示に
			previewModel.transform.AddLocalPositionY(1000);
			
			previewModel.SetUniformInfo(param);
		}

		/// <summary>
		/// Sets the category first, because setCamera and setUI both read select_category.
		/// </summary>
		private void setDisp(Category category)
		{
			select_category = category;
			setCamera();
			setUI();
		}

		/// <summary>
		/// Randomizes type and all colors for Uniform and Cap, and type and the single color for
		/// Name, on the current side only. Random.Range with int arguments excludes the maximum, so
		/// with type_max 5 the type is 0–4. The flag suppresses rebuilds during the UI refresh, and
		/// one ChangeModel runs at the end.
		/// </summary>
		private void setRandom()
		{
			changeModelDisable = true;
			select[select_side][Category.Uniform].type = Random.Range(0, select[select_side][Category.Uniform].type_max);
			select[select_side][Category.Uniform].color[0] = Random.Range(0, select_color_max);
			select[select_side][Category.Uniform].color[1] = Random.Range(0, select_color_max);
			select[select_side][Category.Uniform].color[2] = Random.Range(0, select_color_max);
			select[select_side][Category.Cap].type = Random.Range(0, select[select_side][Category.Cap].type_max);
			select[select_side][Category.Cap].color[0] = Random.Range(0, select_color_max);
			select[select_side][Category.Cap].color[1] = Random.Range(0, select_color_max);
			select[select_side][Category.Cap].color[2] = Random.Range(0, select_color_max);
			select[select_side][Category.Name].type = Random.Range(0, select[select_side][Category.Name].type_max);
			select[select_side][Category.Name].color[0] = Random.Range(0, select_color_max);
			setDisp(select_category);
			changeModelDisable = false;

			ChangeModel();
		}

		/// <summary>
		/// Chooses the camera position and model scale for the category; for any other category the
		/// freshly created ModelCameraTransform with default field values is applied.
		/// </summary>
		private void setCamera()
		{
			if(!previewModel) { return; }
			
			ModelCameraTransform camera_trans = new ModelCameraTransform();
			switch(select_category)
			{
				case Category.Uniform:
					camera_trans = cameraTargetOffset.uniform;
					break;
				case Category.Cap:
					camera_trans = cameraTargetOffset.cap;
					break;
				case Category.Name:
					camera_trans = cameraTargetOffset.name;
					break;
			}
			
			widgets.cameraModel.gameObject.SetActive(true);
			widgets.cameraModel.transform.localPosition = camera_trans.from;
			previewModel.gameObject.transform.localScale = camera_trans.scale;
		}

		/// <summary>
		/// Name has one color, so its tab is forced to 1st and the three tab toggles are hidden;
		/// other categories show and enable them, and UpdateColorTab then disables the slots their
		/// spec does not use.
		/// </summary>
		private void setUI()
		{
			if(select_category == Category.Name)
			{
				disp.goTeamName.SetActive(true);
				select[select_side][select_category].color_tab = ColorTab.Index1st;
				widgets.toggleColor1st.Set(true);
				widgets.toggleColor1st.gameObject.SetActive(false);
				widgets.toggleColor2nd.gameObject.SetActive(false);
				widgets.toggleColor3rd.gameObject.SetActive(false);
			}
			else
			{
				disp.goTeamName.SetActive(false);
				widgets.toggleColor1st.gameObject.SetActive(true);
				widgets.toggleColor2nd.gameObject.SetActive(true);
				widgets.toggleColor3rd.gameObject.SetActive(true);
				SetColorTabEnable(widgets.toggleColor1st.gameObject, true);
				SetColorTabEnable(widgets.toggleColor2nd.gameObject, true);
				SetColorTabEnable(widgets.toggleColor3rd.gameObject, true);
			}

			// On the Cap category, the button shown is the one that switches to the other head
			// type.
			if (select_category == Category.Cap)
			{
				switch(head_type_dic[select_side])
				{
				case HeadType.Cap:
					widgets.buttonHelmet.gameObject.SetActive(true);
					widgets.buttonCap.gameObject.SetActive(false);
					break;
				case HeadType.Helmet:
					widgets.buttonHelmet.gameObject.SetActive(false);
					widgets.buttonCap.gameObject.SetActive(true);
					break;
				}
			}
			else
			{
				widgets.buttonHelmet.gameObject.SetActive(false);
				widgets.buttonCap.gameObject.SetActive(false);
			}

			setUIMaxPage(select[select_side][select_category].type_max);

			setUINowPage(select[select_side][select_category].type);

			// The spinner range is 0 to type_max-1, matching the zero-based spec index; the page
			// label shows it one-based.
			m_spinButtonUniformSelect.SetControlValueInfo(select[select_side][select_category].type, 0, select[select_side][select_category].type_max-1, true);
			UpdateColorTab();

			setUISelectColor();
		}

		/// <summary>
		/// In 12-team mode every color tab is disabled. Otherwise the Uniform or Cap spec decides
		/// whether slots 2 and 3 are usable. An active tab that points to an unusable slot falls
		/// back to 1st, and the toggles are then set to match color_tab. If the spec lookup returns
		/// null, the enabled states are left as they were.
		/// </summary>
		private void UpdateColorTab()
		{
			if (isDisp12TeamSelect)
			{
				//12teamモードは使用しない
				SetColorTabEnable(widgets.toggleColor1st.gameObject, false);
				SetColorTabEnable(widgets.toggleColor2nd.gameObject, false);
				SetColorTabEnable(widgets.toggleColor3rd.gameObject, false);
			}
			else 
			{
				//色切り替えボタン
				if (select_category == Category.Uniform)
				{
					SetColorTabEnable(widgets.toggleColor1st.gameObject, true);
					UniformSpec spec1 = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformSpec(select[select_side][select_category].type);
					if (spec1 != null)
					{
						if (spec1.IsColor2ndUsed())
						{
							SetColorTabEnable(widgets.toggleColor2nd.gameObject, true);
						}
						else {
							if (select[select_side][select_category].color_tab == ColorTab.Index2nd)
							{
								select[select_side][select_category].color_tab = ColorTab.Index1st;
							}
							SetColorTabEnable(widgets.toggleColor2nd.gameObject, false);
						}
						if (spec1.IsColor3rdUsed())
						{
							SetColorTabEnable(widgets.toggleColor3rd.gameObject, true);
						}
						else {
							if (select[select_side][select_category].color_tab == ColorTab.Index3rd)
							{
								select[select_side][select_category].color_tab = ColorTab.Index1st;
							}
							SetColorTabEnable(widgets.toggleColor3rd.gameObject, false);
						}
					}
				}
				else if (select_category == Category.Cap)
				{
					SetColorTabEnable(widgets.toggleColor1st.gameObject, true);
					UniformCapSpec spec2 = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformCapSpec(select[select_side][select_category].type);
					if (spec2 != null)
					{
						if (spec2.IsColor2ndUsed())
						{
							SetColorTabEnable(widgets.toggleColor2nd.gameObject, true);
						}
						else {
							if (select[select_side][select_category].color_tab == ColorTab.Index2nd)
							{
								select[select_side][select_category].color_tab = ColorTab.Index1st;
							}
							SetColorTabEnable(widgets.toggleColor2nd.gameObject, false);
						}
						if (spec2.IsColor3rdUsed())
						{
							SetColorTabEnable(widgets.toggleColor3rd.gameObject, true);
						}
						else {
							if (select[select_side][select_category].color_tab == ColorTab.Index3rd)
							{
								select[select_side][select_category].color_tab = ColorTab.Index1st;
							}
							SetColorTabEnable(widgets.toggleColor3rd.gameObject, false);
						}
					}
				}
				// Skipped for None, because the `select` table has no entry for that category.
				if (select_category != Category.None)
				{
					switch (select[select_side][select_category].color_tab)
					{
					case ColorTab.Index1st:
						widgets.toggleColor1st.Set(true);
						widgets.toggleColor2nd.Set(false);
						widgets.toggleColor3rd.Set(false);
						break;
					case ColorTab.Index2nd:
						widgets.toggleColor1st.Set(false);
						widgets.toggleColor2nd.Set(true);
						widgets.toggleColor3rd.Set(false);
						break;
					case ColorTab.Index3rd:
						widgets.toggleColor1st.Set(false);
						widgets.toggleColor2nd.Set(false);
						widgets.toggleColor3rd.Set(true);
						break;
					}
				}
			}
		}

		//UIButtonを有効/無効にする
		private void SetColorTabEnable(GameObject go, bool enable)
		{
			// Does nothing when the object has no UIButton; otherwise the label color follows the
			// button's default or disabled color.
			UIButton ngButton = go.GetComponent<UIButton>();
			if(ngButton != null)
			{
				ngButton.isEnabled = enable;
				UILabel uiLabel = go.GetComponentInChildren<UILabel>();
				if(uiLabel != null)
				{
					if(enable)
					{
						uiLabel.color = ngButton.defaultColor;
					}
					else
					{
						uiLabel.color = ngButton.disabledColor;
					}
				}
			}
		}

		/// <summary>
		/// Marks the palette item whose index equals the active slot's color; if no item matches,
		/// no toggle is changed.
		/// </summary>
		private void setUISelectColor()
		{
			UIToggle[] toggles = this.scrollView.GetComponentsInChildren<UIToggle>();
			foreach(UIToggle toggle in toggles)
			{
				int index = (int)select[select_side][select_category].color_tab;
				if((int)toggle.gameObject.GetComponent<UIElement>().TagObj == select[select_side][select_category].color[index])
				{
					toggle.Set(true);
					break;
				}
			}
		}

		private void setUIMaxPage(int max)
		{
			UILabel label = UnityExtention.FindChild(disp.goPage, "Label_Denominator", true).GetComponent<UILabel>();
			if(label != null)
			{
				label.text = max.ToString();
			}
		}

		/// <summary>
		/// Shows the zero-based index as one-based, so type 0 is shown as "1".
		/// </summary>
		private void setUINowPage(int select)
		{
			UILabel label = UnityExtention.FindChild(disp.goPage, "Label_Numerator", true).GetComponent<UILabel>();
			if(label != null)
			{
				label.text = (select+1).ToString();
			}
		}

		/// <summary>
		/// Resets each editable category's tab to 1st, then rebuilds the palette with one item per
		/// color spec. Each item stores its palette index in TagObj, which OnChangeColor and
		/// setUISelectColor compare against Select.color.
		/// </summary>
		private void initUIColorPallet()
		{
			select[Side.Home][Category.Uniform].color_tab = ColorTab.Index1st;
			select[Side.Home][Category.Cap].color_tab = ColorTab.Index1st;
			select[Side.Home][Category.Name].color_tab = ColorTab.Index1st;
			select[Side.Visitor][Category.Uniform].color_tab = ColorTab.Index1st;
			select[Side.Visitor][Category.Cap].color_tab = ColorTab.Index1st;
			select[Side.Visitor][Category.Name].color_tab = ColorTab.Index1st;

			scrollViewController.RemoveAll();
			select_color_max = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformColorSpecCount();
			
			for (int index = 0; index < select_color_max; index++)
			{
				UniformColorSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformColorSpec(index);
				
				//Prefab へアタッチしているスクリプトUIElementを流用する
				GameObject objectItem = this.scrollViewController.AddItem(this.prefabColorItem);
				objectItem.GetComponent<UIElement>().TagObj = index;				//id
				objectItem.GetComponent<UIElement>().Open();
				objectItem.GetComponent<BoxCollider>().enabled = true;
				EventDelegate.Add(objectItem.GetComponent<UIToggle>().onChange, OnChangeColor);
				
				//Sprite色を書き換える
				UISprite uiSprite = UnityExtention.FindChild(objectItem, "Background", true).GetComponent<UISprite>();
				if (uiSprite != null){
					//specはRGBの順で並んでいる
					float r = (float)spec.ColorR / 255.0f;
					float g = (float)spec.ColorG / 255.0f;
					float b = (float)spec.ColorB / 255.0f;
					uiSprite.color = new Color(r, g, b);
				}
				
				//色情報Label
				UILabel uiLabel = UnityExtention.FindChild(objectItem, "Label", true).GetComponent<UILabel>();
				if (uiLabel != null){
					// Labels are one-based, so palette index 0 is labeled with 1.
					uiLabel.text = GetText(TextId.OWNER_LOGOEDIT_COLOR_NUM, new Dictionary<TextWildCard, string> {{TextWildCard.TeamColor, (index + 1).ToString()}});
				}
			}

			this.scrollViewController.Open();
		}

		/// <summary>
		/// Turning the mode on shows the team grid, disables random and fills any unset (-1) team
		/// with the fan team before selecting its toggle; rebuilds are suppressed until the single
		/// ChangeModel at the end. Turning it off restores the category editor, and ChangeModel
		/// then sends -1 as the team number.
		/// </summary>
		private void Set12TeamSelect(bool is12TeamSelect)
		{
			isDisp12TeamSelect = is12TeamSelect;
			if (isDisp12TeamSelect)
			{
				changeModelDisable = true;
				setDisp(Category.Uniform);
				widgets.goCategorySelect.SetActive(false);
				widgets.go12TeamSelect.SetActive(true);
				widgets.button12team.gameObject.SetActive(false);
				widgets.buttonOriginal.gameObject.SetActive(true);
				widgets.buttonRandom.isEnabled = false;
				
				//保存されていない場合はファンチームを
				if (select[Side.Home][Category.TeamNo].type == -1)
				{
					select[Side.Home][Category.TeamNo].type = fanTeamId;
				}
				if (select[Side.Visitor][Category.TeamNo].type == -1)
				{
					select[Side.Visitor][Category.TeamNo].type = fanTeamId;
				}

				//選択チームのトグルを有効にする
				foreach (Toggle12Team toggle12Team in toggle12TeamList)
				{
					// The toggle is chosen from the home team number; OnChange12Team keeps both
					// sides equal.
					if (select[Side.Home][Category.TeamNo].type == (int)toggle12Team.teamNo)
					{
						toggle12Team.toggle.Set(true);
					}
				}
				changeModelDisable = false;
				ChangeModel();
				disp.goPage.SetActive(false);
			}
			else
			{
				widgets.goCategorySelect.SetActive(true);
				widgets.go12TeamSelect.SetActive(false);
				widgets.button12team.gameObject.SetActive(true);
				widgets.buttonOriginal.gameObject.SetActive(false);
				widgets.buttonRandom.isEnabled = true;
				ChangeModel();
				disp.goPage.SetActive(true);
			}
			UpdateColorTab();
		}

		public void OnReceivedCue(UniformLogoEditCue cue)
		{
			// The dispatch table is built on the first cue. The `as` cast gives null for a
			// parameter of another type, so OnReceivedCue_UniformSetup then takes its default-data
			// branch.
			if(callBackTable == null) { 
				callBackTable = new Cue.CallBackTable<UniformLogoEditCue>()
				{
					{ UniformLogoEditCue.Id.UniformSetup,	(c) => OnReceivedCue_UniformSetup(c, c.parameter as UniformTeamLogo) },
				};
			}
			callBackTable.Execute(cue);
		}

		/// <summary>
		/// Loads the cue's uniforms, or two default entries when the cue has none, copies them into
		/// `select` for both sides, sets the page counts from the spec tables, builds the palette,
		/// chooses the mode and starts the model coroutine. The copy loop reads two list entries
		/// and three cap and three uniform colors from each.
		/// </summary>
		public void OnReceivedCue_UniformSetup(UniformLogoEditCue cue, UniformTeamLogo cue_uniform_team_logo)
		{
			is_initialized = false;

			select_side = Side.Home;
			select_category = Category.None;     

			//パラメータ格納
			uniformList = new List<ProtocolService.Param.UniformInfo>();

			if(cue_uniform_team_logo != null)
			{
				foreach(ProtocolService.Param.UniformInfo uniformInfo in cue_uniform_team_logo.uniformInfoList)
				{
					// An empty or null name becomes a single space before use.
					if(uniformInfo.teamFontLogo == null || uniformInfo.teamFontLogo == string.Empty ){ uniformInfo.teamFontLogo = " "; }
					uniformList.Add(uniformInfo);
				}

				teamLogo = cue_uniform_team_logo.teamLogo;
				isPremium = cue_uniform_team_logo.isPremium;
				fanTeamId = cue_uniform_team_logo.fanTeamId;
			}
			else
			{
				uniformList.Add(new ProtocolService.Param.UniformInfo());
				uniformList.Add(new ProtocolService.Param.UniformInfo());
				uniformList[0].capColor = new List<int>(){0, 0, 0};
				uniformList[1].capColor = new List<int>(){0, 0, 0};
				uniformList[0].uniformColor = new List<int>(){0, 0, 0};
				uniformList[1].uniformColor = new List<int>(){0, 0, 0};
				uniformList[0].teamFontLogo = "DUMMY";
				uniformList[1].teamFontLogo = "DUMMY";

				teamLogo = 0;
				isPremium = false;
			}
			for(int side=0; side<(int)Side.Num; side++)
			{
				select[(Side)side][Category.Cap].type = uniformList[side].capId;
				select[(Side)side][Category.Cap].color[0] = uniformList[side].capColor[0];
				select[(Side)side][Category.Cap].color[1] = uniformList[side].capColor[1];
				select[(Side)side][Category.Cap].color[2] = uniformList[side].capColor[2];
				select[(Side)side][Category.Uniform].type = uniformList[side].uniformId;
				select[(Side)side][Category.Uniform].color[0] = uniformList[side].uniformColor[0];
				select[(Side)side][Category.Uniform].color[1] = uniformList[side].uniformColor[1];
				select[(Side)side][Category.Uniform].color[2] = uniformList[side].uniformColor[2];
				select[(Side)side][Category.Name].type = uniformList[side].teamFontId;
				select[(Side)side][Category.Name].color[0] = uniformList[side].teamFontColor;
				select[(Side)side][Category.TeamNo].type = uniformList[side].npbTeamId;
			}

			// The text input shows the home entry's name, matching how decide writes one name to
			// both sides.
			UnityExtention.FindChild(disp.goTeamName, "Input_Team_Name", true).GetComponent<UIInput>().value = uniformList[0].teamFontLogo;

			//最大indexを特定
			select[Side.Home][Category.Uniform].type_max = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformSpecCount();
			select[Side.Home][Category.Cap].type_max = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformCapSpecCount();
			select[Side.Home][Category.Name].type_max = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformTeamFontSpecCount();
			select[Side.Visitor][Category.Uniform].type_max = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformSpecCount();
			select[Side.Visitor][Category.Cap].type_max = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformCapSpecCount();
			select[Side.Visitor][Category.Name].type_max = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformTeamFontSpecCount();

			//ロゴ非表示
			widgets.teamLogoBG.SetActive(false);
			widgets.teamLogoEdit.SetActive(false);

			//UI初期化
			initUIColorPallet();

			//12チーム表示判定
			Set12TeamSelect(uniformList[0].npbTeamId < 0 ? false : true);
			
			StartCoroutine(CoCreateModel());
		}

		/// <summary>
		/// Creates the preview for the current side (home after setup), shows the Uniform category,
		/// and one frame later enables the arrows, plays the open sound and every UIPlayTween on
		/// this object. is_initialized is set last so palette clicks made during setup stay silent.
		/// The BeginLoading call is paired with EndLoading in OnCreateModel.
		/// </summary>
		private IEnumerator CoCreateModel()
		{
			//モデル表示待ち
			if(uniformList == null) { yield return null; }

			ProgressHelper.BeginLoading(false);
			
			if(select_side == Side.Home) {
				previewParam = BaseballPreviewHelper.Create(uniformList[(int)select_side], teamLogo, ConstBaseballCommon.TeamSide.Home, OnCreateModel);
			}
			else {
				previewParam = BaseballPreviewHelper.Create(uniformList[(int)select_side], teamLogo, ConstBaseballCommon.TeamSide.Visitor, OnCreateModel);
			}

			setDisp(Category.Uniform);

			yield return null;

			//更新ちょい遅らせ
			widgets.buttonLeft.isEnabled = true;
			widgets.buttonRight.isEnabled = true;
			
			SeHandler.Play(SystemSeID.DialogOpen);

			UIPlayTween[] tweens = this.GetComponents<UIPlayTween>();
			foreach(UIPlayTween tween in tweens)
			{
				tween.Play( true );
			}

			is_initialized = true;
		}
	}
}
