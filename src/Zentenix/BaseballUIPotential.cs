/*
 * Shows a popup when a batter's or pitcher's potential activates during baseball playback, driven
 * by event messages. Init caches each side's label, team logo and icon sprites by child name and
 * hides both sides, and it must run before any message arrives. On a ShowPotentialUI message, the
 * current at-bat's activation list is scanned into one pending entry per side. Each pending side
 * is then filled and shown, and a tween and sound play once if either side appeared.
 * FieldingBegin, CatchBall and TerminateUI messages all hide both sides.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 才能開花時のUI
	/// </summary>
	public class BaseballUIPotential : BaseballUIMonoBehavior
	{

		/// <summary>
		/// Roots found by name in Init. Each is null when its child is missing, and every show and
		/// hide step checks for that.
		/// </summary>
		GameObject batterRootObject;
		GameObject pitcherRootObject;

		/// <summary>
		/// Pending activation per side. CheckActivePotential sets these, and ShowPotantialUI
		/// consumes them and resets them to null, so one activation is shown once.
		/// </summary>
		BaseballScenePotentialActuatedData batterPotentialData;
		BaseballScenePotentialActuatedData pitcherPotentalData;


		/// <summary>
		/// Cached widgets for one side's popup, filled by InitPotentialParameter from child names.
		/// </summary>
		[SerializeField]
		public class PotentialParameter
		{
			public UILabel	potentialName;
			public UITexture	teamLogo;
			public List<UISprite>	potentialIcon;
		}

		/// <summary>
		/// Each side has its own widget set. They start empty and are only usable after Init fills
		/// them.
		/// </summary>
		PotentialParameter batterPotential = new PotentialParameter();
		PotentialParameter pitcherPotential = new PotentialParameter();


		/// <summary>
		/// Added at runtime in Init. It tweens this object and its children in group 0, forward,
		/// and resets on play so each show restarts from the beginning.
		/// </summary>
		UIPlayTween playTween;


		/// <summary>
		/// Init must come before the handlers are registered so that the roots and widgets exist
		/// when the first message is handled.
		/// </summary>
		protected override void OnStart ()
		{
			Init ();
			messageResponse.Add (BaseballEventMessage.MessageType.ShowPotentialUI, ResponseShowPotentialUI);
			
			messageResponse.Add (BaseballEventMessage.MessageType.FieldingBegin, ResponseFieldingBegin);	// 打者が当たるとき
			messageResponse.Add (BaseballEventMessage.MessageType.CatchBall, ResponseFieldingBegin);		// 捕球で当たるとき
			messageResponse.Add (BaseballEventMessage.MessageType.TerminateUI, ResponseTerminateUI);		// 次の打撃に入る前
			
		}

		void Init ()
		{
			playTween = gameObject.AddComponent<UIPlayTween>();
			playTween.tweenTarget = this.gameObject;
			playTween.tweenGroup = 0;
			playTween.playDirection = AnimationOrTween.Direction.Forward;
			playTween.includeChildren = true;
			playTween.resetOnPlay = true;
	

			// Each root is hidden right after its widgets are cached, so nothing appears until a
			// ShowPotentialUI message shows it.
			batterRootObject = gameObject.FindChild("Potential_Batter", true);
			if (batterRootObject != null)
			{
				InitPotentialParameter(batterRootObject, batterPotential);
				batterRootObject.SetActive(false);
			}
			batterPotentialData = null;
	
			pitcherRootObject = gameObject.FindChild("Potential_Pitcher", true);
			if (pitcherRootObject != null)
			{
				InitPotentialParameter(pitcherRootObject, pitcherPotential);
				pitcherRootObject.SetActive(false);
			}
			pitcherPotentalData = null;
		}


		/// <summary>
		/// A field stays unset when its child or component is missing. The icon list is always
		/// replaced by a new, possibly empty list, and icon slot order follows the child order
		/// under Potential_Icon.
		/// </summary>
		void InitPotentialParameter (GameObject root, PotentialParameter parameter)
		{
			GameObject itemRoot;
			
			itemRoot = root.FindChild("Label_PotentialName", true);
			if (itemRoot != null)
			{
				UILabel label = itemRoot.GetComponent<UILabel>();
				if (label != null)
				{
					parameter.potentialName = label;
				}
			}

			itemRoot = root.FindChild("TeamLogo_Dummy", true);
			if (itemRoot != null)
			{
				UITexture texture = itemRoot.GetComponent<UITexture>();
				if (texture != null)
				{
					parameter.teamLogo = texture;
				}
			}
			
			parameter.potentialIcon = new List<UISprite>();
			
			itemRoot = root.FindChild("Potential_Icon", true);
			if (itemRoot != null)
			{
				foreach (Transform child in itemRoot.transform)
				{
					if (child != null)
					{
						UISprite sprite = child.GetComponent<UISprite>();
						if (sprite != null)
						{
							parameter.potentialIcon.Add (sprite);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns false without touching the UI when no spec exists for potentialId. Otherwise it
		/// sets the logo, the name text and the icons, and returns true.
		/// </summary>
		bool SetPotentialDataToUI (PotentialParameter param, BaseballScenePotentialActuatedData data)
		{
			PotentialInfoSpec potentialSpec = BaseballPotentialSpecProxy.GetPotentialSpec(data.potentialId);
			if (potentialSpec != null)
			{
				BaseballTeamAppearanceData teamData;
				// The visitor side maps to the visitor's appearance data and any other side maps to the home
				// team's.
				if(data.teamSide == ConstBaseballCommon.TeamSide.Visitor) {	//表
					teamData = BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData;
				} else {	//裏
					teamData = BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData;
				}
				param.teamLogo.material = teamData.TeamLogo64Material;	// ロゴ
				
				string potentialName = MonoBehaviourSingleton<TextManager>.Instance.GetText(potentialSpec.TextIdName);
				// The displayed text comes from the PENNANT_GAME_POTENTIAL template, with the
				// potential's localized name and its level substituted as wildcards.
				param.potentialName.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_GAME_POTENTIAL, new Dictionary<TextWildCard, string>
				                                                                       {
					{ TextWildCard.PENNANT_GAME_POTENTIAL_KEYWORD, potentialName },
					{ TextWildCard.LEVEL, data.potentialLv.ToString() }
				});
				
				
				if (param.potentialIcon != null)
				{
					// All slots are hidden first so icons from an earlier activation don't linger.
					// The matching flags are then packed into slots from index 0 without gaps.
					HidePotentialIconAll(param);

					int index = 0;
					// Batter-side roster types (up to Bw5, the last bench batter) fill icon slots in the order 1024,
					// 16, 8, 4, 2, 1. Any other roster type uses 32, 64, 128, 256, 512, 1024. Flag
					// 1024 shows icon_6 on both paths.
					if (data.rosterType <= ConstBaseballCommon.RosterType.Bw5)
					{
						if ((data.effectFlag & 1024) != 0)
						{
							param.potentialIcon[index].gameObject.SetActive (true);
							param.potentialIcon[index].spriteName = "UIparts_potential_icon_6";
							index++;
						}
						if ((data.effectFlag & 16) != 0)
						{
							param.potentialIcon[index].gameObject.SetActive (true);
							param.potentialIcon[index].spriteName = "UIparts_potential_icon_5";
							index++;
						}
						if ((data.effectFlag & 8) != 0)
						{
							param.potentialIcon[index].gameObject.SetActive (true);
							param.potentialIcon[index].spriteName = "UIparts_potential_icon_4";
							index++;
						}
						if ((data.effectFlag & 4) != 0)
						{
							param.potentialIcon[index].gameObject.SetActive (true);
							param.potentialIcon[index].spriteName = "UIparts_potential_icon_3";
							index++;
						}
						if ((data.effectFlag & 2) != 0)
						{
							param.potentialIcon[index].gameObject.SetActive (true);
							param.potentialIcon[index].spriteName = "UIparts_potential_icon_2";
							index++;
						}
						if ((data.effectFlag & 1) != 0)
						{
							param.potentialIcon[index].gameObject.SetActive (true);
							param.potentialIcon[index].spriteName = "UIparts_potential_icon_1";
							index++;
						}
					}
					else
					{
						// This path ignores flags 1 to 16. With effectFlag 1033 (1024+8+1), it
						// shows only icon_6 in slot 0. The batter path would fill slots 0 to 2
						// with icon_6, icon_4 and icon_1.
						if ((data.effectFlag & 32) != 0)
						{
							param.potentialIcon[index].gameObject.SetActive (true);
							param.potentialIcon[index].spriteName = "UIparts_potential_icon_7";
							index++;
						}
						if ((data.effectFlag & 64) != 0)
						{
							param.potentialIcon[index].gameObject.SetActive (true);
							param.potentialIcon[index].spriteName = "UIparts_potential_icon_8";
							index++;
						}
						if ((data.effectFlag & 128) != 0)
						{
							param.potentialIcon[index].gameObject.SetActive (true);
							param.potentialIcon[index].spriteName = "UIparts_potential_icon_9";
							index++;
						}
						if ((data.effectFlag & 256) != 0)
						{
							param.potentialIcon[index].gameObject.SetActive (true);
							param.potentialIcon[index].spriteName = "UIparts_potential_icon_10";
							index++;
						}
						if ((data.effectFlag & 512) != 0)
						{
							param.potentialIcon[index].gameObject.SetActive (true);
							param.potentialIcon[index].spriteName = "UIparts_potential_icon_11";
							index++;
						}
						if ((data.effectFlag & 1024) != 0)
						{
							param.potentialIcon[index].gameObject.SetActive (true);
							param.potentialIcon[index].spriteName = "UIparts_potential_icon_6";
							index++;
						}
					}
				}
				
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Hides every cached icon slot and leaves sprite names as they are. The next fill
		/// overwrites the names of any slot it reactivates.
		/// </summary>
		void HidePotentialIconAll (PotentialParameter param)
		{
			if (param.potentialIcon != null)
			{
				for (int i = 0; i < param.potentialIcon.Count; i++)
				{
					param.potentialIcon[i].gameObject.SetActive (false);
				}
			}
		}
		
		/// <summary>
		/// Classifies the current at-bat's activations into the two pending fields. The scan is
		/// skipped when the list is null or empty. A side with no entry keeps its previous pending
		/// value, which is null after a show.
		/// </summary>
		void CheckActivePotential ()
		{
			BaseballSceneAtBatData atBatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
			if (!atBatData.PotentialActuatedDataList.IsNullOrEmpty())
			{
				foreach (BaseballScenePotentialActuatedData data in atBatData.PotentialActuatedDataList)
				{
					// Roster types below RosterType.Sp (the starting pitcher) are treated as batters and the rest as
					// pitchers. If the list holds several entries for one side, the last one wins.
					if (data.rosterType < ConstBaseballCommon.RosterType.Sp)
					{
						batterPotentialData = data;
					}
					else
					{
						pitcherPotentalData = data;
					}
				}
			}
		}
		
		/// <summary>
		/// The |= makes the animation play if either side was shown. Each pending field is cleared
		/// whether or not its side could be displayed, so a failed lookup is not retried.
		/// </summary>
		void ShowPotantialUI ()
		{
			bool showAnimation = false;
			if (batterPotentialData != null)
			{
				showAnimation = ShowBatterUI (batterPotentialData);
				batterPotentialData = null;
			}
			if (pitcherPotentalData != null)
			{
				showAnimation |= ShowPitcherUI (pitcherPotentalData);
				pitcherPotentalData = null;
			}
			
			// The tween and its sound play once per message, not once per side.
			if (playTween != null && showAnimation)
			{
				playTween.Play(true);
				SeHandler.Instance.Play(1034);
			}
		}
		
		void HidePotentialUI ()
		{
			HideBatterUI ();
			HidePitcherUI ();
		}
		
		/// <summary>
		/// When the spec lookup fails, the root is explicitly hidden, so stale content from an
		/// earlier activation is not left visible.
		/// </summary>
		bool ShowBatterUI (BaseballScenePotentialActuatedData potentialData)
		{
			if (batterRootObject != null && SetPotentialDataToUI (batterPotential, potentialData))
			{
				batterRootObject.SetActive (true);
				return true;
			}
			else if (batterRootObject != null)
			{
				batterRootObject.SetActive (false);
			}
			
			return false;
		}
		
		/// <summary>
		/// Only deactivates the root. Pending data and widget contents are left as they are.
		/// </summary>
		void HideBatterUI ()
		{
			if (batterRootObject != null)
			{
				batterRootObject.SetActive (false);
			}
		}
		
		bool ShowPitcherUI (BaseballScenePotentialActuatedData potentialData)
		{
			if (pitcherRootObject != null && SetPotentialDataToUI (pitcherPotential, potentialData))
			{
				pitcherRootObject.SetActive (true);
				return true;
			}
			else if (pitcherRootObject != null)
			{
				pitcherRootObject.SetActive (false);
			}
			
			return false;
		}
		
		void HidePitcherUI ()
		{
			if (pitcherRootObject != null)
			{
				pitcherRootObject.SetActive (false);
			}
		}

		#region MessageResponse
		/// <summary>
		/// The order matters: CheckActivePotential must fill the pending fields before
		/// ShowPotantialUI consumes them.
		/// </summary>
		void ResponseShowPotentialUI (BaseballEventMessage message)
		{
			CheckActivePotential ();
			ShowPotantialUI ();
		}

		/// <summary>
		/// Shared by both the FieldingBegin and CatchBall messages, so the popup closes at
		/// whichever comes first.
		/// </summary>
		void ResponseFieldingBegin (BaseballEventMessage message)
		{
			HidePotentialUI ();
		}

		/// <summary>
		/// Clears both sides before the next at-bat, even if fielding never began.
		/// </summary>
		void ResponseTerminateUI (BaseballEventMessage message)
		{
			HidePotentialUI ();
		}
		#endregion
	}
}
