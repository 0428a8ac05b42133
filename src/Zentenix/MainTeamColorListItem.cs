/*
 * Fills one team-color list row from a TeamColorListItemProperty. The base row looks up the
 * team-color spec by the info's number, shows or hides the new badge, and sets the category sprite
 * and the color name. The select row calls the base first, then fetches the same spec again to set
 * the category color, the category label and the explanation text. When Info is null, both only
 * store the property.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Zentenix
{
	public class MainTeamColorListItem : MonoBehaviourExtends
	{
		/// <summary>
		/// Has no Staff entry, so a Staff spec reaching this base SetData gets no category
		/// icon.
		/// </summary>
		readonly Dictionary<Define.TeamColor.Category,string> teamColorCategorySpriteName = new Dictionary<Define.TeamColor.Category, string>{
            {Define.TeamColor.Category.Common,"UIParts_icon_teamcolor_common"},
            {Define.TeamColor.Category.Fielder,"UIParts_icon_teamcolor_fielder"},
            {Define.TeamColor.Category.Pitcher,"UIParts_icon_teamcolor_pitcher"}
		};
		/// <summary>
		/// Serializable group whose widget references are set on the component, not in code.
		/// </summary>
		public MainTeamColorListItem.WidgetGroup widgets;
		
		public TeamColorListItemProperty Property;
		
		public virtual void SetData(TeamColorListItemProperty property)
		{
			// Stored before the null check, so Property holds the argument even when its Info is
			// null and nothing else is drawn.
			Property = property;
			if(property.Info != null)
			{
				var teamColorSpec = ApplicationModel.Instance.GetTeamColorSpec( property.Info.teamColorNo );
				// Any nonzero isNew shows the badge, and zero hides it, so a reused row never
				// keeps a stale badge.
				if(property.Info.isNew != 0)
					NGUITools.SetActive(widgets.newIcon,true);
				else
					NGUITools.SetActive(widgets.newIcon,false);
				// The spec's Category is cast to the enum; a value with no key here leaves the
				// icon without a sprite.
				string categorySpriteName;
				teamColorCategorySpriteName.TryGetValue((Define.TeamColor.Category)teamColorSpec.Category, out categorySpriteName);
				widgets.categoryIcon.spriteName = categorySpriteName;
				widgets.teamColorName.Set(teamColorSpec.Name);
			}
		}

        /// <summary>
        /// Serializable so Unity saves this nested group's fields with the component.
        /// </summary>
        [Serializable]
		public class WidgetGroup
		{
			public UIToggle selectToggle;
			public UISprite checkMark;
			public GameObject newIcon;
			public UISprite categoryIcon;
			public PropertyReference categoryName;
			/// <summary>
			/// A plain value field, written by SelectTeamColorListItem.SetData and not applied to
			/// any widget in this file.
			/// </summary>
			public Color32 categoryColor;
			public PropertyReference teamColorName;
			public PropertyReference explanation;
		}
	}

	public class SelectTeamColorListItem : MainTeamColorListItem
	{
		readonly Dictionary<Define.TeamColor.Category, Color32> teamColorCategoryColor = new Dictionary<Define.TeamColor.Category, Color32>{
            {Define.TeamColor.Category.Common,new Color32(0x4C,0x9B,0x65,0xFF)},
            {Define.TeamColor.Category.Fielder,new Color32(0x31,0x59,0x90,0xFF)},
            {Define.TeamColor.Category.Pitcher,new Color32(0xd6,0x56,0x56,0xFF)},
            {Define.TeamColor.Category.Staff,new Color32(0xAE,0x8B,0x0E,0xFF)}
		};

        readonly Dictionary<Define.TeamColor.Category, string> teamColorCategoryName = new Dictionary<Define.TeamColor.Category, string>{
            {Define.TeamColor.Category.Common,"共通"},
            {Define.TeamColor.Category.Fielder,"野手"},
            {Define.TeamColor.Category.Pitcher,"投手"},
            {Define.TeamColor.Category.Staff,"監督"}
        };

        public override void SetData(TeamColorListItemProperty property)
		{
			// The base call runs first and does the icon lookup, so a Staff spec gets no icon
			// there before this map is used.
			base.SetData(property);

			if(property.Info != null)
			{
				// Looked up again by teamColorNo, because the base call keeps its spec local.
				var teamColorSpec = ApplicationModel.Instance.GetTeamColorSpec( property.Info.teamColorNo );
				// Uses the indexer, unlike the base's TryGetValue, so a Category outside these
				// four keys throws KeyNotFoundException here instead of leaving a blank value.
				widgets.categoryColor = teamColorCategoryColor[(Define.TeamColor.Category)teamColorSpec.Category];
                widgets.categoryName.Set(teamColorCategoryName[(Define.TeamColor.Category)teamColorSpec.Category]);
                widgets.explanation.Set(teamColorSpec.Text);
			}
		}
	}
}
