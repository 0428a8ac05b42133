/*
 * Shows a confirmation window for an automatic team organization result. The constructor wires the
 * Decide and Cancel buttons and caches the Up and Down indicator children under the three "after"
 * labels. Open reads an EntrustedResult and sets a title chosen by entrustedType. It then shows
 * the fielder, pitcher and total strength before and after, coloring and arrow-marking each
 * "after" value by whether it rose, fell or stayed equal. Decide closes with the result, and
 * Cancel closes without it.
 */
using UnityEngine;

namespace Zentenix
{
	public class EntrustedTeamOrganizationConfirmWindow : AppUIWindow
	{
		/// <summary>
		/// Holds the result from the latest Open. It is null when the argument was not an
		/// EntrustedResult, and it is handed back through Close on Decide.
		/// </summary>
		EntrustedTeamOrganizationDefines.EntrustedResult entrustedResult = null;

		GameObject FielderStrengthUp = null;
		GameObject FielderStrengthDown = null;
		GameObject PitcherStrengthUp = null;
		GameObject PitcherStrengthDown = null;
		GameObject TotalStrengthUp = null;
		GameObject TotalStrengthDown = null;

		/// <summary>
		/// Colors for the "after" labels: white when unchanged, red-ish when the value rose, blue
		/// when it fell.
		/// </summary>
		Color StrengthDefaultColor = new Color32(255, 255, 255, 255);
		Color StrengthUpColor = new Color32(255, 95, 95, 255);
		Color StrengthDownColor = new Color32(113, 187, 255, 255);

		/// <summary>コンストラクター</summary>
		public EntrustedTeamOrganizationConfirmWindow( AppUIControl parent, GameObject rootObject )
			: base( parent, rootObject, AppUIWindow.Type.None, true, true )
		{
			// Buttons and indicator objects are looked up once here, so Open only changes text,
			// colors and visibility.
			InitializeUI();
		}

		/// <summary>デストラクター</summary>
		public override void Dispose()
		{
			FinalizeUI();
			base.Dispose();
		}

		/// <summary>UI初期化</summary>
		private void InitializeUI()
		{
			GetButton("Panel_Confirmation/Confirmation/Button_Decide").onClick += OnClickDecide;
			GetButton("Panel_Confirmation/Confirmation/Button_Cancel").onClick += OnClickCancel;

			var FielderLabelObject = GetLabel("Panel_Confirmation/Confirmation/After/Label_Editable_FielderA").gameObject;
			// The Up and Down objects are children of each "after" label; Open shows at most one
			// of each pair.
			FielderStrengthUp = FielderLabelObject.FindChild("Up", true);
			FielderStrengthDown = FielderLabelObject.FindChild("Down", true);
			var PitcherLabelObject = GetLabel("Panel_Confirmation/Confirmation/After/Label_Editable_PitcherA").gameObject;
			PitcherStrengthUp = PitcherLabelObject.FindChild("Up", true);
			PitcherStrengthDown = PitcherLabelObject.FindChild("Down", true);
			var TotalLabelObject = GetLabel("Panel_Confirmation/Confirmation/After/Label_Editable_TotalA").gameObject;
			TotalStrengthUp = TotalLabelObject.FindChild("Up", true);
			TotalStrengthDown = TotalLabelObject.FindChild("Down", true);
		}

		/// <summary>UI終了処理</summary>
		private void FinalizeUI()
		{
		}

		public override void Open(object args)
		{
			// The as cast gives null for any other argument type; the labels then keep their
			// previous contents, but base.Open still runs.
			entrustedResult = args as EntrustedTeamOrganizationDefines.EntrustedResult;
			if (entrustedResult != null)
			{
				switch (entrustedResult.entrustedType )
				{
				case EntrustedTeamOrganizationDefines.EntrustedType.Balance:
					GetLabel("Panel_Confirmation/Confirmation/Label_Editable_Title").Text = GetText(TextId.ORGANIZATION_RECOMMEND_BALANCE);
					break;
				case EntrustedTeamOrganizationDefines.EntrustedType.Strength:
					GetLabel("Panel_Confirmation/Confirmation/Label_Editable_Title").Text = GetText(TextId.ORGANIZATION_RECOMMEND_BATTLEPOINT);
					break;
				case EntrustedTeamOrganizationDefines.EntrustedType.Batting:
					GetLabel("Panel_Confirmation/Confirmation/Label_Editable_Title").Text = GetText(TextId.ORGANIZATION_RECOMMEND_BATTING);
					break;
				case EntrustedTeamOrganizationDefines.EntrustedType.Pitching:
					GetLabel("Panel_Confirmation/Confirmation/Label_Editable_Title").Text = GetText(TextId.ORGANIZATION_RECOMMEND_PITCHING);
					break;
				case EntrustedTeamOrganizationDefines.EntrustedType.Fan:
					GetLabel("Panel_Confirmation/Confirmation/Label_Editable_Title").Text = GetText(TextId.ORGANIZATION_RECOMMEND_FAN);
					break;
				default:
					// Any type without its own case leaves the title empty.
					GetLabel("Panel_Confirmation/Confirmation/Label_Editable_Title").Text = string.Empty;
					break;
				}
				GetLabel("Panel_Confirmation/Confirmation/Before/Label_Editable_FielderB").Text = entrustedResult.fielderPrevStrength.ToString();
				GetLabel("Panel_Confirmation/Confirmation/Before/Label_Editable_PitcherB").Text = entrustedResult.pitcherPrevStrength.ToString();
				// The "before" total is the sum of the two previous strengths; it is not read from
				// the result.
				GetLabel("Panel_Confirmation/Confirmation/Before/Label_Editable_TotalB").Text = (entrustedResult.fielderPrevStrength + entrustedResult.pitcherPrevStrength).ToString();

				// A three-way comparison picks the color. For example, prev 100 and post 120 shows
				// "120" in the up color with the Up arrow visible. Equal values use the default
				// color and hide both arrows.
				if (entrustedResult.fielderPrevStrength < entrustedResult.fielderPostStrength)
				{
					var fielderLabel = GetLabel("Panel_Confirmation/Confirmation/After/Label_Editable_FielderA");
					fielderLabel.Text = entrustedResult.fielderPostStrength.ToString();
					fielderLabel.SetColor(StrengthUpColor);
				}
				else if (entrustedResult.fielderPrevStrength > entrustedResult.fielderPostStrength)
				{
					var fielderLabel = GetLabel("Panel_Confirmation/Confirmation/After/Label_Editable_FielderA");
					fielderLabel.Text = entrustedResult.fielderPostStrength.ToString();
					fielderLabel.SetColor(StrengthDownColor);
				}
				else
				{
					var fielderLabel = GetLabel("Panel_Confirmation/Confirmation/After/Label_Editable_FielderA");
					fielderLabel.Text = entrustedResult.fielderPostStrength.ToString();
					fielderLabel.SetColor(StrengthDefaultColor);
				}

				FielderStrengthUp.SetActive(entrustedResult.fielderPrevStrength < entrustedResult.fielderPostStrength);
				FielderStrengthDown.SetActive(entrustedResult.fielderPrevStrength > entrustedResult.fielderPostStrength);

				if (entrustedResult.pitcherPrevStrength < entrustedResult.pitcherPostStrength)
				{
					var pitcherLabel = GetLabel("Panel_Confirmation/Confirmation/After/Label_Editable_PitcherA");
					pitcherLabel.Text = entrustedResult.pitcherPostStrength.ToString();
					pitcherLabel.SetColor(StrengthUpColor);
				}
				else if (entrustedResult.pitcherPrevStrength > entrustedResult.pitcherPostStrength)
				{
					var pitcherLabel = GetLabel("Panel_Confirmation/Confirmation/After/Label_Editable_PitcherA");
					pitcherLabel.Text = entrustedResult.pitcherPostStrength.ToString();
					pitcherLabel.SetColor(StrengthDownColor);
				}
				else
				{
					var pitcherLabel = GetLabel("Panel_Confirmation/Confirmation/After/Label_Editable_PitcherA");
					pitcherLabel.Text = entrustedResult.pitcherPostStrength.ToString();
					pitcherLabel.SetColor(StrengthDefaultColor);
				}

				PitcherStrengthUp.SetActive (entrustedResult.pitcherPrevStrength < entrustedResult.pitcherPostStrength);
				PitcherStrengthDown.SetActive (entrustedResult.pitcherPrevStrength > entrustedResult.pitcherPostStrength);

				// The totals are compared as sums, so their direction can differ from a part's.
				// For example, fielder +10 and pitcher −20 marks the total as down.
				int before = entrustedResult.fielderPrevStrength + entrustedResult.pitcherPrevStrength;
				int after = entrustedResult.fielderPostStrength + entrustedResult.pitcherPostStrength;

				if (before < after)
				{
					var totalLabel = GetLabel("Panel_Confirmation/Confirmation/After/Label_Editable_TotalA");
					totalLabel.Text = after.ToString();
					totalLabel.SetColor(StrengthUpColor);
				}
				else if (before > after)
				{
					var totalLabel = GetLabel("Panel_Confirmation/Confirmation/After/Label_Editable_TotalA");
					totalLabel.Text = after.ToString();
					totalLabel.SetColor(StrengthDownColor);
				}
				else
				{
					var totalLabel = GetLabel("Panel_Confirmation/Confirmation/After/Label_Editable_TotalA");
					totalLabel.Text = after.ToString();
					totalLabel.SetColor(StrengthDefaultColor);
				}

				TotalStrengthUp.SetActive(before < after);
				TotalStrengthDown.SetActive(before > after);
			}

			// Called after the labels are filled, whether or not a result was given.
			base.Open(args);
		}

		private void OnClickDecide(object sender, object args)
		{
			// Passes the result to Close so the caller can apply it; Cancel below closes with no
			// result.
			Close(entrustedResult);
		}

		private void OnClickCancel(object sender, object args)
		{
			Close();
		}
	}
}
