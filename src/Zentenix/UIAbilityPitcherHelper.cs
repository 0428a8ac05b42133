/*
 * Shows a pitcher's breaking pitches and top speed on fixed label and sprite slots, grouped by
 * five screen directions. SetData hides the object for non-pitchers, clears every slot and the
 * five per-direction buffers, and works out the throwing hand. JournalTypeOfPitch then sorts each
 * pitch into a buffer, and SetTypeOfPitchView places it on the first free slot of the matching
 * direction. Left- and right-handed throwers use mirrored maps: left swaps with right and
 * left-down with right-down, while down stays the same.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using Zentenix;
using Zentenix.Define.Player;
using System.Linq;
using PlayerInfo = Zentenix.ProtocolService.Param.PlayerInfo;

namespace Zentenix
{
	public class UIAbilityPitcherHelper : UIAbilityHelper
	{
		/// <summary>
		/// 変化球表示
		/// </summary>
		[System.Serializable]
		public class TypeOfPitcheViewData
		{
			public UILabel label;
			public UISprite sprite;
		}

		/// <summary>
		/// ピッチャー能力の詳細
		/// </summary>
		[System.Serializable]
		public class PitcherDetail
		{
			public PropertyReference maxSpeed;
			public List<TypeOfPitcheViewData> typeOfPitcheisLeft;
			public List<TypeOfPitcheViewData> typeOfPitcheisLeftDown;
			public List<TypeOfPitcheViewData> typeOfPitcheisRight;
			public List<TypeOfPitcheViewData> typeOfPitcheisRightDown;
			public List<TypeOfPitcheViewData> typeOfPitcheisDown;
		}

		public PitcherDetail detail;
		/// <summary>
		/// Per-call buffers of pitches sorted by direction; they are emptied at the start of each
		/// SetData call that gets past the pitcher check.
		/// </summary>
		private List<TypeOfPitchInfo> pitchInfoLeft = new List<TypeOfPitchInfo>();
		private List<TypeOfPitchInfo> pitchInfoLeftDown = new List<TypeOfPitchInfo>();
		private List<TypeOfPitchInfo> pitchInfoRight = new List<TypeOfPitchInfo>();
		private List<TypeOfPitchInfo> pitchInfoRightDown = new List<TypeOfPitchInfo>();
		private List<TypeOfPitchInfo> pitchInfoDown = new List<TypeOfPitchInfo>();
		/// <summary>
		/// Chosen on each SetData call, either the caller's setter or DefaultSetSprite;
		/// setTypeOfPitcheViewData calls it once for each pitch it places.
		/// </summary>
		private Action<UISprite, int> actionSpriteSet = null;

		public override void Awake()
		{
			base.Awake();
		}

		// Use this for initialization
		void Start()
		{
		}

		void OnDestroy()
		{
		}

		public override void SetData(PlayerInfoExtends data, Define.Player.CardDefines cardDefines, SpriteStocker paramIconStocker)
		{
			// This overload turns the icon stocker into a setter that looks up a sprite location
			// by id and applies it; cardDefines is not used.
			System.Action<UISprite, int> func = (UISprite sprite, int id) => {
				SpriteLocation spriteLocation = paramIconStocker.GetSpriteLocation(id);
				SpriteLocation.SetSprite(sprite, spriteLocation);
			};
			this.SetData(data, func);
		}

		public void SetData(PlayerInfoExtends data, Action<UISprite, int> _actionSpriteSet = null)
		{
			actionSpriteSet = _actionSpriteSet != null ? _actionSpriteSet : DefaultSetSprite;
			// A null data still activates the object; only a non-null non-pitcher hides it and
			// returns before any slot is touched.
			if (data != null && data.playerInfo.type != Define.OriginalPlayer.PlayerType.PITCHER)
			{
				NGUITools.SetActive(this.gameObject, false);
				return;
			}
			else
			{
				NGUITools.SetActive(this.gameObject, true);
			}

			ClearTypeOfPitchView(detail.typeOfPitcheisDown);
			ClearTypeOfPitchView(detail.typeOfPitcheisLeft);
			ClearTypeOfPitchView(detail.typeOfPitcheisLeftDown);
			ClearTypeOfPitchView(detail.typeOfPitcheisRightDown);
			ClearTypeOfPitchView(detail.typeOfPitcheisRight);
			ClearTypeOfPitchView(detail.typeOfPitcheisDown);

			pitchInfoLeft.Clear();
			pitchInfoLeftDown.Clear();
			pitchInfoRight.Clear();
			pitchInfoRightDown.Clear();
			pitchInfoDown.Clear();

			// With no data the slots stay empty and the speed shows the displayed value for 0.
			if( data == null )
			{
				setSpeed(0);
				return;
			}

			// The hand defaults to RIGHT. Original players take it from opInfo.thowingType cast to
			// RightAndLeft. Others take it from their PlayerSpec when one is found and keep RIGHT
			// when it is null.
			var type = RightAndLeft.RIGHT;
			PlayerSpec playerSpec = null;
			if ((data as OriginalPlayerInfoEx) == null)
			{
				playerSpec = PlayerInfoExtends.GetPlayerSpec(data.playerInfo);
				if(playerSpec != null)
				{
					type = playerSpec.ThrowsType;
				}
			}
			else
			{
				var ex = data as OriginalPlayerInfoEx;
				type = (RightAndLeft)ex.opInfo.thowingType;
			}

			foreach (var info in data.typeOfPtichInfoList)
			{
				JournalTypeOfPitch(info, type);
			}

			// v collects every slot already filled in this call and is shared across all five
			// directions, so no slot takes two pitches.
			var v = new List<TypeOfPitcheViewData>();
			var _t = pitchInfoLeft;
			// Sorting by ascending value and then reversing gives descending order. For example,
			// values 3, 7, 5 become 3, 5, 7 and then 7, 5, 3, so the highest-valued pitch takes
			// the first slot of its direction. List.Sort is not stable, so equal values may land
			// in either order.
			_t.Sort((TypeOfPitchInfo x, TypeOfPitchInfo y) => (x.value - y.value));
			_t.Reverse();
			foreach (var info in _t) {
				SetTypeOfPitchView(info, type, v);
			}
			_t = pitchInfoLeftDown;
			_t.Sort((TypeOfPitchInfo x, TypeOfPitchInfo y) => (x.value - y.value));
			_t.Reverse();
			foreach (var info in _t) {
				SetTypeOfPitchView(info, type, v);
			}
			_t = pitchInfoDown;
			_t.Sort((TypeOfPitchInfo x, TypeOfPitchInfo y) => (x.value - y.value));
			_t.Reverse();
			foreach (var info in _t) {
				SetTypeOfPitchView(info, type, v);
			}
			_t = pitchInfoRight;
			_t.Sort((TypeOfPitchInfo x, TypeOfPitchInfo y) => (x.value - y.value));
			_t.Reverse();
			foreach (var info in _t) {
				SetTypeOfPitchView(info, type, v);
			}
			_t = pitchInfoRightDown;
			_t.Sort((TypeOfPitchInfo x, TypeOfPitchInfo y) => (x.value - y.value));
			_t.Reverse();
			foreach (var info in _t) {
				SetTypeOfPitchView(info, type, v);
			}

			setSpeed(data.GetPitchingSpeed());
		}

		public void setSpeed(int value)
		{
			detail.maxSpeed.Set(Define.Player.PlayerDefines.GetDisplayedBallSpeed(value));
		}

		public void JournalTypeOfPitch(TypeOfPitchInfo info, RightAndLeft type)
		{
			// Only RIGHT and LEFT are mapped. Any other hand value, or a pitch type not listed,
			// adds nothing to the buffers, so that pitch is never shown.
			switch (type) {
			case RightAndLeft.RIGHT: {
				switch(info.typeId) {
				case PitchesVarietyType.外角低めになる変化球:
				case PitchesVarietyType.外角快足ボール:
				case PitchesVarietyType.外角急上昇ボール:
					this.pitchInfoLeft.Add(info); break;
				case PitchesVarietyType.外角高めになる変化球:
				case PitchesVarietyType.外角清流系ボール:
				case PitchesVarietyType.外角落差ボール:
					this.pitchInfoLeftDown.Add(info); break;
				case PitchesVarietyType.内角落ちる変化球:
				case PitchesVarietyType.内角高め急減速ボール:
				case PitchesVarietyType.内角清流系ボール:
				case PitchesVarietyType.内角急下降ボール:
				case PitchesVarietyType.内角対馬系ボール:
				case PitchesVarietyType.内角落差ボール:
					this.pitchInfoDown.Add(info); break;
				case PitchesVarietyType.外角から入ってくる変化球:
				case PitchesVarietyType.内角から入ってくる変化球:
				case PitchesVarietyType.内角横流ボール:
				case PitchesVarietyType.内角急浮上ボール:
					this.pitchInfoRight.Add(info); break;
				case PitchesVarietyType.外角対馬系ボール:
				case PitchesVarietyType.外角急風速ボール:
					this.pitchInfoRightDown.Add(info); break;
				default:
					break;
				}
				break;
			}
			// Mirror of the RIGHT map: groups that go left for a right-hander go right here, and
			// left-down swaps with right-down; the down group is unchanged.
			case RightAndLeft.LEFT: {
				switch(info.typeId) {
				case PitchesVarietyType.外角低めになる変化球:
				case PitchesVarietyType.外角快足ボール:
				case PitchesVarietyType.外角急上昇ボール:
					this.pitchInfoRight.Add(info); break;
				case PitchesVarietyType.外角高めになる変化球:
				case PitchesVarietyType.外角清流系ボール:
				case PitchesVarietyType.外角落差ボール:
					this.pitchInfoRightDown.Add(info); break;
				case PitchesVarietyType.内角落ちる変化球:
				case PitchesVarietyType.内角高め急減速ボール:
				case PitchesVarietyType.内角清流系ボール:
				case PitchesVarietyType.内角急下降ボール:
				case PitchesVarietyType.内角対馬系ボール:
				case PitchesVarietyType.内角落差ボール:
					this.pitchInfoDown.Add(info); break;
				case PitchesVarietyType.外角から入ってくる変化球:
				case PitchesVarietyType.内角から入ってくる変化球:
				case PitchesVarietyType.内角横流ボール:
				case PitchesVarietyType.内角急浮上ボール:
					this.pitchInfoLeft.Add(info); break;
				case PitchesVarietyType.外角対馬系ボール:
				case PitchesVarietyType.外角急風速ボール:
					this.pitchInfoLeftDown.Add(info); break;
				default:
					break;
				}
				break;
			}
			default:
				break;
			}
		}

		public void SetTypeOfPitchView(TypeOfPitchInfo info, RightAndLeft type, List<TypeOfPitcheViewData> definedList)
		{
			// Uses the same direction map as JournalTypeOfPitch, so each pitch lands in the slot
			// group matching the buffer it was sorted into. When that group has no free slot, the
			// pitch is dropped.
			switch (type) {
			case RightAndLeft.RIGHT: {
				switch(info.typeId) {
				case PitchesVarietyType.外角低めになる変化球:
				case PitchesVarietyType.外角快足ボール:
				case PitchesVarietyType.外角急上昇ボール:
					if(this.setTypeOfPitcheViewData(this.detail.typeOfPitcheisLeft, info, definedList))
						return;
					break;
				case PitchesVarietyType.外角高めになる変化球:
				case PitchesVarietyType.外角清流系ボール:
				case PitchesVarietyType.外角落差ボール:
					if(this.setTypeOfPitcheViewData(this.detail.typeOfPitcheisLeftDown, info, definedList))
						return;
					break;
				case PitchesVarietyType.内角落ちる変化球:
				case PitchesVarietyType.内角高め急減速ボール:
				case PitchesVarietyType.内角清流系ボール:
				case PitchesVarietyType.内角急下降ボール:
				case PitchesVarietyType.内角対馬系ボール:
				case PitchesVarietyType.内角落差ボール:
					if(this.setTypeOfPitcheViewData(this.detail.typeOfPitcheisDown, info, definedList))
						return;
					break;
				case PitchesVarietyType.外角から入ってくる変化球:
				case PitchesVarietyType.内角から入ってくる変化球:
				case PitchesVarietyType.内角横流ボール:
				case PitchesVarietyType.内角急浮上ボール:
					if(this.setTypeOfPitcheViewData(this.detail.typeOfPitcheisRight, info, definedList))
						return;
					break;
				case PitchesVarietyType.外角対馬系ボール:
				case PitchesVarietyType.外角急風速ボール:
					if(this.setTypeOfPitcheViewData(this.detail.typeOfPitcheisRightDown, info, definedList))
						return;
					break;
				default:
					break;
				}
				break;
			}
			case RightAndLeft.LEFT: {
				switch(info.typeId) {
				case PitchesVarietyType.外角低めになる変化球:
				case PitchesVarietyType.外角快足ボール:
				case PitchesVarietyType.外角急上昇ボール:
					if(this.setTypeOfPitcheViewData(this.detail.typeOfPitcheisRight, info, definedList))
						return;
					break;
				case PitchesVarietyType.外角高めになる変化球:
				case PitchesVarietyType.外角清流系ボール:
				case PitchesVarietyType.外角落差ボール:
					if(this.setTypeOfPitcheViewData(this.detail.typeOfPitcheisRightDown, info, definedList))
						return;
					break;
				case PitchesVarietyType.内角落ちる変化球:
				case PitchesVarietyType.内角高め急減速ボール:
				case PitchesVarietyType.内角清流系ボール:
				case PitchesVarietyType.内角急下降ボール:
				case PitchesVarietyType.内角対馬系ボール:
				case PitchesVarietyType.内角落差ボール:
					if(this.setTypeOfPitcheViewData(this.detail.typeOfPitcheisDown, info, definedList))
						return;
					break;
				case PitchesVarietyType.外角から入ってくる変化球:
				case PitchesVarietyType.内角から入ってくる変化球:
				case PitchesVarietyType.内角横流ボール:
				case PitchesVarietyType.内角急浮上ボール:
					if(this.setTypeOfPitcheViewData(this.detail.typeOfPitcheisLeft, info, definedList))
						return;
					break;
				case PitchesVarietyType.外角対馬系ボール:
				case PitchesVarietyType.外角急風速ボール:
					if(this.setTypeOfPitcheViewData(this.detail.typeOfPitcheisLeftDown, info, definedList))
						return;
					break;
				default:
					break;
				}
				break;
			}
			default:
				break;
			}
		}

		private bool setTypeOfPitcheViewData(List<TypeOfPitcheViewData> list, TypeOfPitchInfo info, List<TypeOfPitcheViewData> definedList)
		{
			// Walks the group in slot order and takes the first slot that is neither in
			// definedList nor already holding label text.
			foreach(var data in list)
			{
				if(definedList.Exists(x => x == data))
					continue;
				if (data.label != null)
				{
                    if (data.label.text != string.Empty) 
                        continue;
                    //ラベルに文字をセット
                    data.label.text = Define.Player.PlayerDefines.GetPitchesVariety(info.typeId);
				}
				// Only a slot with a sprite counts as placed: it is recorded in definedList and
				// true is returned. A slot that has a label but no sprite keeps the pitch name and
				// the search moves on, so the same pitch can also be written to the next slot.
				if (data.sprite != null)
				{
					//スプライトをセット
					actionSpriteSet(data.sprite, Define.Player.CardDefines.GetPitchingParameterId(info.value));
					definedList.Add (data);
					return true;
				}
			}

			// False tells SetTypeOfPitchView that no slot in this group took the pitch.
			return false;
		}

		private void ClearTypeOfPitchView(List<TypeOfPitcheViewData> dataList)
		{
			// Emptying the label text makes setTypeOfPitcheViewData treat the slot as free again
			// on the next SetData call.
			foreach(var data in dataList)
			{
				if( data.label != null)
					data.label.text = string.Empty;
				if( data.sprite != null)
					data.sprite.spriteName = string.Empty;
			}
		}

		/// <summary>
		/// スプライトの設定
		/// </summary>
		/// <param name="sprite"></param>
		/// <param name="id"></param>
		private void DefaultSetSprite(UISprite sprite, int id)
		{
			// Used when no setter is given. The rank selector turns the id into a sprite name, and
			// the sprite keeps its current atlas.
			sprite.spriteName = PlayerDefines.rankSpriteSelector.Rank(id);
		}
	}
}
