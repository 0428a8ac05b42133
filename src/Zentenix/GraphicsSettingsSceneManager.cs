using UnityEngine;

namespace Zentenix
{
/// <summary>
/// Graphics settings scene manager.
/// </summary>
public class GraphicsSettingsSceneManager : AppUIScene {
	GraphicsSettingsWindow graphicsSettingsWindow;

	public event AppUIEventHandler onBackToMain;

	/// <summary>
	/// Constructor.
	/// </summary>
	public GraphicsSettingsSceneManager( GameObject go ) : base( go ) {
		// The window is created here, so Start can open it straight away.
		InitializeUI();
	}

	/// <summary>
	/// Start.
	/// </summary>
	public void Start() {
		graphicsSettingsWindow.Open();
	}

	/// <summary>
	/// Update.
	/// </summary>
	public override void Update( float elapsedTime ) {
		base.Update( elapsedTime );
	}

	/// <summary>
	/// Initialize user interface.
	/// </summary>
	void InitializeUI() {
		GameObject panelGameObject = GetPanelSetObject("Panel_Set_Graphics_Settings");
		if( panelGameObject != null ) {
			graphicsSettingsWindow = new GraphicsSettingsWindow(this, panelGameObject);
			graphicsSettingsWindow.onClose += OnClose;
		}
	}

	/// <summary>
	/// Forwards the window's close to whoever listens on onBackToMain; with no listener, closing
	/// does nothing more.
	/// </summary>
	void OnClose(object sender, object args) {
		if( onBackToMain != null ) {
			onBackToMain( sender, args );
		}
	}
}
}
