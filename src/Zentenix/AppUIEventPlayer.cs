/*
 * Plays a scripted text event in a SimpleEventPlayer copied from a prefab under the parent
 * control's GameObject, which stays hidden until opened. Open unpacks its arguments and runs
 * CoPlay on the ApplicationCore coroutine runner. CoPlay shows the player, sets the title and, if
 * a name is given, swaps in an event-panel prefab loaded by that name. It then waits for playback
 * of the serif set to finish and closes this window. The player's first onOpen is passed on once
 * as onOpened.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Zentenix;

namespace Zentenix
{
	/// <summary>
	/// イベントを再生するパネル
	/// </summary>
	public class AppUIEventPlayer : AppUIWindow 
	{
		GameObject			m_goSimpleEventPlayer;

		/// <summary>
		///  オープン時イベント
		/// </summary>	
		public event AppUIEventHandler onOpened;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public AppUIEventPlayer( AppUIControl parent, GameObject prefabSimpleEventPLayer ) : base(parent,null,AppUIWindow.Type.None,true,true)
		{
			// The base receives no GameObject; the player copy is moved to the parent's layer and
			// stays inactive until CoPlay runs.
			m_goSimpleEventPlayer = NGUITools.AddChild( parent.gameObject, prefabSimpleEventPLayer );

			NGUITools.SetLayer(m_goSimpleEventPlayer, parent.gameObject.layer);
			m_goSimpleEventPlayer.SetActive( false );
		}

		/// <summary>
		/// 終了にコール
		/// </summary>
		public override void Dispose()
		{
			// Only drops the reference; the player copy is not destroyed here.
			m_goSimpleEventPlayer = null;
		}

		/// <summary>
		/// UIイベントプレイヤー開く
		/// </summary>
		override public void Open( object args )
		{
			// Expects an object array of serif id (int), wildcard list, image asset name (may be
			// null) and title; any other shape makes one of these casts throw.
			object[] objectArray = (object[])args;
			int serifId = (int)objectArray[0];
			List<Dictionary<TextWildCard, string>> wildcard = (List<Dictionary<TextWildCard, string>>)objectArray[1];
			string imageAssetName = (string)objectArray[2];
			string title = (string)objectArray[3];
			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine( CoPlay( serifId,wildcard, imageAssetName, title ) );
		}

		/// <summary>
		///  強制終了
		/// </summary>
		public void ForceClose()
		{
			SimpleEventPlayer player = m_goSimpleEventPlayer.GetComponent<SimpleEventPlayer>();
			player.Close();
		}

		/// <summary>
		/// ゲームを終らせないイベント再生プレーヤー
		/// マルチタスク再生
		/// </summary>
		/// <param name="serifId">セリフID</param>
		/// <param name="wildcard">ワイルドカード</param>
		/// <param name="imageAssetName">画像アセット名</param>
		/// <param name="title">タイトル</param>
		public IEnumerator CoPlay( int serifId ,List<Dictionary<TextWildCard, string>> wildcard, string imageAssetName, string title)
		{
			
			m_goSimpleEventPlayer.SetActive( true );
			SimpleEventPlayer player = m_goSimpleEventPlayer.GetComponent<SimpleEventPlayer>();

			// WILDCARD配列取得(使用する物はシリアル化して文章を取得)
			SecretarySerifSet[] serifs = TextSecretaryTable.GetSerifSet( serifId );
			List<Dictionary<TextWildCard, string>> wildCardDictionaries = wildcard;

			// 可視化
			player.SetEventTitle( title );


			// 指定された場合はプレハブを変更
			if( imageAssetName != null ) {
				AssetLoader loader = AssetLoader.Create();
				// Waits for the async load; the loader is unloaded right after the prefab has been
				// handed to the player.
				yield return loader.LoadAsync<GameObject>( AssetLoader.Type.EventPanel, imageAssetName );
				GameObject eventIcon = loader.GetAsset<GameObject>();
				if( eventIcon != null ) {
					player.SetEventPrefab( eventIcon );
				}
				loader.UnLoadAll();
			}

			// オブジェクト表示Event
			player.onOpen += new AppUIEventHandler( OnOpen );

			// Playback is awaited here, so the window closes only after PlayWithWildCard
			// completes.
			yield return player.PlayWithWildCard( serifs, wildCardDictionaries );


			// ダイアログクローズ
			Close();
			yield break;
		}

		public void SetTogetherTop( bool togetherTop )
		{
			GameObject workspace = UnityExtention.FindChild( m_goSimpleEventPlayer, "WorkspacePanel", true );
			UILayeredWindow layer = workspace.GetComponent<UILayeredWindow>();
			if( layer != null )
			{
				layer.TogetherTop = togetherTop;
			}
		}

		public void DisableNext( bool disable )
		{
			SimpleEventPlayer player = m_goSimpleEventPlayer.GetComponent<SimpleEventPlayer>();
			if( player != null )
			{
				player.DisableNext( disable );
			}
		}

		void OnOpen( object sender, object args)
		{
			SimpleEventPlayer player = m_goSimpleEventPlayer.GetComponent<SimpleEventPlayer>();
			// The handler removes itself because CoPlay subscribes again on each run, so onOpened
			// fires once per playback.
			player.onOpen -= OnOpen;
			if( onOpened != null ) {
				onOpened( sender, args );
			}
		}
	}
}
