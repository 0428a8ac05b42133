/*
 * Shows a confirmation window for loading or saving a numbered my-set. OpenLoadWindow and
 * OpenSaveWindow cues carry the set number, and FixViewData switches between the load and save
 * item groups and fills their labels before the window is opened through OpenButton.CoOpen.
 * Pressing DecideButton then posts DecideLoad or DecideSave, according to the last window type.
 */
using UnityEngine;

namespace Zentenix
{
	public class MySetConfirmWindow : MonoBehaviourExtends
		, ICueReceiverBase, ICueReceiver<MySetCue>
	{
		public LoadItems loadItems;
		public SaveItems saveItems;

		public UIButton OpenButton;
		public UIButton DecideButton;

		WindowType type;
		Cue.CallBackTable<MySetCue> callBackTable = null;

		int currentMySetNo = 0; 


		#region MonoBehaviour

		void Start()
		{
			UIButton[] buttons = new UIButton[] {
			DecideButton
			};


			UIButtonDelegater.DelegateAddAll(OnClick, buttons);

			//閉じる
			GameObject closeButton;
			// The close button is optional; it is found by name and wired to the same OnClick.
			if ((closeButton = UnityExtention.FindChild(gameObject, "Button_Close")) != null)
			{
				CloseButton = closeButton.GetComponent<UIButton>();
				if (CloseButton != null)
				{
					EventDelegate.Add(CloseButton.onClick, OnClick);
				}
			}
			AddCueReceiver(Cue.Stream.MySet, this);
		}

		void Update()
		{
		}


		void OnDestroy()
		{
			RemoveCueReceiver(this);
		}
#endregion


#region OnReceivedCue
		public void OnReceivedCue(MySetCue cue)
		{
			if ((callBackTable == null))
			{
				callBackTable = new Cue.CallBackTable<MySetCue>
				{
					{MySetCue.Id.OpenLoadWindow,OnReceivedCue_OpenLoadWindow},
					{MySetCue.Id.OpenSaveWindow,OnReceivedCue_OpenSaveWindow}

				};
			}
			callBackTable.Execute(cue);
		}

		private void OnReceivedCue_OpenLoadWindow(MySetCue cue)
		{
			// The cue parameter must be a boxed int holding the set number.
			currentMySetNo = (int)cue.parameter;
			FixViewData(WindowType.Load,
				() =>
				{
					StartCoroutine(OpenButton.CoOpen());
				}
				);
		}

		private void OnReceivedCue_OpenSaveWindow(MySetCue cue)
		{
			currentMySetNo = (int)cue.parameter;
			FixViewData(WindowType.Save,
				() =>
				{
					StartCoroutine(OpenButton.CoOpen());
				}
				);
		}

#endregion


#region 初期化
		//取得したデータからウィンドウを初期化する
		void FixViewData(WindowType type, System.Action action = null)
		{
			// type is stored before the zero check, so even a rejected cue changes what
			// DecideButton posts.
			this.type = type;

			// Set number 0 returns without filling labels or invoking action, so the window does
			// not open.
			if (currentMySetNo == 0)
			{
				return;
			}

			if (type == WindowType.Load)
			{
				NGUITools.SetActive(saveItems.Parent, false);
				NGUITools.SetActive(loadItems.Parent, true);

				// Sets the Digit1 wildcard to the set number before the caption is fetched; the
				// Myset label is the ORGANIZATION_MYSET text with the number appended, as in that
				// text followed by 3 for set 3.
				SetWildCard(TextWildCard.Digit1, currentMySetNo.ToString());
				loadItems.ConfMess.text = GetText(TextId.ORGANIZATION_MYSET_LOAD_CAPTION);
				loadItems.Myset.text = GetText(TextId.ORGANIZATION_MYSET) + currentMySetNo;

			}
			else if (type == WindowType.Save)
			{
				NGUITools.SetActive(saveItems.Parent, true);
				NGUITools.SetActive(loadItems.Parent, false);

				SetWildCard(TextWildCard.Digit1, currentMySetNo.ToString());
				saveItems.ConfMess.text = GetText(TextId.ORGANIZATION_MYSET_SAVE_CAPTION);
				saveItems.Myset.text = GetText(TextId.ORGANIZATION_MYSET) + currentMySetNo;
			}
			action.Call();
		}

#endregion



		void OnClick()
		{
			if (UIButton.current == DecideButton)
			{
				if (type == WindowType.Load)
				{
					SeHandler.Play(SystemSeID.Click);
					PostCue(new MySetCue(Cue.Category.UI, MySetCue.Id.DecideLoad));
				}
				else if (type == WindowType.Save)
				{
					SeHandler.Play(SystemSeID.Click);
					PostCue(new MySetCue(Cue.Category.UI, MySetCue.Id.DecideSave));
				}
			}
			else if (UIButton.current == CloseButton)
			{
				// Close only plays the cancel sound here and posts no cue.
				SeHandler.Play(SystemSeID.Cancel);

			}
		}
		
		public enum WindowType
		{
			Save,
			Load,
		}

#region EquipmentWindowItems
		[System.Serializable]
		public class LoadItems
		{
			public UILabel Myset;
			public UILabel ConfMess;
			public GameObject Parent;
		}

		[System.Serializable]
		public class SaveItems
		{
			public UILabel Myset;
			public UILabel ConfMess;
			public GameObject Parent;
		}
		#endregion

		UIButton CloseButton;
	}
}
