/*
 * Shows the player's league name, league sprites and group name, all taken from the
 * ApplicationModel team info rather than from the passed object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;

namespace Zentenix
{
	public class EventPanelIntroductionLeague : EventPanel
	{
		public List<UISprite> LeagueSprites;
		public UILabel LeagueNameLabel;
		public UILabel GroupNameLabel;
		readonly string MountainSpriteName = "Image_Mountain";
		readonly string OceanSpriteName = "Image_Ocean";
		void Start()
		{
		}

		void Update()
		{
		}

		public override void Action(object obj)
		{
			base.Action(obj);
			var leagueNameId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueNameId;
			var spriteName = OceanSpriteName;
			// Ids 1 and 2 use localized names and matching sprites. Any other id shows the raw
			// leagueName and leaves the sprites unchanged.
			if (leagueNameId == 1)
			{
				LeagueNameLabel.text = GetText(TextId.COMM_OCEAN_LEAGUE);
				spriteName = OceanSpriteName;
			}
			else if (leagueNameId == 2)
			{
				LeagueNameLabel.text = GetText(TextId.COMM_MOUNTAIN_LEAGUE);
				spriteName = MountainSpriteName;
			}
			else
			{
				LeagueNameLabel.text = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueName;
			}

			// Other ids skip this block, so the Ocean default in spriteName is not applied to
			// them.
			if (leagueNameId == 1 || leagueNameId == 2)
			{
				foreach (var sprite in LeagueSprites)
				{
					sprite.spriteName = spriteName;
				}
			}

			GroupNameLabel.text = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.groupName;
		}
	}
}
