/*
 * Plays the result presentation after cards are drawn. Each scene has an entry method (normal,
 * ticket, special, bonus, medal, present box) that stores the results and callbacks in fields,
 * opens the panel tween and hands off to CoScoutAnimStart. CoScoutAnimStart plays the pack opening
 * and then shows either a single-card result window or the ten-card mini grid. Rarity-up and
 * level-up effects are spawned as children of this object, share the tweenFinishCount counter that
 * OnFinishedAnimation decrements, and poll result-state fields every frame for skip, next or back
 * input. ObjectTypeCheck sets playerInfo or managerInfo, so it must run before most coroutines;
 * ClearScoutAnimation resets both and destroys every child.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.BigCard;
using Zentenix.Define.Player;
using Zentenix.Present;
using Zentenix.ProtocolService.Param;
using Zentenix.Scout;
using Zentenix;

namespace Zentenix
{
public partial class ScoutAnimationManager : MonoBehaviourExtends
{
	/// <summary>
	/// Tween group numbers passed to NGUIExtensions.CoAnimationPlay with playTween to pick the open
	/// or close tweens on this panel; the effect tweens built below use group 0 instead.
	/// </summary>
	public class TweenGroup
	{
		/// <summary>
		/// パネルが開くアニメーションです。
		/// </summary>
		public const int OpenPanel = 3;

		/// <summary>
		/// パネルが閉じるアニメーションです。
		/// </summary>
		public const int ClosePanel = 4;
	}

	/// <summary>
	/// シーンの種類を表した型
	/// </summary>
	public enum SceneType
	{
		/// <summary>
		/// Set by each entry method. It decides which buttons, labels and sounds the result windows
		/// get, and which scene-specific branches LevelUpCardSet, LevelUpAnimation and
		/// CoLoadBigCardTexture take.
		/// </summary>
		None,
		Present,
		Scout,
		ScoutTicket,
		ScoutSpecial,
		ScoutBonus,
		Study,
		Medal,
	}

	/// <summary>
	/// Result count that marks a ten-pack draw. Entry methods compare the incoming list length with
	/// it, and a ticket one-more on the grid needs at least this many tickets.
	/// </summary>
	private const int TenPack = 10;

	/// <summary>
	/// シーンの種類
	/// </summary>
	public SceneType sceneType;

	[Tooltip("レアリティアップ報酬のゲームオブジェクト")]
	public GameObject rarityUpParent;

	[Tooltip("レベルアップ時のゲームオブジェクト")]
	public GameObject levelUpParent;

	/// <summary>
	/// Panel tween played with the OpenPanel and ClosePanel groups; PanelClose checks whether it is
	/// still playing to decide whether resultAction runs at once.
	/// </summary>
	[Tooltip("パネルが開いたり閉じたりするときのTween")]
	public UIPlayTween playTween;

	[Tooltip("10PACKの結果パネル")]
	public GameObject cardResultWindow;

	[Tooltip("10PACKの結果ミニカードパネル")]
	public GameObject miniCardResultWindow;

	[Tooltip("ScoutSceneのカメラ")]
	public Camera scoutSceneCamera;

	[Tooltip("1PACKの結果パネル")]
	public GameObject oneCardResultWindow;

	[Tooltip("10PACKのゲームオブジェクト")]
	public GameObject tenPackParent;

	[Tooltip("能力値が＋＊％の表示ゲームオブジェクト")]
	public GameObject perAppear;
	
	[Tooltip("限定レアリティアップのゲームオブジェクト")]
	public GameObject LimitRarityUpEvent;

	[Tooltip("高レアリティゲット演出")]
	public GameObject highCostPlayerGet;
	
	/// <summary>
	/// Executed by CoScoutAnimStart before and after the type-specific opening, only when that
	/// opening is not skipped; SetStartAnimationEvent and SetFinishAnimationEvent append to these
	/// lists.
	/// </summary>
	[Tooltip("スカウト演出が開始されたときのイベント")]
	public System.Collections.Generic.List<EventDelegate> OnStartScoutAnimation;

	[Tooltip("スカウト演出が終了したときのイベント")]
	public System.Collections.Generic.List<EventDelegate> OnFinishScoutAnimation;
	
	public float rarityUpSkipTime = 3.9f;
	/// <summary>
	/// Seconds into the one-pack opening at which OnePackScout plays the card reveal sound, once
	/// per opening.
	/// </summary>
	public float OnePackCardOpenTime = 3.5f;
	/// <summary>
	/// Point in seconds that a skip during the one-pack opening jumps tweens and animators to; the
	/// skip is only honoured while elapsed time is still below it.
	/// </summary>
	public float OnePackOpenSkipTime = 3.0f;

	/// <summary>
	/// 現在スカウトした数
	/// </summary>
	private int scoutCount = 0;

	/// <summary>
	/// 使用するカードリストのオブジェクト
	/// </summary>
	private List<object> hitInfoObjects;

	/// <summary>
	/// スカウトキャラの情報リスト
	/// </summary>
	private List<HitPlayerInfo> hitPlayerList = new List<HitPlayerInfo>();

	/// <summary>
	/// スカウトマネージャーの情報リスト
	/// </summary>
	private List<HitManagerInfo> hitManagerList = new List<HitManagerInfo>();

	/// <summary>
	/// アニメーションの処理が終了したかどうかのフラグ
	/// </summary>
	private bool animationFinishFlg = false;

	/// <summary>
	/// 現在の結果ウィンドウの状態
	/// </summary>
	private ScoutResultState resultWindowState = ScoutResultState.Wait;

	/// <summary>
	/// スカウトキャラの情報
	/// </summary>
	private HitPlayerInfo playerInfo = null;

	/// <summary>
	/// スカウトマネージャーの情報
	/// </summary>
	private HitManagerInfo managerInfo = null;

	/// <summary>
	/// リアリティアップ演出の演出タイプ
	/// </summary>
	private int bonusEffect = 2;

	private List<int> ignorerList = new List<int>();

	/// <summary>
	/// スカウトマネージャーの素体コンテナ
	/// </summary>
	private ManagerCard managerCard;

	/// <summary>
	/// OnePackScoutResultウィンドウのコンテナ
	/// </summary>
	private OnePackResultWindow resultWindow = null;

	/// <summary>
	/// リアリティアップ演出の素体カード情報
	/// </summary>
	private PlayerInfo basePlayerInfo;

	/// <summary>
	/// リアリティアップ演出、リミットリアリティアップ演出、レジェンダリーリアリティアップ演出の使用情報
	/// </summary>
	private List<PlayerInfo> materialPlayerInfo;

	/// <summary>
	/// リアリティアップ演出、リミットリアリティアップ演出、レジェンダリーリアリティアップ演出の進化完了情報
	/// </summary>
	private PlayerInfo evolutionPlayerInfo;

	/// <summary>
	/// リアリティアップ演出、リミットリアリティアップ演出、レジェンダリーリアリティアップ演出の演出を加えるゲームオブジェクト
	/// </summary>
	private GameObject addAnimationPlace;

	/// <summary>
	/// レアリティアップ演出パネルのコンテナ
	/// </summary>
	private Action rarityUpAction;

	/// <summary>
	/// プレゼントボックス受け取りの際に使用するコンテナ
	/// </summary>
	private Action resultAction;

	/// <summary>
	/// プレゼントボックス受け取りのカードリスト
	/// </summary>
	private List<GetPresentCardInfo> presentCardLists;

	/// <summary>
	/// 10Packの小さいカードを出しているパネルのコンテナ
	/// </summary>
	private TenPackMiniResultWindow tenMiniWindow = null;

	/// <summary>
	/// スカウトマネージャー素体カードの大カードを出す処理
	/// </summary>
	private Action<ManagerCard> bigManagerCardAction;

	/// <summary>
	/// プレイヤー素体カードの大カードを出す処理
	/// </summary>
	private Action<HitPlayerInfo> bigPlayerCardAction;

	/// <summary>
	/// リアリティアップ演出、リミットリアリティアップ演出、レジェンダリーリアリティアップ演出における、除去しないアニメーションのフラグ
	/// </summary>
	private bool noClearScoutAnimation = false;

	/// <summary>
	/// 全種類の感じのアニメーションを一度にするため、ミニカードリストを使用
	/// </summary>
	private List<GameObject> miniCardsLists;

	/// <summary>
	/// Tween群の終了をカウントするため用のカウント変数
	/// </summary>
	private int tweenFinishCount = 0;

	/// <summary>
	/// 割引時間終了（10PACKファンファーレ割引演出）
	/// </summary>
	private bool discountTimeOut = false;

	/// <summary>
	/// 各種演出をスキップするフラグ
	/// </summary>
	private bool debugSkipFlag = false;

	/// <summary>
	/// サーバーから返ってきた次のYPガチャを引くために必要なYPの量
	/// </summary>
	private int nextYP = 0;

	/// <summary>
	/// スカウト結果ウィンドウの情報リスト
	/// </summary>
	private List<HitPlayerInfoExtends> hitPlayerInfoExtendsList;

	/// <summary>
	/// ボーナス演出中にOnemoreまたはBackが押されたときに使用するコンテナ
	/// </summary>
	private Func<bool, Zentenix.Scout.BounusReachType> bonusAction;

	/// <summary>
	/// 現在のシーン種類が分からなくなるのを防ぐために作成したコンテナ
	/// </summary>
	private Action<bool> resultActionBool;

	/// <summary>
	/// TopBarにある何かしらのボタン押下禁止演出のコンテナ
	/// </summary>
	private Action<bool> topBarAction;

	/// <summary>
	/// スカウトチケットの所持枚数
	/// </summary>
	private int ticketNum;

	/// <summary>
	/// パックのデータ
	/// </summary>
	private ScoutPackImageSpec scoutPackImageSpec;

	/// <summary>
    /// プレゼントボックス演出が開始されている時にスキップしたかどうかのフラグ
    /// </summary>
    private bool presentSkipFlag;

    /// <summary>
    /// ルーレットを回すかどうかのフラグ
    /// </summary>
    private bool rouletteAnim;
	
	/// <summary>
	/// Tweenの終了時間(遅延＋再生時間)で比較します。
	/// </summary>
	private static Comparison<UITweener> Comparison =
	delegate(UITweener ui1, UITweener ui2) {
		// Orders tweens by end time (delay plus duration), ascending. Example: delay 0.5 +
		// duration 1.0 = 1.5 sorts before delay 0 + duration 2.0 = 2.0, so after Array.Sort the
		// last element is the tween that ends latest, which SkipTween relies on.
		if (ui1.delay + ui1.duration > ui2.delay + ui2.duration) {
			return 1;
		}
		if (ui1.delay + ui1.duration < ui2.delay + ui2.duration) {
			return -1;
		} else {
			return 0;
		}
	};

	void Update()
	{

	}

	/// <summary>
	/// Drops the prefab references held in inspector fields when the component is destroyed;
	/// playTween, the camera and the event lists are left as they are.
	/// </summary>
	public void OnDestroy()
	{
		rarityUpParent = null;
		levelUpParent = null;
		cardResultWindow = null;
		miniCardResultWindow = null;
		oneCardResultWindow = null;
		tenPackParent = null;
		perAppear = null;
		LimitRarityUpEvent = null;
		highCostPlayerGet = null;
	}

	/// <summary>
	/// パワーアップ演出を開始します。
	/// </summary>
	/// <param name="per">パワーアップ表示</param>
	/// <param name="finishAction">終了アクション(上がったかどうかのフラグ)</param>
	public void PerAppearAnimation(int per, Action<bool> finishAction = null)
	{
		// Instantiates the percentage panel under this object and opens it with per minus one, so
		// a call with per 3 passes 2; finishAction is handed through unchanged.
		GameObject go = NGUITools.AddChild(gameObject, perAppear);
		go.GetComponent<ScoutPerAppearPanel>().Open(per - 1, finishAction);
		Zentenix.SeHandler.Instance.Play(149);
	}

	/// <summary>
	/// 進化完了表示演出を開始します。
	/// </summary>
	/// <param name="skipButton">スキップボタン表示のフラグ</param>
	public IEnumerator EvolutionAnimation(bool skipButton)
	{
		// The rarity-up prefab is cloned under addAnimationPlace when SetScoutData supplied one,
		// otherwise under this object, and driven by a fresh UIPlayTween on group 0 that includes
		// children.
		GameObject go;
		if (addAnimationPlace != null)
		{
			go = NGUITools.AddChild(addAnimationPlace, rarityUpParent);
		}
		else
		{
			go = NGUITools.AddChild(gameObject, rarityUpParent);
		}
		UIPlayTween tween = go.AddComponent<UIPlayTween>();
		tween.tweenGroup = 0;
		tween.tweenTarget = go;
		tween.includeChildren = true;
		tween.resetIfDisabled = true;

		// RarityUpValues on the prefab supplies the animators, card parents, buttons and the
		// resultState that the timed loop below polls.
		RarityUpValues rarityUpValues = go.GetComponent<RarityUpValues>();

		rarityUpValues.SetEffect(bonusEffect);

		List<UIPlayAnimation> playAnimation = new List<UIPlayAnimation>();

		// アニメーションをリストに格納
		foreach (Animator animator in rarityUpValues.animatorList)
		{
			// One UIPlayAnimation per animator lets every animator be started together and report
			// completion through OnFinishedAnimation.
			UIPlayAnimation target = go.AddComponent<UIPlayAnimation>();
			target.animator = animator;
			playAnimation.Add(target);
		}

		// ロードが終わったかどうかのフラグ
		Boolean isDataSet = false;

		// With skipButton, the button bar is shown and its label gets scoutCount + 1 through the
		// wildcard text. Without it, the next button is hidden, and skip is hidden too unless this
		// is a usual bonus outside the present and bonus scenes.
		if (skipButton)
		{
			// スキップボタンを表示するGameObject
			rarityUpValues.buttonsPrefab.gameObject.SetActive(true);
			// 残り引ける回数を設定
			SetWildCard(TextWildCard.SCOUT_REMAINING, (scoutCount + 1).ToString());
			rarityUpValues.buttonsPrefab.buttons.reminingNum.text = GetText(TextId.SCOUT_BUTTON_COUNT_WC);
		}
		else
		{
			// 次へボタンを隠す
			rarityUpValues.buttonsPrefab.buttons.nextButton.gameObject.SetActive(false);
			if (bonusEffect != (int)RarityUpEffectType.UsualBonus
				|| sceneType == SceneType.Present || sceneType == SceneType.ScoutBonus)
			{
				rarityUpValues.buttonsPrefab.buttons.skipButton.gameObject.SetActive(false);
			}
		}

		if (managerInfo != null)
		{
			// Materials are every drawn manager with the same id and a non-zero compStatus; each
			// one becomes a base card for that id.
			List<HitManagerInfo> hitManagers = hitManagerList.FindAll(
				delegate(HitManagerInfo x) {
					return x.managerId == managerInfo.managerId && x.compStatus != 0;
				});
			List<ManagerCard> managerInfoList = new List<ManagerCard>();

			foreach (HitManagerInfo info in hitManagers)
			{
				ManagerCard ManagerInfo = new ManagerCard();
				ManagerInfo.BaseManagerCard(info.managerId);
				managerInfoList.Add(ManagerInfo);
			}

			ManagerSpec managerSpec = ApplicationModel.Instance.GetManagerSpec(managerInfo.managerId);

            ManagerCard beforeManagerInfo = new ManagerCard(managerInfo.managerId, managerInfo.beforeStatus, managerSpec);

            // The before and after cards load in sequence, each coroutine waiting for its asset
            // before the next starts; the empty callbacks only fill the parameter.
            yield return StartCoroutine(CoLoadBigCardTexture(beforeManagerInfo, rarityUpValues.baseCardParent,
                scoutSceneCamera, BigCardLoader.Mode.CardOnly,
                delegate(BigManagerCardValues card) {
                }));

			ManagerCard afterManagerInfo = new ManagerCard(managerInfo.managerId, managerInfo.afrerStatus, managerSpec);

            yield return StartCoroutine(CoLoadBigCardTexture(afterManagerInfo, rarityUpValues.rarityUpCard,
                scoutSceneCamera, BigCardLoader.Mode.CardOnly,
                delegate(BigManagerCardValues card) {
                }));
			// Material i goes under materialCardParent[i], so the prefab must supply at least as
			// many parents as there are materials. isDataSet turns true after the last material,
			// or straight away when there are none.
			for (int i = 0; i < managerInfoList.Count; i++)
			{
                yield return StartCoroutine(CoLoadBigCardTexture(managerInfoList[i], rarityUpValues.materialCardParent[i],
                    scoutSceneCamera, BigCardLoader.Mode.CardOnly,
                    delegate(BigManagerCardValues card) {
                        card.RemainingLabelHide();
                    }));
				if (i == managerInfoList.Count - 1)
				{
					isDataSet = true;
				}
			}

			if (managerInfoList.Count == 0)
			{
				isDataSet = true;
			}
		}
		else
		{
			// With playerInfo set, the base, material and result data are rebuilt from
			// hitPlayerList through SetScoutData. When playerInfo is null, the values a caller
			// stored earlier with SetScoutData are used as they stand.
			if (playerInfo != null)
			{
				List<PlayerInfo> materialList = new List<PlayerInfo>();

				List<HitPlayerInfo> hitPlayerSameList = hitPlayerList.FindAll(
					delegate(HitPlayerInfo x) {
						return x.player.cardId == playerInfo.player.cardId && x.compStatus != 0;
					});

				foreach (HitPlayerInfo info in hitPlayerSameList)
				{
					// Remaining counts are overwritten with ScoutDefines.GetReminingNum on the
					// hitPlayer objects held in hitPlayerList, not on copies.
					info.hitPlayer.remaining = ScoutDefines.GetReminingNum();
					materialList.Add(info.hitPlayer);
				}

				SetScoutData(scoutSceneCamera, playerInfo.player, materialList, playerInfo.evolutionPlayer, gameObject,
					(int)RarityUpEffectType.UsualBonus, null);
			}

			// basePlayerInfo, evolutionPlayerInfo and materialPlayerInfo come from the most recent
			// SetScoutData call, whether made just above or earlier by a caller.
			PlayerInfoExtends basePlayer = new PlayerInfoExtends(basePlayerInfo);

			yield return StartCoroutine(CoLoadBigCardTexture(basePlayer, rarityUpValues.baseCardParent,
			    scoutSceneCamera, BigCardLoader.Mode.CardOnly,
	            delegate(BigCardValues card) {
			    }));

			PlayerInfoExtends resultPlayerInfo = new PlayerInfoExtends(evolutionPlayerInfo);

	        yield return StartCoroutine(CoLoadBigCardTexture(resultPlayerInfo, rarityUpValues.rarityUpCard,
	            scoutSceneCamera, BigCardLoader.Mode.CardOnly,
	            delegate(BigCardValues card) {
	            }));

			for (int i = 0; i < materialPlayerInfo.Count; i++)
			{
				PlayerInfoExtends info = new PlayerInfoExtends(materialPlayerInfo[i]);
				yield return StartCoroutine(CoLoadBigCardTexture(info, rarityUpValues.materialCardParent[i],
	                scoutSceneCamera, BigCardLoader.Mode.CardOnly,
	                delegate(BigCardValues card) {
				    }));
				if (i == materialPlayerInfo.Count - 1)
				{
					isDataSet = true;
				}
			}

			if (materialPlayerInfo.Count == 0)
			{
				isDataSet = true;
			}
		}

		while (isDataSet == false)
		{
			yield return null;
		}

		// With noClearScoutAnimation, every other child of this object is deactivated rather than
		// destroyed, one per frame. The new effect is told apart by name, so a child sharing its
		// name also stays active.
		if (noClearScoutAnimation)
		{
			foreach (Transform t in gameObject.transform)
			{
				yield return null;
				if (go.name != t.name)
				{
					t.gameObject.SetActive(false);
				}
			}
		}

		// tweenFinishCount is shared with every other sequence on this component, and
		// OnFinishedAnimation (hooked to the tween and to each animation) decrements it. This
		// method itself waits on the fixed timer below, not on the counter.
		tweenFinishCount = playAnimation.Count;
		tween.onFinished = SetEventDelegeteList();
		tween.Play(true);

		// 打ち合わせしていないがSEだけは連絡あるかもしれないように再生の前に消去。
		SeHandler.Instance.Clear();

		// SE
		if (bonusEffect == (int)RarityUpEffectType.FestivalBonus)
		{
			SeHandler.Instance.Play(187);
		}
		else
		{
			SeHandler.Instance.Play(107);
		}

		foreach (UIPlayAnimation anim in playAnimation)
		{
			anim.onFinished = SetEventDelegeteList();
			anim.Play(true);
		}

		// The effect runs for 10 seconds of Time.deltaTime. Skip or finish from the buttons jumps
		// animators and tweens to the 3.9-second mark with AnimationSkip, clears every child and
		// ends early.
		float rarityUpSkipTime = 3.9f;
		float time = 0.0f;
		float finishTime = 10.0f;
		while (time < finishTime)
		{
			time = time + Time.deltaTime;
			if (rarityUpValues.resultState == ScoutResultState.Skip)
			{
				AnimationSkip(rarityUpValues.animatorList, go, rarityUpSkipTime);
				ClearScoutAnimation();
				yield break;
			}
			else if (rarityUpValues.resultState == ScoutResultState.Finish)
			{
				// Finish also sets resultWindowState to Skip, so LevelUpCardSet and
				// OnePackScoutResult treat the rest of the presentation as skipped.
				resultWindowState = ScoutResultState.Skip;
				AnimationSkip(rarityUpValues.animatorList, go, rarityUpSkipTime);
				ClearScoutAnimation();
				yield break;
			}
			yield return null;
		}

		// After the full run, non-usual effects call the action stored by SetScoutData. A usual
		// bonus clears the children unless hitInfoObjects holds exactly one result, then resets
		// bonusEffect.
		if (bonusEffect != (int)RarityUpEffectType.UsualBonus)
		{
			rarityUpAction();
		}
		else
		{
			if (hitInfoObjects.Count != 1)
			{
				ClearScoutAnimation();
			}
			bonusEffect = (int)RarityUpEffectType.UsualBonus;
		}
		// Only the added UIPlayTween component is removed here; the effect object itself stays
		// unless it was cleared above.
		Destroy(tween);
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// レベルアップ表示演出を開始します。
	/// </summary>
	/// <param name="nextButton">次へボタン表示のフラグ</param>
	public IEnumerator LevelUpAnimation(bool nextButton = false)
	{
		// The level-up prefab is always parented to this object, unlike EvolutionAnimation, which
		// can use addAnimationPlace.
		GameObject go = NGUITools.AddChild(gameObject, levelUpParent);

		UIPlayTween tween = go.AddComponent<UIPlayTween>();
		tween.tweenGroup = 0;
		tween.tweenTarget = go;
		tween.includeChildren = true;
		tween.resetIfDisabled = true;

		LevelUpValues levelUpValues = go.GetComponent<LevelUpValues>();

		if (nextButton)
		{
			levelUpValues.buttonsPrefab.gameObject.SetActive(true);
			// 残っている引ける回数をセット
			SetWildCard(TextWildCard.SCOUT_REMAINING, (scoutCount + 1).ToString());

			levelUpValues.buttonsPrefab.buttons.reminingNum.text = GetText(TextId.SCOUT_BUTTON_COUNT_WC);

		}
		else
		{
			levelUpValues.buttonsPrefab.buttons.nextButton.gameObject.SetActive(false);
		}


		List<UIPlayAnimation> playAnimation = new List<UIPlayAnimation>();

		// アニメーションをリストに格納
		foreach (Animator animator in levelUpValues.animatorList)
		{
			UIPlayAnimation target = go.AddComponent<UIPlayAnimation>();
			target.animator = animator;
			playAnimation.Add(target);
		}

		// 終了地点のアニメーションのみ検索
		List<Animator> finishTargetList = levelUpValues.animatorList.FindAll(
			delegate(Animator x) {
				return x.gameObject.GetComponent<ShortCutAnimationFinish>() != null;
			});

		// 終了地点までのアニメーションが終了処理をしたときにTweenの終わり判定に使用する数字を0にする
		foreach (Animator anim in finishTargetList)
		{
			ShortCutAnimationFinish shortCut = anim.GetComponent<ShortCutAnimationFinish>();
			shortCut.finishHandler += delegate ()
			{
				tweenFinishCount = 0;
			};
		}

		bool isDataSet = false;
		// Starts as NewFace and is replaced by the drawn card's compStatus; it later decides
		// whether the limited rarity-up extra plays and whether rebirth levels are shown.
		ScoutResultType currentCompStatus = ScoutResultType.NewFace;

		if (managerInfo != null)
		{
			currentCompStatus = (ScoutResultType)managerInfo.compStatus;

			List<ManagerCard> materialInfoList = new List<ManagerCard>();

			// マネージャーのデータをセットアップ
			ManagerSpec managerSpec = ApplicationModel.Instance.GetManagerSpec(managerInfo.managerId);
			ManagerCard beforeManagerInfo = new ManagerCard(managerInfo.managerId, managerInfo.beforeStatus, managerSpec);
			ManagerCard afterManagerInfo = new ManagerCard(managerInfo.managerId, managerInfo.afrerStatus, managerSpec);

			// Each matching draw becomes a fresh base card for the manager id, with its remaining
			// count overwritten.
			List<HitManagerInfo> hitPlayerSameList = hitManagerList.FindAll(
				delegate(HitManagerInfo x) {
					return x.managerId == managerInfo.managerId && x.compStatus != 0;
				});

			foreach (HitManagerInfo info in hitPlayerSameList)
			{
				ManagerCard ManagerInfo = new ManagerCard();
				ManagerInfo.BaseManagerCard(managerInfo.managerId);
				ManagerInfo.info.remaining = ScoutDefines.GetReminingNum();
				materialInfoList.Add(ManagerInfo);
			}

			// 素体カードと素材カードと完成後のカードをそれぞれ３Ｄ表示
			// 上限を超えた物は表示しない
            yield return StartCoroutine(CoLoadBigCardTexture(beforeManagerInfo, levelUpValues.baseCardParent,
                scoutSceneCamera, BigCardLoader.Mode.CardOnly,
                delegate(BigManagerCardValues cardObj) {
                }));

			for (int i = 0; i < materialInfoList.Count; i++)
			{
                yield return StartCoroutine(CoLoadBigCardTexture(materialInfoList[i], levelUpValues.materialCardParent[i],
                    scoutSceneCamera, BigCardLoader.Mode.CardOnly,
                    delegate(BigManagerCardValues card) {
                        card.RemainingLabelHide();
                    }));
				if (i == materialInfoList.Count - 1)
				{
					isDataSet = true;
				}
			}

			if (materialInfoList.Count == 0)
			{
				isDataSet = true;
			}

			// マネージャーレベルアップ表示
			levelUpValues.SetManagerCard(afterManagerInfo);
		}
		else
		{
			if (playerInfo != null)
			{
				List<PlayerInfo> materialList = new List<PlayerInfo>();

				currentCompStatus = (ScoutResultType)playerInfo.compStatus;

				// プレイヤーのデータをセットアップ
				List<HitPlayerInfo> hitPlayerSameList = hitPlayerList.FindAll(
					delegate(HitPlayerInfo x) {
						return x.player.cardId == playerInfo.player.cardId && x.compStatus != 0;
					});

				// In the present scene, a rebirth result also includes entries with compStatus 0.
				// PresentRecieveStart adds those as filler copies, one per rebirth step, so here
				// they count as materials.
				if ((int)currentCompStatus >= (int)ScoutResultType.rebirthFirst && sceneType == SceneType.Present)
				{
					hitPlayerSameList = hitPlayerList.FindAll(
					delegate(HitPlayerInfo x) {
						return x.player.cardId == playerInfo.player.cardId;
					});
				}

				if (hitPlayerSameList.Count > 0)
				{
					// Sorted ascending by evolved overlap count, so Last() is the entry with the
					// highest. Last() needs at least one match and throws on an empty list.
					hitPlayerSameList.Sort(delegate(HitPlayerInfo x, HitPlayerInfo y) {
						return x.evolutionPlayer.orverlapCount - y.evolutionPlayer.orverlapCount;
					});
					materialList.AddRange(hitPlayerSameList.Select(info => info.hitPlayer));
				}

				// Rebirth states take their level display from that highest entry; SetScoutData
				// then stores the same entry's evolved card as the result.
				if ((int)currentCompStatus >= (int)ScoutResultType.rebirthFirst)
				{
					levelUpValues.RebirthLevelSet(hitPlayerSameList.Last().evolutionPlayer, currentCompStatus);
				}

				SetScoutData(scoutSceneCamera, playerInfo.player, materialList, hitPlayerSameList.Last().evolutionPlayer, gameObject,
					(int)RarityUpEffectType.UsualBonus, null);
			}

			PlayerInfoExtends infoExtends = new PlayerInfoExtends(basePlayerInfo);

			// 素体カードと素材カードと完成後のカードをそれぞれ３Ｄ表示
			// 上限を超えた物は表示しない
	        yield return StartCoroutine(CoLoadBigCardTexture(infoExtends, levelUpValues.baseCardParent,
	            scoutSceneCamera, BigCardLoader.Mode.CardOnly,
	            delegate(BigCardValues cardObj) {
	            }));

			for (int i = 0; i < materialPlayerInfo.Count; i++)
			{
				PlayerInfoExtends info = new PlayerInfoExtends(materialPlayerInfo[i]);
				yield return StartCoroutine(CoLoadBigCardTexture(info, levelUpValues.materialCardParent[i],
	                scoutSceneCamera, BigCardLoader.Mode.CardOnly,
	                delegate(BigCardValues card) {
	                    card.RemainingLabelHide();
	                }));
				if (i == materialPlayerInfo.Count - 1)
				{
					isDataSet = true;

				}
			}

			if (materialPlayerInfo.Count == 0)
			{
				isDataSet = true;
			}

			// In the present scene SetPlayerCard is not called, so the player level display is
			// left unset.
			if (sceneType != SceneType.Present)
			{
				// プレイヤーレベルアップ表示
				levelUpValues.SetPlayerCard(evolutionPlayerInfo);
			}
		}

		while (isDataSet == false)
		{
			yield return null;
		}

		if (noClearScoutAnimation)
		{
			foreach (Transform t in gameObject.transform)
			{
				yield return null;
				if (go.name != t.name)
				{
					t.gameObject.SetActive(false);
				}
			}
		}

		// The counter starts at the animator count, and the tween's completion removes one; the
		// animations are played without a completion handler. Otherwise zero comes from the
		// ShortCutAnimationFinish handler or a skip, and the 8-second limit below ends the wait in
		// any case.
		tweenFinishCount = playAnimation.Count;
		tween.onFinished = SetEventDelegeteList();
		tween.Play(true);

		// 打ち合わせしていないがSEだけは連絡あるかもしれないように再生の前に消去。
		SeHandler.Instance.Clear();
		Zentenix.SeHandler.Instance.Play(107);

		foreach (UIPlayAnimation anim in playAnimation)
		{
			anim.Play(true);
		}

		// 限定レアリティアップの場合の演出処理
		if (currentCompStatus == ScoutResultType.LimitRarityUp)
		{
			yield return StartCoroutine(CoLimitRarityUpEvent());
		}

		float time = 0.0f;
		float levelUpSkipTime = 3.2f;

		float skipTime = 8.0f;

		// Timing starts after that wait. Hitting the 8-second limit returns without clearing
		// children or unloading assets. Skip fast-forwards to 3.2 seconds and clears. Finish does
		// the same, marks the rest as skipped and, in the present scene, sets presentSkipFlag, so
		// LevelUpCardSet shows no further level-ups.
		while (tweenFinishCount != 0)
		{
			if (time > skipTime)
			{
				yield break;
			}

			time = time + Time.deltaTime;
			if (levelUpValues.resultState == ScoutResultState.Skip)
			{
				tweenFinishCount = 0;
				AnimationSkip(levelUpValues.animatorList, go, levelUpSkipTime);
				ClearScoutAnimation();
				yield break;
			}
			else if (levelUpValues.resultState == ScoutResultState.Finish)
			{
				resultWindowState = ScoutResultState.Skip;
				AnimationSkip(levelUpValues.animatorList, go, levelUpSkipTime);
				ClearScoutAnimation();
				if (sceneType == SceneType.Present)
				{
					presentSkipFlag = true;
				}
				yield break;
			}
			yield return null;
		}
		// After a normal end the prefab state becomes Next unless it is already Skip; children are
		// cleared only when more than one result is held.
		if (levelUpValues.resultState != ScoutResultState.Skip) { levelUpValues.resultState = ScoutResultState.Next; }
		if (hitInfoObjects.Count != 1)
		{
			ClearScoutAnimation();
		}


		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// 限定レアリティアップの場合に使用されるGameObjectのコルーチンです。
	/// </summary>
	public IEnumerator CoLimitRarityUpEvent()
	{
		// Yieldでwaitをかけているのは光の玉の出現タイミングがシンクロさせるためです。
		yield return new WaitForSeconds(4.8f);
		// The prefab is reset to the start of its own tween target and group, then played forward.
		GameObject go = NGUITools.AddChild(gameObject, LimitRarityUpEvent);
		UIPlayTween t = go.GetComponent<UIPlayTween>();
		t.ResetToBeginning(t.tweenTarget, t.tweenGroup);
		t.Play(true);
	}

	public void OnFinishedAnimation()
	{
		// Called by name through EventDelegate on each registered tween or animation completion,
		// and on the latest-ending tween after SkipTween.
		tweenFinishCount--;
	}

	/// <summary>
	/// アニメーションが終了したときのイベントをリストに返す
	/// </summary>
	/// <returns>アニメーションが終了したときのイベント</returns>
	public List<EventDelegate> SetEventDelegeteList()
	{
		// Each call builds a new list holding a new delegate, so assigning it to onFinished
		// replaces any handlers already there instead of sharing one list between components.
		EventDelegate eventDelegate = new EventDelegate(this, "OnFinishedAnimation");
		return new List<EventDelegate> { eventDelegate };
	}

	/// <summary>
	/// 演出をスキップ地点まで早送りします。
	/// </summary>
	/// <param name="skipAnimator">スキップをするアニメーター</param>
	/// <param name="targetGo">スキップをするアニメーターの親</param>
	/// <param name="skipSecond">スキップする時間</param>
	private void AnimationSkip(List<Animator> skipAnimator, GameObject targetGo, float skipSecond)
	{
		// Group-0 tweens under targetGo are jumped first. Each animator's current layer-0 state is
		// then replayed from normalized time skipSecond / state length, capped at 1. Example:
		// skipping 3.9 s into a 6.5 s state plays it from 0.6, while a 2 s state is set to its
		// end.
		float percentage = 0.0f;
		SkipTween(targetGo, 0, skipSecond);
		foreach (Animator animat in skipAnimator)
		{
			AnimatorStateInfo animaterStateInfo = animat.GetCurrentAnimatorStateInfo(0);
			percentage = skipSecond / animaterStateInfo.length;
			if (percentage >= 1.0f)
			{
				percentage = 1.0f;
			}
			animat.Play(animat.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, percentage);
		}
	}

	/// <summary>
	/// スカウトの関係するゲームオブジェクトを全般を除去します。
	/// </summary>
	public void ClearScoutAnimation()
	{
		// With both result references cleared, ObjectTypeCheck must run again before any method
		// that reads them.
		playerInfo = null;
		managerInfo = null;
		// Children are copied to a list first, so destroying them does not change the transform
		// while it is being enumerated.
		List<GameObject> children = new List<GameObject>();

		foreach (Transform t in gameObject.transform)
		{
			children.Add(t.gameObject);
		}

		foreach (GameObject t in children)
		{
			NGUITools.Destroy(t);
		}

		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Tween関数のアニメーションを終了位置まで早送りします。
	/// </summary>
	/// <param name="targetGo">アニメーションを行っているオブジェクトのトーン関数の付いているGameObject</param>
	/// <param name="targetGroup">Tweenグール</param>
	/// <param name="skipSecond">スキップする時間</param>
	private void SkipTween(GameObject targetGo, int targetGroup, float skipSecond)
	{
		// Needs at least one UITweener under targetGo. After sorting by end time, the last tween
		// gets OnFinishedAnimation added, so the counter drops once when the latest tween ends.
		UITweener[] tweens = targetGo.GetComponentsInChildren<UITweener>();

		Array.Sort(tweens, Comparison);

		tweens[tweens.Length - 1].onFinished.Add(new EventDelegate(this, "OnFinishedAnimation"));


		foreach (UITweener t in tweens)
		{
			if (t.tweenGroup != targetGroup)
			{
				continue;
			}
			t.ResetToBeginning();
			// Each tween of the group restarts and then has skipSecond cut from its timeline. With
			// skipSecond 3: delay 4 becomes delay 1 and still waits; delay 1 with duration 4
			// starts at once at factor 2/4 = 0.5; delay 1 with duration 1.5 would pass its end, so
			// it is sampled finished.
			if (t.delay >= skipSecond)
			{
				t.delay -= skipSecond;
			}
			else
			{
				float skipTime = skipSecond - t.delay;
				t.delay = 0;
				if (t.duration >= skipTime)
				{
					t.tweenFactor = skipTime / t.duration;
					t.Sample(skipTime / t.duration, false);
				}
				else
				{
					t.tweenFactor = 1;
					t.Sample(1, true);
				}
			}
		}
	}

	// ================================================================================================
	// スカウト演出にかかる情報を登録
	// ================================================================================================

	#region スカウト演出のシーンセット

	/// <summary>
	/// リアリティアップ演出、リミットリアリティアップ演出、レジェンダリーリアリティアップ演出に行われる情報を登録
	/// </summary>
	/// <param name="targetCamera">演出を行うシーンのカメラ</param>
	/// <param name="baseInfo">演出を行うカードの基としているカード情報</param>
	/// <param name="materialInfos">基としているカードと同じカテゴリのカードリスト</param>
	/// <param name="evolutionInfo">演出後の完成カード情報</param>
	/// <param name="addPlace">演出が追加されるゲームオブジェクト</param>
	/// <param name="effect">演出が行われる種類</param>
	/// <param name="onAction">演出終了後に行うアクション</param>
	public void SetScoutData(Camera targetCamera, PlayerInfo baseInfo, List<PlayerInfo> materialInfos,
		PlayerInfo evolutionInfo, GameObject addPlace, int effect = (int)RarityUpEffectType.UsualBonus, Action onAction = null)
	{
		// Stores the inputs that EvolutionAnimation and LevelUpAnimation read later. The materials
		// list is kept by reference, so items the caller adds afterwards are still seen.
		basePlayerInfo = baseInfo;
		materialPlayerInfo = materialInfos;
		evolutionPlayerInfo = evolutionInfo;
		addAnimationPlace = addPlace;
		bonusEffect = effect;
		rarityUpAction = onAction;

		// Any effect other than the usual bonus drops playerInfo. EvolutionAnimation then uses
		// these stored values instead of rebuilding them from hitPlayerList, and ends by invoking
		// onAction.
		if (effect != (int)RarityUpEffectType.UsualBonus)
		{
			playerInfo = null;
		}
	}

	#endregion

	#region プレゼントボックスの受け取りシーンの情報をセット

	/// <summary>
	/// プレゼントボックスの受け取りで行われる情報を登録
	/// </summary>
	/// <param name="cardLists">プレゼントボックスで受け取ったカードリスト</param>
	/// <param name="resultAction">演出終了後に行うアクション</param>
	/// <param name="managerCardAction">素体カードのマネージャーが有る場合の表示アクション</param>
	/// <param name="playerCardAction">素体カードのプレイヤーが有る場合の表示アクション</param>
	/// <param name="topBarAction">トップバーに装備されているボタン押下禁止フラグのアクション</param>
	public void PresentRecieveStart(List<GetPresentCardInfo> cardLists, Action resultAction,
		Action<ManagerCard> managerCardAction, Action<HitPlayerInfo> playerCardAction, Action<bool> topBarAction, bool scoutAnimationSkipped)
	{
		// The present path fills state directly instead of through SetHitCardList: hitInfoObjects
		// takes each present's card object, and hitPlayerList is rebuilt below.
		presentCardLists = cardLists;
		this.topBarAction = topBarAction;
		this.resultAction = resultAction;

		hitInfoObjects = cardLists.Select(c => c.getCardInfos).ToList();

		// ３種の種類のカードが入っているリストを振り分ける
		List<HitPlayerInfo> showPlayerCards = new List<HitPlayerInfo>();
		foreach (HitPlayerInfo hitPlayer in hitInfoObjects.OfType<HitPlayerInfo>())
		{
			showPlayerCards.Add(hitPlayer);
		}

		hitPlayerList.Clear();

		// Each card id is grouped only once; DuplecateCount records the ids already handled.
		List<int> DuplecateCount = new List<int>();
		foreach (HitPlayerInfo haveHit in showPlayerCards)
		{
			if (DuplecateCount.Contains(haveHit.player.cardId))
			{
				continue;
			}
			DuplecateCount.Add(haveHit.player.cardId);
			PlayerSpec haveSpec = PlayerInfoExtends.GetPlayerSpec(haveHit.hitPlayer);
			List<HitPlayerInfo> haveList = showPlayerCards.Where(t => t.player.cardId == haveHit.player.cardId).ToList();
			// Group entries are ordered by evolved overlap count, then by evolved remaining count.
			// The first entry is the starting card and the last carries the furthest evolution;
			// for example, overlaps 1, 3 and 2 give first = 1 and last = 3.
			haveList.Sort(delegate(HitPlayerInfo a, HitPlayerInfo b)
			{
				if (a.evolutionPlayer.orverlapCount == b.evolutionPlayer.orverlapCount)
				{
					return a.evolutionPlayer.remaining - b.evolutionPlayer.remaining;
				}
				return a.evolutionPlayer.orverlapCount - b.evolutionPlayer.orverlapCount;
			});
			HitPlayerInfo inMadeCard = haveList[0];
			HitPlayerInfo maxEvolutionCard = haveList[haveList.Count - 1];

			// The merged entry combines the first entry's base card with the last entry's status
			// and evolved card.
			HitPlayerInfo inmadeCardPresentInfo = new HitPlayerInfo
			{
				compStatus = maxEvolutionCard.compStatus,
				player = inMadeCard.player,
				evolutionPlayer = maxEvolutionCard.evolutionPlayer,
				hitPlayer = inMadeCard.hitPlayer
			};
			// When the first entry is neither new nor changed, the merged entry is flagged new.
			if (inMadeCard.isNew == false && inMadeCard.compStatus == 0)
			{
				inmadeCardPresentInfo.isNew = true;
			}
			// Every entry in the group is overwritten in place with the merged values.
			// hitInfoObjects holds these same objects, so the mini grid and later lookups see the
			// merged data.
			foreach (HitPlayerInfo changeDatas in haveList)
			{
				changeDatas.compStatus = inmadeCardPresentInfo.compStatus;
				changeDatas.isNew = inmadeCardPresentInfo.isNew;
				changeDatas.player = inmadeCardPresentInfo.player;
				changeDatas.evolutionPlayer = inmadeCardPresentInfo.evolutionPlayer;
				changeDatas.hitPlayer = inmadeCardPresentInfo.hitPlayer;
			}
			// Only Empathy-type cards add to hitPlayerList. It also requires at least one entry
			// evolved past its base overlap count and not every entry's base already at
			// rebirthMax.
			if (haveSpec.Type == PlayerType.Empathy)
			{
				int matchCount = showPlayerCards.Where(t => t.player.cardId == haveHit.player.cardId && t.evolutionPlayer.orverlapCount > t.player.orverlapCount).Count();
				if (matchCount > 0)
				{
					matchCount = showPlayerCards.Where(t => t.player.cardId == haveHit.player.cardId && t.player.orverlapCount >= t.evolutionPlayer.rebirthMax).Count();
					if (haveList.Count > matchCount)
					{
						// matchCount is reused here to count entries whose evolved overlap reached
						// rebirthMax; any such entry makes the final status rebirthMax instead of
						// rebirthFirst.
						matchCount = showPlayerCards.Where(t => t.player.cardId == haveHit.player.cardId && t.evolutionPlayer.orverlapCount >= t.evolutionPlayer.rebirthMax).Count();
						// Rebirth steps are the evolved overlap minus the base overlap, capped at
						// rebirthMax. Example: base 1, evolved 4, cap 5 gives 3 steps, so two
						// filler entries with compStatus 0 are added, then one final entry. With
						// cap 2 there are 2 steps: one filler, then the final.
						int rebirthNumber = maxEvolutionCard.evolutionPlayer.orverlapCount - inMadeCard.player.orverlapCount;
						if (rebirthNumber > inMadeCard.player.rebirthMax)
						{
							rebirthNumber = inMadeCard.player.rebirthMax;
						}
						HitPlayerInfo rebirthPresentData = new HitPlayerInfo
						{
							compStatus = 0,
							isNew = inMadeCard.isNew,
							player = inMadeCard.player,
							evolutionPlayer = maxEvolutionCard.evolutionPlayer,
							hitPlayer = inMadeCard.hitPlayer
						};
						// The same filler object is added each time, not a new one per step.
						for (int rebirthCount = 0; rebirthCount < rebirthNumber - 1; rebirthCount++)
						{
							hitPlayerList.Add(rebirthPresentData);
						}
						HitPlayerInfo haveListPresentData = new HitPlayerInfo
						{
							compStatus = matchCount > 0 ? (int)ScoutResultType.rebirthMax : (int)ScoutResultType.rebirthFirst,
							isNew = inMadeCard.isNew,
							player = inMadeCard.player,
							evolutionPlayer = maxEvolutionCard.evolutionPlayer,
							hitPlayer = inMadeCard.hitPlayer
						};
						// The group is overwritten again with the final rebirth status, so
						// LevelUpAnimation lookups on these objects see it.
						foreach (HitPlayerInfo changeData in haveList)
						{
							changeData.compStatus = haveListPresentData.compStatus;
							changeData.isNew = haveListPresentData.isNew;
							changeData.player = haveListPresentData.player;
							changeData.evolutionPlayer = haveListPresentData.evolutionPlayer;
							changeData.hitPlayer = haveListPresentData.hitPlayer;
						}
						hitPlayerList.Add(haveListPresentData);
					}
				}
			}
		}

		bigManagerCardAction = managerCardAction;
		bigPlayerCardAction = playerCardAction;
		// The open tween and the presentation start together, and the presentation does not wait
		// for the panel to finish opening, unlike CoPanelOpen.
		StartCoroutine(NGUIExtensions.CoAnimationPlay(playTween, gameObject, TweenGroup.OpenPanel, null));
		StartCoroutine(CoScoutAnimStart(scoutAnimationSkipped));
	}

	#endregion

	#region メダル交換シーンの情報登録

	/// <summary>
	/// メダルで行われるスカウト結果の情報登録
	/// </summary>
	/// <param name="hitPlayerList">メダルスカウトで取得したカードリスト</param>
	/// <param name="resultAction">演出終了後に行うアクション</param>
	/// <param name="playerCardAction">素体カードにプレイヤーが含まれていたときのアクション</param>
	public void MedalExchangeStart(List<HitPlayerInfo> hitPlayerList, Action resultAction,
		Action<HitPlayerInfo> playerCardAction)
	{
		// Only the first result is presented, so the list must hold at least one entry. The
		// caller's list replaces hitPlayerList by reference, and playerInfo and
		// evolutionPlayerInfo are set directly.
		this.hitPlayerList = hitPlayerList;
		this.resultAction = resultAction;

		scoutPackImageSpec = ApplicationModel.Instance.GetScoutPackImageSpec((int)ScoutPackImage.Type.Medal, 0);

		bigPlayerCardAction = playerCardAction;
		List<object> objects = new List<object>();
		objects.Add(hitPlayerList[0]);
		playerInfo = hitPlayerList[0];
		evolutionPlayerInfo = hitPlayerList[0].evolutionPlayer;
		sceneType = SceneType.Medal;
		PanelOpen(objects);
	}

	#endregion

	#region スカウトチケットシーンの情報登録

	/// <summary>
	/// スカウトチケットで行われるスカウト結果の情報登録
	/// </summary>
	/// <param name="hitCardList">使用された追加用カードリスト</param>
	/// <param name="resultActionBool">演出終了後に行う処理 カード詳細ウィンドウを押したときにFalse、OneMoreのと時にTrue</param>
	/// <param name="topBarAction">TopBarにある何かしらのボタン押下禁止演出のコンテナ</param>
	/// <param name="ticketId">スカウトチケットのID</param>
	/// <param name="ticketNum">スカウトチケットの使用数</param>
	/// <param name="isSkip">カードを表示時 スキップの有無</param>
	/// <returns></returns>
	public IEnumerator ScoutTicketStart(List<object> hitCardList, Action<bool> resultActionBool, Action<bool> topBarAction,
		int ticketId, int ticketNum, bool isSkip)
	{
		sceneType = SceneType.ScoutTicket;
		bigPlayerCardAction = PlayerBigCardAction;
		bigManagerCardAction = ManagerBigCardAction;
		this.ticketNum = ticketNum;

		// With newSet, every result's compStatus is reset to 0 before display. Ten-pack draws also
		// get hitPlayerInfoExtendsList, which OpenScoutResult indexes by scoutCount.
		SetHitCardList(hitCardList, true);
		if (hitCardList.Count == TenPack)
		{
			hitPlayerInfoExtendsList = TypePlayerParamMaker.CheckJumpUpPlayer(hitPlayerList);
		}

		// The ticket spec's TicketType picks the pack image.
		ScoutTicketSpec tickeSpec = ApplicationModel.Instance.GetScoutTicketSpec(ticketId);

		scoutPackImageSpec = ApplicationModel.Instance.GetScoutPackImageSpec((int)ScoutPackImage.Type.Ticket, tickeSpec.TicketType);
		ApplicationModel.Instance.GetScoutTicketSpec(ticketId);
		this.resultActionBool = resultActionBool;
		this.topBarAction = topBarAction;
		yield return StartCoroutine(CoPanelOpen(hitInfoObjects, isSkip));
	}

	#endregion


	#region スカウトキャラ確定ガチャ_1Pack用_Start

	/// <summary>
	/// スカウトキャラ確定ガチャ_1Pack用のスカウト結果の情報登録
	/// </summary>
	/// <param name="resultPlayer">スカウトする可能性が高いキャラの情報</param>
	public IEnumerator ScoutHighCostBonusCardOpen(HitPlayerInfo resultPlayer)
	{
		// スカウト結果の情報をリストに格納
		List<object> hitInfoObjects = new List<object>();
		// This local list is separate from the hitInfoObjects field, which stays unchanged. Only
		// the pack opening runs, without a skip button, and every child is cleared afterwards.
		hitInfoObjects.Add(resultPlayer);

		scoutPackImageSpec = ApplicationModel.Instance.GetScoutPackImageSpec((int)ScoutPackImage.Type.Bonus, 0);

		// スカウト演出に進む
		yield return StartCoroutine(OnePackScout(hitInfoObjects[0], false));

		ClearScoutAnimation();
	}

	/// <summary>
	/// スカウトキャラ確定ガチャ_1Pack用の結果の情報登録
	/// </summary>
	/// <param name="hitPlayerList">全てのスカウトする情報が入っている情報</param>
	/// <param name="topBarAction">TopBarにある何かしらのボタン押下禁止演出のコンテナ</param>
	/// <returns></returns>
	public IEnumerator ScoutHighCostBonusStart(List<HitPlayerInfo> hitPlayerList, Action<bool> topBarAction)
	{
		// スカウト結果の情報をリストに格納
		hitInfoObjects = hitPlayerList.Select(c => (object)c).ToList();
		// hitInfoObjects and hitPlayerList both take the caller's results. LevelUpCardSet then
		// runs ObjectTypeCheck on the first entry, which sets playerInfo for the result window
		// that follows.
		this.hitPlayerList = hitPlayerList;
		this.topBarAction = topBarAction;
		sceneType = SceneType.ScoutBonus;
		PlayerSpec spec = PlayerInfoExtends.GetPlayerSpec(hitPlayerList[0].hitPlayer);

		yield return StartCoroutine(LevelUpCardSet(hitPlayerList[0]));

		yield return StartCoroutine(OnePackScoutResult(hitPlayerList[0], delegate(GameObject r)
		{
			OnePackResultWindow resultwindow = r.GetComponent<OnePackResultWindow>();
			resultwindow.ScoutButtonSet();
			topBarAction(true);

			GameObject parent = NGUITools.AddChild(gameObject, highCostPlayerGet);

			UIPlayTween tween = parent.AddComponent<UIPlayTween>();
			tween.tweenGroup = 0;
			tween.tweenTarget = parent;
			tween.includeChildren = true;

			UIPlayTween[] tweens = parent.GetComponents<UIPlayTween>();
			foreach (UIPlayTween t in tweens)
			{
				t.ResetToBeginning(t.tweenTarget, t.tweenGroup);
			}
			tween.Play(true);
			// The sound depends on the card's cost: 10 plays 148, other costs above 7 play 147,
			// and 7 or lower plays nothing here.
			if (spec.Cost == 10)
			{
				SeHandler.Instance.Play(148);
			}
			else if (spec.Cost > 7)
			{
				SeHandler.Instance.Play(147);
			}
		}));

		ClearScoutAnimation();
	}

	#endregion

	#region スカウト画面の情報登録

	/// <summary>
	/// スカウト画面で行われるスカウト結果の情報登録
	/// </summary>
	/// <param name="hitCardList">使用された追加用カードリスト</param>
	/// <param name="resultActionBool">演出終了後に行う処理 カード詳細ウィンドウを押したときにFalse、OneMoreのと時にTrue</param>
	/// <param name="topBarAction">TopBarにある何かしらのボタン押下禁止演出のコンテナ</param>
	/// <param name="scoutTypeId">スカウトチケットのID</param>
	/// <param name="isSkip">カードを表示時 スキップの有無</param>
	public IEnumerator NormalScoutStart(List<object> hitCardList, Action<bool> resultActionBool, Action<bool> topBarAction, int nextYP, int scoutTypeId,
		Func<bool, Zentenix.Scout.BounusReachType> bonusAction, bool isSkip = false)
	{
		sceneType = SceneType.Scout;
		bigPlayerCardAction = PlayerBigCardAction;
		bigManagerCardAction = ManagerBigCardAction;

		// A ten-pack result gets the jump-up list only when players were drawn; an all-manager
		// draw gets an empty list.
		SetHitCardList(hitCardList);
		if (hitCardList.Count == TenPack)
		{
			if (hitPlayerList.Count > 0)
			{
				hitPlayerInfoExtendsList = TypePlayerParamMaker.CheckJumpUpPlayer(hitPlayerList);
			}
			else
			{
				hitPlayerInfoExtendsList = new List<HitPlayerInfoExtends>();
			}
		}

		this.resultActionBool = resultActionBool;
		this.topBarAction = topBarAction;
		// nextYP fills the one-more label, and bonusAction is queried by the result scene setup to
		// decide whether the roulette opens.
		this.nextYP = nextYP;
		this.bonusAction = bonusAction;

		scoutPackImageSpec = ApplicationModel.Instance.GetScoutPackImageSpec((int)ScoutPackImage.Type.Normal, scoutTypeId);

		yield return StartCoroutine(CoPanelOpen(hitInfoObjects, isSkip));
	}

	#endregion

	#region スペシャルスカウト(リミテッド)のスカウトガチャ_1Pack_シーンの情報登録

	/// <summary>
	/// スペシャルスカウト(リミテッド)のスカウトガチャ_1Pack_で行われるスカウト結果の情報登録
	/// </summary>
	/// <param name="hitPlayerList">スカウトする情報リスト</param>
	/// <param name="resultActionBool">演出終了後に行う処理 カード詳細ウィンドウを押したときにFalse、OneMoreのと時にTrue</param>
	/// <param name="topBarAction">TopBarにある何かしらのボタン押下禁止演出のコンテナ</param>
	/// <param name="playerCardAction">大型カードを表示させるアクション</param>
	/// <param name="specialType">リミテッドスカウトの種類</param>
	public IEnumerator OnePackSpecialScoutStart(List<HitPlayerInfo> hitPlayerList, Action<bool> resultActionBool, Action<bool> topBarAction,
		Action<HitPlayerInfo> playerCardAction, int nextYP, SpecialScoutType specialType)
	{
		this.hitPlayerList = hitPlayerList;
		sceneType = SceneType.ScoutSpecial;
		// The caller's playerCardAction opens big cards in this variant, while the ten-pack
		// variant uses PlayerBigCardAction and ManagerBigCardAction.
		bigPlayerCardAction = playerCardAction;

		// スカウト結果情報を保存
		hitInfoObjects = hitPlayerList.Select(c => (object)c).ToList();
		this.resultActionBool = resultActionBool;
		this.topBarAction = topBarAction;
		this.nextYP = nextYP;

		scoutPackImageSpec = ApplicationModel.Instance.GetScoutPackImageSpec((int)ScoutPackImage.Type.Special, (int)specialType);

		yield return StartCoroutine(CoPanelOpen(hitInfoObjects));
	}

	#endregion

	#region スペシャルスカウト(リミテッド)のスカウトガチャ_10Pack_シーンの情報登録

	/// <summary>
	/// スペシャルスカウト(リミテッド)のスカウトガチャ_10Pack_で行われるスカウト結果の情報登録
	/// </summary>
	/// <param name="hitPlayerList">スカウトする情報リスト</param>
	/// <param name="resultActionBool">演出終了後に行う処理 カード詳細ウィンドウを押したときにFalse、OneMoreのと時にTrue</param>
	/// <param name="topBarAction">TopBarにある何かしらのボタン押下禁止演出のコンテナ</param>
	/// <param name="hitPlayerInfoExtendsList">プレイヤーとマネージャーパラメータ型の千風ガチャの結果情報</param>
	/// <param name="specialType">リミテッドスカウトの種類</param>
	public IEnumerator TenPackSpecialScoutStart(List<HitPlayerInfo> hitPlayerList, Action<bool> resultActionBool, Action<bool> topBarAction,
		List<HitPlayerInfoExtends> hitPlayerInfoExtendsList, int nextYP, SpecialScoutType specialType)
	{
		this.hitPlayerList = hitPlayerList;
		sceneType = SceneType.ScoutSpecial;

		// スカウト結果情報を保存
		hitInfoObjects = hitPlayerList.Select(c => (object)c).ToList();
		this.resultActionBool = resultActionBool;
		this.topBarAction = topBarAction;
		this.nextYP = nextYP;
		// The ten-pack variant takes a ready-made jump-up list instead of building one with
		// TypePlayerParamMaker.
		this.hitPlayerInfoExtendsList = hitPlayerInfoExtendsList;

		scoutPackImageSpec = ApplicationModel.Instance.GetScoutPackImageSpec((int)ScoutPackImage.Type.Special, (int)specialType);

		bigPlayerCardAction = PlayerBigCardAction;
		bigManagerCardAction = ManagerBigCardAction;

		yield return StartCoroutine(CoPanelOpen(hitInfoObjects));
	}

	#endregion

	#region スカウト画面の入手結果シーンの開き

    /// <summary>
    /// ボーナススカウトの結果ウィンドウを表示します。
    /// </summary>
    /// <param name="hitPlayer">表示するスカウト結果</param>
	public IEnumerator BonusScoutResult(HitPlayerInfo hitPlayer)
	{
		// ObjectTypeCheck inside OnePackScoutResult sets playerInfo from hitPlayer. The callback
		// only switches in the scout buttons, so OnePackCardResultSceneTypeSet is not run.
		// bonusEffect is reset to the usual bonus afterwards.
		yield return StartCoroutine(OnePackScoutResult(hitPlayer, delegate (GameObject r)
		{
			OnePackResultWindow resultwindow = r.GetComponent<OnePackResultWindow>();
			resultwindow.ScoutButtonSet();
		}));

		ClearScoutAnimation();
		bonusEffect = (int)RarityUpEffectType.UsualBonus;
	}

	#endregion

	#region スカウト画面の表示系

	/// <summary>
	/// 引数で渡されたデータを表示し、スカウトデータの開示を行う
	/// </summary>
	/// <param name="infos"></param>
	public void PanelOpen(List<object> infos)
	{
		// As in PresentRecieveStart, the open tween and the presentation start together and this
		// method returns at once.
		hitInfoObjects = infos;
		StartCoroutine(NGUIExtensions.CoAnimationPlay(playTween, gameObject, TweenGroup.OpenPanel, null));
		StartCoroutine(CoScoutAnimStart());
	}

	/// <summary>
	/// スカウトの画面を閉じます。
	/// </summary>
	public void PanelClose()
	{
		// Reads UIButton.current, so it must run from an NGUI button click; the pressed button is
		// hidden first.
		UIButton.current.gameObject.SetActive(false);

		// The ten-card grid is checked first: its window is destroyed and the state set to Next.
		// Otherwise, with a one-card window, every child is destroyed and the state set to Back.
		if (tenMiniWindow != null)
		{
			resultWindowState = ScoutResultState.Next;
			Destroy(tenMiniWindow.gameObject);
		}
		else if (resultWindow != null)
		{
			resultWindowState = ScoutResultState.Back;

			foreach (Transform t in gameObject.transform)
			{
				Destroy(t.gameObject);
			}
		}

		StartCoroutine(NGUIExtensions.CoAnimationPlay(playTween, gameObject, TweenGroup.ClosePanel, null));

		// If the close tween is not running right after being started, resultAction is called at
		// once. resultAction is stored only by the present and medal entry methods, the scenes
		// that bind this method to a button.
		if (!playTween.IsPlaying())
		{
			resultAction();
		}
	}

	#endregion

	#region SetAction

	/// <summary>
	/// 表示するスカウト結果のリストに情報を登録
	/// </summary>
	/// <param name="hitCardList">取得したカードリスト</param>
	/// <param name="newSet">新規取得フラグ</param>
	private void SetHitCardList(List<object> hitCardList, bool newSet = false)
	{
		// スカウト結果リストに使用フラグか新規フラグの情報を登録
		hitInfoObjects = hitCardList;

		// Both lists are rebuilt in draw order from the mixed result list, and any other object
		// type is ignored. With newSet, compStatus is zeroed on the original result objects.
		hitManagerList.Clear();
		foreach (HitManagerInfo hitManager in hitInfoObjects.OfType<HitManagerInfo>())
		{
			if (newSet)
			{
				hitManager.compStatus = 0;
			}
			hitManagerList.Add(hitManager);
		}

		hitPlayerList.Clear();
		foreach (HitPlayerInfo hitPlayer in hitInfoObjects.OfType<HitPlayerInfo>())
		{
			if (newSet)
			{
				hitPlayer.compStatus = 0;
			}
			hitPlayerList.Add(hitPlayer);
		}
	}

	#endregion

	#region Action

	/// <summary>
	/// PlayerIno情報があるときに大カードを表示させるアクション
	/// </summary>
	/// <param name="info"> プレイヤーカード情報</param>
	public void PlayerBigCardAction(HitPlayerInfo info)
	{
		// Posts a data cue carrying the result, for whichever listener handles
		// ScoutCue.Id.PlayerBigCardInfo.
		var cue = new ScoutCue(Cue.Category.Data, ScoutCue.Id.PlayerBigCardInfo)
			.With(info);
		PostCue(cue);
	}

	/// <summary>
	/// ManagerCardInfo情報があるときに大カードを表示させるアクション
	/// </summary>
	/// <param name="info">マネージャーカード情報</param>
	public void ManagerBigCardAction(ManagerCard info)
	{
		ScoutCue.ManagerCardInfoParam param = new ScoutCue.ManagerCardInfoParam();
		param.managerCard = info;
		// Ticket scenes request the ScoutTicket display type; every other scene requests Full.
		param.dispType = (sceneType == SceneType.ScoutTicket) ? BigCardDispType.ScoutTicket : BigCardDispType.Full;
		var cue = new ScoutCue(Cue.Category.Data, ScoutCue.Id.ManagerBigCardInfo)
			.With(param);
		PostCue(cue);
	}

	#endregion

	#region EventDelegate

	/// <summary>
	/// スカウトアニメーションの開始登録
	/// </summary>
	/// <param name="callback"></param>
	public void SetStartAnimationEvent(EventDelegate.Callback callback)
	{
		// A null or empty list is replaced with a new one before adding, so the serialized field
		// need not be set in the inspector.
		if (OnStartScoutAnimation.IsNullOrEmpty())
		{
			OnStartScoutAnimation = new List<EventDelegate>();
		}
		EventDelegate.Add(OnStartScoutAnimation, callback);
	}

	/// <summary>
	/// スカウトアニメーションの終了登録
	/// </summary>
	/// <param name="callback"></param>
	public void SetFinishAnimationEvent(EventDelegate.Callback callback)
	{
		if (OnFinishScoutAnimation.IsNullOrEmpty())
		{
			OnFinishScoutAnimation = new List<EventDelegate>();
		}
		EventDelegate.Add(OnFinishScoutAnimation, callback);
	}

	#endregion

	// ================================================================================================
	// ここから各種オブジェクトの生成処理
	// ================================================================================================

	#region CoPanelOpen

	/// <summary>
	/// スカウト結果の情報を取得したあとにパネルが開くまでのコルーチン
	/// </summary>
	/// <param name="infos">スカウト情報</param>
	/// <param name="isSkip">開いた時演出をスキップする</param>
	/// <returns></returns>
	private IEnumerator CoPanelOpen(List<object> infos, bool isSkip = false)
	{
		hitInfoObjects = infos;

		// Unlike PanelOpen, this waits for the open tween to finish before the presentation
		// starts.
		yield return StartCoroutine(NGUIExtensions.CoAnimationPlay(playTween, gameObject, TweenGroup.OpenPanel, null));
		yield return StartCoroutine(CoScoutAnimStart(isSkip));
	}

	/// <summary>
	/// 各演出コルーチンにいく前に演出をスキップするかしないかを判定
	/// </summary>
	/// <param name="isSkip">スキップフラグ</param>
	/// <returns></returns>
	private IEnumerator CoScoutAnimStart(bool isSkip = false)
	{
		// Without skip, the start events run, then CoTypeScoutAnimStart, then the finish events.
		// With skip, only the top bar callback is invoked.
		if (!isSkip)
		{
			if (!OnStartScoutAnimation.IsNullOrEmpty())
			{
				// スカウト演出が開始されたときのイベントを処理
				foreach (EventDelegate ev in OnStartScoutAnimation)
				{
					ev.Execute();
				}
			}

            yield return StartCoroutine(CoTypeScoutAnimStart());

			if (!OnFinishScoutAnimation.IsNullOrEmpty())
			{
				// スカウト演出が終了したときのイベントを処理
				foreach (EventDelegate ev in OnFinishScoutAnimation)
				{
					ev.Execute();
				}
			}
		}
		else
		{
			topBarAction.Call(true);
		}

		// More than one result goes to the ten-card grid; otherwise the first result gets the
		// single-card window, so an empty list fails here.
		if (hitInfoObjects.Count > 1)
		{
			yield return StartCoroutine(TenPackMiniCardResult());
		}
		else
		{
			yield return StartCoroutine(OnePackScoutResult(hitInfoObjects[0]));
		}
	}

	#endregion

	#region LevelUpCardSet

	/// <summary>
	/// アニメーション演出に合わせて各種演出コルーチンにいく
	/// </summary>
	/// <param name="cardInfo">Hitカード情報</param>
	/// <param name="nextSkip">スキップボタンの演出に行くフラグ</param>
	/// <returns></returns>
	public IEnumerator LevelUpCardSet(object cardInfo, bool nextSkip = false)
	{
		// カード情報の型判定
		if (!ObjectTypeCheck(cardInfo) || debugSkipFlag)
		{
			// ObjectTypeCheck also sets playerInfo or managerInfo for the rest of this method; an
			// object of any other type, or the debug flag, ends it.
			yield break;
		}

		// スカウト結果表示パネルでスキップされた場合はここで終了させる
		if (resultWindowState == ScoutResultState.Skip || sceneType == SceneType.ScoutTicket)
		{
			// A skipped result window, and every ticket scene, show no rarity-up or level-up.
			yield break;
		}

		// パワーアップアニメーション演出
		noClearScoutAnimation = true;
		// noClearScoutAnimation makes the effects hide the other children instead of expecting
		// them cleared; nothing in this method resets it.
		int compStatus = 0;
		int beforeStatusRare = 0;
		int afrerStatusRare = 0;

		if (managerInfo != null)
		{
			compStatus = managerInfo.compStatus;
			beforeStatusRare = managerInfo.beforeStatus.rare;
			afrerStatusRare = managerInfo.afrerStatus.rare;
	
		}
		else
		{
			// Without a manager, playerInfo is read directly; ObjectTypeCheck having accepted a
			// player is what keeps it set.
			compStatus = playerInfo.compStatus;
			beforeStatusRare = playerInfo.player.rare;
			afrerStatusRare = playerInfo.evolutionPlayer.rare;
		}

		// 進化完了なら色違い背景で演出
		if (compStatus == (int)ScoutResultType.rarityUp)
		{
			// rarityUp is tested before the LevelUp comparison, so a rarity-up always gets
			// EvolutionAnimation.
			yield return StartCoroutine(EvolutionAnimation(nextSkip));
		}
		// レベルアップ表示
		else if (compStatus >= (int)ScoutResultType.LevelUp)
		{
			// In the present scene, level-ups stop once a Finish in LevelUpAnimation has set
			// presentSkipFlag.
			if (sceneType == SceneType.Present)
			{
				if (!presentSkipFlag)
				{
					yield return StartCoroutine(LevelUpAnimation(nextSkip));
				}
			}
			else
			{
				yield return StartCoroutine(LevelUpAnimation(nextSkip));
			}
		}
	}

	#endregion

	#region OnePackScout

	/// <summary>
	/// 1PACKのアニメーション処理
	/// </summary>
	/// <param name="cardInfo">Hitカード情報</param>
	/// <param name="skipButtonEnable">スキップボタンの表示フラグ</param>
	public IEnumerator OnePackScout(object cardInfo, bool skipButtonEnable = true)
	{
		// カード情報の型判定
		if (!ObjectTypeCheck(cardInfo))
		{
			yield break;
		}

		// Resets the window state, so a Skip from an earlier result does not carry over into this
		// opening.
		resultWindowState = ScoutResultState.Wait;

		// 上パックを読み込み顕現
		bool isCardSetting = false;
		GameObject go = null;

		// The prefab is instantiated inside the callback because ScoutMainGameObjectLoad unloads
		// its loader right after invoking it.
		yield return StartCoroutine(ScoutMainGameObjectLoad("1Pack_Open", delegate(GameObject parent)
		{
			go = NGUITools.AddChild(gameObject, parent);
		}));

		OnePackOpenValues onePackValues = go.GetComponent<OnePackOpenValues>();

		// The skip button is always shown first and hidden again when skipButtonEnable is false.
		onePackValues.skipButton.SetActive(true);

		if (!skipButtonEnable)
		{
			onePackValues.skipButton.SetActive(false);
		}

		// パックの３Ｄテクスチャの読み込みを行い、パックの３Ｄを表示する
		yield return StartCoroutine(onePackValues.CoLoadPackAsset(scoutPackImageSpec));

		// The pack shows the manager as a base card, or the player's hitPlayer, while
		// OnePackScoutResult later shows evolutionPlayer.
		if (managerInfo != null)
		{
			ManagerCard managerCard = new ManagerCard();
			managerCard.BaseManagerCard(managerInfo.managerId);

            yield return StartCoroutine(CoLoadBigCardTexture(managerCard, onePackValues.cardParent,
                scoutSceneCamera, BigCardLoader.Mode.CardOnly,
                delegate(BigManagerCardValues card) {
                    card.RemainingLabelHide();
				    isCardSetting = true;
                }));
		}
		else
		{
			PlayerInfoExtends infoExtends = new PlayerInfoExtends();
			infoExtends.playerInfo = playerInfo.hitPlayer;
            yield return StartCoroutine(CoLoadBigCardTexture(infoExtends, onePackValues.cardParent,
                scoutSceneCamera, BigCardLoader.Mode.CardOnly,
                delegate(BigCardValues card) {
                    card.RemainingLabelHide();
				    isCardSetting = true;
                }));
		}

		// Tweenの制御用
		UIPlayTween tween = go.AddComponent<UIPlayTween>();
		playTween.tweenGroup = 0;
		tween.tweenTarget = go;
		tween.includeChildren = true;
		tween.resetIfDisabled = true;
		
		isCardSetting = true;

		while (isCardSetting == false)
		{
			yield return null;
		}

		List<UIPlayAnimation> playAnimation = new List<UIPlayAnimation>();

		// アニメーションをリストに格納
		foreach (Animator animator in onePackValues.animatorTargets)
		{
			UIPlayAnimation target = go.AddComponent<UIPlayAnimation>();
			target.animator = animator;
			playAnimation.Add(target);
		}

		int compStatus = 0;
		// costCheck stays 0 for managers, so a manager result never takes the cost-based sounds.
		int costCheck = 0;

		if (managerInfo != null)
		{
			// Ticket scenes pass rarityUp as the message whatever compStatus holds; SetHitCardList
			// has zeroed compStatus for them.
			if (sceneType != SceneType.ScoutTicket)
			{
				onePackValues.SetResultMassage(managerInfo.compStatus);
			}
			else
			{
				onePackValues.SetResultMassage((int)ScoutResultType.rarityUp);
			}
			compStatus = managerInfo.compStatus;
		}
		else
		{
			if (sceneType != SceneType.ScoutTicket)
			{
				onePackValues.SetResultMassage(playerInfo.compStatus);
			}
			else
			{
				onePackValues.SetResultMassage((int)ScoutResultType.rarityUp);
			}
			compStatus = playerInfo.compStatus;
			PlayerSpec spec = PlayerInfoExtends.GetPlayerSpec(playerInfo.hitPlayer);

			costCheck = spec.Cost;
		}

		// The counter expects one completion from the tween plus one from each animation, all
		// hooked to OnFinishedAnimation below.
		tweenFinishCount = playAnimation.Count + 1;
		tween.onFinished = SetEventDelegeteList();
		tween.Play(true);

		// スカウト演出はここなので、ここだけでSEを処理するように
		SeHandler.Instance.Play(103); // SE処理

		// アニメーションが終了しているならTweenを呼ぶ
		foreach (UIPlayAnimation anim in playAnimation)
		{
			anim.onFinished = SetEventDelegeteList();
			anim.Play(true);
		}

		float time = 0.0f;
		bool sound = false;

		float skipTime = 6.6f;

		// Each frame: once time passes OnePackCardOpenTime the reveal sound plays once, chosen by
		// cost for a new card and 106 otherwise. Past 6.6 s the method returns. A skip before
		// OnePackOpenSkipTime fast-forwards to that point. The pack's skip button ends the method
		// and marks the result as skipped.
		while (tweenFinishCount != 0)
		{
			time = time + Time.deltaTime;
			if (time >= OnePackCardOpenTime && sound == false)
			{
				sound = true;
				if (compStatus == (int)ScoutResultType.NewFace)
				{
					SeHandler.Instance.Clear();
					
					// SE処理
					if (costCheck == 10)
					{
						SeHandler.Instance.Play(148);
						yield return new WaitForSeconds(0.3f);
					}
					else if (costCheck > 7)
					{
						SeHandler.Instance.Play(147);
						yield return new WaitForSeconds(0.3f);
					}
					else
					{
						Zentenix.SeHandler.Instance.Play(105);
					}
				}
				else
				{
					SeHandler.Instance.Clear();
					
					// SE処理
					Zentenix.SeHandler.Instance.Play(106);
				}
			}

			if (time > skipTime)
			{
				// Early returns leave the added tween component and any playing sound in place;
				// only a normal end reaches the clean-up at the bottom.
				yield break;
			}

			// Example: a skip at 1.2 s jumps tweens and animators to the 3.0 s mark, and
			// resultState becomes Next, so the jump is not repeated.
			if (time < OnePackOpenSkipTime && onePackValues.resultState == ScoutResultState.Skip)
			{
				AnimationSkip(onePackValues.animatorTargets, go, OnePackOpenSkipTime);
				onePackValues.resultState = ScoutResultState.Next;
			}

			if (onePackValues.skipButtonClick)
			{
				resultWindowState = ScoutResultState.Skip;
				yield break;
			}
			yield return null;
		}

		SeHandler.Instance.Clear();

		Destroy(tween);
	}

	#endregion

	#region TenPackScout

	/// <summary>
	/// 10PACKのアニメーション処理
	/// </summary>
	public IEnumerator TenPackScout(Action<bool> finishAction = null)
	{
		// Unlike OnePackScout, the pack prefab comes from the tenPackParent field rather than
		// being loaded by name.
		resultWindowState = ScoutResultState.Wait;

		// 上パックを読み込み顕現
		GameObject go = NGUITools.AddChild(gameObject, tenPackParent);
		TenPackOpenValues tenPackValues = go.GetComponent<TenPackOpenValues>();

		// パックの３Ｄテクスチャの読み込みを行い、パックの３Ｄを表示する
		yield return StartCoroutine(tenPackValues.CoLoadPackAsset(scoutPackImageSpec));

		// Tweenの制御用
		UIPlayTween tween = go.AddComponent<UIPlayTween>();
		tween.tweenGroup = 0;
		tween.tweenTarget = go;
		tween.includeChildren = true;
		tween.resetIfDisabled = true;

		// The panel is refreshed after the pack assets load and before the animations start.
		GetComponent<UIPanel>().Refresh();

		List<UIPlayAnimation> playAnimation = new List<UIPlayAnimation>();

		// アニメーションをリストに格納
		foreach (Animator animator in tenPackValues.animatorTargets)
		{
			UIPlayAnimation target = go.AddComponent<UIPlayAnimation>();
			target.animator = animator;
			playAnimation.Add(target);
		}

		tweenFinishCount = playAnimation.Count;
		tween.onFinished = SetEventDelegeteList();
		tween.Play(true);

		// スカウト演出はここなので、ここだけでSEを処理するように
		Zentenix.SeHandler.Instance.Play(104);

		// アニメーションが終了しているならTweenを呼ぶ
		foreach (UIPlayAnimation anim in playAnimation)
		{
			anim.onFinished = SetEventDelegeteList();
			anim.Play(true);
		}

		// Waits until the counter is exactly zero or the pack window leaves Wait; finishAction
		// then receives true only when that state is Skip.
		while (tweenFinishCount != 0)
		{
			if (tenPackValues.GetWindowState() != ScoutResultState.Wait)
			{
				break;
			}
			yield return null;
		}

		if (finishAction != null)
		{
			finishAction(tenPackValues.GetWindowState() == ScoutResultState.Skip);
		}

		ClearScoutAnimation();
		Resources.UnloadUnusedAssets();
	}

	#endregion

	#region OpenScoutResult

	/// <summary>
	/// 結果情報を表示するウィンドウの演出
	/// </summary>
	/// <param name="cardInfo">Hitカード情報</param>
	/// <returns></returns>
	private IEnumerator OpenScoutResult(object cardInfo)
	{
		// カード情報の型判定
		if (!ObjectTypeCheck(cardInfo))
		{
			yield break;
		}

		// animationFinishFlg is set by TenPackScoutFinishAnimation, which is hooked to this
		// window's tween below.
		animationFinishFlg = false;

		resultWindowState = ScoutResultState.Wait;
		GameObject go = NGUITools.AddChild(gameObject, cardResultWindow);
		// The window name gets a 1-based suffix from scoutCount; for example, scoutCount 2 gives
		// _3.
		go.name = go.name + "_" + (scoutCount + 1);

		TenPackResultWindow resultWindow = go.GetComponent<TenPackResultWindow>();

		resultWindow.tween.onFinished.Add(new EventDelegate(this, "TenPackScoutFinishAnimation"));

		SetWildCard(TextWildCard.SCOUT_REMAINING, (scoutCount + 1).ToString());
		resultWindow.buttonsPrefab.buttons.reminingNum.text = GetText(TextId.SCOUT_BUTTON_COUNT_WC);

		// 中央表示位置まで持ってくる
		foreach (Transform t in gameObject.transform)
		{
			// A child named timer moves the window lower with UnderPotision.
			if ("timer" == t.name)
			{
				resultWindow.UnderPotision();
			}
		}

		ScoutResultType resultType = ScoutResultType.NewFace;

		bool setCard = false;
		int costCheck = 0;

		if (playerInfo != null)
		{

			if (sceneType != SceneType.ScoutTicket)
			{
				resultWindow.SetResultMassage(playerInfo.compStatus);
			}
			else
			{
				resultWindow.SetResultMassage((int)ScoutResultType.rarityUp);
			}
			PlayerInfoExtends infoExtends = new PlayerInfoExtends(playerInfo.hitPlayer);
			yield return StartCoroutine(CoLoadBigCardTexture(infoExtends, resultWindow.cardParent,
                scoutSceneCamera, BigCardLoader.Mode.CardOnly,
                delegate(BigCardValues cardObj)
                {
                    cardObj.RemainingLabelHide();
                    setCard = true;
                }));
			resultType = (ScoutResultType)playerInfo.compStatus;

			PlayerSpec spec = PlayerInfoExtends.GetPlayerSpec(playerInfo.hitPlayer);

			costCheck = spec.Cost;
		}
		else
		{
			if (sceneType != SceneType.ScoutTicket)
			{
				resultWindow.SetResultMassage(managerInfo.compStatus);
			}
			else
			{
				resultWindow.SetResultMassage((int)ScoutResultType.rarityUp);
			}
			ManagerCard managerCard = new ManagerCard();
			managerCard.BaseManagerCard(managerInfo.managerId);
            yield return StartCoroutine(CoLoadBigCardTexture(managerCard, resultWindow.cardParent,
                scoutSceneCamera, BigCardLoader.Mode.CardOnly,
                delegate(BigManagerCardValues card) {
                    card.RemainingLabelHide();
				    setCard = true;
				}));
			resultType = (ScoutResultType)managerInfo.compStatus;
		}

		while (setCard == false)
		{
			yield return null;
		}

		resultWindow.tween.Play(true);
		resultWindow.tween.IgnoreLoopForOnFinish();

		// 進化完了時に色付き背景を入れるので、色付き背景以外のときSEを入れる(色つきのときは動画内にＳＥあり)
		if (resultType == ScoutResultType.NewFace)
		{
			SeHandler.Instance.Clear();

			// SE処理
			if (costCheck == 10)
			{
				SeHandler.Instance.Play(148);
				yield return new WaitForSeconds(0.3f);
			}
			else if (costCheck > 7)
			{
				SeHandler.Instance.Play(147);
				yield return new WaitForSeconds(0.3f);
			}
			else
			{
				Zentenix.SeHandler.Instance.Play(105);
			}
		}
		else
		{
			SeHandler.Instance.Clear();
			Zentenix.SeHandler.Instance.Play(106);
		}

		// Waits for the window state to change. Once the tween reports completion the state
		// becomes AnimationFinish, which ends the wait even without input.
		while (resultWindow.tenCardResultState == ScoutResultState.Wait)
		{
			if (animationFinishFlg)
			{
				resultWindow.tenCardResultState = ScoutResultState.AnimationFinish;
			}
			yield return null;
		}

		if (resultWindow.tenCardResultState == ScoutResultState.Skip)
		{
			resultWindowState = ScoutResultState.Skip;
		}
		else if (resultWindow.tenCardResultState == ScoutResultState.Next)
		{
			resultWindowState = ScoutResultState.Next;
			if (playerInfo != null)
			{
				// Next marks the current jump-up entry checked, so hitPlayerInfoExtendsList must
				// hold an entry at index scoutCount.
				hitPlayerInfoExtendsList[scoutCount].isChecked = true;
			}
		}

		// The window is destroyed after Next or for a new card; a Skip on a changed card keeps it.
		if (resultWindowState == ScoutResultState.Next || resultType == ScoutResultType.NewFace)
		{
			Destroy(go);
			Resources.UnloadUnusedAssets();
			yield return null;
		}
	}

	/// <summary>
	/// 10Packのスカウト結果を表示するウィンドウのアニメーションが終了したときに呼ばれるイベントメソッド
	/// </summary>
	public void TenPackScoutFinishAnimation()
	{
		animationFinishFlg = true;
	}

	#endregion

	#region TenPackMiniCardResult

	/// <summary>
	/// 10Packのスカウト結果表示画面を出して結果を表示
	/// </summary>
	/// <returns></returns>
	private IEnumerator TenPackMiniCardResult()
	{
		if (resultWindowState == ScoutResultState.Skip || resultWindowState == ScoutResultState.Finish)
		{
			// 入手演出をスキップして素早く入手演出を終了しようとすると入手演出が再生できないことがあるため、
			// 入手演出をスキップした場合は、入手演出の再生を開始してからスキップするようにする。
			// このコルーチンで待機時間を作成し、この時間を経過したらスキップが可能とすることで、入手演出を開始できるようにする。
			yield return new WaitForSeconds(0.5f);
		}
		// Every earlier child is removed before the grid is created, and the grid's buttons stay
		// disabled until the checks below are done.
		ClearScoutAnimation();
		SeHandler.Instance.Clear();

		// 10PACK演出
		GameObject go = NGUITools.AddChild(gameObject, miniCardResultWindow);
		tenMiniWindow = go.GetComponent<TenPackMiniResultWindow>();
		tenMiniWindow.SetButtonActive(false);
		// TenMiniCardResultSceneTypeSet reads tenMiniWindow, so it must follow the assignment
		// above; it fills the grid and labels for the scene.
		TenMiniCardResultSceneTypeSet();
		tenMiniWindow.tween.Play(true);

		if (sceneType == SceneType.Scout || sceneType == SceneType.ScoutTicket ||
			sceneType == SceneType.ScoutSpecial || sceneType == SceneType.Present)
		{
			SeHandler.Play(184);
		}

		// Outside the tutorial, a pending roulette delays the grid by 3.3 s once; then the owner
		// level-up check is posted and awaited.
		if (!ApplicationModel.Instance.IsTutorial)
		{
			if (rouletteAnim)
			{
				rouletteAnim = false;
				yield return new WaitForSeconds(3.3f);
			}

			// どこかのウィンドウでオーナーレベルアップイベントが発生
			SimpleTask ownerLevelUp = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent));
			yield return WaitTask(ownerLevelUp);
		}

		// レアリティアップしたカードがあったら説明を表示
		if (!ApplicationModel.Instance.IsTutorial && FirstDescriptionHelper.FirstDescriptionCheck(Zentenix.Define.CommonDefine.SecretaryDescription.STATE_UP))
		{
			bool levelUp = false;
			// Searches the player results for any rarity-up; the description is requested only
			// while FirstDescriptionCheck allows it.
			foreach (HitPlayerInfo hitInfo in hitInfoObjects.OfType<HitPlayerInfo>())
			{
				if (levelUp)
				{
					break;
				}
				if (hitInfo.compStatus == (int)ScoutResultType.rarityUp)
				{
					levelUp = true;
				}
			}

			if (levelUp)
			{
				bool wait = true;
				FirstDescriptionHelper.FirstDescriptionStart(Zentenix.Define.CommonDefine.SecretaryDescription.STATE_UP,
					() => wait = false);

				if (wait)
				{
					yield return null;
				}
			}
		}

		// チュートリアル
		if (ApplicationModel.Instance.IsTutorial)
		{
			yield return new WaitForSeconds(0.5f);
			TutorialUtility.NotifyGuideReady(Zentenix.Define.TutorialScenario.GuideSequence.TEN_PACK_CARD_LIST, null);
			TutorialUtility.NotifyGuideReady(Zentenix.Define.TutorialScenario.GuideSequence.TEN_PACK_RETURN, null);
			TutorialUtility.NotifyGuideReady(Zentenix.Define.TutorialScenario.GuideSequence.TEN_PACK_RETURN_BUTTON, tenMiniWindow.presentReturnButton.gameObject);
		}

		tenMiniWindow.SetButtonActive(true);

		// Polls the grid every frame. Wait keeps resultWindowState at Wait and applies a pending
		// discount timeout to the one-more button once. Back and Roulette call resultActionBool
		// with false, Onemore with true. Any state other than Wait ends the loop, and the grid
		// object is then destroyed.
		ScoutResultState resultStetus = ScoutResultState.Wait;

		while (resultStetus == ScoutResultState.Wait)
		{
			switch (tenMiniWindow.tenMiniCardResultState)
			{
				case ScoutResultState.Wait:
					resultWindowState = ScoutResultState.Wait;
					if (discountTimeOut)
					{
						tenMiniWindow.oneMoreButton.isEnabled = false;
						discountTimeOut = false;
					}
					break;
				case ScoutResultState.Back:
				case ScoutResultState.Roulette:
					resultActionBool(false);
					break;
				case ScoutResultState.Onemore:
					resultActionBool(true);
					break;
			}
			resultStetus = tenMiniWindow.tenMiniCardResultState;

			yield return null;
		}

		Destroy(go);
	}

	#endregion

	#region OnePackScoutResult

	/// <summary>
	/// １つのスカウト結果を表示する処理
	/// </summary>
	/// <param name="cardInfo">Hitカード情報</param>
	/// <returns></returns>
	private IEnumerator OnePackScoutResult(object cardInfo, Action<GameObject> callBack = null)
	{
		// カード情報の型判定
		if (!ObjectTypeCheck(cardInfo))
		{
			yield break;
		}

		// After a skip the window waits half a second before being built, as TenPackMiniCardResult
		// does.
		if (resultWindowState == ScoutResultState.Skip)
		{
			yield return new WaitForSeconds(0.5f);
		}

		SeHandler.Instance.Clear();

		bool rePowerUpSet = false;

		GameObject go = NGUITools.AddChild(gameObject, oneCardResultWindow);
		resultWindow = go.GetComponent<OnePackResultWindow>();
		resultWindow.ButtonOff();

		string playerName = string.Empty;
		if (playerInfo != null)
		{
			// A changed card (status above NewFace) can first trigger the state-up description.
			if (playerInfo.compStatus > (int)ScoutResultType.NewFace)
			{
				bool wait = true;
				if (FirstDescriptionHelper.FirstDescriptionCheck(Zentenix.Define.CommonDefine.SecretaryDescription.STATE_UP))
				{
					FirstDescriptionHelper.FirstDescriptionStart(Zentenix.Define.CommonDefine.SecretaryDescription.STATE_UP,
						() => wait = false);

					if (wait)
					{
						yield return null;
					}
				}
			}

			PlayerInfoExtends infoExtends = new PlayerInfoExtends();
			// The window shows the evolved card. rePowerUpSet is raised for changed cards, so the
			// power-up display is applied once the window is active.
			infoExtends.playerInfo = playerInfo.evolutionPlayer;

			yield return StartCoroutine(CoLoadBigCardTexture(infoExtends, resultWindow.cardParent,
                scoutSceneCamera, BigCardLoader.Mode.CardOnly,
                delegate(BigCardValues card) {
                    resultWindow.SetBigCardValues(card);
				    if (playerInfo.compStatus > (int)ScoutResultType.NewFace)
				    {
				        rePowerUpSet = true;
				    }
                }));

			// チュートリアル
			if (ApplicationModel.Instance.IsTutorial)
			{
				PlayerSpec spec = PlayerInfoExtends.GetPlayerSpec(playerInfo.player);
				playerName = spec.FullName;
				TutorialUtility.NotifyFirstScoutPlayer(spec);
			}
		}
		else
		{
			// Managers use the managerCard field that ObjectTypeCheck built from afrerStatus.
			yield return StartCoroutine(CoLoadBigCardTexture(managerCard, resultWindow.cardParent,
                scoutSceneCamera, BigCardLoader.Mode.CardOnly,
                delegate(BigManagerCardValues card) {
				}));
		}

		// 中央配置(スカウト結果)まで移動
		foreach (Transform t in gameObject.transform)
		{
			// Every other child is destroyed, one per frame, leaving only this window.
			yield return null;
			if (go.name != t.name)
			{
				Destroy(t.gameObject);
			}
		}

		// A callback replaces the scene-specific setup entirely.
		if (callBack != null)
		{
			callBack(resultWindow.gameObject);
		}
		else
		{
			OnePackCardResultSceneTypeSet();
		}

		if (rouletteAnim)
		{
			rouletteAnim = false;
			yield return new WaitForSeconds(3.3f);
		}

		// どこかのウィンドウでオーナーレベルアップイベントが発生
		SimpleTask ownerLevelUp = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent));
		yield return WaitTask(ownerLevelUp);

		ScoutResultState resultStetus = ScoutResultState.Wait;

		// The loop ends on Back, Onemore or Roulette. ResultDetail opens the big card, returns the
		// window to Wait and re-arms the power-up display for a changed player card.
		while (resultStetus != ScoutResultState.Back && resultStetus != ScoutResultState.Onemore
			&& resultStetus != ScoutResultState.Roulette)
		{
			switch (resultWindow.oneCardResultState)
			{
				case ScoutResultState.Wait:
					if (resultWindow != null && resultWindow.gameObject.activeSelf == true && rePowerUpSet)
					{
						resultWindow.PowerUpSet(playerInfo);
						rePowerUpSet = false;
					}
					if (discountTimeOut)
					{
						resultWindow.oneMoreButton.isEnabled = false;
						discountTimeOut = false;
					}
					break;
				case ScoutResultState.Back:
				case ScoutResultState.Roulette:
					if (resultActionBool != null)
					{
						resultActionBool(false);
					}
					break;
				case ScoutResultState.Onemore:
					if (resultActionBool != null)
					{
						resultActionBool(true);
					}
					break;
				case ScoutResultState.ResultDetail:
					if (playerInfo != null && playerInfo.compStatus > (int)ScoutResultType.NewFace)
					{
						rePowerUpSet = true;
					}
					BigCardDetailAction();
					resultWindow.oneCardResultState = ScoutResultState.Wait;
					break;
			}

			resultStetus = resultWindow.oneCardResultState;

			yield return null;
		}
		
		// Leaving destroys every child, this window included.
		UnityExtention.DestroyChildren(gameObject);
		Resources.UnloadUnusedAssets();
	}

	#endregion

	#region ScoutStatusSet

	/// <summary>
	/// 各ウィンドウ(1PACKウィンドウ)でダウンロード終了後にシネマティックアニメーションを呼ぶためのメソッド
	/// </summary>
	/// <param name="hitInfo">Hitカード情報</param>
	/// <returns></returns>
	private IEnumerator DuplecateDirection(HitPlayerInfoExtends hitInfo)
	{
		// Plays the change effect for one entry of a ten-pack review and marks it and its siblings
		// checked; nothing runs once the result was skipped.
		if (resultWindowState == ScoutResultState.Skip)
		{
			yield break;
		}
		noClearScoutAnimation = true;
		List<PlayerInfo> materialInfoList = new List<PlayerInfo>();
		// The LevelUp comparison comes first here, the reverse order of LevelUpCardSet.
		if (hitInfo.hitplayerInfo.compStatus >= (int)ScoutResultType.LevelUp)
		{
			yield return StartCoroutine(LevelUpAnimation(true));
		}
		else if (hitInfo.hitplayerInfo.compStatus == (int)ScoutResultType.rarityUp)
		{
			// Rarity-up entries are grouped by evolved card id, keeping only those with a non-zero
			// status.
			List<HitPlayerInfoExtends> rarityUpHitInfo = hitPlayerInfoExtendsList.FindAll(
				delegate (HitPlayerInfoExtends x)
				{
					return x.hitplayerInfo.evolutionPlayer.cardId == hitInfo.hitplayerInfo.evolutionPlayer.cardId && x.hitplayerInfo.compStatus != 0;
				});
			if (rarityUpHitInfo.Count != 0)
			{
				// The group is sorted ascending by base rarity, then base remaining, so index 0 is
				// the lowest base. The copy is sorted descending by evolved rarity, then
				// remaining, so its index 0 is the highest result. Example: bases of rare 2 and 3
				// evolving to 4 and 5 use the rare-2 base and the rare-5 result.
				rarityUpHitInfo.Sort(delegate (HitPlayerInfoExtends x, HitPlayerInfoExtends y)
				{
					if (x.hitplayerInfo.player.rare != y.hitplayerInfo.player.rare)
					{
						return x.hitplayerInfo.player.rare - y.hitplayerInfo.player.rare;
					}
					else
					{
						return x.hitplayerInfo.player.remaining - y.hitplayerInfo.player.remaining;
					}
				});
				List<HitPlayerInfoExtends> evolutionHitInfo = new List<HitPlayerInfoExtends>(rarityUpHitInfo);
				evolutionHitInfo.Sort(delegate (HitPlayerInfoExtends x, HitPlayerInfoExtends y)
				{
					if (x.hitplayerInfo.evolutionPlayer.rare != y.hitplayerInfo.evolutionPlayer.rare)
					{
						return -1 * (x.hitplayerInfo.evolutionPlayer.rare - y.hitplayerInfo.evolutionPlayer.rare);
					}
					else
					{
						return -1 * (x.hitplayerInfo.evolutionPlayer.remaining - y.hitplayerInfo.evolutionPlayer.remaining);
					}
				});
				List<HitPlayerInfo> hitPlayerSameList = hitPlayerList.FindAll(
					delegate (HitPlayerInfo x)
					{
						return x.player.cardId == hitInfo.hitplayerInfo.player.cardId && x.compStatus != 0;
					});
				foreach (HitPlayerInfo info in hitPlayerSameList)
				{
					info.hitPlayer.remaining = ScoutDefines.GetReminingNum();
					materialInfoList.Add(info.hitPlayer);
				}
				// playerInfo is cleared so EvolutionAnimation keeps these stored values instead of
				// rebuilding them.
				playerInfo = null;

				SetScoutData(scoutSceneCamera, rarityUpHitInfo[0].hitplayerInfo.player, materialInfoList, evolutionHitInfo[0].hitplayerInfo.evolutionPlayer, gameObject,
					(int)RarityUpEffectType.UsualBonus, null);
				yield return StartCoroutine(EvolutionAnimation(true));
			}
			else
			{
				// With no group found, the entry is used alone. Its card is added to the materials
				// after SetScoutData, which still sees it because the same list object was stored.
				SetScoutData(scoutSceneCamera, hitInfo.hitplayerInfo.player, materialInfoList, hitInfo.hitplayerInfo.evolutionPlayer, gameObject,
					(int)RarityUpEffectType.UsualBonus, null);
				hitInfo.hitplayerInfo.hitPlayer.remaining = ScoutDefines.GetReminingNum();
				materialInfoList.Add(hitInfo.hitplayerInfo.hitPlayer);
				yield return StartCoroutine(EvolutionAnimation(true));
			}
		}

		// Every entry with the same evolved card id and a non-zero status is marked checked, so
		// each group plays once.
		hitInfo.isChecked = true;
		List<HitPlayerInfoExtends> duplicateHitInfo = hitPlayerInfoExtendsList.FindAll(
			delegate (HitPlayerInfoExtends x)
			{
				return x.hitplayerInfo.evolutionPlayer.cardId == hitInfo.hitplayerInfo.evolutionPlayer.cardId && x.hitplayerInfo.compStatus != 0;
			});
		for (int i = 0; i < duplicateHitInfo.Count; i++)
		{
			duplicateHitInfo[i].isChecked = true;
		}

		yield return null;
	}

	#endregion

	#region Action

	/// <summary>
	/// BigCard詳細Action
	/// </summary>
	private void BigCardDetailAction()
	{
		// Uses the delegates set by the entry method; for a manager, the card is the managerCard
		// built in ObjectTypeCheck.
		if (playerInfo != null)
		{
			bigPlayerCardAction(playerInfo);
		}
		else
		{
			bigManagerCardAction(managerCard);
		}
	}

	#endregion

	#region SceneTypeSet

	/// <summary>
	/// １PACK結果詳細ウィンドウのシーンセット
	/// </summary>
	private void OnePackCardResultSceneTypeSet()
	{
		// Present and Medal get detail and return buttons wired to BigCardDetailAction and
		// PanelClose; the scout scenes enable the top bar and set the one-more label.
		switch (sceneType)
		{
			case SceneType.Present:
			case SceneType.Medal:
				resultWindow.presentDetail.gameObject.SetActive(true);
				resultWindow.presentReturn.gameObject.SetActive(true);
				EventDelegate.Add(resultWindow.presentReturn.onClick, PanelClose);

				EventDelegate.Add(resultWindow.presentDetail.onClick, BigCardDetailAction);
				break;

			case SceneType.Scout:
			case SceneType.ScoutTicket:
				topBarAction(true);
				resultWindow.ShowResultOneCard(ScoutResultType.NewFace);
				if (sceneType == SceneType.ScoutTicket)
				{
					SetWildCard(TextWildCard.SCOUT_TICKET_NUM, ticketNum.ToString());
					resultWindow.resultOneCard.oneMore.text = GetText(TextId.SCOUT_ONEMORE_TICKET_WC);
					// One ticket is needed for another single draw; for example, ticketNum 0
					// disables the button.
					if (ticketNum < 1)
					{
						resultWindow.oneMoreButton.isEnabled = false;
					}
				}
				else
				{
					// Calling bonusAction with true decides the roulette. A RoulettePanelOpen
					// answer shows the roulette result and makes OnePackScoutResult wait 3.3 s.
					if (bonusAction(true) == BounusReachType.RoulettePanelOpen)
					{
						rouletteAnim = true;
						resultWindow.ShowResultOneCard(ScoutResultType.RouletteStart);
					}
					SetWildCard(TextWildCard.SCOUT_YPAMOUNT, nextYP.ToString());
					resultWindow.resultOneCard.oneMore.text = GetText(TextId.SCOUT_ONEMORE_WC);
					// 中央表示位置まで持ってくる
					foreach (Transform t in gameObject.transform)
					{
						if ("timer" == t.name)
						{
							resultWindow.UnderPotision();
						}
					}
				}
				break;
			case SceneType.ScoutSpecial:
				topBarAction(true);
				resultWindow.ShowResultOneCard(ScoutResultType.NewFace);
				SetWildCard(TextWildCard.SCOUT_YPAMOUNT, nextYP.ToString());
				resultWindow.resultOneCard.oneMore.text = GetText(TextId.SCOUT_ONEMORE_WC);
				break;
		}
	}

	/// <summary>
	/// 10ミニカード結果ウィンドウのシーンセット
	/// </summary>
	private void TenMiniCardResultSceneTypeSet()
	{
		// count pairs each mini card with the same index in miniCardResultList.
		int count = 0;
		switch (sceneType)
		{
			case SceneType.Scout:
			case SceneType.ScoutTicket:
			case SceneType.ScoutSpecial:
				topBarAction(true);
				// The SetMiniCard callback fills miniCardsLists, and the ticket branch reads that
				// list right away, so it depends on the callback having already run.
				tenMiniWindow.SetMiniCard(hitInfoObjects, bigPlayerCardAction, bigManagerCardAction, scoutSceneCamera, delegate(List<GameObject> cardList)
				{
					miniCardsLists = cardList;
				});

				if (sceneType == SceneType.ScoutTicket)
				{
					SetWildCard(TextWildCard.SCOUT_TICKET_NUM, ticketNum.ToString());
					tenMiniWindow.oneMoreLabel.text = GetText(TextId.SCOUT_ONEMORE_TICKET_WC);
					// Ten tickets are needed for another ten-pack; for example, 7 disables
					// one-more.
					if (ticketNum < TenPack)
					{
						tenMiniWindow.oneMoreButton.isEnabled = false;
					}

					tenMiniWindow.ScoutTicketResultSet();

					foreach (GameObject obj in miniCardsLists)
					{
						MiniCardDrawer miniCardDrawer = obj.GetComponent<MiniCardDrawer>();

						// テキストを-で埋めていく
						miniCardDrawer.Widgets.Contract.text = GetText(TextId.COMM_HYPHEN);
					}
				}
				else
				{
					SetWildCard(TextWildCard.SCOUT_YPAMOUNT, nextYP.ToString());
					tenMiniWindow.oneMoreLabel.text = GetText(TextId.SCOUT_ONEMORE_WC);
					if (sceneType == SceneType.Scout)
					{
						if (bonusAction(true) == BounusReachType.RoulettePanelOpen)
						{
							rouletteAnim = true;
							tenMiniWindow.RouletteButtonSet();
						}
					}
				}
				break;
			case SceneType.Present:
				// The present grid opens on page 0; page changes go through
				// ChangePageTenMiniCardPresent.
				tenMiniWindow.SetPresentRecieveMiniCard(hitInfoObjects, bigPlayerCardAction, bigManagerCardAction, scoutSceneCamera, delegate(List<GameObject> cardList)
				{
					miniCardsLists = cardList;
				}, 0);
				tenMiniWindow.onPageChanged = ChangePageTenMiniCardPresent;
				// Each mini card's count label is looked up in presentCardLists by manager id or
				// player card id; when several presents match, the last count written stays.
				if (miniCardsLists.Count > 1)
				{
					foreach (GameObject obj in miniCardsLists)
					{
						MiniCardDrawer miniCardDrawer = obj.GetComponent<MiniCardDrawer>();

						if (miniCardDrawer.mCard != null)
						{
							foreach (GetPresentCardInfo presentInfo in presentCardLists)
							{
								if (presentInfo.getCardInfos is HitManagerInfo)
								{
									HitManagerInfo hitManager = presentInfo.getCardInfos as HitManagerInfo;
									if (hitManager.managerId == miniCardDrawer.mCard.spec.CardId)
									{
										SetWildCard(TextWildCard.SCOUT_RESULT_COUNT, presentInfo.presentCount.ToString());
										tenMiniWindow.miniCardItems.miniCardResultList[count].getNum.Set(GetText(TextId.SCOUT_RESULT_COUNT_WC));
									}
								}
							}
						}
						else if (miniCardDrawer.Info != null)
						{
							PlayerInfo playerInfo = miniCardDrawer.Info;
							foreach (GetPresentCardInfo presentInfo in presentCardLists)
							{
								if (presentInfo.getCardInfos is HitPlayerInfo)
								{
									HitPlayerInfo hitPlayer = presentInfo.getCardInfos as HitPlayerInfo;
									if (hitPlayer.player.cardId == playerInfo.cardId)
									{
										SetWildCard(TextWildCard.SCOUT_RESULT_COUNT, presentInfo.presentCount.ToString());
										tenMiniWindow.miniCardItems.miniCardResultList[count].getNum.Set(GetText(TextId.SCOUT_RESULT_COUNT_WC));
									}
								}
							}
						}
						count++;
					}
				}

				// New-face buttons are hidden for presents.
				foreach (GameObject button in tenMiniWindow.newFaseButtonsList)
				{
					button.SetActive(false);
				}

				// 1PACKプレゼント受け取りボタンセット
				if (tenMiniWindow.miniCardTotal == 1)
				{
					// A single card uses the one-pack detail and return buttons, more cards use
					// the grid's return button; both close through PanelClose.
					tenMiniWindow.onePackPresentDetailButton.gameObject.SetActive(true);
					tenMiniWindow.onePackPresentReturnButton.gameObject.SetActive(true);
					EventDelegate.Add(tenMiniWindow.onePackPresentReturnButton.onClick, PanelClose);
				}
				else
				{
					tenMiniWindow.presentReturnButton.gameObject.SetActive(true);
					EventDelegate.Add(tenMiniWindow.presentReturnButton.onClick, PanelClose);
				}
				break;
		}
	}

	/// <summary>
	/// 10ミニカードをAction内アクションから作成(プレゼントボックス受け取りのみ使用)
	/// </summary>
	/// <param name="pageIndex"></param>
	public void ChangePageTenMiniCardPresent(int pageIndex = 0)
	{
		// Rebuilds the requested page and repeats the count labels and buttons for it; here the
		// labels are filled when miniCardTotal exceeds 1.
		int count = 0;
		tenMiniWindow.ChangeMiniCard(bigPlayerCardAction, bigManagerCardAction, scoutSceneCamera, delegate(List<GameObject> cardList)
				{
					miniCardsLists = cardList;
				}, pageIndex);
		if (tenMiniWindow.miniCardTotal > 1)
		{
			foreach (GameObject obj in miniCardsLists)
			{
				MiniCardDrawer miniCardDrawer = obj.GetComponent<MiniCardDrawer>();

				if (miniCardDrawer.mCard != null)
				{
					foreach (GetPresentCardInfo presentInfo in presentCardLists)
					{
						if (presentInfo.getCardInfos is HitManagerInfo)
						{
							HitManagerInfo hitManager = presentInfo.getCardInfos as HitManagerInfo;
							if (hitManager.managerId == miniCardDrawer.mCard.spec.CardId)
							{
								SetWildCard(TextWildCard.SCOUT_RESULT_COUNT, presentInfo.presentCount.ToString());
								tenMiniWindow.miniCardItems.miniCardResultList[count].getNum.Set(GetText(TextId.SCOUT_RESULT_COUNT_WC));
							}
						}
					}
				}
				else if (miniCardDrawer.Info != null)
				{
					PlayerInfo playerInfo = miniCardDrawer.Info;
					foreach (GetPresentCardInfo presentInfo in presentCardLists)
					{
						if (presentInfo.getCardInfos is HitPlayerInfo)
						{
							HitPlayerInfo hitPlayer = presentInfo.getCardInfos as HitPlayerInfo;
							if (hitPlayer.player.cardId == playerInfo.cardId)
							{
								SetWildCard(TextWildCard.SCOUT_RESULT_COUNT, presentInfo.presentCount.ToString());
								tenMiniWindow.miniCardItems.miniCardResultList[count].getNum.Set(GetText(TextId.SCOUT_RESULT_COUNT_WC));
							}
						}
					}
				}
				count++;
			}
		}

		foreach (GameObject button in tenMiniWindow.newFaseButtonsList)
		{
			button.SetActive(false);
		}

		if (tenMiniWindow.miniCardTotal == 1)
		{
			tenMiniWindow.onePackPresentDetailButton.gameObject.SetActive(true);
			tenMiniWindow.onePackPresentReturnButton.gameObject.SetActive(true);
			EventDelegate.Add(tenMiniWindow.onePackPresentReturnButton.onClick, PanelClose);
		}
		else
		{
			tenMiniWindow.presentReturnButton.gameObject.SetActive(true);
			EventDelegate.Add(tenMiniWindow.presentReturnButton.onClick, PanelClose);
		}
	}

	#endregion

	/// <summary>
	/// ObjectをHitのPlayerInfoとManagerInfoのどちらかを確認する
	/// </summary>
	/// <param name="cardInfo"></param>
	/// <returns></returns>
	private bool ObjectTypeCheck(object cardInfo)
	{
		// Both references are cleared first, so exactly one is set on success; null or any other
		// type returns false with both left null.
		playerInfo = null;
		managerInfo = null;

		if (cardInfo is HitPlayerInfo)
		{
			playerInfo = (HitPlayerInfo)cardInfo;
		}
		else if (cardInfo is HitManagerInfo)
		{
			managerInfo = (HitManagerInfo)cardInfo;
			ManagerSpec managerSpec = ApplicationModel.Instance.GetManagerSpec(managerInfo.managerId);
			// managerCard reflects the after status and is what the single-card result and detail
			// actions show.
			managerCard = new ManagerCard(managerInfo.managerId, managerInfo.afrerStatus, managerSpec);
		}

		if (playerInfo == null && managerInfo == null)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// スカウトチケットのガチャで割引中にタイムアウトしたときにTrueを入れるフラグメソッド
	/// </summary>
	public void DiscountTimeOutSet()
	{
		// Consumed once: the next result loop that sees it disables one-more and clears the flag.
		discountTimeOut = true;
	}


	/// <summary>
	/// スカウトで使用するパーツの読み込みを行う
	/// </summary>
	/// <param name="assetName"></param>
	/// <returns></returns>
	public IEnumerator ScoutMainGameObjectLoad(string assetName, Action<GameObject> onAction = null)
	{
		// Loads from the Scout asset type and hands the asset to onAction before UnLoadAll
		// releases the loader, so callers must instantiate inside the callback.
		AssetLoader loader = AssetLoader.Create();

		yield return loader.LoadAsync<GameObject>(AssetLoader.Type.Scout, assetName);
		GameObject parent = loader.GetAsset<GameObject>();

		if (onAction != null)
		{
			onAction(parent);
		}

		loader.UnLoadAll();
	}

	/// <summary>
	/// ＰｌａｙｅｒＣａｒｄの取得をしたときに表示される大型のカードを表示し、設定を行うコルーチンメソッド
	/// </summary>
	/// <param name="playerInfoExtends">Player情報</param>
	/// <param name="cardAnimationObj">大型カードを表示するゲームオブジェクト</param>
	/// <param name="camera">Sceneに設置されているカメラ</param>
	/// <param name="cardMode">カードのモード(レベル表示有り、無し)</param>
	/// <param name="onAction">処理終了アクション</param>
	/// <returns></returns>
	private IEnumerator CoLoadBigCardTexture(PlayerInfoExtends playerInfoExtends,
		GameObject cardAnimationObj, Camera camera, BigCardLoader.Mode cardMode, Action<BigCardValues> onAction = null)
	{
		// Loads the card asset, builds the big card under cardAnimationObj with the given camera,
		// binds the loader's assets and sets Full display data; onAction runs only after all of
		// that.
		BigCardLoader loader = BigCardLoader.Create(cardMode, playerInfoExtends);
		yield return loader.LoadAsset();
		GameObject cardParent = loader.CreateBigCard(cardAnimationObj, camera);
		BigCardValues cardValues = cardParent.GetComponent<BigCardValues>();
		cardValues.SetAssets(loader);
		cardValues.SetViewData(playerInfoExtends, null, BigCardDispType.Full, false);

		if (onAction != null)
		{
			onAction(cardValues);
		}
	}

	/// <summary>
	/// ManagerCardの取得をしたときに表示される大型のカードを表示し、設定を行うコルーチンメソッド
	/// </summary>
	/// <param name="managerCard"></param>
	/// <param name="cardAnimationObj">大型カードを表示するゲームオブジェクト</param>
	/// <param name="camera">Sceneに設置されているカメラ</param>
	/// <param name="cardMode">カードのモード(レベル表示有り、無し)</param>
	/// <param name="onAction">処理終了アクション</param>
	/// <returns></returns>
	private IEnumerator CoLoadBigCardTexture(ManagerCard managerCard,
		GameObject cardAnimationObj, Camera camera, BigCardLoader.Mode cardMode, Action<BigManagerCardValues> onAction = null)
	{
		ManagerCardInfo managerInfo = managerCard.info;
		BigCardLoader loader = BigCardLoader.Create(cardMode, managerInfo);
		yield return loader.LoadAsset();
		GameObject cardParent = loader.CreateBigCard(cardAnimationObj, camera);
		BigManagerCardValues cardValues = cardParent.GetComponent<BigManagerCardValues>();
		cardValues.SetAssets(loader);
		cardValues.SetViewData(managerCard, BigCardDispType.Full, false);
		// In ticket scenes the remaining label is hidden here for every manager card, in addition
		// to any hiding the callback does.
		if (sceneType == SceneType.ScoutTicket)
		{
			cardValues.RemainingLabelHide();
		}
		if (onAction != null)
		{
			onAction(cardValues);
		}
	}
}
}
