/*
 * Shows one team logo in the cross-table header, with a red band for leagueNameId 1, a blue band
 * for 2, and neither band for any other id.
 */
using UnityEngine;
using Zentenix.Define;

namespace Zentenix {
	public class MatchResultTeamLogo : MonoBehaviourExtends {
		
		public GameObject TeamLogoPlace;
		public GameObject RedLeagueColor;
		public GameObject BlueLeagueColor;
		
		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}
		
		public void SetLogo (int teamLogo, int leagueNameId) {
			// The logo is drawn into TeamLogoPlace's widget before the band is chosen.
			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget (TeamLogoPlace.GetComponent<UIWidget>(), teamLogo);
			if (leagueNameId == 1) {
				NGUITools.SetActive (RedLeagueColor, true);
				NGUITools.SetActive (BlueLeagueColor, false);
			} else if (leagueNameId == 2) {
				NGUITools.SetActive (RedLeagueColor, false);
				NGUITools.SetActive (BlueLeagueColor, true);
			} else {
				NGUITools.SetActive (RedLeagueColor, false);
				NGUITools.SetActive (BlueLeagueColor, false);
			}
		}
	}
}
