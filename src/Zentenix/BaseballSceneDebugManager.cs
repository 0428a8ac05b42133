using UnityEngine;

namespace Zentenix
{
	public class BaseballSceneDebugManager : AppUIScene
	{
		/// <summary>
		/// Wraps the child named "Label". The label stays null if that child or its UILabel is
		/// missing.
		/// </summary>
		public class DebugInputLabel
		{
			public UILabel label;
			public DebugInputLabel(GameObject go)
			{
				GameObject labelGo = UnityExtention.FindChild(go, "Label", true);
				if(labelGo != null)
				{
					label = labelGo.GetComponent<UILabel>();
					if(label != null)
					{
					}
				}
			}
		}

		public class DebugToggle
		{
			public UIToggle toggle;
			public DebugToggle(GameObject go)
			{
				toggle = go.GetComponent<UIToggle>();
				if (toggle != null)
				{
					// Each toggle starts unchecked, whatever the prefab holds.
					toggle.isChecked = false;
				}
			}
		}

		public class DebugPopup
		{
			public UILabel titleLabel;
			public UIPopupList popupList;

			public DebugPopup(GameObject go, System.Type enumType)
			{
				// Items appear in the enum's declared order, so the popup values can be parsed
				// back with Enum.Parse.
				string[] nameArray = System.Enum.GetNames(enumType);
				SetPopup(go, nameArray);
			}

			public DebugPopup(GameObject go, string[] namelist)
			{
				SetPopup(go, namelist);
			}

			private void SetPopup(GameObject go, string[] namelist)
			{
				GameObject titleGo = UnityExtention.FindChild(go, "Title", true);
				if(titleGo != null)
				{
					titleLabel = titleGo.GetComponent<UILabel>();
				}

				GameObject popupGo = UnityExtention.FindChild(go, "Popup", true);
				if(popupGo != null)
				{
					popupList = popupGo.GetComponent<UIPopupList>();
					if(popupList != null)
					{
						foreach(string type in namelist)
						{
							popupList.AddItem(type);
						}
					}
				}
			}
		}

		public BaseballSceneDebugWindow m_BaseballSceneDebugWindow = null;
		
		private UIButton openButton;
		private UIButton skipButton;

		private EventDelegate openEvent;
		private EventDelegate skipEvent;

		/// <summary>
		/// initializeUI must run first, because the button callbacks bind to
		/// m_BaseballSceneDebugWindow. If the panel set is missing, that is null and binding fails.
		/// </summary>
		public BaseballSceneDebugManager( GameObject go ) : base( go ) { 
			initializeUI();
			
			GameObject buttonGo = UnityExtention.FindChild(this.gameObject, "Button_Open", true);
			if(buttonGo != null)
			{
				openButton = buttonGo.GetComponent<UIButton>();
				if(openButton != null)
				{
					EventDelegate.Add(openButton.onClick, new EventDelegate.Callback(m_BaseballSceneDebugWindow.OnClickButtonOpen));					
				}
			}

			buttonGo = UnityExtention.FindChild(this.gameObject, "Button_SceneSkip", true);
			if(buttonGo != null)
			{
				skipButton = buttonGo.GetComponent<UIButton>();
				if(skipButton != null)
				{
					EventDelegate.Add(skipButton.onClick, new EventDelegate.Callback(m_BaseballSceneDebugWindow.OnClickSkipButton));					
				}
			}
		}

		private void Start() {
			
		}
		
		// Update is called once per frame
		public void Update()
		{
			m_BaseballSceneDebugWindow.Update();
		}

		public void initializeUI() {
		
			GameObject panelSetGO;
			if( ( panelSetGO = GetPanelSetObject("Panel_Set_BaseballSceneDebug") ) != null ){
				
				m_BaseballSceneDebugWindow = new BaseballSceneDebugWindow( this, panelSetGO, AppUIWindow.Type.None );
				m_BaseballSceneDebugWindow.Enabled = true;
			}
		}
	}
}
