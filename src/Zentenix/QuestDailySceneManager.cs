/*
 * Shows a daily-quest screen. A scene manager loads the quest-daily prefab and, once its asset is
 * initialized, builds a top window over the "Panel_Set_QuestDaily" panel set. Opening that window
 * sends a GetDailyQuest request first. A zero-status response fills the header with the all-clear
 * rewards and up to five quest rows, then opens the window, whose open event starts the clear
 * animations. The close button or a row's shortcut button closes the window; the scene manager
 * then pops its help entry, removes itself from the UI system and raises onClosed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using System.Linq;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Present;
using Zentenix.Quest;



namespace Zentenix
{
	public class QuestDailySceneManager : AppUIScene
	{
		/// <summary>
		/// Used twice by CreateSceneManager: as the scene prefab name and as the only entry of the
		/// extra prefab list.
		/// </summary>
		public const string m_uiRootQuestDailyPrefabName = "ui_root_questdaily";

		/// <summary>
		/// Set only by InitializeUI when the panel set is found; until then, or if it is missing,
		/// GetWindow returns null.
		/// </summary>
		private QuestDailyTopWindow m_topWindow;

		public event AppUIEventHandler	onInitialized;		// cycleEvent listener
		public event AppUIEventHandler	onClosed;			// cycleEvent listener


		public QuestDailySceneManager(GameObject go) : base(go) { }

		public QuestDailySceneManager(GameObject parentObject, AssetLoader.Type assetType, string scenePrefabName, string[] etcPrefabNameList) : base(parentObject, assetType, scenePrefabName, etcPrefabNameList)
		{
			// Only this constructor hooks asset initialization, so the UI is built automatically
			// here; with the single-GameObject constructor, InitializeUI must be called by the
			// caller.
			onAssetInitialized += new AppUIEventHandler(OnAssetInitialized);
		}

		public static QuestDailySceneManager CreateSceneManager(GameObject parentObject)
		{
			string[] etcPrefabNames = new string[] { m_uiRootQuestDailyPrefabName, };
			return new QuestDailySceneManager(parentObject, AssetLoader.Type.QuestDaily, m_uiRootQuestDailyPrefabName, etcPrefabNames);
		}

		private void OnAssetInitialized(object sender, object args)
		{
			// args must be a GameObject or null; any other type makes this cast throw
			// InvalidCastException.
			GameObject go = (GameObject)args;
			if (go == null)
			{
				return;
			}

			InitializeUI();
		}

		override public void Dispose()
		{
			// The scene root is destroyed before base.Dispose runs, so the base sees the root
			// already marked for destruction.
			GameObject.Destroy(SceneRoot);
			base.Dispose();
		}

		public void InitializeUI()
		{
			GameObject go;
			// Deactivates the prefab's own child camera when one exists; a missing child is simply
			// skipped.
			if ((go = SceneRoot.FindChildPath("Camera")) != null)
			{
				go.SetActive(false);
			}

			if ((go = GetPanelSetObject("Panel_Set_QuestDaily")) != null)
			{
				// Closing the window is the only route back to the manager: onClose drives
				// OnCloseTop, which tears the scene down.
				m_topWindow = new QuestDailyTopWindow(this, go);
				m_topWindow.onClose += new AppUIEventHandler(OnCloseTop);
				// Open does not show the window at once; it waits for the daily quest response, so
				// the window opens only after the data arrives.
				m_topWindow.Open(null);
			}

			// Paired with PopHelp in OnCloseTop, so each help entry pushed here is removed when
			// the window closes.
			PushHelp(Define.UnifiedUrl.Id.QUESTDAILY);
		}
		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}


		private void OnCloseTop(object sender, object args)
		{
			// Help is popped first, then the scene is removed, and listeners are notified last,
			// receiving the same args the window closed with (a QuestLink when a shortcut was
			// used).
			PopHelp();

			AppUISystem uiSystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			if (uiSystem != null) uiSystem.RemoveUIScene(this);
			if (onClosed != null) onClosed(this, args);
		}

		public AppUIWindow GetWindow()
		{
			return m_topWindow;
		}
	}

	public class QuestDailyTopWindow : AppUIWindow
	{
		private AppUIButton m_closeButton;

		/// <summary>
		/// Holds exactly five rows, built in InitializeUI for the prefab objects Quest_1 through
		/// Quest_5, in that order.
		/// </summary>
		private List<QuestItem> items = null;
		private Header header = null;

		/// <summary>
		/// Shared lookup helper for one section of the prefab: rootObj is searched for plain child
		/// objects, while rootPath prefixes the window's label and button lookups.
		/// </summary>
		public class QuestDailyTopObjBase
		{
			//additional
			public AppUIWindow parentWindow;  // setup only Once in this constructor

			//target root
			public GameObject rootObj;

			//this object path that exist in attached QuestDaily prefab
			public string rootPath;

			public QuestDailyTopObjBase(AppUIWindow window)
			{
				parentWindow = window;
			}

			public GameObject GetObjInChild(string name)
			{
				GameObject child = UnityExtention.FindChild(rootObj, name, true);
				if (child == null)
				{
					return null;
				}

				return child.gameObject;
			}

			/// <summary>
			/// Labels and buttons go through the parent window's path lookup, for example rootPath
			/// "Panel_QuestDaily/DailyQuest/Quest_2" plus "/Label_Reward". That is why a nested
			/// name such as "Progress Bar/Label_Count" works for a label. Every other component
			/// type is found by a child search under rootObj followed by GetComponent&lt;T&gt;.
			/// With no parent window, labels and buttons fall through to the child search as well.
			/// </summary>
			public void GetObj<T>(string name, ref T result, string additionalRootPath = "") where T : class
			{
				if (typeof(T) == typeof(AppUILabel) && parentWindow != null)
				{
					result = Convert.ChangeType(parentWindow.GetLabel(rootPath + additionalRootPath + "/" + name), typeof(T)) as T;
					return;
				}

				if (typeof(T) == typeof(AppUIButton) && parentWindow != null)
				{
					result = Convert.ChangeType(parentWindow.GetButton(rootPath + additionalRootPath+"/" + name), typeof(T)) as T;
					return;
				}

				var obj = GetObjInChild(name);
				result = obj.GetComponent<T>();
			}
		}

		public class QuestItem : QuestDailyTopObjBase
		{
			//アチーブメントの個人差対応
			static private int CLEAR_TWEEN_GROUP = 10;

			//quest item image
			private UISprite itemIcon;
			//報酬ラベル
			public AppUILabel rewardCaption;

			//progress
			private AppUILabel progressCaption;
			private UISlider slider;

			//goto
			private AppUILabel gotoCaption;
			private AppUIButton gotoButton;

			//clear object
			private AppUILabel titleLabel;
			private GameObject clearObj;

			/// <summary>
			/// These default to OTHER and UNCLEAR until Setup applies server data, so a row that
			/// never gets a quest has no shortcut and no clear mark.
			/// </summary>
			private CommonDefine.QuestLink questLinkId;
			private CommonDefine.QuestClearState clearState;

			//Closeと同じ処理
			Action<CommonDefine.QuestLink> gotoButtonClickAct = null;


			public QuestItem(int itemIndex, Action<CommonDefine.QuestLink> act, AppUIWindow parentWindow) : base(parentWindow)
			{
				//----------------------------------------
				//get object
				//----------------------------------------
				rootPath = "Panel_QuestDaily/DailyQuest/Quest_" + itemIndex;
				// The row root is found by its full path under the window object; the child
				// searches in GetObj and GetObjInChild all start from it.
				rootObj = parentWindow.gameObject.FindChildPath(rootPath);
				//choose last any find-method(FindChild/GetComponent/etc)
				GetObj<UISprite>("Icon_Reward", ref itemIcon);
				GetObj<AppUILabel>("Label_Reward", ref rewardCaption);
				GetObj<UISlider>("Progress Bar", ref slider);
				GetObj<AppUILabel>("Label_Shortcut", ref gotoCaption);
				GetObj<AppUILabel>("Label_Title", ref titleLabel);

				// The title is set to shrink to fit, so long localized quest titles stay inside
				// the label bounds.
				var titleNguiLabel = parentWindow.GetNGUILabel(rootPath + "/Label_Title");
				if (titleNguiLabel != null) titleNguiLabel.overflowMethod = UILabel.Overflow.ShrinkContent;

				//button
				GetObj<AppUIButton>("Button_Shortcut", ref gotoButton);

				//progress label
				GetObj<AppUILabel>("Progress Bar/Label_Count", ref progressCaption);

				clearObj = GetObjInChild("Clear");

				//----------------------------------------
				//setup
				//----------------------------------------
				gotoButtonClickAct = act;
				// The click action must be stored before Initialize runs, because Initialize hooks
				// the button and the handler reads this field when clicked.
				Initialize();
			}

			/// <summary>
			/// Blanks every widget and disables the shortcut button until Setup decides whether it
			/// is usable. The click handler is subscribed only here, in the constructor, so
			/// repeated Setup calls add no further handlers.
			/// </summary>
			private void Initialize()
			{
				if (itemIcon != null)
				{
					itemIcon.spriteName = "";
				}
				if (rewardCaption != null)
				{
					rewardCaption.Text = "";
				}
				if (progressCaption != null)
				{
					progressCaption.Text = "0/0";
				}
				if (slider != null)
				{
					slider.value = 0;
				}
				if (gotoCaption != null)
				{
					gotoCaption.Text = "";
				}
				if (gotoButton != null)
				{
					gotoButton.Enabled = false;
					gotoButton.onClick += (sender, args) => OnClickGotoButton(sender, args);
				}
				if (clearObj != null)
				{
					global::NGUITools.SetActive(clearObj, false);
				}
				if (titleLabel != null)
				{
					titleLabel.Text = "";
				}

				questLinkId = CommonDefine.QuestLink.OTHER;
				clearState = CommonDefine.QuestClearState.UNCLEAR;
			}

			/// <summary>
			/// TextManager wildcards are shared state, so each SetWildCard must come right before
			/// the GetText that reads it. TARGET_COUNT is set first, so the title text can use the
			/// achievement maximum.
			/// </summary>
			public void Setup(QuestInfo info)
			{
				//部分成功番号で囲った時
				MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.TARGET_COUNT, info.achievementMax.ToString());
				if (rewardCaption != null)
				{
					rewardCaption.Text = GetRewardItemsText(info.presents);
				}

				if (titleLabel != null)
				{
					titleLabel.Text = MonoBehaviourSingleton<TextManager>.Instance.GetText(info.questTitleId);
				}

				// The raw integers from the response are cast straight to the enums; OTHER and
				// UNCLEAR drive the shortcut and clear checks below.
				questLinkId = (CommonDefine.QuestLink)info.questLink;
				clearState = (CommonDefine.QuestClearState)info.clear;

				var textLabel = MonoBehaviourSingleton<ApplicationModel>.Instance.GetQuestLinkTextLabel(questLinkId);
				// The shortcut is offered only when the link has a text label, is not OTHER, and
				// the quest is still UNCLEAR. Otherwise the button is destroyed, so cleared quests
				// and unlinked quests show no shortcut.
				if (!String.IsNullOrEmpty(textLabel) && questLinkId != CommonDefine.QuestLink.OTHER && clearState == CommonDefine.QuestClearState.UNCLEAR) {
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.DESTINATION, MonoBehaviourSingleton<TextManager>.Instance.GetText(textLabel));
					gotoCaption.Text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.QUEST_LINK);
					gotoButton.Enabled = true;
				}
				else {
					AppUIButton.Destroy(gotoButton);
				}

				// The icon shows only the first present; extra presents appear only in the reward
				// text.
				if (itemIcon != null && info.presents.Count > 0)
				{
					//set image
					ItemImageUtility.SetSprite(itemIcon, GetItemImageName((CommonDefine.PresentType)info.presents[0].presentType, info.presents[0].presentId));
				}

				//progress
				int progressNum = info.currentAchievement;
				int maxNum = info.achievementMax;
				if (progressCaption != null)
				{
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.CURRENT_VALUE, progressNum.ToString());
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.MAX_VALUE, maxNum.ToString());
					progressCaption.Text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.QUEST_PROGRESS_WC);
				}
				// With zero progress the slider keeps the 0 set by Initialize. Example:
				// currentAchievement 3 and achievementMax 5 give 3f / 5f = 0.6.
				if (slider != null && progressNum != 0)
				{
					slider.sliderValue = (float)progressNum / (float)maxNum;
				}
			}

			//Presents
			private string GetRewardItemsText(List<QuestPresentInfo> presents)
			{
				// Joins one reward text per present, separated by single spaces. presentCount is
				// 1-based, so a space follows every present but the last. Three presents give "r1
				// r2 r3"; an empty list gives an empty string.
				string setText = string.Empty;
				int presentCount = 1;

				foreach (var present in presents)
				{
					//報酬の個数
					string presentName = QuestDailyTopWindow.GetPresentName(present.presentId, present.presentId, present.presentType);
					// The wildcards are overwritten on every pass, so each GetText sees only the
					// current present's name and count.
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.ITEM_NAME, presentName);
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.COUNT, present.presentCount.ToString());
					setText += MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.QUEST_DAILY_REWARD_NUM);

					if (presents.Count > presentCount)
					{
						setText += " ";
					}
					presentCount++;
				}

				return setText;
			}


			/// <summary>
			/// An UNCLEAR row shows nothing. Any other state shows the clear sprite at full alpha.
			/// COMPLETE stays static, while the remaining cleared states add a UIPlayTween on tween
			/// group 10, play the sound effect and start the tween. Each call adds a new
			/// UIPlayTween component.
			/// </summary>
			public void StartClearAnimation()
			{
				//ストップ
				if (clearState == CommonDefine.QuestClearState.UNCLEAR)
				{
					return;
				}

				if (clearObj == null)
				{
					return;
				}

				var clearSprite = clearObj.GetComponent<UISprite>();
				if (clearSprite == null)
				{
					return;
				}

				NGUITools.SetActive(clearObj, true);
				clearSprite.alpha = 1;

				//バックも受け取り済みならアニメーションは止めておく
				if (clearState == CommonDefine.QuestClearState.COMPLETE)
				{
					return;
				}

				//play Clear animation
				var playTween = clearObj.AddComponent<UIPlayTween>();
				playTween.tweenTarget = clearObj;
				playTween.tweenGroup = CLEAR_TWEEN_GROUP;
				playTween.includeChildren = true;
				SeHandler.Instance.Play((int)CommonDefine.SE.ACHIEVEMENT);

				//set Clear
				playTween.Play(true);
			}


			//クリア状態ならTrue
			public bool isCleared()
			{
				// Any state other than UNCLEAR counts as cleared, COMPLETE included.
				return clearState != CommonDefine.QuestClearState.UNCLEAR;
			}

			//受け取り済みならTrue
			public bool isClearedAlready()
			{
				return clearState == CommonDefine.QuestClearState.COMPLETE;
			}

			//ボタンクリック
			private void OnClickGotoButton(object sender, object args)
			{
				// A click does nothing unless the row has a real link and an action; otherwise the
				// action receives the link, navigates and closes the window.
				if (questLinkId == CommonDefine.QuestLink.OTHER)
				{
					return;
				}

				if (gotoButtonClickAct == null)
				{
					return;
				}

				//Exit this window
				gotoButtonClickAct(questLinkId);
			}

			//全てクリア状態ならTrue
			public static bool isAllCleared(List<QuestItem> items)
			{
				// An empty list returns true, because no row fails the check.
				foreach (var item in items)
				{
					if (!item.isCleared())
					{
						return false;
					}
				}
				return true;
			}

			//全て受け取り済みならTrue
			public static bool isAllClearedAlready(List<QuestItem> items)
			{
				foreach (var item in items)
				{
					if (!item.isClearedAlready())
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// The header shows the reward for clearing every row, and its clear mark depends on the
		/// state of all five rows, not on server data of its own.
		/// </summary>
		public class Header : QuestDailyTopObjBase
		{
			//アチーブメントの個人差対応
			static private int CLEAR_TWEEN_GROUP = 10;

			public GameObject clearObj;
			public UISprite rewardIcon;
			public AppUILabel rewardLabel;

			public Header(AppUIWindow parentWindow) : base(parentWindow)
			{
				rootPath = "Panel_QuestDaily/Header";
				// Child objects are searched under the "Header" object found from the window root,
				// while label lookups use the full "Panel_QuestDaily/Header" path.
				rootObj = parentWindow.gameObject.FindChildPath("Header");

				clearObj = GetObjInChild("Clear");
				GetObj<UISprite>("Icon_Reward", ref rewardIcon);
				GetObj<AppUILabel>("Label_Reward_Name", ref rewardLabel);
			}

			public void Initialize()
			{
				if (clearObj != null)
				{
					NGUITools.SetActive(clearObj, false);
				}
				if (rewardIcon != null)
				{
					rewardIcon.spriteName = "";
				}
				if (rewardLabel != null)
				{
					rewardLabel.Text = "";
				}
			}

			/// <summary>
			/// Reward texts are appended to rewardLabel.Text, not assigned, so the result is
			/// correct only when Initialize has blanked the label first. As in the rows, a space
			/// separates presents and the icon uses only the first present.
			/// </summary>
			public void Setup(List<QuestPresentInfo> presents)
			{
				//報酬のイメージを変更
				if (rewardIcon != null && presents != null && presents.Count > 0)
				{
					//set image
					ItemImageUtility.SetSprite(rewardIcon, GetItemImageName((CommonDefine.PresentType)presents[0].presentType, presents[0].presentId));
				}

				//report label
				if (rewardLabel != null && presents != null)
				{
					int presentCount = 1;
					foreach (var present in presents)
					{
						//報酬の個数
						string presentName = GetPresentName(present.presentId, present.presentId, present.presentType);
						Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.SetWildCard(Zentenix.TextWildCard.ITEM_NAME, presentName);
						Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.SetWildCard(Zentenix.TextWildCard.COUNT, present.presentCount.ToString());
						rewardLabel.Text += Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.GetText(Zentenix.TextId.QUEST_DAILY_COMPLETE_REWARD);

						if (presents.Count > presentCount)
						{
							rewardLabel.Text += " ";
						}
						presentCount++;
					}
				}
			}

			/// <summary>
			/// The header mark appears only when every row is cleared. It stays static when every
			/// row is COMPLETE; otherwise it plays a tween on group 10, like the rows but without a
			/// sound effect.
			/// </summary>
			public void StartClearAnimation(List<QuestItem> items)
			{
				if (clearObj == null)
				{
					return;
				}

				//全てクリアのクエスばかりでなければ発生しない
				if (!QuestItem.isAllCleared(items))
				{
					return;
				}

				var clearSprite = clearObj.GetComponent<UISprite>();
				if (clearSprite == null)
				{
					return;
				}

				NGUITools.SetActive(clearObj, true);
				clearSprite.alpha = 1;

				//バックも受け取り済みならアニメーションは止めておく
				if (QuestItem.isAllClearedAlready(items))
				{
					return;
				}

				//play Clear animation
				var playTween = clearObj.AddComponent<UIPlayTween>();
				playTween.tweenTarget = clearObj;
				playTween.tweenGroup = CLEAR_TWEEN_GROUP;
				playTween.includeChildren = true;

				//set Clear
				playTween.Play(true);
			}
		}


		public QuestDailyTopWindow(AppUIControl parent, GameObject go) : base(parent, go)
		{
			InitializeUI();
		}

		/// <summary>
		/// args is not used; opening always goes through the request first.
		/// </summary>
		public override void Open(System.Object args = null)
		{
			// Inside the lambda, Open() binds to the base's parameterless Open, which opens the
			// window without sending the request again.
			SetupSequence(() => {
				Open();
			});
		}

		public void InitializeUI()
		{
			// The close button passes its own click args to Close, so onClosed receives those
			// rather than a QuestLink.
			m_closeButton = GetButton("Panel_QuestDaily/Button_Close" );
			if (m_closeButton != null)
			{
				m_closeButton.onClick += new AppUIEventHandler(CloseSequence);
			}

			//Create items
			items = new List<QuestItem>();
			// Always five rows, whatever the number of quests the server returns; rows without
			// data stay blank.
			for (int i = 1; i <= 5; i++)
			{
				// The method-group conversion picks the CloseSequence overload that takes a
				// QuestLink, so a row click navigates before closing.
				Action<CommonDefine.QuestLink> act = CloseSequence;
				QuestItem item = new QuestItem(i, act, this);

				items.Add(item);
			}

			//Create header
			header = new Header(this);
			header.Initialize();

			// Hooked here so that the clear animations start only when the window really opens,
			// which is after the response has filled the rows.
			onOpen += OnOpen;
		}

		private void OnOpen(object sender, object args)
		{
			//animation
			if (items != null)
			{
				// The rows run first and the header after them; both read the clearState values
				// that Setup has already set on each row.
				foreach (var item in items)
				{
					item.StartClearAnimation();
				}

				if (header != null)
				{
					header.StartClearAnimation(items);
				}
			}
		}

		private void SetupSequence(Action act)
		{
			// Request type is always 0. The header is filled before the rows, and act runs last so
			// the window opens fully populated. A response with a nonzero status never reaches
			// this callback, so the window does not open.
			RequestGetDailyQuest(0, (response) =>
			{
				//header
				if (header != null)
				{
					header.Setup(response.allClearInfoList);
				}

				SetupQuestItems(response.dailyQuestInfo, response.endTime);

				act();
			});
		}

		/// <summary>
		/// Row i takes quests[i]. With three quests, rows 0 to 2 are set up and rows 3 and 4 keep
		/// their Initialize blanks; quests beyond the fifth are ignored.
		/// </summary>
		private void SetupQuestItems(List<QuestInfo> quests, string endTime)
		{
			//quest
			for (int i = 0; i < items.Count; i++)
			{
				if (i + 1 > quests.Count)
				{
					continue;
				}

				items[i].Setup(quests[i]);
			}
		}

		private void CloseSequence(object sender, object args)
		{
			Close(args);
		}

		//selected quest item
		private void CloseSequence(CommonDefine.QuestLink questLink)
		{
			// Navigation to the linked scene comes first, then the window closes with the link as
			// its args.
			if (questLink != CommonDefine.QuestLink.OTHER)
			{
				QuestDefines.GotoQuestLinkScene(questLink);
			}
			CloseSequence(null, questLink);
		}



		//request
		private GetDailyQuest RequestGetDailyQuest(int type, System.Action<GetDailyQuest.Response> onAction)
		{
			var api = new GetDailyQuest();

			api.request.type = type;

			// The completion delegate reads the response from the captured api object rather than
			// from its own parameter.
			ProtocolManager.RequestUsual<GetDailyQuest>(api, delegate (GetDailyQuest s) {
				var response = api.response;
				if (response.status == 0)
				{
					onAction.Call<GetDailyQuest.Response>(response);
				}
			});
			// Returns at once, before any response arrives; callers get results only through
			// onAction.
			return api;
		}

		//アイテムの名前を取得
		public static string GetPresentName(int itemId, int cardId, int itemType)
		{
			string resultName = string.Empty;

			switch ((CommonDefine.PresentType)itemType)
			{
				case CommonDefine.PresentType.GOLD:
					return Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.GetText(Zentenix.TextId.COMM_PARAMETER_YP);
				case CommonDefine.PresentType.HOMERUN:
					return Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.GetText(Zentenix.TextId.COMM_PARAMETER_YC);

				case CommonDefine.PresentType.ITEM:
					ItemSpec itemSpec = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetItemSpec(itemId);
					if (itemSpec != null)
					{
						string typeName = string.Empty;
						if (Zentenix.Present.PresentDefines.PresentTypeDic.TryGetValue((Zentenix.Define.ItemInfo.Type)itemSpec.Type, out typeName))
						{
							return itemSpec.Name;
						}
						return itemSpec.Name;
					}
					else
					{
						// With no item spec, a fixed prefix followed by the raw item id is
						// returned instead of a name.
						return  "アイテムID:" + (itemId);
					}

				case CommonDefine.PresentType.PLAYER:
					SpecialItemInfoSpec spec_player = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.PLAYER);
					PlayerSpec player = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetPlayerSpec(cardId);
					if (player != null)
					{
						Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.SetWildCard(Zentenix.TextWildCard.ITEM_NAME, player.FullName);

						return Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.GetText(Zentenix.TextId.PRESENT_PLAYER_CARD) +
							Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.GetText(Zentenix.TextId.PRESENT_NAME_TYPE_1);
					}
					return resultName;

				case CommonDefine.PresentType.MANAGER:
					SpecialItemInfoSpec spec_manager = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.MANAGER, 5);
					ManagerSpec manager = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetManagerSpec(cardId);
					if (manager != null)
					{
						return Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.GetText(Zentenix.TextId.PRESENT_MANAGER_CARD) + manager.FullName;
					}
					return resultName;

				case CommonDefine.PresentType.SOUL:
					return Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.GetText(Zentenix.TextId.COMM_PARAMETER_SOUL);

				case CommonDefine.PresentType.FOUNDATION_PENNANT:
					return Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.GetText(Zentenix.TextId.COMM_PARAMETER_PENNANT_MEDAL);

				default:
					break;
			}

			return resultName;
		}

		//アイテムの画像名
		public static string GetItemImageName(CommonDefine.PresentType presentType, int itemId)
		{
			string resultName = string.Empty;

			switch (presentType)
			{
				case CommonDefine.PresentType.GOLD:
				case CommonDefine.PresentType.HOMERUN:
				case CommonDefine.PresentType.SOUL:
				case CommonDefine.PresentType.FOUNDATION_PENNANT:
					SpecialItemInfoSpec spec = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)presentType);
					if (spec == null)
					{
						return resultName;
					}
					return spec.PresentImageFileName;

				case CommonDefine.PresentType.ITEM:
					ItemSpec itemSpec = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetItemSpec(itemId);
					if (itemSpec == null)
					{
						return resultName;
					}
					return itemSpec.ImageName;

				case CommonDefine.PresentType.PLAYER:
					SpecialItemInfoSpec spec_player = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.PLAYER);
					PlayerSpec player = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetPlayerSpec(itemId);
					if (player == null)
					{
						return resultName;
					}

					// Checks run in the order legend, then special, then pitcher. A player that is
					// both legend and special therefore gets the legend image, and a regular
					// non-pitcher player reaches the final return and gets an empty string.
					if (player.IsLegend())
					{
						if (player.IsPitcher())
						{
							//レジェンド投手カード
							var specSppecial = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetSpecialItemInfoSpec(4, 4);
							return specSppecial.PresentImageFileName;
						}

						//レジェンド野手カード
						var spec2 = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetSpecialItemInfoSpec(4, 3);
						return spec2.PresentImageFileName;
					}

					if (player.IsSpecial())
					{
						if (player.IsPitcher())
						{
							//スペシャル投手カード
							var specSppecial = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetSpecialItemInfoSpec(4, 8);
							return specSppecial.PresentImageFileName;
						}

						//スペシャル野手
						var spec2 = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetSpecialItemInfoSpec(4, 7);
						return spec2.PresentImageFileName;
					}

					if (player.IsPitcher())
					{
						//通常投手カード
						var specSppecial = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetSpecialItemInfoSpec(4, 2);
						return specSppecial.PresentImageFileName;
					}

					return resultName;

				case CommonDefine.PresentType.MANAGER:
					SpecialItemInfoSpec spec_manager = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.MANAGER, 5);
					// The default manager image is read before the manager lookup, so a missing
					// manager spec still returns this default.
					string imageName = spec_manager.PresentImageFileName;

					ManagerSpec manager = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetManagerSpec(itemId);
					if (manager != null)
					{
						Zentenix.MonoBehaviourSingleton<Zentenix.TextManager>.Instance.SetWildCard(Zentenix.TextWildCard.ITEM_NAME, manager.FullName);

						// ManagerType 3 swaps in a different special spec for the image; every
						// other manager type keeps the default image.
						if (manager.ManagerType == 3)
						{
							spec_manager = Zentenix.MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetSpecialItemInfoSpec(5, 6);
							imageName = spec_manager.PresentImageFileName;
						}
					}

					return imageName;

				default:
					break;
			}

			return resultName;
		}
	}

}
