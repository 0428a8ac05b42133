using UnityEngine;

namespace Zentenix
{
	public class BaseballSceneDebugHeader : AppUIWindow {

		private BaseballSceneDebugWindow sceneDebugWindow = null;

		private AppUIButton commonButton = null;
		private AppUIButton battingButton = null;
		private AppUIButton throwingButton = null;

		/// <summary>
		/// The parent must be a BaseballSceneDebugWindow, or the cast throws.
		/// </summary>
		public BaseballSceneDebugHeader(AppUIControl parent, GameObject go, Type type = Type.None): base(parent, go, Type.None, true, true )
		{
			sceneDebugWindow = (BaseballSceneDebugWindow)parent;
			InitButton();
		}

		/// <summary>
		/// A missing button is skipped and left unwired; no error is raised.
		/// </summary>
		private void InitButton()
		{
			commonButton = GetButton("Button_Common");
			if(commonButton != null)
			{
				commonButton.onClick += OnClickCommonButton;
			}

			battingButton = GetButton("Button_BattingParameter");
			if(battingButton != null)
			{
				battingButton.onClick += OnClickBattingButton;
			}

			throwingButton = GetButton("Button_ThrowingParameter");
			if(throwingButton != null)
			{
				throwingButton.onClick += OnClickThrowingButton;
			}
		}

		private void OnClickCommonButton(object sendr, object args)
		{
			sceneDebugWindow.OpenPanel(BaseballSceneDebugWindow.PanelType.Common);
		}

		private void OnClickBattingButton(object sendr, object args)
		{
			sceneDebugWindow.OpenPanel(BaseballSceneDebugWindow.PanelType.BattingParam);
		}

		private void OnClickThrowingButton(object sendr, object args)
		{
			sceneDebugWindow.OpenPanel(BaseballSceneDebugWindow.PanelType.ThrowingParam);
		}
	}
}
