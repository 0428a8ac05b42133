/*
 * Creates loading-icon controls from a single prefab held in a static field. InitializeSystem
 * loads the prefab from Resources and FinalizeSystem drops it, and both Create overloads return
 * null while it is unset. Destroy removes the wrapped GameObject.
 */
using System;
using UnityEngine;

namespace Zentenix
{
	public class AppUIProcessingIcon : AppUIControl
	{
		private	static readonly string	PROCESSING_ICON_PREFAB_PATH	= "BuiltIn_Prefabs/Loading";
		private	static GameObject		m_iconPrefab = null;
		
		public	static void	InitializeSystem()
		{
			m_iconPrefab = Resources.Load( PROCESSING_ICON_PREFAB_PATH ) as GameObject;
		}
		
		public	static void	FinalizeSystem()
		{
			m_iconPrefab = null;
		}
		
		public AppUIProcessingIcon()
		{
		}
		
		public AppUIProcessingIcon( GameObject go ) :
			base( go )
		{
		}
		
		public static AppUIProcessingIcon	Create( GameObject parentObject )
		{
			AppUIProcessingIcon	icon = null;
			
			if ( m_iconPrefab != null ) {
				// Only this overload copies the parent's layer onto the new icon. The UIElement
				// overload leaves the layer as its AddChild sets it.
				GameObject	childObject = NGUITools.AddChild( parentObject, m_iconPrefab );
				if ( parentObject != null ) {
					childObject.layer = parentObject.layer;
				}
				icon = new AppUIProcessingIcon( childObject );
			}
			
			return icon;
		}
		
		public static AppUIProcessingIcon	Create( UIElement uiElement, GameObject parentObject )
		{
			AppUIProcessingIcon	icon = null;
			
			if ( m_iconPrefab != null ) {
				GameObject	childObject = uiElement.AddChild( parentObject, m_iconPrefab );
				icon = new AppUIProcessingIcon( childObject );
			}
			
			return icon;
		}
		
		/// <summary>
		/// Destroys only the wrapped GameObject. After this call, m_gameObject is null.
		/// </summary>
		public static void	Destroy( AppUIProcessingIcon icon )
		{
			// A second call on the same icon does nothing, because the field is cleared after the
			// first destruction. The icon itself must be non-null.
			if ( icon.m_gameObject != null ) {
				UnityEngine.Object.Destroy( icon.m_gameObject );
				icon.m_gameObject = null;
			}
		}
	}
}
