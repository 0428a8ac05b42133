/*
 * Dialog where the user enters a game id, typed or pasted from the clipboard, and picks full
 * playback, digest playback or scoreboard. The clipboard callback is registered in the constructor
 * and cleared in Dispose. Open and Paste request the clipboard, and the callback writes only a
 * value that parses as a long into the input. Every input change runs ControlButtonState, which
 * gates the buttons. A request button closes the window with an Argument holding the request type
 * and parsed id. Invalid text shows an alert and keeps the window open.
 */
using System;

using UnityEngine;

namespace Zentenix
{
	public class PennantGameIdInputWindow : AppUIWindow
	{
		UIInput		textInput;

		/// <summary>
		/// Kept as fields so that ControlButtonState can enable or disable them after setup.
		/// </summary>
		AppUIButton	buttonPlayFull;
		AppUIButton	buttonPlayDigest;
		AppUIButton	buttonScoreboard;

		//---------------------------------------------------------------------

		public enum RequesType
		{
			PlayFull,	//フル再生.
			PlayDigest,	//ダイジェスト再生.
			OpenScoreboard,  //スコアボード.
		};

		/// <summary>
		/// 引き数用クラス.
		/// </summary>
		public class Argument
		{
			public RequesType request;
			public long gameId;

			public Argument( RequesType r, long id )
			{
				request = r;
				gameId = id;
			}
		};

		//---------------------------------------------------------------------

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public PennantGameIdInputWindow(AppUIControl parent, GameObject rootObject) :
		base(parent, rootObject, Type.None, true, false)
		{
			InitializeUI();

			//コールバック登録.
			MonoBehaviourSingleton<ApplicationCore>.Instance.Clipboard.SetCallback( CallbackGetClipboard );
		}

		public override void Dispose()
		{
			//コールバック解除.
			MonoBehaviourSingleton<ApplicationCore>.Instance.Clipboard.SetCallback( null );

			base.Dispose();
		}

		//---------------------------------------------------------------------
		// イベントハンドリング
		//---------------------------------------------------------------------

		/// <summary>
		/// イベントハンドラ初期化.
		/// </summary>
		void InitializeUI()
		{
			AppUIButton button;

			// Each button is looked up by its path under the window root; a missing button is
			// skipped and simply gets no handler.
			button = GetButton( "Panel_Play_Match_Window/Button_Cancel" );
			if ( button != null )
			{
				button.onClick += OnCancel;
			}

			button = GetButton( "Panel_Play_Match_Window/Button_Paste" );
			if ( button != null )
			{
				button.onClick += OnPaste;
			}

			buttonPlayFull =  GetButton( "Panel_Play_Match_Window/Button_Play_3D" );
			if ( buttonPlayFull != null )
			{
				buttonPlayFull.onClick += OnPlayFull;
			}

			buttonPlayDigest = GetButton( "Panel_Play_Match_Window/Button_Play_Digest" );
			if ( buttonPlayDigest != null )
			{
				buttonPlayDigest.onClick += OnPlayDigest;
			}

			buttonScoreboard = GetButton( "Panel_Play_Match_Window/Button_Play_Scoreboard" );
			if ( buttonScoreboard != null )
			{
				buttonScoreboard.onClick += OnScoreboard;
			}


			GameObject obj = gameObject.FindChildPath("Panel_Play_Match_Window/Input_Game_Num");
			if (obj != null)
			{
				textInput = obj.GetComponent<UIInput>();
				// Every edit of the text refreshes which buttons are enabled.
				EventDelegate.Add(textInput.onChange, this.OnChange); 
			}
			
		}

		/// <summary>
		/// 開く.
		/// </summary>
		public override void Open()
		{
			// Requests the clipboard so that a copied id can fill the input as the window opens;
			// button states are set from the input's current value before showing.
			GetClipboard();
			ControlButtonState();

			base.Open();
		}

		//---------------------------------------------------------------------
		// イベントハンドリング
		//---------------------------------------------------------------------

		private void OnChange()
		{
			ControlButtonState();
		}

		/// <summary>
		/// キャンセル.
		/// </summary>
		void OnCancel( object sender, object args )
		{
			Close();
		}

		/// <summary>
		/// ペースト.
		/// </summary>
		void OnPaste( object sender, object args )
		{
			GetClipboard();
		}

		/// <summary>
		/// フル再生.
		/// </summary>
		void OnPlayFull( object sender, object args )
		{
			long id;
			// Empty text is rejected here without a dialog, while text that is not a number goes
			// on to the alert shown by TryParseGameId.
			if ( !String.IsNullOrEmpty( textInput.value ) &&
				TryParseGameId(textInput.value, out id ) )
			{
				Close( new Argument( RequesType.PlayFull, id ) );
			}
		}

		/// <summary>
		/// ダイジェスト再生.
		/// </summary>
		void OnPlayDigest( object sender, object args )
		{
			long id;
			if ( !String.IsNullOrEmpty( textInput.value ) &&
				TryParseGameId(textInput.value, out id ) )
			{
				Close( new Argument( RequesType.PlayDigest, id ) );
			}
		}

		/// <summary>
		/// スコアボード.
		/// </summary>
		void OnScoreboard( object sender, object args )
		{
			long id;
			if(!String.IsNullOrEmpty(textInput.value) &&
				TryParseGameId(textInput.value, out id))
			{
				 Close(new Argument(RequesType.OpenScoreboard, id));
			}
		}


		private void ControlButtonState()
		{
			bool hasInput = !string.IsNullOrEmpty( textInput.value );
			// Full and digest playback require both input and UIBaseballHelper.IsPermitted; the
			// scoreboard button depends only on whether there is input.
			if ( UIBaseballHelper.IsPermitted() )
			{
				buttonPlayFull.Enabled = hasInput;
				buttonPlayDigest.Enabled = hasInput;
			}
			else
			{
				buttonPlayFull.Enabled = false;
				buttonPlayDigest.Enabled = false;
			}
			buttonScoreboard.Enabled = hasInput;
		}

		//---------------------------------------------------------------------
		// クリップボード処理
		//=====================================================================

		/// <summary>
		/// クリップボード取得処理.
		/// </summary>
		void GetClipboard()
		{
			Binding.Instance.GetClipboard();
		}

		/// <summary>
		/// クリップボード取得コールバック.
		/// </summary>
		/// <param name="id"></param>
		void CallbackGetClipboard( string id )
		{
			long temp;
			// Non-numeric clipboard text leaves the input unchanged. A numeric value is written
			// back in normalized form, e.g. "00123" becomes "123".
			if ( Int64.TryParse( id, out temp ) )
			{
				textInput.value = temp.ToString();
			}
		}

		//---------------------------------------------------------------------
		// ユーティリティ
		//---------------------------------------------------------------------

		private bool TryParseGameId( string val, out long result )
		{
			// On failure the user gets an alert and the caller does not close the window, so the
			// text can be corrected.
			if ( long.TryParse( val, out result ) != false ) return true;

			//ここにきたらパースの失敗にアラートウインドウを
			string title = GetText(TextId.COMM_CONFIRM );
			string message = GetText( TextId.E_PENNANT_GAME_NUMBER_UNKNOWN );
			string button = GetText( TextId.COMM_OK );

			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton( title, message, button, null );
			return false;
		}
	}
}
