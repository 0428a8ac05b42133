/*
 * Shows the player's pennant medal balance, SP soul count, exchange period and a scrollable lineup
 * of medal prizes. Open and Refresh both send GetPennantMedalPrizeInfo. ReceiveResponse stores the
 * reply in prizeInfo and UpdateWidget fills the labels and the list from it. After that, Open
 * shows the window, while Refresh posts a medal-count cue instead. While the set of prizes stays
 * the same, the list keeps its item windows across refreshes; otherwise it rebuilds them. Clicking
 * an item passes that prize to the scene manager's trade window.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Zentenix.ProtocolService;
using Param = Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class PennantMedalWindow : AppUIWindow
	{
		/// <summary>
		/// Null when the parent is not a PennantMedalSceneManager; list item clicks are then
		/// ignored.
		/// </summary>
		private PennantMedalSceneManager sceneManager;

		private AppUILabel medalNumber;
		private AppUILabel spSoulNumber;

		private AppUILabel medalExpirationDate;

		private AppUIScrollViewController scrollViewerController;
		private GameObject listItemPrefab;
		/// <summary>
		/// Kept in the same order as sortedPrizeList, so index i here is the window showing
		/// sortedPrizeList[i].
		/// </summary>
		private List<PennantMedalItemWindow> listItemList = new List<PennantMedalItemWindow>();
		private GameObject scrollView;
		private AppUIButton platinumButton;
		private AppUIButton closeButton;
		private AppUIButton infoButton;

		private GetPennantMedalPrizeInfo.Response prizeInfo;
		/// <summary>
		/// Display order of all prizes, normal and special together;
		/// CreateSortedPennantMedalPrizeList rebuilds it and UpdateSortedPennantMedalPrizeList
		/// refreshes it in place.
		/// </summary>
		private List<Param.MedalPrize> sortedPrizeList = new List<Param.MedalPrize>();
		/// <summary>
		/// Prize IDs taken from the special list; an item is drawn as special when its ID appears
		/// here.
		/// </summary>
		private List<int> specialPrizeIdList = new List<int>();

		public PennantMedalWindow(AppUIControl parent, GameObject go, AppUIWindow.Type type = AppUIWindow.Type.None) : base(parent, go, AppUIWindow.Type.None, true, true)
		{
			sceneManager=parent as PennantMedalSceneManager;
			InitializeUI();
		}
		/// <summary>
		/// The window is not shown yet; base.Open runs from the response handler once the data has
		/// arrived and the widgets are filled.
		/// </summary>
		public override void Open()
		{
			var request = new GetPennantMedalPrizeInfo();
			request.onReceiveResponse += OnReceiveResponseWithWindowOpen;
			ProtocolManager.Request(request);
		}
		/// <summary>
		/// Fetches the same data for a window that is already open; its response updates the
		/// widgets without opening the window again.
		/// </summary>
		public void Refresh()
		{
			var request = new GetPennantMedalPrizeInfo();
			request.onReceiveResponse += OnReceiveResponse;
			ProtocolManager.Request(request);
		}
		public override void Close(object arg = null)
		{
			base.Close (arg);
		}
		public override void Update (float elapsedTime)
		{
			base.Update (elapsedTime);
		}
		public override void Dispose ()
		{
			FinalizeUI ();
			base.Dispose();
		}

		void InitializeUI()
		{
			medalNumber = GetLabel("Panel_PennantMedal/Header/Medal/Label_Title");
			medalExpirationDate = GetLabel("Panel_PennantMedal/Label_Term");

			spSoulNumber = GetLabel("Panel_PennantMedal/Header/SPSoul/Label_Title");

			scrollView = gameObject.FindChild("Scroll View");
			if(scrollView!=null)
			{
				scrollViewerController = new AppUIScrollViewController(scrollView);
			}

			listItemPrefab = ParentScene.GetPrefabObject("PennantMedalLineupList");

			platinumButton = GetButton("Panel_PennantMedal/Button_Platinum_Member");
			if(platinumButton!=null)
			{
				platinumButton.onClick += OnClickPlatinumButton;
			}

			closeButton = GetButton("Panel_PennantMedal/Button_Close");
			if(closeButton!=null)
			{
				closeButton.onClick += OnClickCloseButton;
			}

			infoButton = GetButton("Panel_PennantMedal/Button_Web");
			if(infoButton!=null)
			{
				infoButton.onClick += OnClickInfoButton;
			}
		}

		void FinalizeUI()
		{
			if(scrollViewerController!=null)
			{
				scrollViewerController.Dispose();
			}
			scrollViewerController = null;
		}

		void UpdateWidget()
		{
			// The exchange period comes from the shared application model, not from the prize
			// response; when that model is missing, the label shows its template with an empty
			// date.
			var modelPennantMedalInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.pennantMedalInfo;
			if(modelPennantMedalInfo != null)
			{
				SetMedalExpirationDate(modelPennantMedalInfo.endDate);
			}
			else
			{
				SetMedalExpirationDate("");
			}

			if(prizeInfo != null)
			{
				SetPennantMedalNum(prizeInfo.medalNum);
				SetSpSoulNum(prizeInfo.spSoulNum);

				UpdateItemList(prizeInfo.normalMedalPrizes,prizeInfo.specialMedalPrizes);
			}

			// The platinum membership button is clickable only while the user's isPlatinum flag is
			// 0.
			if(MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.isPlatinum == 0)
			{
				platinumButton.Enabled = true;
			}
			else
			{
				platinumButton.Enabled = false;
			}
		}

		void SetPennantMedalNum(int num)
		{
			if(medalNumber != null)
			{
				// TextManager puts the number into the wildcard slot of the localized template;
				// the two setters below work the same way.
				medalNumber.Text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_MEDAL_NUM,new Dictionary<TextWildCard, string> () {
					{ TextWildCard.PennantMedalNum, num.ToString () }
				});
			}
		}

		void SetSpSoulNum(int num)
		{
			if(spSoulNumber != null)
			{
				spSoulNumber.Text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.MAIN_EXCHANGES_SP_SOUL_POSSESION_COUNT,new Dictionary<TextWildCard, string> () {
					{ TextWildCard.PennantSpSoulNum, num.ToString () }
				});
			}
		}
		void SetMedalExpirationDate(string date)
		{
			if(medalExpirationDate != null)
			{
				medalExpirationDate.Text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.MAIN_PENNANT_MEDAL_EXCHANGES_PERIOD,new Dictionary<TextWildCard, string> () {
					{ TextWildCard.PennantMedalTerm, date }
				});
			}
		}

		void UpdateItemList(List<Param.MedalPrize> prizeList,List<Param.MedalPrize> specialPrizeList)
		{
			// The sorted list always holds every prize from both inputs, so after a rebuild
			// listItemList.Count equals this total.
			int medalListCount = prizeList.Count + specialPrizeList.Count;
			// Fast path: when the count matches and every prize ID shown before is still present,
			// the existing windows are updated in their current order. The && skips the ID check
			// when the counts differ. The order is not recomputed here, so a prize whose
			// exchangeableNum drops to 0 keeps its slot until a rebuild.
			if(medalListCount == listItemList.Count && UpdateSortedPennantMedalPrizeList(prizeList,specialPrizeList) == true)
			{
				int listItemListIndex = 0;
				for(int i = 0 ; i < sortedPrizeList.Count ; i++)
				{
					PennantMedalItemWindow medalItemWindow = listItemList[listItemListIndex];
					if(medalItemWindow!=null)
					{
						medalItemWindow.UpdateWidgets(sortedPrizeList[i],specialPrizeIdList.Contains(sortedPrizeList[i].prizeId));
					}
					listItemListIndex++;
				}
			}
			else
			{
				// Full rebuild: drop the old windows and scroll contents, recompute the order,
				// then create one prefab instance per prize.
				listItemList.Clear();
				scrollViewerController.RemoveAll();

				// フォーマット生成
				CreateSortedPennantMedalPrizeList(prizeList,specialPrizeList);

				for(int i = 0; i < sortedPrizeList.Count ; i++)
				{
					var item = MonoBehaviour.Instantiate(listItemPrefab) as GameObject;
					item.transform.SetParent(scrollView.transform, false);
					// Each item gets its own x position, so the position-based sort of
					// UIWrapContent below keeps the list order.
					item.transform.localPosition = new Vector3(1 * i, 0, 0);
					var itemWindow = item.AddComponent<PennantMedalItemWindow>();
					itemWindow.InitializeUI(sceneManager.miniCardPrefab,sortedPrizeList[i], specialPrizeIdList.Contains(sortedPrizeList[i].prizeId));
					itemWindow.onClick += OnClickListItem;
					item.SetActive(true);

					listItemList.Add(itemWindow);
				}
				UIWrapContent uiWrapContent = scrollView.GetComponent<UIWrapContent>();
				if(uiWrapContent != null)
				{
					uiWrapContent.SortBasedOnScrollMovement();
					uiWrapContent.WrapContent();
				}
				scrollViewerController.Open(false);
			}
		}

		void OnClickListItem (Param.MedalPrize args)
		{
			if(sceneManager!=null)
			{
				// The trade window receives the whole response as well as the clicked prize.
				sceneManager.OnOpenTradeWindow(prizeInfo,args);
			}
		}

		/// <summary>
		/// Example: exchangeable prizes with sortOrder 3 and 1, plus an exhausted prize with
		/// sortOrder 0, give the order 1, 3, 0. Exhausted prizes (exchangeableNum 0) always come
		/// after exchangeable ones, whatever their sortOrder.
		/// </summary>
		void CreateSortedPennantMedalPrizeList(List<Param.MedalPrize> prizeList,List<Param.MedalPrize> specialPrizeList)
		{
			specialPrizeIdList = new List<int>();
			for(int i = 0 ; i < specialPrizeList.Count ; i++)
			{
				specialPrizeIdList.Add(specialPrizeList[i].prizeId);
			}

			sortedPrizeList =  new List<Param.MedalPrize>();
			sortedPrizeList.AddRange(prizeList.Where(x=> x.exchangeableNum != 0).ToList<Param.MedalPrize>());
			sortedPrizeList.AddRange(specialPrizeList.Where(x=> x.exchangeableNum != 0).ToList<Param.MedalPrize>());
			// Sorts by ascending sortOrder; List.Sort is unstable, so prizes with equal sortOrder
			// have no fixed relative order.
			sortedPrizeList.Sort(
				(Param.MedalPrize a ,Param.MedalPrize b)
				=>
				{
					return a.sortOrder - b.sortOrder;
				}
			);
			var tmpSortedPrizeList =  new List<Param.MedalPrize>();
			tmpSortedPrizeList.AddRange(prizeList.Where(x=> x.exchangeableNum == 0).ToList<Param.MedalPrize>());
			tmpSortedPrizeList.AddRange(specialPrizeList.Where(x=> x.exchangeableNum == 0).ToList<Param.MedalPrize>());
			tmpSortedPrizeList.Sort(
				(Param.MedalPrize a ,Param.MedalPrize b)
				=>
				{
					return a.sortOrder - b.sortOrder;
				}
			);

			sortedPrizeList.AddRange(tmpSortedPrizeList);

			// With more than five prizes the first one moves to the end, e.g. A,B,C,D,E,F becomes
			// B,C,D,E,F,A; five or fewer stay as sorted.
			if(sortedPrizeList.Count >5 )
			{
				var movePrize = sortedPrizeList[0];
				sortedPrizeList.RemoveAt(0);
				sortedPrizeList.Add(movePrize);
			}
		}
		/// <summary>
		/// Rebinds each shown slot to the prize object with the same ID in the new response,
		/// keeping the old order. If the same ID appears more than once, the first match in
		/// normal-then-special order wins.
		/// </summary>
		bool UpdateSortedPennantMedalPrizeList(List<Param.MedalPrize> prizeList,List<Param.MedalPrize> specialPrizeList)
		{
			List<Param.MedalPrize> baseList = new List<Param.MedalPrize>();
			baseList.AddRange(prizeList);
			baseList.AddRange(specialPrizeList);

			List<Param.MedalPrize> newSortedPrizeList = new List<Param.MedalPrize>();

			for(int i = 0 ; i < sortedPrizeList.Count ; i++)
			{
				var foundPrize = baseList.FirstOrDefault(x=>x.prizeId == sortedPrizeList[i].prizeId);
				if(foundPrize != null)
				{
					newSortedPrizeList.Add(foundPrize);
				}
				else
				{
					return false; // IDの並び順を維持できないので、リストの再生成
				}
			}
			// Replaced only when every ID matched; an early false leaves the previous list for the
			// rebuild to overwrite.
			sortedPrizeList = newSortedPrizeList;
			return true;
		}

		void OnClickPlatinumButton(object sender, object args)
		{
			// Closes the window with ScenePattern.Shop as the close argument instead of null.
			Close(ScenePattern.Shop);
		}
		void OnClickCloseButton(object sender, object args)
		{
			Close();
		}
		void OnClickInfoButton(object sender, object args)
		{
			WebViewHelper.Open(Define.UnifiedUrl.Id.PENNANT_EXCHANGE);
		}

		void OnReceiveResponseWithWindowOpen(ProtocolServiceBase res)
		{
			ReceiveResponse(res,true);
		}

		void OnReceiveResponse(ProtocolServiceBase res)
		{
			ReceiveResponse(res,false);
		}

		/// <summary>
		/// Status 0 means success; any other status shows the matching error dialog, and its button
		/// closes the window, so a failed Open never shows it.
		/// </summary>
		void ReceiveResponse(ProtocolServiceBase s,bool windowOpen)
		{
			prizeInfo = s.responseObject as GetPennantMedalPrizeInfo.Response;
			if (prizeInfo.status == 0)
			{
				// Widgets are filled before base.Open, so the window appears with its data already
				// in place.
				UpdateWidget();

				if(windowOpen)
				{
					base.Open();
				}
				else
				{
					// メダルの枚数更新CueをPost
					MonoBehaviourSingleton<CueManager>.Instance.Post(
						new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.UpdatePennantMedalNum).With(prizeInfo.medalNum)
					);
				}
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)prizeInfo.status ,(SystemDialogManager.Button button) =>
				{
					Close();
				});
			}
		}
	}
}
