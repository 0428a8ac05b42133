/*
 * Previews event panels in a test scene. Start collects every EventPanel under Root, including
 * inactive ones, and adds their names to a popup. It also registers a change handler that shows
 * only the panel named by the selection. The handler retargets button tweens that pointed at an
 * event panel to the shown one. Update lets the arrow keys step through the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Zentenix.Define;
using Zentenix.Event;

namespace Zentenix
{
	public class EventTestSceneWorker : SceneWorker
	{
		public UIScrollablePopupList Popup;
		public List<UIButton> Buttons;
		int selectedIndex = 0;

		List<EventPanel> eventPanels = new List<EventPanel> ( );

		void Start ( )
		{
			// The handler is registered before the items are added and before the first value is
			// set at the end of Start.
			EventDelegate.Add ( Popup.onChange, ( ) =>
			{
				var label = Popup.GetComponentInChildren<UILabel> ( );
				if ( label != null )
				{
					label.text = UIScrollablePopupList.current.value;
					// selectedIndex follows the chosen text, so the arrow keys continue from the
					// item picked with the mouse.
					selectedIndex = Popup.items.IndexOf ( label.text );
				}

				foreach ( EventPanel ep in eventPanels )
				{
					// Panels are matched by name; if two share a name, both are shown and the
					// tweens end up pointing at the last one.
					if ( ep.name == UIScrollablePopupList.current.value )
					{
						NGUITools.SetActive ( ep.gameObject, true );
						foreach ( UIButton button in Buttons )
						{
							foreach ( UIPlayTween t in button.GetComponents<UIPlayTween> ( ) )
							{
								if ( t.tweenTarget != null && t.tweenTarget.GetComponent<EventPanel> ( ) != null )
								{
									t.tweenTarget = ep.gameObject;
								}
							}
						}
					}
					else
					{
						NGUITools.SetActive ( ep.gameObject, false );
					}
				}
			} );
			Root.GetComponentsInChildren<EventPanel> ( true, eventPanels );
			foreach ( EventPanel ep in eventPanels )
			{
				Popup.items.Add ( ep.name );
			}

			Popup.value = eventPanels[0].name;
		}

		void Update ( )
		{
			if ( Input.GetKeyDown ( KeyCode.UpArrow ) )
			{
				// The index is clamped to 0 to Count - 1, so pressing Up at the first item keeps
				// it selected.
				selectedIndex = Math.Max ( 0, selectedIndex - 1 );
				Popup.value = Popup.items[selectedIndex];
			}
			if ( Input.GetKeyDown ( KeyCode.DownArrow ) )
			{
				selectedIndex = Math.Min ( Popup.items.Count - 1, selectedIndex + 1 );
				Popup.value = Popup.items[selectedIndex];
			}
		}
	}
}
