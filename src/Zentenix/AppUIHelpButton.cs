/*
 * Help button that opens the web help page for the current scene, which is the top entry of a
 * stack of scene ids where UnifiedUrl.Id.MAX means none. SetSceneId and ClearSceneId replace the
 * top entry, Push adds a level and Pop returns to the previous one. All of these except Push also
 * set Enabled from whether the top id is a real scene. A click opens the top id through
 * WebViewHelper unless it is MAX.
 */
using UnityEngine;
using System.Collections.Generic;

using Zentenix.Define;
using Zentenix;

namespace Zentenix
{
	/// <summary>
	/// ヘルプボタン
	/// </summary>
	public class AppUIHelpButton : AppUIButton
	{
		AppUIPlayTweenController m_playTweenController;

		private List<UnifiedUrl.Id> m_sceneIdStack = new List<UnifiedUrl.Id>() { UnifiedUrl.Id.MAX };

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AppUIHelpButton( GameObject go )
			: base( go, Type.None )
		{
			// Hoverで再生されるアニメーションが入っている
			m_playTweenController = new AppUIPlayTweenController( this.gameObject, AnimationOrTween.Trigger.OnSelect );

			ClearSceneId();

			this.onClick += OnClickHelpButton;
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		public void Finalize()
		{
			// Because neither Finalize is virtual, AppUIButton.Destroy runs the base version, not
			// this one; this one runs only through an AppUIHelpButton reference.
			if( m_playTweenController != null )
			{
				m_playTweenController.Dispose();
				m_playTweenController = null;
			}
		}

		/// <summary>
		/// ★「ヘルプボタン」押下時、現在のシーンのヘルプを開く。
		/// </summary>
		private void OnClickHelpButton(object sender, object args)
		{
			if( this.m_sceneIdStack.Count > 0 )
			{
				UnifiedUrl.Id sceneId = this.m_sceneIdStack[ this.m_sceneIdStack.Count - 1 ];
				if( sceneId != UnifiedUrl.Id.MAX )
				{
					WebViewHelper.Open( sceneId, OnCloseHelpWindow );
				}
			}
		}

		/// <summary>
		/// 何もしない、単純な具体メソッド
		/// </summary>
		private void OnCloseHelpWindow()
		{
		}

		public void SetSceneId( UnifiedUrl.Id sceneId )
		{
			if( this.m_sceneIdStack.Count > 0 )
			{
	            this.m_sceneIdStack[ this.m_sceneIdStack.Count - 1 ] = sceneId;
			}
			this.Enabled = ( sceneId != UnifiedUrl.Id.MAX );
		}

		public void ClearSceneId()
		{
			if( this.m_sceneIdStack.Count > 0 )
			{
				this.m_sceneIdStack[ this.m_sceneIdStack.Count - 1 ] = UnifiedUrl.Id.MAX;
			}
			this.Enabled = false;
		}

		public void Push( UnifiedUrl.Id sceneId = UnifiedUrl.Id.MAX )
		{
			// Push leaves Enabled unchanged, and once Pop has emptied the stack, Push, SetSceneId
			// and ClearSceneId no longer change it.
			if( this.m_sceneIdStack.Count > 0 )
			{
				UnifiedUrl.Id lastSceneId = this.m_sceneIdStack[ this.m_sceneIdStack.Count - 1 ];
	            this.m_sceneIdStack.Add( sceneId );
			}
		}

		public void Pop()
		{
			if( this.m_sceneIdStack.Count > 0 )
			{
				this.m_sceneIdStack.RemoveAt( this.m_sceneIdStack.Count - 1 );
				UnifiedUrl.Id lastSceneId = ( this.m_sceneIdStack.Count > 0 ) ? this.m_sceneIdStack[ this.m_sceneIdStack.Count - 1 ] : UnifiedUrl.Id.MAX;
				this.Enabled = ( lastSceneId != UnifiedUrl.Id.MAX );
			}
		}
	}
}
