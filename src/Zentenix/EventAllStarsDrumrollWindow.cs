/*
 * Wraps a drumroll picker panel as a window. Construction finds the panel, reuses or adds its
 * UIDrumrollWindow component, and sets it up with the title label, the scroll view root, the panel
 * and the item prefab from the EventAllStarsSceneWorker. Open ignores its argument, and callers
 * reach the component through GetDrumroll.
 */
using Zentenix;
using Zentenix.ProtocolService;
using UnityEngine;

namespace Zentenix
{
public class EventAllStarsDrumrollWindow : AppUIWindow
{
	private UIDrumrollWindow m_drumrollWindow;

	public EventAllStarsDrumrollWindow( AppUIControl parent, GameObject go )
		: base( parent, go, AppUIWindow.Type.None, true, true )
	{
		this.InitializeUI();
	}

	public void InitializeUI()
	{
		GameObject drumrollWindow = this.GetGameObjectFromPath( "Panel_Set_Drumroll_Window/Panel_Drumroll_Window" );
		EventAllStarsSceneWorker worker = SceneManager.FindWorker<EventAllStarsSceneWorker>();

		m_drumrollWindow = drumrollWindow.GetComponent<UIDrumrollWindow>();

		// Adds the component only when the panel lacks one, so it is not attached twice.
		if( m_drumrollWindow == null )
		{
			m_drumrollWindow = drumrollWindow.AddComponent<UIDrumrollWindow>();
		}

		UILabel label = UnityExtention.FindChild(drumrollWindow, "Label_Title", true).GetComponent<UILabel>();

		GameObject dumRoot = UnityExtention.FindChild(drumrollWindow, "Scroll View", true);

		m_drumrollWindow.Initialize(label, dumRoot);

		UIPanel parentPanel = drumrollWindow.GetComponent<UIPanel>();
		m_drumrollWindow.SetPanel(parentPanel);
		m_drumrollWindow.DrumrollListPrefab = worker.GetSelectTicketNumDrummRollItemPrefab();
	}

	private void Start()
	{

	}

	private void Update()
	{

	}

	public override void Open( object args )
	{
		base.Open();
	}

	public void CloseWindow()
	{
		base.Close();
	}

	public UIDrumrollWindow GetDrumroll()
	{
		return m_drumrollWindow;
	}

}
}
