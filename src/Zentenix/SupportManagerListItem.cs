/*
 * Fills one list row for a manager card. An unowned card shows an empty label, and an owned card
 * shows a mini card with status flags. Every row shows the team logo and the fielder and pitcher
 * counts, with starting counts in brackets.
 */
namespace Zentenix
{
	using Zentenix.Define.Manager;

	public class SupportManagerListItem : ManagerDetailValues
	{
		private readonly int noHas = 0;

		/// <summary>
		/// Sets the manager data.
		/// </summary>
		/// <param name="card">Card.</param>
		public void SetManagerData(ManagerCard card)
		{
			info = card;

			// For an unowned card SetUpChangeStatus is skipped, so Clickable keeps its earlier
			// value.
			if (card.info.hasFlag == noHas) {
				emptyLabel.gameObject.SetActive(true);
				miniCard.gameObject.SetActive(false);
			} else {
				emptyLabel.gameObject.SetActive(false);
				miniCard.gameObject.SetActive(true);
				SetUpChangeStatus(card);
				miniCard.SetManagerInfo(card, false);
			}

			// TeamNumber indexes BelongTeamName directly and must be within its range.
			teamLogo.spriteName = ManagerDefines.BelongTeamName[card.spec.TeamNumber];
			fielderTotal.text = card.info.fielderNum.ToString();
			fielderStartingMember.text = "(" + card.info.startingFielderNum.ToString() + ")";
			pitcherTotal.text = card.info.pitcherNum.ToString();
			pitcherStartingMember.text = "(" + card.info.startingPitcherNum.ToString() + ")";
		}

		// 転職
		private void SetUpChangeStatus(ManagerCard card)
		{
			Clickable = true;

			// Rarity is checked first, so a rarity-5 card with remaining 0 gets only Exempt.
			// Either flag makes the row not clickable.
			if (card.info.rarity >= 5) {
				miniCard.Param.Status.Exempt = true;
				Clickable = false;
			} else if (card.info.remaining <= 0) {
				miniCard.Param.Status.StudyAbroadConstractShortage = true;
				Clickable = false;
			}

			EnableDragScroll(false);
		}
	}
}
