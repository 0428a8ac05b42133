/*
 * Draws one player's six basic parameters as either rank icons or numeric values, and switches
 * between two child areas to show one or the other. SetProperty stores the property and its
 * parameter collection, then UpdateParameter shows the area that matches the display mode. It
 * fills every column and the total in both areas, so a later mode change only has to toggle areas
 * and redraw. Awake gathers the total labels. ChangeDisplayMode and OnValidate redraw only while a
 * property is held, and Clear drops it.
 */
namespace Zentenix
{
	using UnityEngine;
	using System.Collections.Generic;

	public class PlayerParameterDrawer : MonoBehaviourExtends
	{
		public GameObject IconArea;
		public GameObject ValueArea;
		public bool IsDisplayValue;

		public List<UISprite> IconSprites = new List<UISprite>();
		public List<UILabel> ValueLabels = new List<UILabel>();
		public PlayerListItemProperty.ParameterCollection Param;
		PlayerListItemProperty property;

		List<UILabel> totalPowerLabel = new List<UILabel>();

		SelectPlayerListPanel.ItemDisplayMode itemDisplayMode;

		/// <summary>
		/// The label colour is looked up with the raw parameter value as the key, against the
		/// thresholds 0, 700, 800 and 1000.
		/// </summary>
		readonly RankSelector<int, Color32> rankColorSelector =
			new RankSelector<int, Color32>{
				{    0, new Color32(255, 255, 255, 255) },	// F
				{  700, new Color32(255, 241,  22, 255) },	// B
				{  800, new Color32(255, 189,  75, 255) },	// A
				{ 1000, new Color32(255,  80,  80, 255) },	// S 
			};

		/// <summary>
		/// The icon sprite is looked up with the rank from GetBasicParamerterRank, not the raw
		/// value. Its keys run from 3 to 12.
		/// </summary>
		readonly RankSelector<int, string> rankSpriteSelector =
			new RankSelector<int, string>{
				{  3, "UIParts_icon_parameter_E" },			// F
				{  4, "UIParts_icon_parameter_D" },			// E
				{  5, "UIParts_icon_parameter_C" },			// D
				{  6, "UIParts_icon_parameter_B" },			// C
				{  7, "UIParts_icon_parameter_A" },			// B
				{  8, "UIParts_icon_parameter_S" },			// A
				{  9, "UIParts_icon_parameter_SS"},			// S
				{ 10, "UIParts_icon_parameter_SSPlus" },	// SS
				{ 11, "UIParts_icon_parameter_SR" },	// SR
				{ 12, "UIParts_icon_parameter_SRPlus" },	// SRPlus
			};

		/// <summary>
		/// The inspector flag picks the starting mode. Each area may hold a total label with the
		/// same name. Every one found is kept, so SetTotalPower writes the total into both areas,
		/// whichever of them is visible.
		/// </summary>
		void Awake()
		{
			itemDisplayMode = IsDisplayValue
				? SelectPlayerListPanel.ItemDisplayMode.ParameterValue
				: SelectPlayerListPanel.ItemDisplayMode.ParameterRank;

			if (IconArea != null)
			{
				GameObject totalPowerObj = IconArea.FindChild("Label_Total_Strength_Value");
				if (totalPowerObj != null)
				{
					totalPowerLabel.Add(totalPowerObj.GetComponent<UILabel>());
				}
			}
			if (ValueArea != null)
			{
				GameObject totalPowerObj = ValueArea.FindChild("Label_Total_Strength_Value");
				if (totalPowerObj != null)
				{
					totalPowerLabel.Add(totalPowerObj.GetComponent<UILabel>());
				}
			}
		}

		void OnValidate()
		{
			// Editor redraws after inspector edits are skipped for objects hidden in the
			// hierarchy, and happen only once a property has been given.
			if (this.hideFlags == HideFlags.HideInHierarchy)
			{
				return;
			}

			if (property != null)
			{
				UpdateParameter();
			}
		}

		public void SetProperty(PlayerListItemProperty prop)
		{
			property = prop;
			// Param is read from the property once, here. UpdateParameter reads Param, so Param
			// has to be set before the redraw.
			Param = property.Param;

			UpdateParameter();
		}

		public void ChangeDisplayMode(bool isDisplayValue)
		{
			itemDisplayMode =
				isDisplayValue
				? SelectPlayerListPanel.ItemDisplayMode.ParameterValue
				: SelectPlayerListPanel.ItemDisplayMode.ParameterRank;

			// With no property held (before SetProperty or after Clear), only the mode is stored,
			// and the next SetProperty draws with it.
			if (property == null)
			{
				return;
			}

			UpdateParameter();
		}

		public void ChangeDisplayMode(SelectPlayerListPanel.ItemDisplayMode displayMode)
		{
			itemDisplayMode = displayMode;

			if (property == null)
			{
				return;
			}

			UpdateParameter();
		}

		/// <summary>
		/// Param must be set before this runs, and IconSprites and ValueLabels each need at least
		/// six entries. An area is active only when the mode matches it.
		/// </summary>
		public void UpdateParameter()
		{
			if (IconArea)
			{
				NGUITools.SetActive(
					IconArea,
					itemDisplayMode == SelectPlayerListPanel.ItemDisplayMode.ParameterRank);
			}
			if (ValueArea)
			{
				NGUITools.SetActive(
					ValueArea,
					itemDisplayMode == SelectPlayerListPanel.ItemDisplayMode.ParameterValue);
			}

			if (Param.IsBatter)
			{
				SetColumn(0, Param.Batter.NiceHit);
				SetColumn(1, Param.Batter.LongHit);
				SetColumn(2, Param.Batter.Running);
				SetColumn(3, Param.Batter.Bunt);
				SetColumn(4, Param.Batter.Defense);
				SetColumn(5, Param.Batter.Spirit);

				// The total is the plain sum of the six values. For example,
				// 500+600+400+300+450+350 gives 2600.
				int totalPower = Param.Batter.NiceHit + Param.Batter.LongHit
					+ Param.Batter.Running + Param.Batter.Bunt + Param.Batter.Defense + Param.Batter.Spirit;
				SetTotalPower(totalPower);
			}
			else
			{
				SetColumn(0, Param.Pitcher.BallSpeed);
				SetColumn(1, Param.Pitcher.BallPower);
				SetColumn(2, Param.Pitcher.BallControl);
				SetColumn(3, Param.Pitcher.BreakingBall);
				SetColumn(4, Param.Pitcher.Physical);
				SetColumn(5, Param.Pitcher.Spirit);

				int totalPower = Param.Pitcher.BallSpeed + Param.Pitcher.BallPower + Param.Pitcher.BallControl
					+ Param.Pitcher.BreakingBall + Param.Pitcher.Physical + Param.Pitcher.Spirit;
				SetTotalPower(totalPower);
			}
		}

		private void SetColumn(int index, int value)
		{
			// The icon and the label are both written whatever the mode, so switching modes later
			// shows current data without a recompute.
			int rank = Define.Player.CardDefines.GetBasicParamerterRank(value);
			IconSprites[index].spriteName = rankSpriteSelector.Rank(rank);
			ValueLabels[index].text = value.ToString();
			ValueLabels[index].color = rankColorSelector.Rank(value);
		}

		private void SetTotalPower(int totalPower)
		{
			foreach (var label in totalPowerLabel)
			{
				if (label != null)
				{
					label.text = totalPower.ToString();
				}
			}
		}

		public void Clear()
		{
			if (IconArea)
			{
				NGUITools.SetActive(IconArea, false);
			}
			if (ValueArea)
			{
				NGUITools.SetActive(ValueArea, false);
			}

			// Param is kept, but with property null, ChangeDisplayMode and OnValidate stop
			// redrawing until SetProperty is called again.
			property = null;
		}

	}
}
