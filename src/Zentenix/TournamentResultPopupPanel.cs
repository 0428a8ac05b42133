/*
 * Shows a tournament game's result in a popup. Opening waits for application data, takes a game
 * and its team list from the open argument, and passes them to the result panel's schedule before
 * the base open runs. One click handler serves all three buttons: Browse and ScoreBoard go to the
 * result panel, and Close shuts the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class TournamentResultPopupPanel : UIElement
	{
		public TournamentResultPopupPanel.ButtonGroup Buttons;
		public TournamentResultPopupPanel.ResultObjects resultObjects;
		public TournamentResultPopupPanel.PanelGroup Panels;
		private TournamentTreeGame gameData;
		private List<TournamentTreeTeam> teamData;
		private int blockId;
		[SerializeField]
		public GameObject scrollView;
		[SerializeField]
		public GameObject gameResultPanel;

		public TournamentResultPopupPanel()
		{
		}

		private void Start()
		{
			EventDelegate.Add(Buttons.Browse.onClick, OnClick);
			EventDelegate.Add(Buttons.ScoreBoard.onClick, OnClick);
			EventDelegate.Add(Buttons.Close.onClick, OnClick);
		}

		public override void OnDestroy()
		{
			scrollView = null;
			gameResultPanel = null;
			base.OnDestroy();
		}

		private void Update()
		{
		}

		/// <summary>
		/// o must be a List&lt;object&gt; with the TournamentTreeGame at index 0 and the team list
		/// at index 1; any other shape throws a cast or index exception.
		/// </summary>
		protected override IEnumerator CoOpen(object o)
		{
			// Polls once per frame, so the schedule is not filled until the flag turns true.
			while (!ApplicationCore.dataReady)
			{
				yield return null;
			}
			List<object> objectList = (List<object>)o;
			gameData = (TournamentTreeGame)objectList[0];
			teamData = (List<TournamentTreeTeam>)objectList[1];
			SetLabelText();
			yield return StartCoroutine(base.CoOpen(o));
		}

		/// <summary>
		/// UIButton.current is the button whose click is being handled, and each button is matched
		/// by reference.
		/// </summary>
		public void OnClick()
		{
			if (UIButton.current == Buttons.Browse)
			{
				Panels.resultPanel.GameBrowse(UIBaseballHelper.SceneType.Normal);
			}
			if (UIButton.current == Buttons.ScoreBoard)
			{
				StartCoroutine(Panels.resultPanel.CoShowScoreBoard());
			}
			if (UIButton.current == Buttons.Close)
			{
				Close(null);
				base.gameObject.SetActive(false);
			}
		}

		private void SetLabelText()
		{
			Panels.resultPanel.Panels.Schedule.SetGameList(gameData, teamData);
		}

		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton Browse;
			public UIButton ScoreBoard;
			public UIButton Close;

			public ButtonGroup()
			{
			}
		}

		[System.Serializable]
		public class ResultObjects
		{
			public UISprite TournamentIcon;
			public UILabel TournamentName;
			public UISprite TournamentBlock;

			public ResultObjects()
			{
			}
		}

		[System.Serializable]
		public class PanelGroup
		{
			public TournamentResultPanel resultPanel;
			public TournamentGameResultPanel FinalRound;

			public PanelGroup()
			{
			}
		}
	}
}
