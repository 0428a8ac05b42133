/// <summary>
/// 局面管理クラス
/// </summary>

using UnityEngine;

namespace Zentenix
{
    public class InformationSceneManager : AppUIScene
    {
        // windows
        private InformationInformationWindow m_InformationWindow = null;

        // コンストラクタ
        public InformationSceneManager(GameObject go)
            : base(go)
        {
            // initializeUI creates the window here, and Start later opens it, so the constructor
            // must have found the panel set before Start runs.
            initializeUI();
        }

        // シーン開始時にトップメニューを開く
        public void Start()
        {
		    m_InformationWindow.Open();
        }

        // フレーム更新
        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
        }

        // UIパーツをセットする
        public void initializeUI()
        {
            GameObject panel;

			// top
			if ((panel = GetPanelSetObject("Panel_Set_Information")) != null)
			{
				m_InformationWindow = new InformationInformationWindow(this, panel);
				// Opening the window plays the dialog-open sound. Closing it raises onBackToMain,
				// which is how the owner learns the scene should end.
				m_InformationWindow.onOpen += OnOpenInformationWindow;
				m_InformationWindow.onClose += OnCloseInformationWindow;
			}
        }

        // 各ウィンドウコールバック
        private void OnOpenInformationWindow(object sender, object args)
        {
			SeHandler.Play(SystemSeID.DialogOpen);
        }

        public event AppUIEventHandler onBackToMain;

        private void OnCloseInformationWindow(object sender, object args)
        {
            // With no subscriber the close goes no further. The window's args are passed through
            // unchanged, with this manager as sender.
            if (onBackToMain != null)
            {
                onBackToMain(this, args);
            }
        }

		// ウィンドウ取得
		public enum WindowType
		{
			None,
			Information,
		}

        public AppUIWindow GetWindow(WindowType type)
		{
			// Only Information maps to a window; None and any other value return null.
			switch (type)
			{
				case WindowType.Information:		return m_InformationWindow;
			}
			return null;
		}
    }
}
