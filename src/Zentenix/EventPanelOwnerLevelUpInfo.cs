/*
 * Shows the owner level-up panel. It compares a before-state and an after-state and lists only the
 * stats that changed, such as hometown size, max MP, max friends and facility level, plus an
 * optional newly buildable building. Rows are packed upward so that hidden rows leave no gaps.
 * Action first reads the current tween start and end y-values of seven rows into two lists. Each
 * row that it then shows takes the next pair through the running index keepCount. The MP and BP
 * rows always take a slot. Start has to run before Action because it builds the facility-level row
 * from child paths.
 */
namespace Zentenix
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using ProtocolService.Param;

	/// <summary>
	/// NGUI / ownerレベルアップパネルです
	/// </summary>
	public class EventPanelOwnerLevelUpInfo : EventPanel
	{
		/// <summary>
		/// Row whose labels and caption SetBeforeAfter moves into a free slot. Its caption tween's
		/// y-values form the first entry of the saved position lists.
		/// </summary>
		public BeforeAfterObjects MpObjects;
		public GameObject MpCaption;

		public GameObject BpObjects;
		public GameObject BpCaption;

		public GameObject OriginalObjects;
		public GameObject OriginalCaption;

		public BeforeAfterObjects FriendObjects;
		public BeforeAfterObjects HomeTownSizeObjects;
		/// <summary>
		/// Not set in the inspector. Start assembles it from child objects found by path, and
		/// Action relies on that having happened.
		/// </summary>
		private BeforeAfterObjects InstitutionMaxObjects;

		public GameObject InformationCaption;
		public UILabel InformationLabel;

		/// <summary>
		/// 変化がなかったときに移動する位置を設定します
		/// </summary>
		[Serializable]
		public class BeforeAfterObjects
		{
			public UILabel BeforeLabel;
			public UILabel AfterLabel;
			public GameObject CaptionObject;

			/// <summary>
			/// 値を受けとり、表示させる位置を設定します
			/// </summary>
			/// <param name="beforeParam">レベルアップ前の情報</param>
			/// <param name="afterParam">レベルアップ後の情報</param>
			/// <param name="height">移動先の位置</param>
			/// <param name="start">初期位置</param>
			public void SetBeforeAfter(string beforeParam, string afterParam, float height, float start)
			{
				NGUITools.SetActive(BeforeLabel.gameObject, true);
				NGUITools.SetActive(AfterLabel.gameObject, true);
				NGUITools.SetActive(CaptionObject, true);

				BeforeLabel.text = beforeParam;
				AfterLabel.text = afterParam;
				// Each tween keeps the object's current x. y runs from start to height, and z
				// becomes 0 through the two-argument Vector3 constructor.
				BeforeLabel.GetComponent<TweenPosition>().from = new Vector3(BeforeLabel.gameObject.transform.localPosition.x, start);
				AfterLabel.gameObject.GetComponent<TweenPosition>().from = new Vector3(AfterLabel.gameObject.transform.localPosition.x, start);
				CaptionObject.GetComponent<TweenPosition>().from = new Vector3(CaptionObject.transform.localPosition.x, start);
				BeforeLabel.GetComponent<TweenPosition>().to = new Vector3(BeforeLabel.gameObject.transform.localPosition.x, height);
				AfterLabel.gameObject.GetComponent<TweenPosition>().to = new Vector3(AfterLabel.gameObject.transform.localPosition.x, height);
				CaptionObject.GetComponent<TweenPosition>().to = new Vector3(CaptionObject.transform.localPosition.x, height);
			}

			/// <summary>
			/// canvasに映っているレベルアップ前後の表示物を全て非表示にします
			/// </summary>
			/// <param name="caption">カテゴリのキャプションも非表示にするか確認するフラグです</param>
			public void InvisibleObjects(bool caption = true)
			{
				// Only the labels are always hidden. Passing false keeps the caption visible,
				// which the MP row uses when its value did not change.
				NGUITools.SetActive(BeforeLabel.gameObject, false);
				NGUITools.SetActive(AfterLabel.gameObject, false);
				if (caption)
				{
					NGUITools.SetActive(CaptionObject, false);
				}
			}
		}

		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start()
		{
			// These child paths must exist under this panel; FindChild returns no match otherwise.
			var gameObjectInstitution = transform.FindChild("EventWindow/Panel/Information_Owner_LevelUp/Label_Institution_Lv").gameObject;
			var labelBeforeInstitution = transform.FindChild("EventWindow/Panel/Information_Owner_LevelUp/Label_Institution_Lv_Size_Text_Before");
			var labelAfterInstitution = transform.FindChild("EventWindow/Panel/Information_Owner_LevelUp/Label_Institution_Lv_Size_Text_After");

			InstitutionMaxObjects = new BeforeAfterObjects();
			InstitutionMaxObjects.CaptionObject = gameObjectInstitution;
			InstitutionMaxObjects.BeforeLabel = labelBeforeInstitution.GetComponent<UILabel>();
			InstitutionMaxObjects.AfterLabel = labelAfterInstitution.GetComponent<UILabel>();
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update()
		{
		}

		/// <summary>
		/// アクションを設定します
		/// </summary>
		/// <param name="obj">data</param>
		public override void Action(object obj)
		{
			base.Action(obj);

			// オーナーグレードの表示を初期化します
			var gameObjectBeforeGrade = transform.FindChild("EventWindow/Panel/Owner_Grade_Before").gameObject;
			// A new manager component is added on every Action call and reset to grade 0, level 0
			// before any data is read.
			var beforeGradeManager = gameObjectBeforeGrade.AddComponent<OwnerGradeManager>();
			beforeGradeManager.InitializeObject(true);
			beforeGradeManager.SetOwnerGrade(0, 0);

			var gameObjectAfterGrade = transform.FindChild("EventWindow/Panel/Owner_Grade_After").gameObject;
			var afterGradeManager = gameObjectAfterGrade.AddComponent<OwnerGradeManager>();
			afterGradeManager.InitializeObject(true);
			afterGradeManager.SetOwnerGrade(0, 0);

			// Any other payload returns here, leaving both grade widgets at 0, 0.
			if (!(obj is List<OwnerLevelUpInfo>))
			{
				return;
			}

			List<OwnerLevelUpInfo> levelUpInfoList = obj as List<OwnerLevelUpInfo>;

			// Needs both a before entry and an after entry. Their indices come from
			// Define.Owner.GradeLevelUpParam.
			if (levelUpInfoList.IsNullOrEmpty() || levelUpInfoList.Count < 2)
			{
				return;
			}

			// Index of the next free display slot. Each row that is shown reads
			// keepPositionFrom[keepCount] and keepPositionTo[keepCount], then advances the index,
			// so visible rows stack in the order they are handled here.
			int keepCount = 0;

			// TweenPositionの初期値を保持します
			List<float> keepPositionFrom = new List<float>
			{
				MpObjects.CaptionObject.GetComponent<TweenPosition>().from.y,
				BpObjects.GetComponent<TweenPosition>().from.y,
				OriginalObjects.GetComponent<TweenPosition>().from.y,
				FriendObjects.CaptionObject.GetComponent<TweenPosition>().from.y,
				HomeTownSizeObjects.CaptionObject.GetComponent<TweenPosition>().from.y,
				InformationCaption.GetComponent<TweenPosition>().from.y,
				InstitutionMaxObjects.CaptionObject.GetComponent<TweenPosition>().from.y
			};

			// TweenPositionの移動先の位置情報を保持します
			List<float> keepPositionTo = new List<float>
			{
				MpObjects.CaptionObject.GetComponent<TweenPosition>().to.y,
				BpObjects.GetComponent<TweenPosition>().to.y,
				OriginalObjects.GetComponent<TweenPosition>().to.y,
				FriendObjects.CaptionObject.GetComponent<TweenPosition>().to.y,
				HomeTownSizeObjects.CaptionObject.GetComponent<TweenPosition>().to.y,
				InformationCaption.GetComponent<TweenPosition>().to.y,
				InstitutionMaxObjects.CaptionObject.GetComponent<TweenPosition>().to.y
			};

			// 前後の情報を取得します
			OwnerLevelUpInfo beforeInfo = levelUpInfoList[(int)Define.Owner.GradeLevelUpParam.Before];
			// Slots are handed out in this order: information, hometown, MP, friends, BP,
			// facility. At most six of the seven saved positions are used. For example, with the
			// information row hidden, hometown unchanged and MP and friends changed, MP takes slot
			// 0, friends slot 1, BP slot 2 and facility slot 3.
			OwnerLevelUpInfo afterInfo = levelUpInfoList[(int)Define.Owner.GradeLevelUpParam.After];

			// オーナーグレードを設定します
			beforeGradeManager.SetOwnerGrade(beforeInfo.grade, beforeInfo.grade_level);
			afterGradeManager.SetOwnerGrade(afterInfo.grade, afterInfo.grade_level);

			//マイホームの敷地拡張が開放されていれば、レベルアップした内容を表示、無ければ非表示
			int buildableLevel = OwnerGradeManager.GetOwnerLevelFromGrade(afterInfo);
			// The owner level is derived from the after-state. The information row appears only
			// when a building spec exists for that level and its type has a level-1 building spec.
			BallClubBuildingInitSpec spec = ApplicationModel.Instance.GetBallClubBuildingLevelSpec(buildableLevel);
			var buildingSpec = spec != null ? ApplicationModel.Instance.GetBaseballBuildingSpec(spec.Type, 1) : null;
			if ((spec == null) || (buildingSpec == null))
			{
				NGUITools.SetActive(InformationCaption, false);
				NGUITools.SetActive(InformationLabel.gameObject, false);
			}
			else
			{
				NGUITools.SetActive(InformationCaption, true);
				NGUITools.SetActive(InformationLabel.gameObject, true);

				InformationLabel.text = buildingSpec.Name;
				// The information row takes the first free slot, which is slot 0 because it is
				// handled first.
				InformationCaption.GetComponent<TweenPosition>().from = new Vector3(InformationCaption.transform.localPosition.x, keepPositionFrom[keepCount]);
				InformationLabel.GetComponent<TweenPosition>().from = new Vector3(InformationLabel.transform.localPosition.x, keepPositionFrom[keepCount]);
				InformationCaption.GetComponent<TweenPosition>().to = new Vector3(InformationCaption.transform.localPosition.x, keepPositionTo[keepCount]);
				InformationLabel.GetComponent<TweenPosition>().to = new Vector3(InformationLabel.transform.localPosition.x, keepPositionTo[keepCount]);

				keepCount += 1;
			}

			//ホームタウンの大きさを算出
			int beforeX, beforeY, afterX, afterY;
			// Both sizes use the same formula, start + end + 1 on each axis.
			CreateHometownScale(beforeInfo.mapInfo, out beforeX, out beforeY);
			CreateHometownScale(afterInfo.mapInfo, out afterX, out afterY);

			//マイホームの敷地拡張以下略
			if (beforeX != afterX || beforeY != afterY)
			{
				// Shown only when either dimension differs between before and after.
				// SetBeforeAfter takes the end position before the start position.
				HomeTownSizeObjects.SetBeforeAfter(
					GetText(TextId.EVENT_GAME_OWNER_LVUP_INFO_HOMETOWN_SIZE_BEFORE,
						new Dictionary<TextWildCard, string>() { { TextWildCard.OwnerLvLup5, beforeX.ToString() }, { TextWildCard.OwnerLvLup6, beforeY.ToString() } }),
					GetText(TextId.EVENT_GAME_OWNER_LVUP_INFO_HOMETOWN_SIZE_AFTER,
						new Dictionary<TextWildCard, string>() { { TextWildCard.OwnerLvLup3, afterX.ToString() }, { TextWildCard.OwnerLvLup4, afterY.ToString() } }),
					keepPositionTo[keepCount],
					keepPositionFrom[keepCount]);
				keepCount += 1;
			}
			else
			{
				// An unchanged size hides the labels and the caption, and no slot is used.
				HomeTownSizeObjects.InvisibleObjects(true);
			}

			// マジックポイント最大値
			if (beforeInfo.maxMp != afterInfo.maxMp && afterInfo.maxMp != 0)
			{
				// Shown only when max MP changed and the new value is not 0.
				MpObjects.SetBeforeAfter(
					GetText(TextId.EVENT_GAME_OWNER_LVUP_INFO_MP_BEFORE,
						new Dictionary<TextWildCard, string>() { { TextWildCard.UserNameMonth, beforeInfo.maxMp.ToString() } }),
					GetText(TextId.EVENT_GAME_OWNER_LVUP_INFO_MP_AFTER,
						new Dictionary<TextWildCard, string>() { { TextWildCard.UserNameDay, afterInfo.maxMp.ToString() } }),
					keepPositionTo[keepCount],
					keepPositionFrom[keepCount]);

				// 前回表示した表示項目と位置を被らせないようにするための処理
				MpCaption.GetComponent<TweenPosition>().from = new Vector3(MpCaption.GetComponent<TweenPosition>().from.x, keepPositionFrom[keepCount]);
				// MpCaption is a separate object from MpObjects.CaptionObject, so it is moved into
				// the same slot as well.
				MpCaption.GetComponent<TweenPosition>().to = new Vector3(MpCaption.GetComponent<TweenPosition>().to.x, keepPositionTo[keepCount]);

				keepCount += 1;
			}
			else
			{
				// Even when MP is unchanged, its caption stays visible and still takes a slot,
				// with only the value labels hidden.
				MpObjects.InvisibleObjects(false);
				NGUITools.SetActive(MpCaption, true);
				MpObjects.CaptionObject.GetComponent<TweenPosition>().from = new Vector3(MpObjects.CaptionObject.GetComponent<TweenPosition>().from.x, keepPositionFrom[keepCount]);
				MpObjects.CaptionObject.GetComponent<TweenPosition>().to = new Vector3(MpObjects.CaptionObject.GetComponent<TweenPosition>().to.x, keepPositionTo[keepCount]);
				MpCaption.GetComponent<TweenPosition>().from = new Vector3(MpCaption.GetComponent<TweenPosition>().from.x, keepPositionFrom[keepCount]);
				MpCaption.GetComponent<TweenPosition>().to = new Vector3(MpCaption.GetComponent<TweenPosition>().to.x, keepPositionTo[keepCount]);

				keepCount += 1;
			}

			// フレンド最大数
			if (beforeInfo.maxFriend != afterInfo.maxFriend && afterInfo.maxFriend != 0)
			{
				// Shown only when max friends changed and the new value is not 0. Otherwise the
				// whole row, including its caption, is hidden without using a slot.
				FriendObjects.SetBeforeAfter(
					GetText(TextId.EVENT_GAME_OWNER_LVUP_INFO_FRIEND_BEFORE,
						new Dictionary<TextWildCard, string>() { { TextWildCard.OwnerLvLup2, beforeInfo.maxFriend.ToString() } }),
					GetText(TextId.EVENT_GAME_OWNER_LVUP_INFO_FRIEND_AFTER,
						new Dictionary<TextWildCard, string>() { { TextWildCard.OwnerLvLup1, afterInfo.maxFriend.ToString() } }),
					keepPositionTo[keepCount],
					keepPositionFrom[keepCount]);
				keepCount += 1;
			}
			else
			{
				FriendObjects.InvisibleObjects(true);
			}

			// BPは常に表示されます
			BpObjects.GetComponent<TweenPosition>().from = new Vector3(BpObjects.GetComponent<TweenPosition>().from.x, keepPositionFrom[keepCount]);
			// The BP row and its caption always take the next slot, whatever rows came before.
			BpCaption.GetComponent<TweenPosition>().from = new Vector3(BpCaption.GetComponent<TweenPosition>().from.x, keepPositionFrom[keepCount]);
			BpObjects.GetComponent<TweenPosition>().to = new Vector3(BpObjects.GetComponent<TweenPosition>().to.x, keepPositionTo[keepCount]);
			BpCaption.GetComponent<TweenPosition>().to = new Vector3(BpCaption.GetComponent<TweenPosition>().to.x, keepPositionTo[keepCount]);
			keepCount += 1;

			// 気合解放が実装されていないので設定
			OriginalObjects.SetActive(false);
			// Both of these objects are hidden in every case.
			OriginalCaption.SetActive(false);

			// 施設レベル
			if (beforeInfo.facilityLevel != afterInfo.facilityLevel)
			{
				// The before text carries its own right arrow and trailing space. This row uses a
				// slot without advancing keepCount because it is the last row handled.
				InstitutionMaxObjects.SetBeforeAfter(
					beforeInfo.facilityLevel.ToString() + " " + GetText(TextId.COMM_ARROW_RIGHT) + " ",
					afterInfo.facilityLevel.ToString(),
					keepPositionTo[keepCount],
					keepPositionFrom[keepCount]);
			}
			else
			{
				// An unchanged facility level hides the labels and the caption.
				InstitutionMaxObjects.InvisibleObjects(true);
			}
		}

		/// <summary>
		/// hometownの大きさを取得します
		/// </summary>
		/// <param name="info">オーナー情報</param>
		/// <param name="mapX">構築した敷地x軸</param>
		/// <param name="mapY">構築した敷地y軸</param>
		private void CreateHometownScale(MapInfo info, out int mapX, out int mapY)
		{
			// The size counts the cells from start to end inclusive. For example, startX 0 and
			// endX 9 give mapX = 0 + 9 + 1 = 10.
			mapX = info.startX + info.endX + 1;
			mapY = info.startY + info.endY + 1;
		}
	}
}
