/*
 * Shows one team in the not-yet-played team list as a logo plus a won or empty star. Start resets
 * the stars to empty; if SetNpbTeam runs before Start on the same object, Start overwrites its
 * star state. SetNpbTeam looks up the team spec, maps its PetmarkId to a logo sprite and toggles
 * the stars. SelectTeamNumber hands back the stored number.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// プロ野球未対決チーム一覧でのチーム単位での表示
	/// </summary>
	public class NPBTeamMatchTeam : MonoBehaviourExtends
	{

		/// <summary>
		/// UIコンポーネント
		/// </summary>
		public UISprite TeamLogoSprite;
		public int TeamNumber;
		public GameObject WinningStar;
		public GameObject EmptyStar;

		//-----------------------------------------------------------
		// MonoBehaviourメソッド
		//-----------------------------------------------------------

		// Use this for initialization
		void Start()
		{
			NGUITools.SetActive(WinningStar, false);
			NGUITools.SetActive(EmptyStar, true);
		}

		// Update is called once per frame
		void Update()
		{
		}

		public void SetNpbTeam(int teamNumber, bool Winning)
		{
			ExciteMatchNpcTeamSpec npcTeamSpec = ApplicationModel.Instance.GetExciteMatchNpcTeamSpecList(teamNumber);
			if (npcTeamSpec == null)
			{
				// A missing spec leaves the logo, stars and TeamNumber as they were.
				return;
			}

			// PetMarkIdで紐づいている弱点相性の犬を相手のチームロゴとする(２戦以降)
			TeamLogoSprite.spriteName = NPBTeamMatchPanel.NPBTeamSpriteDictionary[npcTeamSpec.PetmarkId];
			// Exactly one star is active: WinningStar when won, EmptyStar otherwise.
			NGUITools.SetActive(WinningStar, Winning);
			NGUITools.SetActive(EmptyStar, !Winning);

			// Set last, so it changes only after a successful lookup.
			TeamNumber = teamNumber;
		}

		public void SelectTeamNumber(out int num)
		{
			// Returns whatever was last stored, or the serialized field value if SetNpbTeam has
			// not succeeded.
			num = TeamNumber;
		}

	}
}
