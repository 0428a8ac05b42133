/*
 * Frames a target GameObject's BoxCollider with a highlight sprite, four surrounding blocker
 * widgets and an optional finger marker, then lets a coroutine wait until the guide for a given
 * sequence id is dismissed. ShowGuide picks the finger and the click mode, stores Adjust, places
 * everything through TrackHighlight and marks the id as waiting. Update re-runs TrackHighlight
 * every frame while the guide is shown, so the frame follows a moving target. A click reaches
 * OnClickTarget, which calls HideGuide to clear the flag that CoWaitClick polls. Adjust must be
 * set before TrackHighlight runs, and ShowGuide does this first.
 */
namespace Zentenix
{
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// チュートリアル矩形ガイド.
	/// </summary>
	public class TutorialGuideRect : MonoBehaviourExtends
	{
		private const int marginRect = 18; // ウィンドウを囲む矩形の広さ.
		private const int colliderRect = 20; // 黒幕コライダーの広さ.
		private const int extendRect = 30; // 立体感を出すため、ウィンドウより広げておく矩形の広さ.

		/// <summary>
		/// ウィジェットグループ.
		/// </summary>
		[Serializable]
		public class WidgetsGroup
		{
			/// <summary>
			/// 見つけろ窓のルート.
			/// </summary>
			public GameObject Root;

			/// <summary>
			/// 指マーク.
			/// </summary>
			public List<GameObject> Finger;

			/// <summary>
			/// ハイライト矩形を囲む矩形コライダー.
			/// </summary>
			public List<UIWidget> Collider;

			/// <summary>
			/// ハイライト矩形.
			/// </summary>
			public UISprite Highlight;

			/// <summary>
			/// 画面全域コライダー.
			/// </summary>
			public BoxCollider ColliderAll;
		}
		public WidgetsGroup Widgets;

		/// <summary>
		/// 調整値.
		/// </summary>
		[Serializable]
		public class AdjustValue
		{
			/// <summary> 上. </summary>
			public int FrameTop;
			/// <summary> 左. </summary>
			public int FrameLeft;
			/// <summary> 下. </summary>
			public int FrameBottom;
			/// <summary> 右. </summary>
			public int FrameRight;

			public int FingerX;
			public int FingerY;
		}
		public AdjustValue Adjust;

		// 状態管理.
		TutorialEventTrigger eventTrigger;
		Define.TutorialScenario.GuideSequence waitId;
		/// <summary>
		/// Per-sequence waiting flags: CoWaitClick sets an entry to true and loops until HideGuide
		/// sets it back to false.
		/// </summary>
		Dictionary<Define.TutorialScenario.GuideSequence, bool> waitTable = new Dictionary<Define.TutorialScenario.GuideSequence, bool>();
		bool isShow;
		GameObject currentTarget;
		GameObject cutOutFrameObj;
		GameObject darkenObj;

		void Awake()
		{
			cutOutFrameObj = UnityExtention.FindChild(Widgets.ColliderAll.gameObject, "CutOutFrame", true);
			darkenObj = UnityExtention.FindChild(Widgets.ColliderAll.gameObject, "Darken", true);
		}

		void Start()
		{
			NGUITools.SetActive(Widgets.Root, false);
		}

		void Update()
		{
			if (isShow)
			{
				if (currentTarget)
				{
					TrackHighlight(currentTarget);
				}
			}
		}

		// -- 公開 --
		/// <summary>
		/// ガイドを表示.
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="go">矩形を合わせるゲームオブジェクト</param>
		/// <param name="finger">指マーク.</param>
		public void ShowGuide(Define.TutorialScenario.GuideSequence id, GameObject go, int finger, AdjustValue adjust)
		{
			// With no target nothing is shown and the full-screen collider is released, so input
			// passes through.
			if (go == null)
			{
				Widgets.ColliderAll.enabled = false;
				waitTable[id] = false;
				return;
			}

			// Finger code 0 hides the cut-out frame and the darkening overlay; any other code
			// shows them.
			cutOutFrameObj.SetActive(finger != 0);
			darkenObj.SetActive(finger != 0);

			// 演出用.
			bool direct1 = false;
			// 5～8が1演出用の指定.
			if (finger <= 8 && finger >= 5)
			{
				finger = finger - 4;
				direct1 = true;
			}
			// 9～12が入力完了押下演出用の指定.
			bool direct2 = false;
			if (finger <= 12 && finger >= 9)
			{
				finger = finger - 8;
				direct2 = true;
			}

			// 指を表示.
			for (int i = 0; i < Widgets.Finger.Count; ++i)
			{
				// Only the finger at index finger-1 stays active. For example, code 10 arrives
				// here as 2 and activates Finger[1], while code 0 leaves every finger hidden.
				NGUITools.SetActive(Widgets.Finger[i], (finger - 1) == i);
			}

			Adjust = adjust;

			// ハイライト追尾.
			TrackHighlight(go);

			// 窓を表示.
			NGUITools.SetActive(Widgets.Root, true);

			// クリックされたことを検知.
			if (!direct1 && !direct2)
			{
				// Codes 1–4 attach a one-shot click trigger to the target itself, which
				// OnClickTarget removes again; codes 5–8 register no click handler at all.
				eventTrigger = go.AddComponent<TutorialEventTrigger>();
				EventDelegate.Add(eventTrigger.onClick, delegate() {
					OnClickTarget(id);
				}, true);
			}
			else if (direct2)
			{
				// Codes 9–12 clone the scene worker's input guard under Root so that the guard
				// takes the click; if no worker is found, no trigger is added and only an explicit
				// HideGuide ends the wait.
				TutorialSceneWorker worker = SceneManager.FindWorker<TutorialSceneWorker>();
				if (worker != null)
				{
					// 入力ブロック兼演出用の.
					GameObject colObj = GameObject.Instantiate(worker.Widgets.InputGuard.gameObject) as GameObject;
					colObj.name = "DisplayClick";
					colObj.transform.parent = this.Widgets.Root.transform;
					NGUITools.SetActive(colObj, true);

					eventTrigger = colObj.AddComponent<TutorialEventTrigger>();
					BoxCollider boxCollider = colObj.GetComponent<BoxCollider>();
					boxCollider.enabled = true;
					UIWidget widget = colObj.GetComponent<UIWidget>();
					if (widget != null)
					{
						widget.depth = 5;
					}
					EventDelegate.Add(eventTrigger.onClick, delegate() {
						OnClickTarget(id);
						// The clone is destroyed after OnClickTarget has already hidden the guide.
						GameObject.Destroy(colObj);
					}, true);
				}
			}

			waitId = id;
			waitTable[id] = true;
			isShow = true;
			currentTarget = go;
			// While a guide is shown, the surrounding blocker widgets restrict input instead of
			// the full-screen collider.
			Widgets.ColliderAll.enabled = false;
		}

		/// <summary>
		/// ハイライト矩形追尾.
		/// </summary>
		void TrackHighlight(GameObject go)
		{
			// ゲームオブジェクトの中心座標を取得.
			BoxCollider targetColliber = go.GetComponent<BoxCollider>();
			// The collider center goes to world space and then into Root's local space, so the
			// highlight lines up wherever the target sits in the hierarchy.
			Vector3 wColliderPos = targetColliber.gameObject.transform.TransformPoint(targetColliber.center);
			Vector3 localPos = Widgets.Root.transform.InverseTransformPoint(wColliderPos);

			// ハイライト矩形を中心座標に移動.
			int moveX = (int)(localPos.x + ((float)(Adjust.FrameRight - Adjust.FrameLeft) / 2));
			// Shifting by half the difference of opposite frame adjustments keeps the enlarged
			// frame centred: with FrameRight 10 and FrameLeft 0, the center moves 5 units right.
			int moveY = (int)(localPos.y + ((float)(Adjust.FrameTop - Adjust.FrameBottom) / 2));
			Widgets.Highlight.transform.localPosition = new Vector3(moveX, moveY, localPos.z);
			// Width adds both margins and a single extendRect to the collider width: a 100-wide
			// collider with no adjustment gives 100 + 36 + 30 = 166.
			Widgets.Highlight.width = (int)targetColliber.size.x + (marginRect * 2) + extendRect + Adjust.FrameLeft + Adjust.FrameRight;
			Widgets.Highlight.height = (int)targetColliber.size.y + (marginRect * 2) + extendRect + Adjust.FrameTop + Adjust.FrameBottom;

			// ハイライトを囲う矩形を移動.
			int mostTop = ((int)(targetColliber.size.y / 2) + marginRect + (colliderRect / 2)) + extendRect + Adjust.FrameTop;
			// Each edge lies half the collider size, plus the margin, half a blocker width and a
			// full extendRect, away from the center: for that 100-wide collider, mostRight = 50 +
			// 18 + 10 + 30 = 108.
			int mostRight = ((int)(targetColliber.size.x / 2) + marginRect + (colliderRect / 2)) + extendRect + Adjust.FrameRight;
			int mostBottom = ((int)(targetColliber.size.y / 2) + marginRect + (colliderRect / 2)) + extendRect + Adjust.FrameBottom;
			int mostLeft = ((int)(targetColliber.size.x / 2) + marginRect + (colliderRect / 2)) + extendRect + Adjust.FrameLeft;
			// Each blocker gets one inner edge, in the order top, right, bottom, left, so Collider
			// must hold at least four widgets in that order.
			Widgets.Collider[0].bottomAnchor.absolute = -mostTop;
			Widgets.Collider[1].leftAnchor.absolute = -mostRight;
			Widgets.Collider[2].topAnchor.absolute = mostBottom;
			Widgets.Collider[3].rightAnchor.absolute = mostLeft;
			// 横の矩形は上下の矩形の高さに合わせる.
			Widgets.Collider[1].bottomAnchor.absolute = mostBottom;
			Widgets.Collider[1].topAnchor.absolute = -mostTop;
			Widgets.Collider[3].bottomAnchor.absolute = mostBottom;
			Widgets.Collider[3].topAnchor.absolute = -mostTop;

			// 指を微調整.
			foreach (GameObject finger in Widgets.Finger)
			{
				if (finger.activeSelf)
				{
					// Offsets go to the first child of each active finger, so the finger object
					// keeps its own placement.
					Transform fingerMove = finger.transform.GetChild(0).transform;
					fingerMove.SetLocalPositionX(Adjust.FingerX);
					fingerMove.SetLocalPositionY(Adjust.FingerY);
				}
			}
		}




		/// <summary>
		/// クリックされるまで待つ.
		/// </summary>
		/// <param name="id">ID.</param>
		public Coroutine WaitClick(Define.TutorialScenario.GuideSequence id)
		{
			return StartCoroutine(CoWaitClick(id));
		}

		IEnumerator CoWaitClick(Define.TutorialScenario.GuideSequence id)
		{
			// With no guide shown, the full-screen collider is enabled so that nothing else can be
			// clicked while waiting.
			if (!isShow)
			{
				Widgets.ColliderAll.enabled = true;
			}

			// Setting the flag here means the wait ends only through a later HideGuide for the
			// same id, even if ShowGuide cleared the flag earlier for a null target.
			waitTable[id] = true;
			while (waitTable[id])
			{
				yield return null;
			}
		}

		/// <summary>
		/// ハイライトオブジェクトがクリックされたら呼ばれる.
		/// </summary>
		public void OnClickTarget(Define.TutorialScenario.GuideSequence id)
		{
			// eventTrigger is the trigger most recently created by ShowGuide.
			Destroy(eventTrigger);
			eventTrigger = null;

			HideGuide(id);
		}

		/// <summary>
		/// 見つけろ窓を閉じる.
		/// </summary>
		public void HideGuide(Define.TutorialScenario.GuideSequence id)
		{
			isShow = false;
			NGUITools.SetActive(Widgets.Root, false);
			waitId = (Define.TutorialScenario.GuideSequence)0;

			waitTable[id] = false;
			// Clearing currentTarget stops Update from tracking.
			currentTarget = null;
		}
	}
}
