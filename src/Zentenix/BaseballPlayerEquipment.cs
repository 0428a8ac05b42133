/*
 * Puts a baseball character's visible gear on its bone hierarchy and switches it on or off. Start
 * caches bone Transforms by name, gathers the character's child gear objects into a name-keyed
 * table and maps each visual role to a setup routine. Setup dispatches to that routine, which
 * hides every gathered part and then re-enables hair, glasses and role gear, while coroutines load
 * and swap hair, eyelash and glasses materials using the background flag stored by the latest
 * Setup. The bat is a separate object taken from a shared cache, parented to a hand bone, tracked
 * in equipmentItem and later moved between hands, tossed or destroyed. Setup and the public bat
 * methods need Start to have filled these tables first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// 選手装備マネージャ
	/// </summary>
	public class BaseballPlayerEquipment : MonoBehaviour
	{
		/// <summary>
		/// 装備取り付け部位
		/// </summary>
		public enum BodyParts
		{
			/// <summary>
			/// The Opt members map to the same bone name as their plain hand, so both resolve to
			/// one Transform and differ only in where Connect places an object. Hair has no entry
			/// in the bone name table, so GetTransform(Hair) logs an error and returns null.
			/// </summary>
			RightHand = 0,
			RightHandOpt,
			LeftHand,
			LeftHandOpt,
			Hair,
			Head,
			LeftToe,
			RightToe,
			// 投げ手から見たグラブ側・素手側（右投げならグラブは左手）
			GLOVE_RIGHT = LeftHand,
			GLOVE_LEFT = RightHand,
			BARE_RIGHT = RightHand,
			BARE_LEFT = LeftHand,
		}

		/// <summary>
		/// 装備アイテム
		/// </summary>
		public enum EquipmentType
		{
			/// <summary>
			/// Keys into equipmentItem; within this class only Bat is ever added to that table.
			/// </summary>
			Hair = 0,		// 髪
			Bat				// バット
		}

		/// <summary>
		/// 装備取り付け部位名
		/// </summary>
		private Dictionary<BodyParts, string> bodyPartsName = new Dictionary<BodyParts, string> () {
			{ BodyParts.RightHand, "Character_RightHand" },
			{ BodyParts.RightHandOpt, "Character_RightHand" },
			{ BodyParts.LeftHand, "Character_LeftHand" },
			{ BodyParts.LeftHandOpt, "Character_LeftHand" },
			{ BodyParts.Head, "Character_Head" },
			{ BodyParts.LeftToe, "Character_LeftToeBase" },
			{ BodyParts.RightToe, "Character_RightToeBase" },
		};

		/// <summary>
		/// 装備着脱部位
		/// </summary>
		private Dictionary<BodyParts, Transform> bodyPartsTransform;

		/// <summary>
		/// 装備部位アイテム
		/// </summary>
		private Dictionary<string, GameObject> partsItem;

		// コンポーネント
		private BaseballPlayerProcedural playerProcedural;

		// 装備アイテム
		private Dictionary<EquipmentType, GameObject> equipmentItem = new Dictionary<EquipmentType, GameObject> ();

		// セットアップコールバック
		private Dictionary<Baseball.VisualType, Action<IBaseballPersonalAppearanceData>> setupCallback;

		// 読み込みフラグ
		private bool backgroundLoading;

		// バットを持っている手
		private Define.Player.RightAndLeft currentBatPosition;

		// 初期化処理
		private void Start()
		{
			// コンポーネント取得
			playerProcedural = GetComponent<BaseballPlayerProcedural>();

			//
			// 装備部位情報取得
			//
			bodyPartsTransform = new Dictionary<BodyParts, Transform>();
			// Each bone name is searched depth-first from this object down. Bones that aren't
			// found are skipped rather than stored as null, so GetTransform logs an error for
			// them, and SetupBat and SwapBat, which index the hand entries directly, would throw
			// KeyNotFoundException.
			foreach (KeyValuePair<BodyParts, string> data in bodyPartsName) {
				Transform bodyTransform = FindTransformRecursively(transform, data.Value);
				if (bodyTransform != null) {
					// RightHand and RightHandOpt (and likewise the left pair) share a bone name,
					// so both keys end up holding the same Transform.
					bodyPartsTransform.Add(data.Key, bodyTransform);
				}
			}

			//
			// パーツリスト生成
			//
			partsItem = new Dictionary<string, GameObject>();

			// Each list holds gear object names; names absent from the hierarchy are skipped. A
			// name must appear only once across all these lists, because Dictionary.Add throws on
			// a repeated key.
			AddPartsItem(partsItem, BaseballPlayerParts.ArmGuardName);
			AddPartsItem(partsItem, BaseballPlayerParts.LegGuardName);
			AddPartsItem(partsItem, BaseballPlayerParts.WristName);
			AddPartsItem(partsItem, BaseballPlayerParts.UmpireEquipment);
			AddPartsItem(partsItem, BaseballPlayerParts.HelmetName);
			AddPartsItem(partsItem, BaseballPlayerParts.CapName);
			AddPartsItem(partsItem, BaseballPlayerParts.CatcherHelmetName);
			AddPartsItem(partsItem, BaseballPlayerParts.CatcherMaskName);
			AddPartsItem(partsItem, BaseballPlayerParts.ManagerGlassName);
			AddPartsItem(partsItem, BaseballPlayerParts.HairName);
			AddPartsItem(partsItem, BaseballPlayerParts.BeardName);
			AddPartsItem(partsItem, BaseballPlayerParts.GlassesName);

			//
			// セットアップコールバック
			//
			setupCallback = new Dictionary<Zentenix.Baseball.VisualType, Action<IBaseballPersonalAppearanceData>>();
			// Each VisualType maps to exactly one routine; a VisualType not registered here
			// reaches the error log in Setup instead of any routine.
			setupCallback.Add(Zentenix.Baseball.VisualType.Pitcher, SetupPitcher);
			setupCallback.Add(Zentenix.Baseball.VisualType.Catcher, SetupCatcher);
			setupCallback.Add(Zentenix.Baseball.VisualType.Batter, SetupBatter);
			setupCallback.Add(Zentenix.Baseball.VisualType.Fielder, SetupFielder);
			setupCallback.Add(Zentenix.Baseball.VisualType.Umpire, SetupUmpire);
			setupCallback.Add(Zentenix.Baseball.VisualType.UmpireField, SetupUmpireField);
			setupCallback.Add(Zentenix.Baseball.VisualType.Runner, SetupRunner);
			setupCallback.Add(Zentenix.Baseball.VisualType.Manager, SetupManager);
			setupCallback.Add(Zentenix.Baseball.VisualType.Bench, SetupBench);
			setupCallback.Add(Zentenix.Baseball.VisualType.Coach, SetupCoach);
		}

		// 更新処理
		private void Update()
		{
		}

		/// <summary>
		/// Add parts item.
		/// </summary>
		/// <param name="result">Result.</param>
		/// <param name="list">List.</param>
		private void AddPartsItem(IDictionary<string, GameObject> result, List<string> list)
		{
			// Every name costs a full walk of the hierarchy, so this is done once at Start and
			// never per frame.
			foreach (string name in list) {
				Transform trans = FindTransformRecursively(transform, name);
				if (trans != null) {
					result.Add(name, trans.gameObject);
				}
			}
		}

		/// <summary>
		/// Setup the specified data and visual.
		/// </summary>
		/// <remarks>
		/// 外部からのめ呼び出し
		/// </remarks>
		/// <param name="data">Data.</param>
		/// <param name="visual">Visual.</param>
		public void Setup(IBaseballPersonalAppearanceData data, Baseball.VisualType visual, bool background=false)
		{
			// The background flag is stored before dispatch because the material coroutines read
			// the field at each load call. A later Setup overwrites it for any loads that
			// coroutines still running have not reached yet.
			if (setupCallback.ContainsKey(visual)) {
				backgroundLoading = background;
				setupCallback[visual] (data);
			} else {
				Debug.LogError("not found setupcallback[ " + visual + " ].");
			}
		}

		/// <summary>
		/// Setups the pitcher.
		/// </summary>
		/// <param name="data">Data.</param>
		private void SetupPitcher(IBaseballPersonalAppearanceData data)
		{
			// 帽子を取り付け
			foreach (var kv in partsItem) {
				// Every role routine starts by hiding all gathered parts, so gear from an earlier
				// role never stays visible; only what the routine then enables is shown. The
				// pitcher gets hair, glasses and the cap, with no wristband.
				kv.Value.SetActive(false);
			}

			SetHair(data);
			SetEyeGlasses (data);
			SetPartsActive(BaseballPlayerParts.GetCap(), true);
		}

		/// <summary>
		/// Setups the catcher.
		/// </summary>
		/// <param name="data">Data.</param>
		private void SetupCatcher(IBaseballPersonalAppearanceData data)
		{
			// キャッチャーマスク取り付け
			foreach (var kv in partsItem) {
				kv.Value.SetActive(false);
			}

			SetHair(data);
			SetEyeGlasses (data);
			// The catcher's wristband side follows the throwing hand, whereas the batter's gear
			// side follows the batting side.
			SetPartsActive(BaseballPlayerParts.GetCatcherHelmet(), true);
			SetPartsActive(BaseballPlayerParts.GetWristBand (data.WristbandType, data.ThrowsType), true);
			SetPartsActive(BaseballPlayerParts.CatcherMaskName, true);
		}

		/// <summary>
		/// Setups the batter.
		/// </summary>
		/// <param name="data">Data.</param>
		private void SetupBatter(IBaseballPersonalAppearanceData data)
		{
			// バッターの方に向かって思い装備一式取り付け
			foreach (var kv in partsItem) {
				kv.Value.SetActive(false);
			}

			SetHair(data);
			SetEyeGlasses (data);

			// The batting side selects the side-specific variant of the helmet, wristband, elbow
			// pad and shin guard.
			var s = data.ConcreteStrikesType;
			SetPartsActive(BaseballPlayerParts.GetHelmet(s), true);
			SetPartsActive(BaseballPlayerParts.GetWristBand (data.WristbandType, s), true);
			SetPartsActive(BaseballPlayerParts.GetElbowPad (data.ElbowpadType, s), true);
			SetPartsActive(BaseballPlayerParts.GetShinGuard (data.ShinguardType, s), true);
		}

		/// <summary>
		/// Setups the fielder.
		/// </summary>
		/// <param name="data">Data.</param>
		private void SetupFielder(IBaseballPersonalAppearanceData data)
		{
			// 帽子を装備
			foreach (var kv in partsItem) {
				kv.Value.SetActive(false);
			}

			SetHair(data);
			SetEyeGlasses (data);
			SetPartsActive(BaseballPlayerParts.GetCap(), true);
			SetPartsActive(BaseballPlayerParts.GetWristBand (data.WristbandType, data.ThrowsType), true);
		}

		/// <summary>
		/// Setups the runner.
		/// </summary>
		/// <param name="data">Data.</param>
		private void SetupRunner(IBaseballPersonalAppearanceData data)
		{
			// ヘルメット、バンド、その逆側のバッターが装着すバンド
			foreach (var kv in partsItem) {
				kv.Value.SetActive(false);
			}

			SetHair(data);
			SetEyeGlasses (data);
			// The runner mixes sides: the helmet follows the batting side, while the wristband
			// follows the throwing hand.
			var s = data.ConcreteStrikesType;
			SetPartsActive(BaseballPlayerParts.GetHelmet(s), true);
			SetPartsActive(BaseballPlayerParts.GetWristBand (data.WristbandType, data.ThrowsType), true);
		}

		/// <summary>
		/// Setups the manager.
		/// </summary>
		/// <param name="data">Data.</param>
		private void SetupManager(IBaseballPersonalAppearanceData data)
		{
			foreach (var kv in partsItem) {
				kv.Value.SetActive(false);
			}

			SetHair(data);
			SetEyeGlasses (data);
			SetPartsActive(BaseballPlayerParts.GetCap(), true);

			// Data that is not manager data gives null here, and the glasses step is skipped; the
			// glasses stay hidden from the loop above. Normal1, Normal2 and Normal3 all enable the
			// first manager glasses name, and any other value disables it.
			BaseballManagerAppearanceData managerData = data as BaseballManagerAppearanceData;

			if (managerData != null) {
				switch (managerData.GlassType) {
				case Define.Manager.Glasstype.Normal1:
					SetPartsActive(BaseballPlayerParts.ManagerGlassName [0], true);
					break;
				case Define.Manager.Glasstype.Normal2:
					SetPartsActive(BaseballPlayerParts.ManagerGlassName [0], true);
					break;
				case Define.Manager.Glasstype.Normal3:
					SetPartsActive(BaseballPlayerParts.ManagerGlassName [0], true);
					break;
				default:
					SetPartsActive(BaseballPlayerParts.ManagerGlassName [0], false);
					break;
				}
			}
		}

		/// <summary>
		/// Setups the bench.
		/// </summary>
		/// <param name="data">Data.</param>
		private void SetupBench(IBaseballPersonalAppearanceData data)
		{
			// バッターのかぶりとリストバンドのみ
			foreach (var kv in partsItem) {
				// Gives the same gear as SetupFielder: the cap plus a wristband on the
				// throwing-hand side.
				kv.Value.SetActive(false);
			}

			SetHair(data);
			SetEyeGlasses (data);
			SetPartsActive(BaseballPlayerParts.GetCap(), true);
			SetPartsActive(BaseballPlayerParts.GetWristBand (data.WristbandType, data.ThrowsType), true);
		}

		/// <summary>
		/// Setups the coach.
		/// </summary>
		/// <param name="data">Data.</param>
		private void SetupCoach(IBaseballPersonalAppearanceData data)
		{
			// かぶりとリストバンド
			foreach (var kv in partsItem) {
				// Gives the same gear as SetupFielder and SetupBench: the cap plus a wristband on
				// the throwing-hand side.
				kv.Value.SetActive(false);
			}

			SetHair(data);
			SetEyeGlasses (data);
			SetPartsActive(BaseballPlayerParts.GetCap(), true);
			SetPartsActive(BaseballPlayerParts.GetWristBand (data.WristbandType, data.ThrowsType), true);
		}

		/// <summary>
		/// Setups the umpire.
		/// </summary>
		/// <param name="data">Data.</param>
		private void SetupUmpire(IBaseballPersonalAppearanceData data)
		{
			// 審判装備とキャップ
			foreach (var kv in partsItem) {
				// No SetHair or SetEyeGlasses call is made for umpires, so hair, beard and glasses
				// parts stay hidden and no material coroutine starts.
				kv.Value.SetActive(false);
			}

			// Every name in the umpire equipment list is enabled; names not found at Start are
			// ignored by SetPartsActive.
			foreach (string name in BaseballPlayerParts.UmpireEquipment) {
				SetPartsActive(name, true);
			}
			SetPartsActive(BaseballPlayerParts.GetCap(), true);
		}

		/// <summary>
		/// Setups the umpire field.
		/// </summary>
		/// <param name="data">Data.</param>
		private void SetupUmpireField(IBaseballPersonalAppearanceData data)
		{
			// キャップのみ
			foreach (var kv in partsItem) {
				// The field umpire keeps only the cap, with no hair, glasses or umpire equipment.
				kv.Value.SetActive(false);
			}
			SetPartsActive(BaseballPlayerParts.GetCap(), true);
		}

		/// <summary>
		/// バットを装備
		/// </summary>
		/// <remarks>外部から呼び出し</remarks>
		/// <param name="data">Data.</param>
		public void SetupBat(IBaseballPersonalAppearanceData data)
		{
			// An already registered bat returns early, so repeated calls never take a second cache
			// instance. After TossBat or RemoveEquipments the key is gone and a new bat can be
			// equipped.
			if (equipmentItem.ContainsKey(EquipmentType.Bat)) {
				return;
			}
			Define.Player.RightAndLeft s = data.ConcreteStrikesType;
			var p = BaseballPlaybackEngine.Instance.characterParameter;
			// The height bucket from the avatar height type, cast to int, is the index into the
			// bat joint rows.
			var ss = p.batJointDataList [(int)BaseballPlayerAvatar.GetAvaterHeightType(data.Height)];
			// The bat starts in the hand opposite the batting side. For example, a right-side
			// batter gets the bat on the left hand bone with RightBatter.LeftHand offsets, and
			// currentBatPosition becomes Left.
			if (s == Define.Player.RightAndLeft.Right) {
				var r = ss.RightBatter.LeftHand;
				EquipBat (data.BatType, bodyPartsTransform [BodyParts.LeftHand], r.localPosition, r.localRotation);
				currentBatPosition = Define.Player.RightAndLeft.Left;
			} else {
				var r = ss.LeftBatter.RightHand;
				EquipBat (data.BatType, bodyPartsTransform [BodyParts.RightHand], r.localPosition, r.localRotation);
				currentBatPosition = Define.Player.RightAndLeft.Right;
			}
		}

		/// <summary>
		/// Setups the mask.
		/// </summary>
		/// <param name="data">Data.</param>
		public void SetupMask(IBaseballPersonalAppearanceData data)
		{
			// Re-enables the mask parts on the body and resets the separate repository mask
			// object, reversing what CastMask hid and launched.
			SetPartsActive(BaseballPlayerParts.CatcherMaskName, true);

			GameObject obj = BaseballObjectRepository.Instance.Get(ConstBaseballScene.Role.CatcherMask);
			if (obj != null) {
				var n = obj.GetComponent<BaseballCatcherMask> ();
				if (n != null) {
					n.Reset ();
				}
			}
		}

		/// <summary>
		/// Swaps the bat.
		/// </summary>
		/// <remarks>決め球用</remarks>
		/// <param name="data">Data.</param>
		public void SwapBat(IBaseballPersonalAppearanceData data)
		{
			// When no bat has been equipped, or after TossBat or RemoveEquipments, obj is null
			// and nothing is done.
			GameObject obj;
			equipmentItem.TryGetValue(EquipmentType.Bat, out obj);
			if (obj == null) {
				return;
			}

			// Moves the bat to whichever hand currentBatPosition does not record, using the
			// offsets for the current batting side. For example, a right-side batter with position
			// Left moves to the right hand bone with RightBatter.RightHand offsets, and the
			// position becomes Right.
			Define.Player.RightAndLeft s = data.ConcreteStrikesType;
			var p = BaseballPlaybackEngine.Instance.characterParameter;
			var ss = p.batJointDataList [(int)BaseballPlayerAvatar.GetAvaterHeightType(data.Height)];
			if (s == Define.Player.RightAndLeft.Right) {
				if (currentBatPosition == Define.Player.RightAndLeft.Right) {
					var r = ss.RightBatter.LeftHand;
					EquipObject (obj, bodyPartsTransform [BodyParts.LeftHand], r.localPosition, r.localRotation);
					currentBatPosition = Define.Player.RightAndLeft.Left;
				} else {
					var r = ss.RightBatter.RightHand;
					EquipObject (obj, bodyPartsTransform [BodyParts.RightHand], r.localPosition, r.localRotation);
					currentBatPosition = Define.Player.RightAndLeft.Right;
				}
			} else {
				if (currentBatPosition == Define.Player.RightAndLeft.Right) {
					var r = ss.LeftBatter.LeftHand;
					EquipObject (obj, bodyPartsTransform [BodyParts.LeftHand], r.localPosition, r.localRotation);
					currentBatPosition = Define.Player.RightAndLeft.Left;
				} else {
					var r = ss.LeftBatter.RightHand;
					EquipObject (obj, bodyPartsTransform [BodyParts.RightHand], r.localPosition, r.localRotation);
					currentBatPosition = Define.Player.RightAndLeft.Right;
				}
			}
		}

		/// <summary>
		/// Removes the equipments.
		/// </summary>
		public void RemoveEquipments()
		{
			// Destroys every registered equipment object, including a bat taken from the cache,
			// and then empties the table so SetupBat can equip again.
			foreach (var kv in equipmentItem) {
				Destroy(kv.Value);
			}
			equipmentItem.Clear();
		}
			
		/// <summary>
		/// Equips the bat.
		/// </summary>
		/// <param name="batType">Bat type.</param>
		/// <param name="p">P.</param>
		/// <param name="r">Rotation.</param>
		private void EquipBat(BatType batType, Transform parent, Vector3 p, Quaternion r)
		{
			// The cache holds a single bat instance; after the bat is attached the slot is
			// cleared, so the bat belongs to this character. If the slot is empty, nothing is
			// attached or registered.
			GameObject instance = BaseballPlaybackEngine.Instance.assetCache.BatInstance;
			if (instance != null) {
				instance.transform.parent = parent;
				instance.transform.localPosition = p;
				instance.transform.localRotation = r;
				// The local transform is set explicitly after reparenting, so the offsets from the
				// joint data apply in the hand bone's space.
				instance.transform.localScale = Vector3.one;

				equipmentItem.Add(EquipmentType.Bat, instance);
				BaseballPlaybackEngine.Instance.assetCache.BatInstance = null;
			}
		}

		/// <summary>
		/// Equips the object.
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <param name="parent">Parent.</param>
		/// <param name="p">P.</param>
		/// <param name="r">Rotation.</param>
		private void EquipObject(GameObject obj, Transform parent, Vector3 p, Quaternion r)
		{
			// Places an object the same way EquipBat does but leaves equipmentItem untouched; a
			// null object is ignored.
			if (obj != null) {
				obj.transform.parent = parent;
				obj.transform.localPosition = p;
				obj.transform.localRotation = r;
				obj.transform.localScale = Vector3.one;
			}
		}

		/// <summary>
		/// Finds the transform recursively.
		/// </summary>
		/// <returns>The transform recursively.</returns>
		/// <param name="trs">Trs.</param>
		/// <param name="name">Name.</param>
		private Transform FindTransformRecursively(Transform trs, string name)
		{
			// This is a pre-order depth-first search: the start Transform is checked first, then
			// children in index order. If two descendants share a name, the first one visited is
			// returned.
			if (trs.name.Equals(name)) {
				return trs;
			} else {
				for (int i = 0; i < trs.childCount; i++) {
					Transform result = FindTransformRecursively(trs.GetChild(i), name);
					if (result != null) {
						return result;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Replaces the procedural material.
		/// </summary>
		/// <param name="obj">Object.</param>
		private void ReplaceProceduralMaterial(GameObject obj)
		{
			// Assigning sharedMaterial sets the uniform material from the procedural component
			// without making a per-renderer copy.
			var renderer = obj.GetComponent<MeshRenderer> ();
			if (renderer != null) {
				renderer.sharedMaterial = playerProcedural.UniformMaterial;
			}
		}

		/// <summary>
		/// Sets the parts active.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="active">If set to <c>true</c> active.</param>
		private void SetPartsActive(List<string> name, bool active)
		{
			// Applies the single-name overload to each name; unknown names are skipped one by one.
			foreach (var n in name) {
				SetPartsActive(n, active);
			}
		}

		/// <summary>
		/// Sets the parts active.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="active">If set to <c>true</c> active.</param>
		private GameObject SetPartsActive(string name, bool active)
		{
			// 存在しない場合は、処理しない
			if (string.IsNullOrEmpty (name) || !partsItem.ContainsKey(name)) {
				// 存在しない
				return null;
			}

			// The object is returned so callers can go on to set materials only when the part
			// exists; a null or empty name, or one not gathered at Start, returns null.
			partsItem[name].SetActive(active);
			return partsItem [name];
		}

		/// <summary>
		/// Sets the visible.
		/// </summary>
		/// <param name="k">K.</param>
		/// <param name="visible">If set to <c>true</c> visible.</param>
		private void SetVisible(EquipmentType k, bool visible)
		{
			// 表示/非表示
			if (equipmentItem.ContainsKey(k) == true) {
				// Only the Renderer is toggled; the object stays active, parented and registered.
				equipmentItem[k].GetComponent<Renderer>().enabled = visible;
			}
		}

		/// <summary>
		/// Disconnect the specified k.
		/// </summary>
		/// <param name="k">K.</param>
		private void Disconnect(EquipmentType k)
		{
			if (equipmentItem.ContainsKey(k) == true) {
				// The behaviour is notified first, then the entry is dropped without destroying
				// the object, so RemoveEquipments will no longer reach it.
				var behaviorEquipment = equipmentItem[k].GetComponent<BaseballBehaviorEquipment>();
				if (behaviorEquipment != null) {
					behaviorEquipment.Disconnect();
				}
				equipmentItem.Remove(k);
			}
		}

		/// <summary>
		/// 指定された部位のTransformを取得
		/// </summary>
		/// <returns>The transform.</returns>
		/// <param name="bodyPart">Body part.</param>
		public Transform GetTransform(BodyParts bodyPart)
		{
			// Parts whose bone was not found at Start, and Hair, which has no bone name, log an
			// error and give null.
			if (bodyPartsTransform.ContainsKey(bodyPart) == true) {
				return bodyPartsTransform [bodyPart];
			}

			Debug.LogError("not found bodyParts[ " + bodyPart + " ].");
			return null;
		}

		/// <summary>
		/// 指定された部位に着脱
		/// </summary>
		/// <returns><c>true</c>, if connect was set, <c>false</c> otherwise.</returns>
		/// <param name="obj">Object.</param>
		/// <param name="bodyPart">Body part.</param>
		public bool Connect(GameObject obj, BodyParts bodyPart)
		{
			// Hand parts are placed at fixed offsets and Opt parts at zero offset, all with
			// identity rotation and unit scale. Head or a toe part is reparented first and then
			// logs an error and returns false.
			Transform trans = GetTransform(bodyPart);
			if (trans != null) {
				// 設定＆位置あわせ
				obj.transform.parent = trans.transform;
				if (bodyPart == BodyParts.RightHand) {
					obj.transform.localPosition = new Vector3(0.09694892f, -0.03330075f, 0.0215583f);
					obj.transform.localRotation = Quaternion.identity;
					obj.transform.localScale = Vector3.one;
				} else if (bodyPart == BodyParts.LeftHand) {
					obj.transform.localPosition = new Vector3 (-0.1547962f, -0.01623105f, 0.02437391f);
					obj.transform.localRotation = Quaternion.identity;
					obj.transform.localScale = Vector3.one;
				} else if (bodyPart == BodyParts.RightHandOpt) {
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localRotation = Quaternion.identity;
					obj.transform.localScale = Vector3.one;
				} else if (bodyPart == BodyParts.LeftHandOpt) {
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localRotation = Quaternion.identity;
					obj.transform.localScale = Vector3.one;
				} else {
					Debug.LogError(string.Format("not found bodypart[ {0} ]", bodyPart));
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Tosses the bat.
		/// </summary>
		/// <param name="force">Force.</param>
		public void TossBat(Vector3 force)
		{
			EquipmentType equip = EquipmentType.Bat;
			// The bat is unregistered whether or not it has the toss behaviour, so after this
			// SwapBat does nothing and SetupBat can equip a new one.
			if (equipmentItem.ContainsKey(equip) == true) {
				var behaviorEquipment = equipmentItem[equip].GetComponent<BaseballBehaviorEquipment>();
				if (behaviorEquipment != null) {
					// The bat is not destroyed here, so its lifetime is left to the toss
					// behaviour.
					behaviorEquipment.Toss(force);
				}
				equipmentItem.Remove(equip);
			}
		}

		/// <summary>
		/// Casts the mask.
		/// </summary>
		/// <param name="force">Force.</param>
		/// <param name="torque">Torque.</param>
		public void CastMask(Vector3 force, Vector3 torque)
		{
			// キャッチャーマスク取り外し
			SetPartsActive(BaseballPlayerParts.CatcherMaskName, false);

			// マスクゲームオブジェクト生成取得
			GameObject obj = BaseballObjectRepository.Instance.Get(ConstBaseballScene.Role.CatcherMask);
			// The body's mask parts are hidden first; the separate repository mask then starts at
			// the head, so the swap between the two objects looks continuous.
			if (obj != null) {
				var n = obj.GetComponent<BaseballCatcherMask> ();
				if (n != null) {
					// 飛び立って別のマスクに見せる演出
					Transform head = GetTransform (BodyParts.Head);
					BaseballCharacterParameter.EquipmentJointData data = BaseballPlaybackEngine.Instance.characterParameter.catcherMaskData;
					// TransformPoint turns the mask offset, given in head space, into a world
					// position; the head's world rotation is passed with it.
					Vector3 position = head.TransformPoint (data.localPosition);
					n.Cast (position, head.rotation, force, torque);
				}
			}
		}

		/// <summary>
		/// Switchs the object.
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <param name="right">Right.</param>
		/// <param name="left">Left.</param>
		private void SwitchObject(GameObject obj, BodyParts right, BodyParts left)
		{
			Transform r = GetTransform(right);
			Transform l = GetTransform(left);
			Transform parent = obj.transform.parent;

			// If the object sits on the right part's bone it moves to the left part, and the
			// reverse; any other parent logs an error and leaves the object where it is.
			if (parent.Equals(r)) {
				Connect(obj, left);
			} else if (parent.Equals(l)) {
				Connect(obj, right);
			} else {
				Debug.LogError("grab switch missed.");
			}
		}

		/// <summary>
		/// 髪設定
		/// </summary>
		/// <param name="data">Data.</param>
		private void SetHair(IBaseballPersonalAppearanceData data)
		{

			// 髪型
			GameObject obj = SetPartsActive(BaseballPlayerParts.GetHair(data.HairModelType), true);
			// Material work only starts when the hair part exists; the eyelash object is found by
			// a full hierarchy walk on every call.
			if (obj != null) {
				SetHairMaterial (obj, data);
			}

			// マツゲ
			var eyeLash = FindTransformRecursively(transform, "Parts_Eyelash");
			if (eyeLash != null) {
				// The eyelash coroutine also activates the beard after its materials load, so no
				// beard appears if the eyelash object is missing.
				StartCoroutine (CoSetEyelashMaterial (eyeLash.gameObject, data));
			}
		}
			
		/// <summary>
		/// 指定のマテリアル設定
		/// </summary>
		/// <param name="obj">Object.</param>
		private void SetHairMaterial(GameObject obj, IBaseballPersonalAppearanceData data)
		{
			StartCoroutine (CoSetHairMaterial (obj, data));
		}

		/// <summary>
		/// 指定のマテリアルコルーチン処理
		/// </summary>
		/// <returns>The set hair material.</returns>
		/// <param name="obj">Object.</param>
		private IEnumerator CoSetHairMaterial(GameObject obj, IBaseballPersonalAppearanceData data)
		{
			// マテリアルの色はユニフォーム設定に準拠してデフォルトで付属している
			// プレイヤー2名分のマテリアルを保持 meshRenderer[0] meshRenderer[1]
			// マテリアルの番号は、データの値+1で取得した番号となる
			int materialNumber = (int)data.HairTextureType + 1;

			// マテリアル名フォーマット
			string hairTopMatFormat = BaseballPlatform.IsMobile ? "Hair_Top_M{0:D3}_mobile" : "Hair_Top_M{0:D3}";
			string hairAddMatFormat = BaseballPlatform.IsMobile ? "Hair_Add_M{0:D3}_mobile" : "Hair_Add_M{0:D3}";

			// Unity names material copies read through renderer.materials with an " (Instance)"
			// suffix, so the slot names are matched with that suffix.
			string hairMaterialName = BaseballPlatform.IsMobile ? "hair_Mat_mobile (Instance)" : "hair_Mat (Instance)";
			string hairLongMaterialName = BaseballPlatform.IsMobile ? "hairlong_mat_mobile (Instance)" : "hairlong_mat (Instance)";

			AssetLoader.Type assetLoaderType = BaseballPlatform.IsMobile ? AssetLoader.Type.BaseballMatMobile : AssetLoader.Type.BaseballMat;

			if (obj != null) {
				SkinnedMeshRenderer renderer = obj.GetComponent<SkinnedMeshRenderer>();

				// renderer.materials returns a copied array; slots are replaced in the array and
				// the whole array is assigned back afterwards, because editing its elements alone
				// doesn't change the renderer.
				var materials = renderer.materials;
				for (int i = 0; i < materials.Length; i++) {
					if (materials [i].name.Equals(hairMaterialName)) {
						// 前髪マテリアル設定
						string materialName = string.Format(hairTopMatFormat, materialNumber);
						AssetLoader loader = new AssetLoader(AssetLoader.LoaderMode.Resources);
						// Each matching slot waits for its own load before the loop goes on, so
						// loads run one after another.
						yield return loader.LoadAsync<Material> (assetLoaderType, materialName, backgroundLoading);
						materials[i] = loader.GetAsset<Material>();
						loader.UnLoadAll();
					} else if (materials [i].name.Equals(hairLongMaterialName)) {
						// 横髪、マツゲマテリアル設定
						string materialName = string.Format(hairAddMatFormat, materialNumber);
						AssetLoader loader = new AssetLoader(AssetLoader.LoaderMode.Resources);
						yield return loader.LoadAsync<Material> (assetLoaderType, materialName, backgroundLoading);
						materials[i] = loader.GetAsset<Material>();
						loader.UnLoadAll();
					}
				}
				// The new materials appear together only after every load has finished; until then
				// the hair keeps its previous materials.
				renderer.materials = materials;
			}

			yield break;
		}

		/// <summary>
		/// マツゲマテリアル設定してから髭をつける(1stMaterialと連携しているので
		/// </summary>
		/// <returns>The eyelash material.</returns>
		/// <param name="eyeLash">Eye lash.</param>
		private IEnumerator CoSetEyelashMaterial(GameObject eyeLash, IBaseballPersonalAppearanceData data)
		{
			int materialNumber = (int)data.HairTextureType + 1;

			// マテリアル名フォーマット
			string hairAddMatFormat = BaseballPlatform.IsMobile ? "Hair_Add_M{0:D3}_mobile" : "Hair_Add_M{0:D3}";

			// ミップマップ設定は別なので、ローディングは別にする
			AssetLoader.Type assetLoaderType = BaseballPlatform.IsMobile ? AssetLoader.Type.BaseballMatMobile : AssetLoader.Type.BaseballMat;

			// マテリアル設定
			SkinnedMeshRenderer renderer = eyeLash.GetComponent<SkinnedMeshRenderer>();
			var materials = renderer.materials;
			for (int i = 0; i < materials.Length; i++) {
				// Every eyelash slot gets the same Hair_Add material, loaded again for each slot.
				string materialName = string.Format(hairAddMatFormat, materialNumber);
				AssetLoader loader = new AssetLoader(AssetLoader.LoaderMode.Resources);
				yield return loader.LoadAsync<Material> (assetLoaderType, materialName, backgroundLoading);
				materials[i] = loader.GetAsset<Material>();
				loader.UnLoadAll();
			}
			renderer.materials = materials;

			// 装着されているヒゲのマテリアル設定
			// 横髪のマテリアルをそのまま使っているので、その後に設定を行う
			if (data.BeardModelType != Zentenix.Define.Player.BeardModel.None) {
				// The beard takes the eyelash's final materials array, so it is activated only
				// after those loads complete; BeardModel.None leaves it hidden.
				var parts = SetPartsActive (BaseballPlayerParts.GetBeard (data.BeardModelType), true);
				if (parts != null) {
					SkinnedMeshRenderer beardRenderer = parts.GetComponent<SkinnedMeshRenderer> ();
					beardRenderer.materials = materials;
				}
			}
			yield break;
		}

		/// <summary>
		/// 眼鏡装着
		/// </summary>
		/// <param name="data">Data.</param>
		private void SetEyeGlasses(IBaseballPersonalAppearanceData data)
		{
			// 眼鏡をつける
			GameObject parts = SetPartsActive (BaseballPlayerParts.GetEyeGlasses (data.EyeGlassesType), true);
			if (parts != null) {
				SetEyeGlassesMaterial (parts, data);
			}
		}

		/// <summary>
		/// コルーチン呼び出し
		/// </summary>
		/// <param name="obj">Object.</param>
		private void SetEyeGlassesMaterial(GameObject obj, IBaseballPersonalAppearanceData data)
		{
			StartCoroutine (CoSetEyeGlasseMaterial (obj, data));
		}

		/// <summary>
		/// 眼鏡マテリアル設定コルーチン
		/// </summary>
		/// <returns>The set eye glasse material.</returns>
		/// <param name="obj">Object.</param>
		private IEnumerator CoSetEyeGlasseMaterial(GameObject obj, IBaseballPersonalAppearanceData data)
		{
			if (obj != null) {
				var renderer = obj.GetComponent<SkinnedMeshRenderer>();
				if (renderer != null) {
					var materialName = BaseballPlayerParts.GetEyeGlassesMaterialFileName(data.EyeGlassesType);
					// A glasses type with no material name hides the glasses and ends the
					// coroutine before any load.
					if (string.IsNullOrEmpty(materialName)) {
						// マテリアル修正リストにない場合
						// おそらく v0.0.0.2以下で作成されたデータ
						// 修正リストにないプレイヤは、眼鏡をつけない(バグ防止)
						obj.SetActive (false);
						yield break;
					}

					Material eyeGlassesMaterial = null;
					if (BaseballPlaybackEngine.Instance != null) {
						// The shared asset cache is tried first; only a cache miss loads from the
						// platform-specific material type.
						eyeGlassesMaterial = BaseballPlaybackEngine.Instance.assetCache.GetEyeGlassesMaterial(materialName);
					}

					// マテリアルがキャッシュされていない場合はロード
					if (eyeGlassesMaterial == null) {
						AssetLoader loader = AssetLoader.Create();
						if (BaseballPlatform.IsMobile) {
							yield return loader.LoadAsync<Material> (AssetLoader.Type.BaseballCharaMaterialMobile, materialName, backgroundLoading);
						} else {
							yield return loader.LoadAsync<Material> (AssetLoader.Type.BaseballCharaMaterial, materialName, backgroundLoading);
						}
						eyeGlassesMaterial = loader.GetAsset<Material>();
						loader.UnLoadAll();
					}

					// マテリアルが取得できた場合、設定
					if (eyeGlassesMaterial != null) {
						var materials = renderer.materials;
						for (int i = 0; i < materials.Length; i++) {
							// Every slot gets the one glasses material; if none could be obtained,
							// the glasses are hidden instead.
							materials [i] = eyeGlassesMaterial;
						}
						renderer.materials = materials;
					} else {
						// 眼鏡がない場合
						obj.SetActive (false);
					}
				}
			}
			yield break;
		}
	}
}
