/*
 * Fills the owner menu's home-town panel with the club's facilities. Setup records the level of
 * each of seven club facility kinds in facilityDic, using 0 for kinds absent from the list, and
 * writes the level labels. Once the prefab manager's first-facility coroutine calls back, it
 * places a building prefab under each position object, then adds the monument and the parking
 * object. Start must run before Setup, because the coroutine and the loaders use the prefab
 * manager that Start fetches. Sprite depths come from depthDic for club facilities and are fixed
 * at 7 and 3 for the park and parking, which fixes how the buildings overlap.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;
using Zentenix.HomeTown;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
/// <summary>
/// オーナーメニューのホームタウン画面
/// </summary>
public class OwnerInformationOwnerPanel_HomeTown : UIElement {

	/// <summary>
	/// 表示用データ
	/// </summary>
	public DispCollection disps;

	/// <summary>
	/// 球団施設ビルマネージャ
	/// </summary>
	public FacilityPrefabManager buildingPrefabManager;

	/// <summary>
	/// デバックレベル
	/// </summary>
	public int debLevel;

	/// <summary>
	/// 球団施設ごとのレベル
	/// </summary>
	private Dictionary<CommonDefine.Type , int> facilityDic;

	private Dictionary<CommonDefine.Type , int> depthDic = new Dictionary<CommonDefine.Type , int> () { 
		{ CommonDefine.Type.eStadium , 9 },
		{ CommonDefine.Type.eSupport , 5 },
		{ CommonDefine.Type.eScout , 8 },
		{ CommonDefine.Type.eAbroad , 2 },
		{ CommonDefine.Type.eTraining , 6 },
		{ CommonDefine.Type.eSkill , 4 },
		{ CommonDefine.Type.eFanClub , 10 }
	};

	/// <summary>
	/// 開始時専用ロジック
	/// </summary>
	public void Start () {

		// Setup dereferences this field, so calling Setup before Start throws
		// NullReferenceException.
		buildingPrefabManager = MonoBehaviourSingleton<FacilityPrefabManager>.Instance;
	}

	/// <summary>
	/// 破棄時専用ロジック
	/// </summary>
	public override void OnDestroy () {

		// リソースの解放

		disps = null;

		buildingPrefabManager = null;

		base.OnDestroy ();
	}

	public void Enable () {

		// この画面が開かれた時のSE
		SeHandler.Play( SystemSeID.WindowSlideIn );

	} // Enable

	public void Disable () {

	}

	#region セットアップ
	/// <summary>
	/// A null or empty list returns at once, leaving facilityDic and every label as they were.
	/// monumentType is only read later, inside the load callback.
	/// </summary>
	public void Setup ( List<FacilityInfo> list , int monumentType ) {

		// nullチェック
		if ( list == null || list.Count == 0 ) {
			return;
		}

		// Rebuilt on each call so that levels from an earlier Setup do not carry over; 0 stands
		// for a facility that is not built.
		facilityDic = new Dictionary<CommonDefine.Type , int> ();
		facilityDic.Add ( CommonDefine.Type.eStadium , 0 );
		facilityDic.Add ( CommonDefine.Type.eSupport , 0 );
		facilityDic.Add ( CommonDefine.Type.eScout , 0 );
		facilityDic.Add ( CommonDefine.Type.eAbroad , 0 );
		facilityDic.Add ( CommonDefine.Type.eTraining , 0 );
		facilityDic.Add ( CommonDefine.Type.eSkill , 0 );
		facilityDic.Add ( CommonDefine.Type.eFanClub , 0 );

		foreach ( var f in list ) {
			// Only records with facilityKind 1 whose townItemId casts to one of the seven keys are
			// kept. If an id repeats, the last record wins. Example: a record for eScout with
			// level 3 sets facilityDic[eScout] to 3.
			if ( f.facilityKind != 1 || !facilityDic.ContainsKey ( ( CommonDefine.Type )f.townItemId ) ) {
				continue;
			}
			facilityDic [ ( CommonDefine.Type )f.townItemId ] = f.level;
		}

		Setlv ( disps.goStadiumLv , CommonDefine.Type.eStadium );
		Setlv ( disps.goSupportLv , CommonDefine.Type.eSupport );
		Setlv ( disps.goScoutLv , CommonDefine.Type.eScout );
		Setlv ( disps.goAbroadLv , CommonDefine.Type.eAbroad );
		Setlv ( disps.goTrainingLv , CommonDefine.Type.eTraining );
		Setlv ( disps.goSkillLv , CommonDefine.Type.eSkill );
		Setlv ( disps.goFanClubLv , CommonDefine.Type.eFanClub );

		// Labels are written at once, before this point, but buildings appear only after
		// LoadFirstFacilities invokes this callback.
		StartCoroutine ( buildingPrefabManager.LoadFirstFacilities ( () => {

			// 球団施設のセットアップ
			SetFacilitySprite ( disps.goStadiumPos , CommonDefine.Type.eStadium , facilityDic [ CommonDefine.Type.eStadium ] );
			SetFacilitySprite ( disps.goSupportPos , CommonDefine.Type.eSupport , facilityDic [ CommonDefine.Type.eSupport ] );
			SetFacilitySprite ( disps.goScoutPos , CommonDefine.Type.eScout , facilityDic [ CommonDefine.Type.eScout ] );
			SetFacilitySprite ( disps.goAbroadPos , CommonDefine.Type.eAbroad , facilityDic [ CommonDefine.Type.eAbroad ] );
			SetFacilitySprite ( disps.goTrainingPos , CommonDefine.Type.eTraining , facilityDic [ CommonDefine.Type.eTraining ] );
			SetFacilitySprite ( disps.goSkillPos , CommonDefine.Type.eSkill , facilityDic [ CommonDefine.Type.eSkill ] );
			SetFacilitySprite ( disps.goFanClubPos , CommonDefine.Type.eFanClub , facilityDic [ CommonDefine.Type.eFanClub ] );

			// モニュメント設置
			var assetName = "St_009_01_a_Park";
			var ms = MonoBehaviourSingleton<ApplicationModel>.Instance.GetMonumentInfoSpecList ( monumentType );
			if ( ms != null ) {
				assetName = ms.AssetName;
			}
			SetOtherFacilitySprite ( disps.goParkPos , assetName , 7 );
			SetOtherFacilitySprite ( disps.goParkingPos , "St_008_01_a_Parking" , 3 );

		} ) );
	}

	private void Setlv ( GameObject go , CommonDefine.Type type ) {

		var nameLabel = go.FindChild ( "Label_Name" , true ).GetComponent<UILabel> ();
		var lvLabel = go.FindChild ( "Label_Lv" , true ).GetComponent<UILabel> ();

		// A level above 0 sets the level text and keeps the scene's name label. Level 0 replaces
		// both the name and level labels with the not-constructed texts.
		if ( facilityDic.ContainsKey ( type ) && facilityDic [ type ] > 0 ) {
			lvLabel.text = GetText ( TextId.OWNER_FACILITY_LV , new Dictionary<TextWildCard , string> () { 
				{ TextWildCard.LEVEL , facilityDic [ type ].ToString () } } );
		} else {
			nameLabel.text = GetText ( TextId.OWNER_FACILITY_NOT_CONSTRUCTION_NAME );
			lvLabel.text = GetText ( TextId.OWNER_FACILITY_NOT_CONSTRUCTION_LV );
		}
	}

	/// <summary>
	/// 球団施設のセットアップ
	/// </summary>
	private void SetFacilitySprite ( GameObject go , CommonDefine.Type type , int lv ) {

		// With no spec for this type and level, the minimal-level prefab is placed synchronously
		// instead of loading a building.
		var baseBallBuilding = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballBuildingSpec ( ( int )type , lv );

		// nullチェック
		if ( baseBallBuilding == null ) {
			SetFacility ( go , GetBallClubMinimalLevel ( type ) , type );
			return;
		}

		// Loads asynchronously; a null result also falls back to the minimal-level prefab.
		buildingPrefabManager.LoadBaseBallBuildingObject ( baseBallBuilding.BuildingId , ( id , building ) => {

			var prefab = building;

			// 取得した施設がnullの場合
			if ( prefab == null ) {
				prefab = GetBallClubMinimalLevel ( type );
			}

			SetFacility ( go , prefab , type );
		} );
	}

	/// <summary>
	/// その他施設のセットアップ
	/// </summary>
	private void SetOtherFacilitySprite ( GameObject go , string image_name , int depth ) {

		GameObject prefab = null;
		// Children are removed before the load starts, so if the load yields null the position
		// stays empty.
		go.DestroyChildren ();
		StartCoroutine (
			buildingPrefabManager.CoLoadFacilityCommon ( image_name , 0 , 0 , 0 , HomeTown.FacilityKind.BallClub , ( facility ) => {

				prefab = facility;

				if ( prefab == null ) {
					return;
				}

				var building = AddChild ( go , prefab );
				// Bounds are measured in the building's own space. Setting x to -center.x centres
				// the building on its parent: a center.x of 20 gives localPosition.x = -20.
				var bounds = NGUIMath.CalculateRelativeWidgetBounds ( building.transform , building.transform );
				building.transform.localPosition = new Vector3 ( -bounds.center.x , bounds.min.y , 0 );

				// Only the first UISprite found gets the depth; any other sprites keep their own.
				var sprites = building.GetComponentInChildren<UISprite> ();

				// 施設のデプスを設定する
				if ( sprites != null ) {
					sprites.depth = depth;
				}
			} , false ) );
	}

	/// <summary>
	/// 球団施設の最低レベルを取得
	/// </summary>
	private GameObject GetBallClubMinimalLevel ( CommonDefine.Type type ) {

		// Returns null for any type outside the seven cases; SetFacility then leaves the position
		// untouched.
		GameObject prefab = null;

		switch ( type ) {

			case CommonDefine.Type.eStadium :
				prefab = buildingPrefabManager.GetPrefab ( "St_001_01_a_Stadium" );
				break;

			case CommonDefine.Type.eSupport :
				prefab = buildingPrefabManager.GetPrefab ( "St_002_00_a_Clubhouse" );
				break;

			case CommonDefine.Type.eScout :
				prefab = buildingPrefabManager.GetPrefab ( "St_003_01_a_Scout" );
				break;

			case CommonDefine.Type.eAbroad :
				prefab = buildingPrefabManager.GetPrefab ( "St_004_00_a_Abroad" );
				break;

			case CommonDefine.Type.eTraining :
				prefab = buildingPrefabManager.GetPrefab ( "St_005_00_a_Training" );
				break;

			case CommonDefine.Type.eSkill :
				prefab = buildingPrefabManager.GetPrefab ( "St_006_00_a_Labo" );
				break;

			case CommonDefine.Type.eFanClub :
				prefab = buildingPrefabManager.GetPrefab ( "St_007_00_a_Fanclub" );
				break;
		}

		return prefab;
	}

	/// <summary>
	/// 施設のセットアップ
	/// </summary>
	private void SetFacility ( GameObject go , GameObject prefab , CommonDefine.Type type ) {

		// Unlike SetOtherFacilitySprite, a null prefab keeps whatever is already under the
		// position.
		if ( prefab == null ) {
			return;
		}

		// Clearing first keeps repeated Setup calls from stacking buildings on the same position.
		go.DestroyChildren ();
		var building = AddChild ( go , prefab );
		var bounds = NGUIMath.CalculateRelativeWidgetBounds ( building.transform , building.transform );
		building.transform.localPosition = new Vector3 ( -bounds.center.x , bounds.min.y , 0 );

		var sprites = building.GetComponentInChildren<UISprite> ();

		// 施設のデプスを設定する
		if ( sprites != null ) {
			sprites.depth = depthDic [ type ];
		}
	}
	#endregion

	#region 表示用データ
	/// <summary>
	/// Serializable so the references can be assigned in the Unity inspector. Pos objects become
	/// the parents of building prefabs. Each Lv object needs child objects named Label_Name and
	/// Label_Lv that carry a UILabel, as Setlv requires.
	/// </summary>
	[System.Serializable]
	public class DispCollection {

		// 施設位置
		public GameObject goStadiumPos;
		public GameObject goScoutPos;
		public GameObject goSupportPos;
		public GameObject goAbroadPos;
		public GameObject goSkillPos;
		public GameObject goTrainingPos;
		public GameObject goFanClubPos;
		public GameObject goParkPos;
		public GameObject goParkingPos;

		// 施設レベル
		public GameObject goStadiumLv;
		public GameObject goScoutLv;
		public GameObject goSupportLv;
		public GameObject goAbroadLv;
		public GameObject goSkillLv;
		public GameObject goTrainingLv;
		public GameObject goFanClubLv;

	}
	#endregion
}

}
