/*
 * Shows a guide window that any click dismisses. InitializeUI sets TogetherTop on the panel's
 * layered window and routes window clicks to OnClickWindow, which closes it; Open ignores its
 * argument and opens through Setup.
 */
using UnityEngine;

namespace Zentenix
{
	public class BeginnersLeagueGuideWindow : AppUIWindow {
		public BeginnersLeagueGuideWindow(AppUIControl parent, GameObject go)
			: base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
		}

		public override void Dispose()
		{
			base.Dispose();
		}
		
		public void InitializeUI()
		{
			UILayeredWindow	window = PanelRoot.GetComponent<UILayeredWindow>();
			if(window != null)
			{
				window.TogetherTop = true;
			}

			m_enableWindowClick	= true;
			onClickWindow		+= OnClickWindow;
		}
		
		public override void Update(float elapsedTime)
		{
			base.Update(elapsedTime);
		}
		
		public override void Open(object args)
		{
			Setup();
		}


		private void Setup()
		{
			Open();
		}



		private void OnClickWindow(object sender, object args)
		{
			Close();
		}

	}	
}
