/*
 * Wires the side bar's Decide, Operation and MainMenu buttons to one click handler, keeps Decide
 * disabled until a team change is reported, finds the operation menu, team colour panel and player
 * order panel, and then opens itself. Decide posts a side-bar UI cue and re-enables the player
 * order Entry button, and Operation opens the operation menu through a coroutine that holds IsBusy
 * while it runs.
 */
using System.Collections;

namespace Zentenix
{
	public class TeamOrganizationSideBar : UIElement
	{
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton Operation;
			public UIButton Decide;
			public UIButton MainMenu;
		}

		public ButtonGroup Buttons;

		/// <summary>
		/// Set only while CoOperationMenuOpen is waiting on the menu, and Operation clicks are
		/// ignored while it is true.
		/// </summary>
		public bool IsBusy = false;

		UIPanel panel;

		private TeamOrganizationOperationMenu operationMenu;

		private TeamColorMainPanel teamColorMenu;

		private PlayerOrderMainPanel playerOrderMainPanel;

		void Start()
		{
			UIButton[] buttons = new UIButton[]
			{
				Buttons.Decide,
				Buttons.Operation,
				Buttons.MainMenu,
			};

			UIButtonDelegater.DelegateAddAll(OnClick, buttons);

			// Stays off until UpdatePlayerOrderDecideButton receives a team whose isChanged is
			// true.
			Buttons.Decide.isEnabled = false;

			operationMenu = FindElement<TeamOrganizationOperationMenu>(null);
			teamColorMenu = FindElement<TeamColorMainPanel>(null);
			playerOrderMainPanel = FindElement<PlayerOrderMainPanel>(null);

			Open(null);
		}

		void OnClick()
		{
			// All three buttons share this handler, so UIButton.current tells which one fired.
			if ( UIButton.current == Buttons.Decide )
			{
				if(teamColorMenu.IsWork == false)
				{
					SeHandler.Play(137);
				}
				PostCue( new TeamOrganizationCue( Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.Decide));
				if(playerOrderMainPanel != null)
				{
					playerOrderMainPanel.Buttons.Entry.isEnabled = true;
				}
			}
			else if ( UIButton.current == Buttons.Operation )
			{
				if ( IsBusy )
					return;

				StartCoroutine( CoOperationMenuOpen() );
			}
			else if ( UIButton.current == Buttons.MainMenu )
			{
			}
		}

		public void UpdatePlayerOrderDecideButton(TeamOrganizationInfo team)
		{
			Buttons.Decide.isEnabled = team.isChanged;
		}

		IEnumerator CoOperationMenuOpen()
		{
			IsBusy = true;
			// IsBusy is cleared only after the menu's Open finishes.
			yield return operationMenu.Open(null);
			IsBusy = false;
		}
		public void OperationMenuOpen()
		{
			StartCoroutine(CoOperationMenuOpen());
		}
 	}
}
