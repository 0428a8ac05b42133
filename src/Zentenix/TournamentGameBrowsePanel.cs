/*
 * Offers a choice between full game, digest, scoreboard or closing, records the choice in Result
 * and closes itself so the caller can read it afterwards. The DialogType passed to open selects
 * which of two child button sets is visible and sets IsNextGame. m_UIEnable gates clicks: it is
 * set after opening completes and cleared on the first accepted click, so only one choice is
 * recorded per opening.
 */
using UnityEngine;
using System;
using System.Collections;

using Zentenix;

namespace Zentenix {
	public class TournamentGameBrowsePanel : UIElement 
	{
		/// <summary>
		/// ダイアログボタン.
		/// </summary>
		[Serializable]
		public class ButtonGroup
		{
			public UIButton Full;
			public UIButton Digest;
			public UIButton ScoreBoard;
			public UIButton Close;
		}
		/// <summary>
		/// ダイアログ種類.
		/// </summary>
		public enum DialogType
		{
			GameBrose,					// ゲーム閲覧のみ.
			GameBroseAndScoreBoard,		// ゲーム閲覧とスコアボードを連続で要求される場合.
			Num
		}
		/// <summary>
		/// 結果.
		/// </summary>
		public enum PanelResult
		{
			None = 0,
			Close,					//	閉じる		
			FullGame,				//	フルゲーム表示
			DigestGame,				//	ダイジェスト表示
			ScoreBoard,				//	次の概要の閲覧へ進む
		}

		/// <summary>
		/// Buttons drive the first button set and NextGameButtons the second; only NextGameButtons
		/// has a ScoreBoard button.
		/// </summary>
		public ButtonGroup	Buttons;
		public ButtonGroup	NextGameButtons;

		public TournamentResultPanel resultPanel;

		bool										m_UIEnable = false;
		/// <summary>
		/// Reset to None on each opening, so None after closing means no button was chosen.
		/// </summary>
		private TournamentGameBrowsePanel.PanelResult
													m_result;
		public PanelResult Result
		{
			get{ return m_result; }
		}

		private bool 								m_isNextGame;
		public bool IsNextGame
		{
			get { return m_isNextGame; }
		}

		void Start() 
		{
			EventDelegate.Add(Buttons.Full.onClick			, OnClickButton);
			EventDelegate.Add(Buttons.Digest.onClick		, OnClickButton);
			EventDelegate.Add(Buttons.Close.onClick			, OnClickButton);

			EventDelegate.Add(NextGameButtons.Full.onClick		, OnClickButton);
			EventDelegate.Add(NextGameButtons.Digest.onClick	, OnClickButton);
			EventDelegate.Add(NextGameButtons.ScoreBoard.onClick, OnClickButton);
			EventDelegate.Add(NextGameButtons.Close.onClick		, OnClickButton);

			// 画面を閉じるため.
			UIButtonCustom btnFull = Buttons.Full.GetComponent<UIButtonCustom>();
			if (btnFull != null)
			{
				// Only the three Buttons entries get this value; NextGameButtons keep their own
				// cooldown settings.
				btnFull.CooldownDuration = -1;
			}
			UIButtonCustom btnDigest = Buttons.Digest.GetComponent<UIButtonCustom>();
			if (btnDigest != null)
			{
				btnDigest.CooldownDuration = -1;
			}
			UIButtonCustom btnClose = Buttons.Close.GetComponent<UIButtonCustom>();
			if (btnClose != null)
			{
				btnClose.CooldownDuration = -1;
			}

			gameObject.AddComponent<BoxCollider>().size	= new Vector3(1200.0f, 600.0f, 1.0f);		// コリジョンはUIRootの補正をうけない
			m_UIEnable = true;
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			Buttons.Close = null;
			Buttons.Digest = null;
			Buttons.Full = null;
		}
			
		void Update() 
		{
		}

		void InitButton()
		{
		}

		protected override IEnumerator CoOpen(object o)
		{
            // The argument must be a boxed DialogType; a Num value matches neither branch, leaving
            // both button sets and IsNextGame as they were.
            DialogType dialog_type = (DialogType)o;

			GameObject go;
			GameObject child;
			if(dialog_type == DialogType.GameBrose)
			{
				// ボタンの制御.
				go = child = UnityExtention.FindChildPath(gameObject, "Button_Set_1");
				if(child != null) go.SetActive(true);
				go = child = UnityExtention.FindChildPath(gameObject, "Button_Set_2");
				if(child != null) go.SetActive(false);

				m_isNextGame = false;
			}
			else if(dialog_type == DialogType.GameBroseAndScoreBoard)
			{
				// ボタンの制御.
				go = child = UnityExtention.FindChildPath(gameObject, "Button_Set_1");
				if(child != null) go.SetActive(false);
				go = child = UnityExtention.FindChildPath(gameObject, "Button_Set_2");
				if(child != null) go.SetActive(true);

				m_isNextGame = true;
			}

			m_result = PanelResult.None;

			while( !ApplicationCore.dataReady ) 
			{
				yield return null;
			}
			yield return StartCoroutine(base.CoOpen(o));

			// Clicks are accepted only from here on, after the base open coroutine has finished.
			m_UIEnable = true;
		}

		// ClickEvent
		public void OnClickButton() 
		{
			if(!m_UIEnable)
			{
				return;
			}

			if (UIButton.current != null) 
			{ 
				// Cleared before the result is set, so repeated clicks are ignored until the next
				// opening; a click with no current button changes nothing.
				m_UIEnable = false;

				if(UIButton.current == Buttons.Full ) 
				{
	                SeHandler.Instance.Play(0);
					m_result = PanelResult.FullGame;
				}
				if(UIButton.current == Buttons.Digest) 
				{
	                SeHandler.Instance.Play(0);
					m_result = PanelResult.DigestGame;
				}
				if(UIButton.current == Buttons.Close ) 
				{
	                SeHandler.Instance.Play(1);
					m_result = PanelResult.Close;
				}

				if(UIButton.current == NextGameButtons.Full ) 
				{
	                SeHandler.Instance.Play(0);
					m_result = PanelResult.FullGame;
				}
				if(UIButton.current == NextGameButtons.Digest) 
				{
	                SeHandler.Instance.Play(0);
					m_result = PanelResult.DigestGame;
				}
				if(UIButton.current == NextGameButtons.ScoreBoard) 
				{
	                SeHandler.Instance.Play(0);
					m_result = PanelResult.ScoreBoard;
				}
				if(UIButton.current == NextGameButtons.Close ) 
				{
	                SeHandler.Instance.Play(1);
					m_result = PanelResult.Close;
				}

				// Every accepted click closes the panel, including Close, which records
				// PanelResult.Close.
				Close();
			}
		}
	}
}
