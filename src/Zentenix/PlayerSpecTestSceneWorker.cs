/*
 * Builds a card list from the PlayerSpecList asset, with one toggle item in LeftScrollView for
 * each distinct CardId. Selecting an item shows the public fields of that card's PlayerSpec in
 * DetailLabel. Items report selection through PlayerSpecTestListItem.Current.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Zentenix
{
	public class PlayerSpecTestSceneWorker : SceneWorker
	{
		public GameObject ListItem;

		public UIScrollView LeftScrollView;

		public UIScrollView RightScrollView;

		public UILabel DetailLabel;

		public UIScrollContent Content;

		private List<PlayerSpec> playerSpecList;

		private Dictionary<int, PlayerSpec> playerSpecDictionary;

		private void Start()
		{
			bool first = true;
			PlayerSpecList playerSpecList = Resources.Load<PlayerSpecList>("ScriptableObject/PlayerSpecList");
			this.playerSpecList = playerSpecList.list;
			playerSpecDictionary = new Dictionary<int, PlayerSpec>();
			foreach (PlayerSpec item in this.playerSpecList)
			{
				// Duplicate CardIds are skipped, so the first spec with a given id is the one kept
				// and the only one given a list item.
				if (playerSpecDictionary.ContainsKey(item.CardId))
				{
					continue;
				}
				playerSpecDictionary[item.CardId] = item;
				GameObject itemObject = NGUITools.AddChild(LeftScrollView.gameObject, ListItem);
				UILabel label = itemObject.GetComponentInChildren<UILabel>();
				label.text = item.CardId + " : " + item.FullName;
				PlayerSpecTestListItem listItem = itemObject.GetComponent<PlayerSpecTestListItem>();
				listItem.CardId = item.CardId;
				EventDelegate.Set(listItem.onChange, OnChange);
				// The first unique card is switched on and displayed directly, so the detail pane
				// is filled before any click.
				if (first)
				{
					first = false;
					UIToggle toggle = itemObject.GetComponent<UIToggle>();
					toggle.value = true;
					DisplayDetail(item.CardId);
				}
			}
			Content.SortBasedOnScrollMovement();
			LeftScrollView.ResetPosition();
		}

		/// <summary>
		/// Works only while a list item is executing its onChange handlers, because
		/// PlayerSpecTestListItem.Current is null at other times.
		/// </summary>
		public void OnChange()
		{
			DisplayDetail(PlayerSpecTestListItem.Current.CardId);
		}

		private void DisplayDetail(int cardId)
		{
			StringBuilder stringBuilder = new StringBuilder();
			// Throws KeyNotFoundException for an id that Start did not add.
			PlayerSpec playerSpec = playerSpecDictionary[cardId];
			System.Reflection.FieldInfo[] fields = typeof(PlayerSpec).GetFields();
			fields.OrderBy((System.Reflection.FieldInfo field) => field.MetadataToken);
			foreach (System.Reflection.FieldInfo fieldInfo in fields)
			{
				// Each public field of PlayerSpec becomes one "Name : value" line.
				stringBuilder.Append(fieldInfo.Name);
				stringBuilder.Append(" : ");
				stringBuilder.Append(fieldInfo.GetValue(playerSpec).ToString());
				stringBuilder.Append("\n");
			}
			DetailLabel.text = stringBuilder.ToString();
			RightScrollView.ResetPosition();
		}
	}
}
