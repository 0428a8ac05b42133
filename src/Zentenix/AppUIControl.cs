/*
 * Base for UI objects that wrap a Unity GameObject and link into a parent/child tree of controls.
 * The constructor registers the new control with its parent and caches the GameObject's UIWidget,
 * local position and name. The static ExecuteFrameUpdate and ExecuteDispose walk that tree through
 * ChildList, calling the virtual Update and Dispose. Visible and Position push their values to the
 * GameObject when one is attached, and the helpers at the end hand work to TextManager, SeHandler
 * and UnityExtention.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	//----------------------------------------------------------.
	/// <summary>
	/// UIの全オブジェクトが継承する基底クラス
	/// </summary>
	//----------------------------------------------------------.
	public class AppUIControl
	{
		/// <summary>
		/// Set by AddChild and cleared by RemoveChild, but the Parent and ParentPanel setters can
		/// also overwrite it directly.
		/// </summary>
		protected AppUIControl m_parent;

		/// <summary>
		/// Kept in insertion order, which is the order both tree walks visit the children.
		/// </summary>
		protected List<AppUIControl> m_childList = new List<AppUIControl>();

		protected GameObject m_gameObject = null;

		protected UIWidget m_uiWidget = null;

		/// <summary>
		/// Read from the GameObject at construction and changed afterwards only through the
		/// Position setter.
		/// </summary>
		private Vector3 m_position = Vector3.zero;

		protected bool m_enabled = true;
		protected bool m_visible = true;

		private string m_name = null;


		//--------------------------------------------------------.
		#region [== Public Method ==]
		//--------------------------------------------------------.
		//--------------------------------------.
		public AppUIControl()
		{
		}

		//--------------------------------------.
		public AppUIControl( GameObject go ) : this( null, go )
		{
		}

		//--------------------------------------.
		public AppUIControl( AppUIControl parent, GameObject go )
		{
			// Registration comes before the GameObject fields are filled, so the parent lists this
			// control even when go is null.
			if ( parent != null )
			{
				parent.AddChild( this );
			}

			if ( go != null )
			{
				m_gameObject = go;
				// Stays null when the GameObject has no UIWidget component.
				m_uiWidget = go.GetComponent<UIWidget>();
				m_position = go.transform.localPosition;
				m_name = go.name;
			}
		}

		//--------------------------------------.
		public virtual void Dispose()
		{
			m_gameObject = null;
			m_uiWidget = null;
		}


		//--------------------------------------------------------.
		#endregion


		//--------------------------------------------------------.
		#region [== Propertys ==]
		//--------------------------------------------------------.
		//--------------------------------------.
		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		//--------------------------------------.
		public AppUIControl Parent
		{
			// Only swaps the reference; neither the old nor the new parent's ChildList is changed.
			set
			{
				m_parent = value;
			}

			get
			{
				return m_parent;
			}
		}

		//--------------------------------------.
		public List<AppUIControl> ChildList
		{
			get
			{
				return m_childList;
			}
		}

		//--------------------------------------.
		public AppUIPanel ParentPanel
		{
			set
			{
				m_parent = value;
			}

			get
			{
				// The as cast yields null when the parent is not an AppUIPanel, including when it
				// is only a plain AppUIControl.
				return m_parent as AppUIPanel;
			}
		}

		//--------------------------------------.
		public GameObject gameObject
		{
			set
			{
				m_gameObject = value;
			}

			get
			{
				return m_gameObject;
			}
		}

		//--------------------------------------.
		public bool Enabled
		{
			// Stored only; nothing here reads it or applies it to the GameObject.
			set
			{
				m_enabled = value;
			}

			get
			{
				return m_enabled;
			}
		}

		//--------------------------------------.
		public bool Visible
		{
			set
			{
				// Without a GameObject only the flag changes, and the getter reports this flag
				// rather than the GameObject's active state.
				if ( m_gameObject != null )
				{
					m_gameObject.SetActive( value );
				}

				m_visible = value;
			}

			get
			{
				return m_visible;
			}
		}

		//--------------------------------------.
		public Vector3 Position
		{
			set
			{
				m_position = value;

				if ( gameObject != null )
				{
					gameObject.transform.localPosition = value;
				}
			}

			get
			{
				// Returns the cached value, so a transform moved by other code is not reflected
				// here.
				return m_position;
			}
		}


		//--------------------------------------------------------.
		#endregion


		//--------------------------------------------------------.
		#region [== Child Method ==]
		//--------------------------------------------------------.
		//--------------------------------------.
		public void AddChild( AppUIControl child )
		{
			// There is no duplicate check: adding the same child twice lists it twice, and each
			// frame walk then updates it twice.
			child.m_parent = this;
			m_childList.Add( child );
		}

		public void RemoveChild( AppUIControl child )
		{
			// Only the first matching entry is removed, and the loop stops right after the Remove
			// call.
			foreach ( AppUIControl ctrl in m_childList )
			{
				if ( ( ctrl == child ) )
				{
					m_childList.Remove( ctrl );
					ctrl.m_parent = null;
					break;
				}
			}
		}


		//--------------------------------------------------------.
		#endregion


		//--------------------------------------------------------.
		#region [== FrameUpdate ==]
		//--------------------------------------------------------.
		//--------------------------------------.
		public static void ExecuteFrameUpdate( AppUIControl ctrl, float elapsedTime )
		{
			// Depth-first with the parent first: for a root with children A (which has A1) and B,
			// the order is root, A, A1, B.
			ctrl.Update( elapsedTime );
			foreach ( var child in ctrl.ChildList )
			{
				ExecuteFrameUpdate( child, elapsedTime );
			}
		}

		//--------------------------------------.
		public static void ExecuteDispose( AppUIControl ctrl )
		{
			// Children go before their parent: for the same tree the order is A1, A, B, root. The
			// child lists are left filled afterwards.
			foreach ( var child in ctrl.ChildList )
			{
				ExecuteDispose( child );
			}

			ctrl.Dispose();
		}


		//--------------------------------------------------------.
		#endregion


		//--------------------------------------------------------.
		#region [== Virtual Methods ==]
		//--------------------------------------------------------.
		//--------------------------------------.
		public virtual void Update( float elapsedTime )
		{
		}


		//--------------------------------------------------------.
		#endregion


		//--------------------------------------------------------.
		#region [== Util ==]
		//--------------------------------------------------------.
		//--------------------------------------------------------.
		/// <summary>
		/// 親GameObjectからのパスを指定してGameObjectを取得する
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		//--------------------------------------------------------.
		public GameObject GetGameObjectFromPath( string path )
		{
			// The search starts from this control's own GameObject.
			return UnityExtention.FindChildPath( gameObject, path );
		}

		//--------------------------------------------------------.
		/// <summary>
		/// 指定したTextIdを持つテキストを取得
		/// </summary>
		//--------------------------------------------------------.
		public string GetText( string textId, Dictionary<TextWildCard, string> wcInfo, bool lateWildcardReplace = false )
		{
			return TextManager.Instance.GetText( textId, wcInfo, lateWildcardReplace );
		}
		public string GetText( string textId )
		{
			return TextManager.Instance.GetText( textId, false );
		}

		//--------------------------------------------------------.
		public void PlaySE( int seId )
		{
			SeHandler.Instance.Play( seId );
		}
		public void PlaySE( SystemSeID seId )
		{
			SeHandler.Instance.Play( seId );
		}


		//--------------------------------------------------------.
		#endregion


	}
}
