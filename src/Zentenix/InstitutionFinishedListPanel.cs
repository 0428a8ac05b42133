namespace Zentenix
{
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;
	using Zentenix.ProtocolService;

	/// <summary>
	/// 建設済み施設一覧 and 倉庫の施設一覧: one row (InstitutionFinishedListItem) per facility of the answer to
	/// GetHomeTownFacilities (the menu's Finished button) or GetWarehouseInfomation (its Warehouse button). A row's
	/// tap closes the list and goes to the facility in the town (SelectGotoFacility with its townItemId) or puts it
	/// back from the depot (SelectMoveFacilityToDepot with the row's FacilityItem); Close tells the town the list is
	/// gone (CloseFinishedListPanel or CloseDepotListPanel).
	/// </summary>
	public class InstitutionFinishedListPanel : UIElement, ICueReceiver<HomeTownCue>, ICueReceiver<HomeTownUICue>
	{
		public UIButtonCustom CloseButton;
		public UIGrid Grid;
		public GameObject ListObj;

		private bool isDepot;
		private Cue.CallBackTable<HomeTownCue> callBackTable;
		private Cue.CallBackTable<HomeTownUICue> callBackTableUI;

		void Start()
		{
			AddCueReceiver(Cue.Stream.HomeTown, this);
			AddCueReceiver(Cue.Stream.HomeTownUI, this);
			UIButtonDelegater.DelegateAddAll(OnClick, new UIButton[] { CloseButton });
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			RemoveCueReceiver(this);
		}

		/// <summary>The guard the Finished button leaves on for the list is released once the list is open.</summary>
		void UIEOpenFinished()
		{
			WindowManager.InputGuard(false);
		}

		void OnClick()
		{
			if (UIButton.current == CloseButton)
			{
				SeHandler.Instance.Play(SeHandler.Id.Cancel);
				Close();
				PostCue(new HomeTownUICue(Cue.Category.UI, isDepot ? HomeTownUICue.Id.CloseDepotListPanel : HomeTownUICue.Id.CloseFinishedListPanel));
			}
		}

		public void OnReceivedCue(HomeTownCue cue)
		{
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<HomeTownCue>
				{
					{ HomeTownCue.Id.FinishGetHomeTownFacilitiesList, x => SetViewData(InstitutionFinishedListItem.FacilityItem.GetFacilityItemList(
						((GetHomeTownFacilities.Response)x.parameter).homeTownFacilityLists.SelectMany(l => l.homeTownFacility).ToList()), false) },
				};
			}
			callBackTable.Execute(cue);
		}

		public void OnReceivedCue(HomeTownUICue cue)
		{
			if (callBackTableUI == null)
			{
				callBackTableUI = new Cue.CallBackTable<HomeTownUICue>
				{
					{ HomeTownUICue.Id.OpenDepotListPanel, x => SetViewData(InstitutionFinishedListItem.FacilityItem.GetFacilityItemList(
						((GetWarehouseInfomation.Response)x.parameter).warehouseFacilityLists.SelectMany(l => l.warehouseFacility).ToList()), true) },
				};
			}
			callBackTableUI.Execute(cue);
		}

		void SetViewData(List<InstitutionFinishedListItem.FacilityItem> facilities, bool depot)
		{
			isDepot = depot;
			Grid.gameObject.DestroyChildren();
			foreach (var facility in facilities)
			{
				var item = NGUITools.AddChild(Grid.gameObject, ListObj).GetComponent<InstitutionFinishedListItem>();
				item.SetViewData(facility, MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(facility.facilityId));
				item.SetClickCallBack(OnSelect);
			}
			Grid.Reposition();
			Open();
		}

		void OnSelect(InstitutionFinishedListItem.FacilityItem facility)
		{
			Close();
			if (isDepot)
			{
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectMoveFacilityToDepot).With(facility));
			}
			else
			{
				PostCue(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.SelectGotoFacility).With(facility.townItemId));
			}
		}
	}
}
