/*
 * Shows one facility entry in a build list and turns pointer input on it into cues. SetViewData
 * looks up the building spec and fills in the name, size, count or depot level, lock, condition
 * marquee and NEW banner. It also loads the facility model into InstParent asynchronously, with a
 * progress icon shown until the model arrives. OnClick and OnDrag post UI cues. DragBuilding,
 * IsSelectedBuilding and IsBuildingOutList read the pointer in this item's local space through
 * GetMouseLocalPos, which needs the camera that Start caches. ChangeBoundsAction starts or stops a
 * ping-pong tween on the model and snaps it back to the item.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using Zentenix.HomeTown;
using Zentenix;

namespace Zentenix {
	public class InstitutionListItem : UIElement {

		const float HOLD_WAIT_TIME = 0.4f;

		/// <summary>
		/// Says which side of the background sprite the pointer has left by; Left is also returned
		/// when no other test matches, including when the pointer is inside.
		/// </summary>
		enum BuildingOutListPattern
		{
			Top,
			Left,
			Right,
			Bottom,
		}	

		public UILabel			Size;				//	拡張レベル
		public GameObject		InstParent;			//	モデリング親
		public GameObject		Lock;				//	ロック中
		public GameObject		Level;				//	施設のレベル
		public GameObject		Number;				//	設置可能な最大数
		public UILabel			Name;				//	施設名
		public GameObject 		backGroud;			//	背景
		public UIMarquee		marquee;			//	マスキング情報が出るよう
	
		public FacilityList		facilityList;		//	施設情表示データ

		float 		holdTime;
		Vector3		holdPos;
		/// <summary>
		/// Footprint in grid cells, taken from spec.Length and spec.Width, used by the hit box in
		/// IsSelectedBuilding; both stay 1 until SetViewData reaches a valid spec.
		/// </summary>
		private int buildingWidth = 1;
		private int buildingHeight = 1;		
		WindowManager widnow;
		Camera uiLayerCamera;
		Vector3 InstImgPos;
		private GameObject instGameObj;
		private GameObject newBanner;					// 新商品NEWバナー
		readonly string NEW_BANNER_OBJECT_NAME = "Icon_New";
		/// <summary>
		/// Latch so DragBuilding posts its build cues only once per SetViewData.
		/// </summary>
		private bool IsBuildingOutedList = false;

		void Start () 
		{
			// GetMouseLocalPos depends on this camera, so pointer methods need Start to have run.
			widnow = MonoBehaviourSingleton<WindowManager>.Instance;
			uiLayerCamera = widnow.CameraUi;
		}

		void Update () {
		}

		/// <summary>
		/// 表示するデータをセットする
		/// </summary>
		/// <param name="data"></param>
		/// <param name="isDepot"></param>
		/// <returns></returns>
		public bool SetViewData( FacilityList data, bool isDepot = false )
		{

			// Clears the latch so a reused item can post drag cues again.
			IsBuildingOutedList = false;

			TownInstitutionSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec(data.facilityId);
			facilityList = data;
			newBanner = UnityExtention.FindChild(gameObject, NEW_BANNER_OBJECT_NAME, true);
			// On false, facilityList and newBanner are already set, but no model is loaded and the
			// labels keep their old text.
			if(spec == null)
			{
				return false;
			}

			// The progress icon stays under InstParent until the load callback destroys it.
			var prog = AddChild(InstParent, MonoBehaviourSingleton<ProgressHelper>.Instance.ProgressMiniIcon);
			MonoBehaviourSingleton<FacilityPrefabManager>.Instance.LoadFacilityObject(
				data.facilityId,
				(f_id, go) =>
				{
					// Ignores a callback that returns a model for a different facility id.
					if (data.facilityId != f_id) {
						return;
					}

					if (go == null)
					{
						go = MonoBehaviourSingleton<FacilityPrefabManager>.Instance.GetPrefab("ht_01");//EMP
					}
					instGameObj = AddChild(InstParent, go);
					if (BuildingUtility.IsEffectFacility(spec.Model))
					{
						BuildingUtility.CustomEffectFacility(instGameObj, true);
						FacilityPrefabManager.ChangeFacilityDirection(instGameObj, 0, true);
					}
					// Fits the model into a 100 by 100 box raised 35 units.
					BuildingUtility.ReSizeObject(data.facilityId,(FacilityKind)data.facilityType, instGameObj, new Vector3(100f, 100f), new Vector3(0f, 35f), false);
					Destroy(prog);
				}
			);

			Name.text = spec.CompanyName;	

			string countText = string.Empty;
			if (!isDepot)
				{
				// For example, count 2 and countMax 5 give "2", the slash text, then "5".
				countText = data.count + GetText(TextId.COMM_SLASH) + data.countMax;
			}
			else
			{
				countText = "1";
			}

			buildingWidth = spec.Length;
			buildingHeight = spec.Width;

			// With Condition1 10 and owner level 8, the item is shown locked.
			bool isLock = spec.Condition1 > MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel;		//ロックされてるかどうか
		
			NGUITools.SetActive(Lock , isLock);

			string buildMess = "";
			List<FacilityConditionCode> conditionList = BuildingUtility.IsBuildableParameterCondition( facilityList.levelupCost.conditions , ref buildMess );
			// Adds further condition codes for this facility to the list built from the level-up
			// cost.
			BuildingUtility.IsBuildableParameterCondition(facilityList, ref conditionList);

			SetMaqueeMess(data, conditionList , isLock);

			Size.text = spec.Length.ToString() + GetText(TextId.COMM_MULTIPLICATION) + spec.Width.ToString();

			// Both labels get the same text, and only one is shown depending on isDepot.
			Number.GetComponent<UILabel>().text = countText;
			Level.GetComponent<UILabel>().text = countText;
			NGUITools.SetActive(Number, !isDepot);
			NGUITools.SetActive(Level, isDepot);

			UpdateNewBanner();

			return true;
		}


		// NEW表示更新
		public void UpdateNewBanner()
		{
			NGUITools.SetActive(newBanner, facilityList.newFlag == 1);
		}
		/// <summary>
		/// マスキング条件メッセージのセット 
		/// </summary>
		/// <param name="meg"></param>
		void SetMaqueeMess( FacilityList facility , List<FacilityConditionCode> codeList , bool isLock )
		{
			string mess = string.Empty;
			// The last flag is true when count has reached countMax; the marquee is shown only
			// when the call reports a message.
			bool isCondition = BuildingUtility.SetBuildConditionErrorMess(facility.facilityId, codeList , facility.count >= facility.countMax , ref mess);
			NGUITools.SetActive(marquee.gameObject, isCondition);

			if (!isCondition)
			{
				return;
			}

			marquee.Widgets.Label.text = mess;	
			// Resets the marquee so a new message scrolls from its start.
			marquee.ResetPosition();
			marquee.StartMarquee();
		}

		/// <summary>
		/// ドラッグ
		/// </summary>
		/// <param name="delta">Delta value.</param>
		void OnDrag(Vector2 delta) {
			if(!InstitutionMiniPanel.IsClose){
				PostCue( new HomeTownUICue( Cue.Category.UI , HomeTownUICue.Id.CloseMiniPanel) );
			}
		}
		
		void OnHold(Vector2 holdPos) 
		{
		}

		/// <summary>
		/// 設置モード開始
		/// </summary>
		void OnClick()
		{
			SeHandler.Instance.Play(0);
			// The click sound still plays, but the click is ignored while the list is being
			// dragged.
			if(InstitutionListPanel.IsDraggingList){
				return;
			}
			// The item's world position goes with the data so the receiver knows where the click
			// came from.
			var sendData = new InstitutionMiniPanel.SendData(facilityList,transform.position);

			// 新規施設確認ダイアログを出す
			if(sendData.facilityList.newFlag == 1)
			{
                PostCue ( new HomeTownCue( Cue.Category.UI, HomeTownCue.Id.RequestConfirmNewFacility).With(sendData));
			}
			else
			{
				PostCue ( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.SelectInstitutionListItem).With(sendData));
			}
		}


		void DragBuilding()
		{
			Vector3 localCoord = GetMouseLocalPos();

			InstParent.transform.localPosition = localCoord;

			BuildingOutListPattern IsOut = IsBuildingOutList();

			// Only leaving through the top of the list starts placement.
			if (IsOut != BuildingOutListPattern.Top)
			{
				return;
			}


			if (IsBuildingOutedList)
			{
				return;
			}
			PostCue( new HomeTownUICue( Cue.Category.UI, HomeTownUICue.Id.SelectBuildFacilityOnDrag ).With(facilityList ) );
			PostCue( new HomeTownUICue( Cue.Category.UI , HomeTownUICue.Id.OpenCreateBuilding).With( facilityList ) );

			IsBuildingOutedList = true;
		}

		private bool IsSelectedBuilding()
		{
			Vector3 localCoord = GetMouseLocalPos();

			Vector2 gridSize = TownDrawSceneWorker.GridSize;
			// Width is halved because it is checked on both sides of the centre, while height is
			// measured upward from the base; width 2, grid x 64 and scale 1 give ±64.
			float buildingBaseWidth = buildingWidth * gridSize.x * instGameObj.transform.localScale.x / 2.0f;
			float buildingBaseHeight = buildingHeight * gridSize.y * instGameObj.transform.localScale.y;

			Vector3 listItemCoord = InstParent.transform.localPosition;

			if (listItemCoord.y <= localCoord.y && localCoord.y <= (listItemCoord.y + buildingBaseHeight))
			{
				if ((listItemCoord.x - buildingBaseWidth) <= localCoord.x && localCoord.x <= (listItemCoord.x + buildingBaseWidth))
				{
					return true;
				}
			}

			return false;
		}

		private BuildingOutListPattern IsBuildingOutList()
		{
			Vector3 localCoord = GetMouseLocalPos();

			Vector3 localBackGroundCoord = backGroud.transform.localPosition;

			UISprite backGroundSprite = backGroud.GetComponent<UISprite>();

			// With background y 0 and height 120, a pointer at y 130 is Top and at y -5 is Bottom.
			if ((localBackGroundCoord.y + backGroundSprite.height) < localCoord.y)
			{
				return BuildingOutListPattern.Top;
			}
			if (localBackGroundCoord.y > localCoord.y)
			{
				return BuildingOutListPattern.Bottom;
			}
			if ((localBackGroundCoord.x + backGroundSprite.width / 2) < localCoord.x)
			{
				return BuildingOutListPattern.Right;
			}

			return BuildingOutListPattern.Left;
		}

		Vector3 GetMouseLocalPos()
		{
			//　マウスはゲーム内の画面基準で決まってるので 　uiLayerCamera (uiスクリプト用） から
			Vector3 localCoord = uiLayerCamera.ScreenToWorldPoint(Input.mousePosition);
			//　gameObject 用に　座標系を切り替えを行なう
			return transform.InverseTransformPoint(localCoord);
		}
		/// <summary>
		/// 施設がボーダーに入った時の拡大、縮小
		/// </summary>
		/// <param name="isBounds"></param>
		public void ChangeBoundsAction(bool isBounds)
		{
			TweenPosition InstTween = InstParent.GetComponent<TweenPosition>();
			//拡大中に拡大アクションをやった時は、縮小しないように、しつつ
			//縮小してる時に抜けた時は、選択可能にする
			if (InstTween.enabled && isBounds)
			{
				return;
			}

			//アニメーションの処理------
			if (instGameObj != null)
			{
				BuildingUtility.ChangeActiveFacilityEffect(instGameObj, isBounds);
			}
			InstTween.enabled = isBounds;
			InstTween.ResetToBeginning();
			InstTween.tweenFactor = 0.0f;
			InstTween.style = UITweener.Style.PingPong;
			// Returns the model to the item's centre after DragBuilding moved it with the pointer.
			InstParent.transform.localPosition = Vector3.zero;
		}
	}

}
