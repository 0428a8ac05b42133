/*
 * Shows a support center's details: a facility image for its level, level and bonus labels, and
 * one icon per preparation condition in a scroll grid. SetDetails rebuilds all of this each time
 * it is called. The two buttons either only play a cancel sound or send the user home through the
 * scene worker.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class SupportDetailPanel : UIElement
	{
		/// <summary>
		/// Caches the facility prefab singleton, which PutFacilityImage needs, and sets input as
		/// allowed.
		/// </summary>
		private void Start()
		{
			this.FacilityPrefabManager = MonoBehaviourSingleton<FacilityPrefabManager>.Instance;
			EventDelegate.Add(this.CancelButton.onClick, new EventDelegate.Callback(this.OnClick));
			EventDelegate.Add(this.HomeButton.onClick, new EventDelegate.Callback(this.OnClick));
			Basic.AllowInput = true;
		}

		private void OnClick()
		{
			if (UIButton.current == this.CancelButton)
			{
				SeHandler.Instance.Play(SystemSeID.Cancel);
				return;
			}
			if (UIButton.current == this.HomeButton)
			{
				// With no SupportSceneWorker found, only the click sound plays.
				SupportSceneWorker supportSceneWorker = SceneManager.FindWorker<SupportSceneWorker>();
				if (supportSceneWorker != null)
				{
					supportSceneWorker.GoToHomeTown();
				}
				SeHandler.Instance.Play(SystemSeID.Click);
			}
		}

		/// <summary>
		/// Clears the old image and grid icons before adding new ones, so repeated calls do not
		/// stack content. The image is chosen from the spec's level. Conditions with isComplete
		/// equal to 1 get the off state. Other conditions get the value state, plus a checkmark
		/// when ItemRetrieveCheck returns true.
		/// </summary>
		public void SetDetails(global::Zentenix.Define.Support.SupportCenterInfo info)
		{
			UnityExtention.DestroyChildren(this.CenterImage.gameObject);
			this.PutFacilityImage(this.CenterImage.gameObject, 2, info.spec.Level);
			this.CenterLevel.text = GetText(TextId.COMM_PARAMETER_LEVEL) + info.spec.Level;
			this.BuildNum.text = GetText(TextId.COMM_ADDITION) + info.spec.OriginalPlayerTrainingCount;
			this.TicketNum.text = GetText(TextId.COMM_ADDITION) + info.spec.BpIncLimit;
			this.DiscountRate.text = info.spec.SupportCenterDiscount + GetText(TextId.COMM_PERCENT);
			List<Transform> childList = this.ScrollView.GetComponent<UIGrid>().GetChildList();
			foreach (Transform child in childList)
			{
				// Each child is detached before Destroy because Unity destroys objects only at the
				// end of the frame. Without this, Reposition below would still lay out the old
				// icons.
				child.parent = null;
				Object.Destroy(child.gameObject);
			}
			foreach (PreparationCondition preparationCondition in info.progress)
			{
				GameObject iconObject = NGUITools.AddChild(this.ScrollView.gameObject, this.IconItem);
				LevelUpIconValue iconValue = iconObject.GetComponent<LevelUpIconValue>();
				if (preparationCondition.isComplete == 1)
				{
					iconValue.IconValueOff(preparationCondition.conditionId);
				}
				else
				{
					if (LevelUpMainPanel.ItemRetrieveCheck(preparationCondition.conditionId))
					{
						iconValue.CheckmarkSet();
					}
					iconValue.IconValueSet(preparationCondition.conditionId);
				}
			}
			// Lays out the new icons, then scrolls the view back to its start.
			this.ScrollView.GetComponent<UIGrid>().Reposition();
			this.ScrollView.ResetPosition();
		}

		/// <summary>
		/// Looks up the prefab by type and level; a null prefab leaves the parent empty. Otherwise
		/// the sprite found by GetComponentInChildren is set to depth 4. The object is then shifted
		/// by the negated center of its widget bounds, so that center lands on the parent's origin.
		/// </summary>
		private void PutFacilityImage(GameObject parent, int type, int level)
		{
			GameObject prefab = this.FacilityPrefabManager.GetPrefab(type, level);
			if (prefab != null)
			{
				GameObject facilityObject = AddChild(parent, prefab);
				facilityObject.GetComponentInChildren<UISprite>().depth = 4;
				Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(facilityObject.transform);
				facilityObject.transform.localPosition = new Vector3(-bounds.center.x, -bounds.center.y, 0f);
			}
		}

		public UISprite CenterImage;

		public UILabel CenterLevel;

		public UILabel BuildNum;

		public UILabel TicketNum;

		public UILabel DiscountRate;

		public UIScrollView ScrollView;

		public GameObject IconItem;

		public UIButtonCustom HomeButton;

		public UIButtonCustom CancelButton;

		public GameObject SideBarPanel;

		public FacilityPrefabManager FacilityPrefabManager;
	}
}
