/*
 * Runs a high-and-low special scout screen. Start wires the main-panel and game-panel buttons, and
 * scout cues either open a fresh session or resume one. A play request spends points and puts the
 * first card in row 0. Each High/Low/Draw guess sends the choice to the server, loads the next
 * card into one of two alternating animation slots, and updates the win lamps and the highlighted
 * reward band. When the card order reaches MAX_PLAY, a result window opens. Fields such as nowWin,
 * playerCount, onePlay, limitCount and the band ranges built from rewardCount carry state between
 * these steps, and a server timeout leads to a confirmation panel and a restart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Zentenix.Cue;
using static Zentenix.ObjectPool;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using UnityEngine;
using Zentenix;

namespace Zentenix
{
	/// <summary>
	/// Receives ScoutCue values once Start has registered it on the scout cue stream, and drives
	/// its child panels directly through the public references below.
	/// </summary>
	public class HighAndLowPanel : Zentenix.UIElement, ICueReceiver<ScoutCue>
	{
		/// <summary>
		/// Number of guesses per session: a cardOrderNow equal to it ends the game. It is also
		/// compared with the card cost in SetSelectButton and with nowWin for the perfect tween.
		/// </summary>
		private const int MAX_PLAY = 10;

		/// <summary>
		/// These references are dereferenced in Start and throughout, so each must be non-null
		/// before Start runs.
		/// </summary>
		public HighAndLowGamePanel highAndLowGamePanel = null;
		public HighAndLowMainPanel highAndLowMainPanel = null;
		public SpecialScoutDetailPanel specialScoutDetailPanel = null;
		public ScoutAnimationManager scoutAnimationManager = null;
		public SpecialScoutConfirmationPanel specialScoutConfirmationPanel = null;
		public HighAndLowEvent highAndLowEvent = null;
		public GameObject underBar = null;
		public BannerPanel BannerPanel = null;

		/// <summary>
		/// Prefab that ShowResult instantiates as a child; resultWindow keeps that instance until
		/// PanelClose destroys it.
		/// </summary>
		public GameObject miniCardResultWindow = null;
		private HighAndLowResultWindow resultWindow = null;

		private GetHighAndLowScoutInfo.Response responseScoutInfo;

		/// <summary>
		/// Count of the reward band whose win range holds nowWin, set during guesses and turned
		/// into rarity text by ShowResult.
		/// </summary>
		private int playerCount = 0;
		/// <summary>
		/// Point cost of one play, compared with the owned ap in OnClickScout.
		/// </summary>
		private int onePlay = 0;
		/// <summary>
		/// Wins in the current session; InitView resets it, and each won guess after the first card
		/// adds one.
		/// </summary>
		private int nowWin = 0;
		private ScoutSceneWorker scoutScene;
		private ScoutModel Scout;
		private ScoutMainPanel MainPanel;

		private CallBackTable<ScoutCue> callBackTable;

		private	List<string> bannerUrls;
		/// <summary>
		/// Remaining play count from scout info; a value of zero or less blocks OnClickScout.
		/// </summary>
		private int limitCount = 0;

		//=============================================================================
		// virtual method
		//=============================================================================

		// Use this for initialization
		void Start()
		{
			// Each button gets one delegate here, so Start must run once and before any click.
			highAndLowMainPanel.Buttons.Scout.onClick.Add(new EventDelegate(OnClickScout));
			highAndLowMainPanel.Buttons.Detail.onClick.Add(new EventDelegate(OnClickDetail));

			highAndLowGamePanel.Buttons.High.onClick.Add(new EventDelegate(OnClickHigh));
			highAndLowGamePanel.Buttons.Low.onClick.Add(new EventDelegate(OnClickLow));
			highAndLowGamePanel.Buttons.Draw.onClick.Add(new EventDelegate(OnClickDraw));

			MainPanel = FindElement<ScoutMainPanel>();
			scoutScene = SceneManager.FindWorker<ScoutSceneWorker>();

			// OnDestroy removes this registration, so cues stop arriving after destruction.
			AddCueReceiver(Cue.Stream.Scout, this);
		}

		public override void OnDestroy()
		{
			RemoveCueReceiver(this);
			miniCardResultWindow = null;

			base.OnDestroy();
		}


		/// <summary>
		/// Builds the id-to-handler table on the first cue and reuses it afterwards; Execute then
		/// dispatches the cue by its id.
		/// </summary>
		public void OnReceivedCue(ScoutCue cue)
		{
			if (this.callBackTable == null) {

				this.callBackTable = new CallBackTable<ScoutCue>() {
					{ ScoutCue.Id.MainPanelOpen, 		c => OnReceivedCue_MainPanelOpen(c) },
					{ ScoutCue.Id.HighAndLowOpen, 		c => StartOpen() },
					{ ScoutCue.Id.HighAndLowContinue, 	c => ContinueOpen() },
				};
			}

			this.callBackTable.Execute(cue);
		}


		/// <summary>
		/// Only the first ScoutModel is kept, and later MainPanelOpen cues do not replace it.
		/// StartOpen reads Scout.highAndLowScoutInfo, so this cue must come before HighAndLowOpen.
		/// </summary>
		private void OnReceivedCue_MainPanelOpen(ScoutCue cue)
		{
			if (this.Scout == null)
			{
				this.Scout = (ScoutModel)cue.parameter;
			}
		}


		/// <summary>
		/// Clears every result row and band light, then lights band 0, the lowest band because
		/// bands are filled in rewardCount order. At least one band must exist.
		/// </summary>
		private void InitView()
		{
			nowWin = 0;
			highAndLowGamePanel.Labels.WinNow.text = "0";

			foreach (var result in highAndLowGamePanel.PlayerResults)
			{
				result.Lamp.SetActive(false);
				result.Name.text = string.Empty;
				result.Cost.text = string.Empty;
				result.LampWin.SetActive(false);
				result.LampLost.SetActive(false);
			}

			foreach (var result in highAndLowGamePanel.WinRarityResults)
			{
				result.LightFlashing.SetActive(false);
			}

			highAndLowGamePanel.WinRarityResults[0].LightFlashing.SetActive(true);
		}

		/// <summary>
		/// Removes every child except the one named Effect from both card slots, so the next
		/// session starts with no stale cards. Unused assets are unloaded after each removal.
		/// </summary>
		private void InitPlayCard()
		{
			// カードの再取得時に不要なゲームオブジェクトを削除
			foreach (var animationObject in highAndLowEvent.cardControl.cardAnimations)
			{
				foreach (Transform childObj in animationObject.animationPanel.gameObject.transform)
				{
					if (childObj.name != "Effect")
					{
						Destroy(childObj.gameObject);
						Resources.UnloadUnusedAssets();
					}
				}
			}
		}

		#region Open

		/// <summary>
		/// 開く処理
		/// </summary>
		public void StartOpen()
		{
			// Re-enables Scout because RestartOpen may have disabled it, then fills the panels
			// from cached info before opening.
			highAndLowMainPanel.Buttons.Scout.isEnabled = true;
			OpenRequestGetScoutInfo();
			highAndLowGamePanel.gameObject.SetActive(true);
			Open();
		}

		/// <summary>
		/// Open runs at once, while GetContinueStatus fills the board later as a coroutine once its
		/// requests return.
		/// </summary>
		public void ContinueOpen()
		{
			highAndLowGamePanel.gameObject.SetActive(true);
			StartCoroutine(GetContinueStatus());
			Open();
		}

		/// <summary>
		/// Refreshes scout info and posts a screen update before the timeout warning, so the main
		/// panel behind it shows current data.
		/// </summary>
		private IEnumerator TimeOutErrorPanelOpen() {
			// スカウト情報を再取得
			yield return StartCoroutine(scoutScene.CoRequestGetScoutInfo(false));
			PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.MainPanelUpdate));	// キューで画面情報を更新する

			specialScoutConfirmationPanel.StartOpen(SPECIAL_SCOUT_CONFIRMATION_COMMENT_TYPE.TIME_OUT_WARNING);
		}

		#endregion

		#region　Button

		/// <summary>
		/// The checks run in a fixed order: the special scout must still be buyable, limitCount
		/// must be positive, and onePlay must not exceed ap. For example, onePlay 300 with ap 250
		/// posts the caution cue and never sends a play request.
		/// </summary>
		public void OnClickScout()
		{
			// 表示用スカウト情報の残回数チェック
			if (!Scout.CheckBuySpecialScout())
			{
				StartCoroutine(TimeOutErrorPanelOpen());
				return;
			}

			// 残回数チェック
			if (limitCount <= 0) 
			{	
				specialScoutConfirmationPanel.StartOpen(SPECIAL_SCOUT_CONFIRMATION_COMMENT_TYPE.COUNT_EXCEED_WARNING);
				return;
			}
				
			// 所持イベントポイントの確認			
			if (onePlay > Scout.scoutInfo.pointInfo.ap)
			{
				PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.ScoutCautionPanelOpen));
				return;
			}

			StartCoroutine(PlayStart());
		}

		public void OnClickDetail()
		{
			this.specialScoutDetailPanel.Open();
		}

		/// <summary>
		/// HIGH ボタン押した時の処理
		/// </summary>
		private void OnClickHigh()
		{
			// The enum is cast to int because that value is sent as selectPlay in
			// RequestPlayContinue.
			StartCoroutine(PlaySelect((int)HighAndLow.SelectPlayType.High));
		}

		/// <summary>
		/// LOW ボタン押した時の処理
		/// </summary>
		private void OnClickLow()
		{
			StartCoroutine(PlaySelect((int)HighAndLow.SelectPlayType.Low));
		}

		/// <summary>
		/// DRAW ボタン押した時の処理
		/// </summary>
		private void OnClickDraw()
		{
			StartCoroutine(PlaySelect((int)HighAndLow.SelectPlayType.Draw));
		}

		/// <summary>
		/// Runs from the result window's return button: it destroys the window, replays tween group
		/// 10 on the under bar, records the special type and restarts.
		/// </summary>
		private void PanelClose()
		{
			Destroy(resultWindow.gameObject);
			Resources.UnloadUnusedAssets();
			// 確率表の出現演出再生
			StartCoroutine(PlayTween(this.underBar, 10));
			Scout.specialId = Zentenix.Scout.SpecialScoutType.HighAndLow;
			SeHandler.Instance.Play((int)SOUND_LABEL.SYS_CANCEL);
			StartCoroutine(RestartOpen());			
		}

		#endregion

		#region　Play Method

		/// <summary>
		/// 再開する処理
		/// </summary>
		private IEnumerator RestartOpen(bool timeOut = false)
		{
			// A timeout, or a scout that is no longer buyable, disables Scout, waits for the owner
			// level-up check, reloads scout info and reopens. Otherwise the main panel simply
			// reopens over the game panel.
			if (timeOut || !Scout.CheckBuySpecialScout())
			{
				highAndLowMainPanel.Buttons.Scout.isEnabled = false;
				highAndLowGamePanel.gameObject.SetActive(true);
				highAndLowMainPanel.Open();

				// オーナーレベルアップがあれば表示
				Debug.Log("|||| // オーナーレベルアップがあれば表示");
				var ownerLevelUp = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent));
				yield return WaitTask(ownerLevelUp);
				yield return StartCoroutine(scoutScene.CoRequestGetScoutInfo(false));
				PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.MainPanelUpdate));	// キューで画面情報を更新する
				Open();
			}
			else
			{
				highAndLowGamePanel.gameObject.SetActive(true);
				highAndLowMainPanel.Open();
			}
		}

		/// <summary>
		/// プレイのリクエスト時の処理
		/// </summary>
		/// <returns>The play select.</returns>
		/// <param name="selectPlay">HIGHかLOWかDRAW</param>
		private IEnumerator PlaySelect(int selectPlay)
		{
			// The response callback sets this flag, and it is read only after WaitTask returns.
			bool timeOut = false;

			var playContinue = RequestPlayContinue(selectPlay, res => {
				if (res.status == (int)Define.ErrorCode.StatusCode.EScoutHighAndLowTimeOver) {
					timeOut = true;
				}
			});
			yield return WaitTask(playContinue);

			if (timeOut) {
				highAndLowGamePanel.Close();
				var scout = UIElement.FindElement<SpecialScoutConfirmationPanel>();
				scout.StartOpen(SPECIAL_SCOUT_CONFIRMATION_COMMENT_TYPE.TIME_OUT_WARNING_END, () => {
					// Player Card 削除
					Resources.UnloadUnusedAssets();
					// 確率表の出現演出再生
					StartCoroutine(PlayTween(this.underBar, 10));
					// 開閉チェック情報に保存
					Scout.specialId = Zentenix.Scout.SpecialScoutType.HighAndLow;
					// SE
					SeHandler.Instance.Play((int) SOUND_LABEL.SYS_CANCEL);
					StartCoroutine(RestartOpen(true));
				});
				yield break;
			}

			// Other failure statuses already showed a server error dialog in RequestPlayContinue,
			// so this just stops.
			if (playContinue.response.status != 0) {
				yield break;
			}

			var hitScoutInfo = playContinue.response.hitPlayerInfo;
			var cardOrderNow = playContinue.response.cardOrderNow;
			// The entry of resultWon at cardOrderNow - 1 is read here and taken as the result of
			// this guess, matching the indexing used on resume.
			var selectResult = playContinue.response.resultWon[cardOrderNow - 1];

			// The new card's cost decides which guess buttons stay enabled for the next round.
			var spec = hitScoutInfo.player.ToPlayerInfo().GetPlayerSpec();
			// ボタンの有効無効指定
			SetSelectButton(spec.Cost, true);

			// Touch は無効にしておく
			Basic.AllowInput = false;
			// 前と後のアニメーションオブジェクト取得
			var beforeCardAnimation = highAndLowEvent.cardControl.cardAnimations[(cardOrderNow - 1) % 2];
			// The two slots alternate by parity. For cardOrderNow 3, the old card sits in slot 0
			// ((3-1)%2) and the new one goes into slot 1 (3%2).
			var afterCardAnimation = highAndLowEvent.cardControl.cardAnimations[cardOrderNow % 2];

			// Raising the depth draws the incoming card above the outgoing one during the tweens.
			afterCardAnimation.animationPanel.depth = beforeCardAnimation.animationPanel.depth + 1;

			var infoExtends = new PlayerInfoExtends() { playerInfo = hitScoutInfo.player.ToPlayerInfo() };
			// The card texture must finish loading into the new slot before any tween reveals it.
			yield return StartCoroutine(scoutScene.CoLoadBigCardTexture(infoExtends, afterCardAnimation.present,
				MainPanel.scoutSceneCamera, BigCardLoader.Mode.CardOnly));

			SeHandler.Instance.Play((int)SOUND_LABEL.HL_SELECTED);

			// The tween list is copied so that adding the win, lose and other tweens leaves the
			// shared selectTweens list unchanged.
			var tweens = new List<UIElement.Tween>(highAndLowEvent.cardControl.selectTweens);
			if (selectResult == (int)HighAndLow.PlayResultType.Win) {
				// The result sound is delayed two seconds to line up with the reveal animation.
				Invoke(PlayWinSound, 2f);
				tweens.Add(highAndLowEvent.cardControl.winTween);
			} else {
				Invoke(PlayLoseSound, 2f);
				tweens.Add(highAndLowEvent.cardControl.loseTween);
			}
			// On the last card, newCardTween is appended to the sequence.
			if (cardOrderNow == MAX_PLAY) {
				tweens.Add(highAndLowEvent.cardControl.newCardTween);
			}

			// nowWin is compared here before this guess is counted further down.
			if (nowWin == MAX_PLAY) {
				tweens.Add(highAndLowEvent.cardControl.perfectTween);
			}

			tweens.Add(afterCardAnimation.apearTween);
			tweens.Add(beforeCardAnimation.disapearTween);
			yield return StartCoroutine(CoActionTween(tweens));
				
			// Input stays blocked for the whole tween sequence, so no second guess can start
			// mid-animation.
			Basic.AllowInput = true;

			// 1つ前のアニメーションのリソース解放
			foreach (Transform childObj in beforeCardAnimation.animationPanel.gameObject.transform)
			{
				// The previous slot is emptied because it will receive the card after next; the
				// Effect child stays because it belongs to the slot.
				if (childObj.name != "Effect")
				{
					Destroy(childObj.gameObject);	// 不要なゲームオブジェクトを削除
					Resources.UnloadUnusedAssets();
				}
			}

			// Row 0 holds the starting card from PlayStart, so guesses fill rows 1 through
			// MAX_PLAY, and PlayerResults needs MAX_PLAY + 1 entries.
			highAndLowGamePanel.PlayerResults[cardOrderNow].Name.text = spec.LastNameShort;
			SetWildCard((TextWildCard)76, spec.Cost.ToString());
			highAndLowGamePanel.PlayerResults[cardOrderNow].Cost.text = GetText(TextId.COMM_PLAYER_COST_WC);	// (cost)
			// Row 0 is the starting card, not a guess, so it never gets a win or lost lamp.
			if (cardOrderNow != 0) {
				if (selectResult == (int)HighAndLow.PlayResultType.Win) {	
					highAndLowGamePanel.PlayerResults[cardOrderNow].LampWin.SetActive(true);
					nowWin++;
				} else {
					highAndLowGamePanel.PlayerResults[cardOrderNow].LampLost.SetActive(true);
				}
			}
			// The band whose fromWin..toWin range holds nowWin flashes and supplies playerCount.
			// With bands 0-2 and 3-5, a nowWin of 4 lights the second band.
			foreach (var result in highAndLowGamePanel.WinRarityResults)
			{
				if (result.toWin >= nowWin && result.fromWin <= nowWin) 
				{
					result.LightFlashing.SetActive(true);
					playerCount = result.count;	//プレイヤーのレア度

				} else {
					result.LightFlashing.SetActive(false);
				}
			}
			highAndLowGamePanel.Labels.WinNow.text = nowWin.ToString();
			// The current-position lamp moves from the previous row to this one.
			if (cardOrderNow > 0) {
				highAndLowGamePanel.PlayerResults[cardOrderNow - 1].Lamp.SetActive(false);
			}
			if (cardOrderNow <= MAX_PLAY)
			{
				highAndLowGamePanel.PlayerResults[cardOrderNow].Lamp.SetActive(true);
			}

			// After the final card, both slots are cleared, the game panel closes and the result
			// window is shown with the server's hit-player list.
			if (cardOrderNow == MAX_PLAY) {
				InitPlayCard();
				highAndLowGamePanel.Close();
				var hitPlayers = playContinue.response.hitPlayerInfoResult.ToHitPlayerInfos();
				yield return StartCoroutine(ShowResult(hitPlayers, nowWin));
			} else {
				cardOrderNow++;
			}
				
			yield return null;
		}
			
		void PlayStartSound()
		{
			SeHandler.Instance.Play((int) SOUND_LABEL.SUMMON_START);
		}

		void PlayWinSound()
		{
			SeHandler.Instance.Play((int) SOUND_LABEL.HL_WIN);
		}

		void PlayLoseSound()
		{
			SeHandler.Instance.Play((int) SOUND_LABEL.HL_LOSE);
		}

		void PlayShineSound()
		{
			SeHandler.Instance.Play((int) SOUND_LABEL.SUMMON_SHINE);
		}

		void PlayLevelUpSound()
		{
			SeHandler.Instance.Play((int) SOUND_LABEL.SUMMON_LEVELUP);
		}

		void PlayGekiSound()
		{
			SeHandler.Instance.Play((int) SOUND_LABEL.SUMMON_GEKI);
		}

		/// <summary>
		///  スタートの時の処理
		/// </summary>
		/// <returns>The play start.</returns>
		private IEnumerator PlayStart()
		{
			// A failed play request stops here; RequestPlay has already shown the server error.
			var service = RequestPlay();
			yield return WaitTask(service);

			if (service.response.status != 0) {
				yield break;
			}

			// Points are updated locally and in the top bar before the game opens, so the spent
			// cost shows right away.
			Scout.scoutInfo.pointInfo = service.response.pointInfo;

			var task = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(service.response.pointInfo));
			yield return WaitTask(task);

			var playerList = service.response.hitPlayerInfos;
			// The view is reset only after a successful response, so a failed request leaves the
			// previous board untouched.
			InitView();
			// The first hit player is the starting card, and its cost sets the initial button
			// state.
			var spec = playerList[0].player.GetPlayerSpec();
			// ボタンの有効無効指定
			SetSelectButton(spec.Cost, true);
			highAndLowGamePanel.PlayerResults[0].Name.text = spec.LastNameShort;
			SetWildCard((TextWildCard)76, spec.Cost.ToString());
			highAndLowGamePanel.PlayerResults[0].Cost.text = GetText(TextId.COMM_PLAYER_COST_WC);	// (cost)
			highAndLowGamePanel.PlayerResults[0].Lamp.SetActive(true);

			highAndLowMainPanel.Close();
			highAndLowGamePanel.Open();

			// The starting card always goes into slot 0, which the first guess then treats as its
			// old slot ((1-1)%2).
			var cardAnimation = highAndLowEvent.cardControl.cardAnimations[0];
			var infoExtends = new PlayerInfoExtends() { playerInfo = playerList[0].player };
			yield return StartCoroutine(scoutScene.CoLoadBigCardTexture(infoExtends, cardAnimation.present,
				MainPanel.scoutSceneCamera, BigCardLoader.Mode.CardOnly));

			Basic.AllowInput = false;
			var tweens = new List<UIElement.Tween>(highAndLowEvent.cardControl.startTweens);
			tweens.Add(cardAnimation.apearTween);

			SeHandler.Instance.Play((int) SOUND_LABEL.HL_SELECTED);
			// The start sound is delayed 4.7 seconds to match the opening tweens.
			Invoke(PlayStartSound, 4.7f);
			yield return StartCoroutine(CoActionTween(tweens));
			Basic.AllowInput = true;
			yield return null;
		}

		/// <summary>
		/// Instantiates the result window, fills in the win count and the rarity text from
		/// playerCount, builds the mini cards, then plays the window animation with timed sounds.
		/// </summary>
		private IEnumerator ShowResult(List<HitPlayerInfo> hitPlayerInfos, int nowWin)
		{
			GameObject go = NGUITools.AddChild(gameObject, miniCardResultWindow);
			var infoList = Zentenix.Scout.TypePlayerParamMaker.CheckJumpUpPlayer(hitPlayerInfos);
			resultWindow = go.GetComponent<HighAndLowResultWindow>();
			resultWindow.winResultLabel.text = nowWin.ToString();
			resultWindow.rarityResultLabel.text = GetText(GetRarity(playerCount));
			resultWindow.SetMiniCard(infoList, (List<GameObject> cardList) => {

			});
			resultWindow.UpdateMiniCard(infoList);

			// Counts hit players whose compStatus is not Normal; if there is any, a shine sound is
			// added at 6.5 seconds.
			int lvCount = infoList.Where(i => !(i.hitplayerInfo.compStatus == (int)Zentenix.Scout.ScoutResultType.Normal)).Count();
			resultWindow.presentReturnButton.gameObject.SetActive(true);
			// 戻るボタンをクリックした時の処理を登録
			EventDelegate.Add(resultWindow.presentReturnButton.onClick, PanelClose);
			// The return button is registered but stays disabled until the animation ends and the
			// level-up check finishes.
			resultWindow.presentReturnButton.isEnabled = false;	// WindowClose を不可にしておく

			UIPlayTween tween = go.GetComponent<UIPlayTween>();
			tween.Play(true);

			SeHandler.Instance.Play((int) SOUND_LABEL.SUMMON_RESULT);
			Invoke(PlayGekiSound, 4.8f);
			if (lvCount > 0) {
				Invoke(PlayShineSound, 6.5f);
			}
			Invoke(PlayLevelUpSound, 7.5f);

			tween.IgnoreLoopForOnFinish();

			// アニメーション終了後処理
			bool resultAnimation = false;
			// onFinished sets the flag, and the loop below checks it every frame until then.
			EventDelegate.Add(tween.onFinished, () =>
				{
					resultAnimation = true;
				});
			while (!resultAnimation) {
				yield return null;
			}
			// オーナーレベルアップがあれば表示
			Debug.Log("|||| // オーナーレベルアップがあれば表示");
			var ownerLevelUp = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.CheckOwnerLevelupEvent));
			yield return WaitTask(ownerLevelUp);
			resultWindow.presentReturnButton.isEnabled = true;
		}

		/// <summary>
		/// Sends the Blank selection and rebuilds rows, lamps, band light and current card from the
		/// response, then restores the button state.
		/// </summary>
		private IEnumerator GetContinueStatus()
		{
			bool timeOut = false;
			var service = RequestPlayContinue((int)HighAndLow.SelectPlayType.Blank, res => {
				if (res.status == (int)Define.ErrorCode.StatusCode.EScoutHighAndLowTimeOver) {
					timeOut = true;
				}
			});
			yield return WaitTask(service);

			if (timeOut) {
				highAndLowGamePanel.Close();
				var scout = UIElement.FindElement<SpecialScoutConfirmationPanel>();
				scout.StartOpen(SPECIAL_SCOUT_CONFIRMATION_COMMENT_TYPE.TIME_OUT_WARNING_END, () => {
					// Player Card 削除
					Resources.UnloadUnusedAssets();
					// 確率表の出現演出再生
					StartCoroutine(PlayTween(this.underBar, 10));
					// 開閉チェック情報に保存
					Scout.specialId = Zentenix.Scout.SpecialScoutType.HighAndLow;
					// SE
					SeHandler.Instance.Play((int) SOUND_LABEL.SYS_CANCEL);
					StartCoroutine(RestartOpen(true));
				});
				yield break;
			}

			if (service.response.status != 0) {
				yield break;
			}

			// These are the cards drawn so far, and the last one is shown as the current card.
			var playerList = service.response.hitPlayerInfoResult.ToHitPlayerInfos();

			var lastPlayer = playerList[playerList.Count - 1].player;
			// The loop below overwrites spec, so after it spec belongs to the last list entry,
			// which is the one SetSelectButton uses.
			var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(lastPlayer.cardId);
			highAndLowMainPanel.Close();
			highAndLowGamePanel.Open();
			int cardOrderNow = service.response.cardOrderNow;
			List<int> resultWon = service.response.resultWon;

			// Band ranges and play info are refreshed and awaited before the rows and band lights
			// are rebuilt from them.
			var scoutInfo = RequestGetScoutInfo();
			yield return WaitTask(scoutInfo);

			// Row i gets card i, and row i's lamp uses resultWon[i - 1]. With three cards,
			// resultWon[0] and resultWon[1] decide rows 1 and 2.
			for (int i = 0; i < playerList.Count; i++)
			{
				spec = playerList[i].player.GetPlayerSpec();
				highAndLowGamePanel.PlayerResults[i].Name.text = spec.LastNameShort;
				SetWildCard((TextWildCard)76, spec.Cost.ToString());
				highAndLowGamePanel.PlayerResults[i].Cost.text = GetText(TextId.COMM_PLAYER_COST_WC);	// (cost)
				if (i != 0) {
					if (resultWon[i - 1] == (int)HighAndLow.PlayResultType.Win)
					{
						highAndLowGamePanel.PlayerResults[i].LampWin.SetActive(true);
						nowWin++;
					} else {
						highAndLowGamePanel.PlayerResults[i].LampLost.SetActive(true);
					}
				}
			}
			foreach (var result in highAndLowGamePanel.WinRarityResults)
			{
				if (result.toWin >= nowWin && result.fromWin <= nowWin) 
				{
					result.LightFlashing.SetActive(true);	//勝利数に該当するRarityを光らせる
				} else {
					result.LightFlashing.SetActive(false);
				}
			}

			// The current card goes into slot cardOrderNow % 2. This is the old slot that
			// PlaySelect computes when the next response's cardOrderNow is one higher.
			var afterCardAnimation = highAndLowEvent.cardControl.cardAnimations[cardOrderNow % 2];
			var infoExtends = new PlayerInfoExtends() { playerInfo = lastPlayer };
			yield return StartCoroutine(scoutScene.CoLoadBigCardTexture(infoExtends, afterCardAnimation.present,
				MainPanel.scoutSceneCamera, BigCardLoader.Mode.CardOnly));

			// continueTween is played here instead of the appear and disappear pair used for a
			// normal guess.
			var tweens = afterCardAnimation.continueTween;
			yield return StartCoroutine(CoActionTween(tweens));
			highAndLowGamePanel.Labels.WinNow.text = nowWin.ToString();
			// Marks the row of the current position with the lamp.
			if (cardOrderNow <= MAX_PLAY)
			{
				highAndLowGamePanel.PlayerResults[cardOrderNow].Lamp.SetActive(true);
			}
			// ボタンの有効無効指定
			SetSelectButton(spec.Cost, false);

			yield return null;
		}

		#endregion

		#region　Request Method

		/// <summary>
		/// スカウトプレイのリクエスト処理
		/// </summary>
		/// <returns>The play.</returns>
		/// <param name="onAction">On action.</param>
		public PlayHighAndLowScout RequestPlay(System.Action<PlayHighAndLowScout.Response> onAction = null)
		{
			// The request is sent, and then the response handler is attached. The handler shows a
			// server error for any nonzero status and passes the response to onAction. Callers
			// wait on the returned service and read service.response.
			var service = new PlayHighAndLowScout();
			ProtocolManager.Request(service);

			service.onReceiveResponse += (s) => {
				var response = s.responseObject as PlayHighAndLowScout.Response;

				if (response.status != 0) {
					SystemDialogManager.Instance.ShowServerError(response.status);
				}

				onAction.Call(response);
			};

			return service;
		}

		/// <summary>
		/// スカウトプレイ継続のリクエスト処理
		/// </summary>
		/// <returns>The play continue.</returns>
		/// <param name="playAction">Play action.</param>
		/// <param name="onAction">On action.</param>
		public PlayContinueHighAndLowScout RequestPlayContinue(int playAction, System.Action<PlayContinueHighAndLowScout.Response> onAction = null)
		{
			var service = new PlayContinueHighAndLowScout();

			service.request.selectPlay = playAction;
			ProtocolManager.Request(service);

			service.onReceiveResponse += (s) => {
				var response = s.responseObject as PlayContinueHighAndLowScout.Response;

				// The timeout status gets no error dialog because callers handle it with the
				// timeout confirmation panel.
				if (!(response.status == 0 || response.status == (int)Define.ErrorCode.StatusCode.EScoutHighAndLowTimeOver)) {
					SystemDialogManager.Instance.ShowServerError(response.status);
				}

				onAction.Call(response);
			};

			return service;
		}

		/// <summary>
		/// スカウト情報一覧のリクエスト処理
		/// </summary>
		public void OpenRequestGetScoutInfo()
		{
			// Fills the main panel from the cached Scout.highAndLowScoutInfo, with no server call.
			var baseInfo = Scout.highAndLowScoutInfo;
			onePlay = baseInfo.onePlay;
			highAndLowMainPanel.Labels.OnePackYP.text = onePlay.ToString() + GetText(TextId.COMM_PARAMETER_YP);
			specialScoutDetailPanel.Details.text = baseInfo.detail;
			limitCount = baseInfo.limitCount;
			if (baseInfo.path != null) {
				var banner = BannerPanel.gameObject.GetComponent<UITexture>();
				BannerManager.Instance.SetBanner(banner, BannerManager.Scene.Scout, baseInfo.path);
			}

			foreach (var result in highAndLowGamePanel.WinRarityResults)
			{
				result.gameObject.SetActive(false);
			}
			// count steps through every rewardCount entry starting at 1 as the rarity index, while
			// j advances only on positive entries and from becomes the previous upper bound plus
			// one. With rewardCount [2,0,5], band 0 covers 0-2 with count 1 and band 1 covers 3-5
			// with count 3.
			int count = 1;
			int j = 0;
			int from = 0;
			foreach (var win in baseInfo.rewardCount) {
				if (win > 0) {
					highAndLowGamePanel.WinRarityResults[j].gameObject.SetActive(true);
					if (from == win) {
						highAndLowGamePanel.WinRarityResults[j].Label.text = win + GetText(TextId.SCOUT_HIGH_AND_LOW_WIN);
					} else {
						highAndLowGamePanel.WinRarityResults[j].Label.text = from + GetText(TextId.COMM_FROM) + win + GetText(TextId.SCOUT_HIGH_AND_LOW_WIN);
					}
					string rarity = GetText(GetRarity(count));
					highAndLowGamePanel.WinRarityResults[j].Rarity.text = rarity;
					highAndLowGamePanel.WinRarityResults[j].toWin = win;
					highAndLowGamePanel.WinRarityResults[j].fromWin = from;
					highAndLowGamePanel.WinRarityResults[j].count = count;
					from = win + 1;
					j++;
				}
				count++;
			}

			highAndLowMainPanel.Open();
		}
		/// <summary>
		/// Builds the same panel data and bands as OpenRequestGetScoutInfo, but from a fresh
		/// response and only when the status is 0.
		/// </summary>
		public GetHighAndLowScoutInfo RequestGetScoutInfo(System.Action onAction = null)
		{
			var service = new GetHighAndLowScoutInfo();
			ProtocolManager.Request(service);

			service.onReceiveResponse += (s) => {
				var response = s.responseObject as GetHighAndLowScoutInfo.Response;

				if (response.status == 0) {
					onePlay = response.onePlay;
					highAndLowMainPanel.Labels.OnePackYP.text = onePlay.ToString() + GetText(TextId.COMM_PARAMETER_YP);
					specialScoutDetailPanel.Details.text = response.detail;
					limitCount = response.limitCount;
					if (response.path != null) {
						var banner = BannerPanel.gameObject.GetComponent<UITexture>();
						BannerManager.Instance.SetBanner(banner, BannerManager.Scene.Scout, response.path);
					}

					foreach (var result in highAndLowGamePanel.WinRarityResults)
					{
						result.gameObject.SetActive(false);
					}
					int count = 1;
					int j = 0;
					int from = 0;
					foreach (var win in response.rewardCount) {
						if (win > 0) {
							highAndLowGamePanel.WinRarityResults[j].gameObject.SetActive(true);
							if (from == win) {
								highAndLowGamePanel.WinRarityResults[j].Label.text = win + GetText(TextId.SCOUT_HIGH_AND_LOW_WIN);
							} else {
								highAndLowGamePanel.WinRarityResults[j].Label.text = from + GetText(TextId.COMM_FROM) + win + GetText(TextId.SCOUT_HIGH_AND_LOW_WIN);
							}
							string rarity = GetText(GetRarity(count));
							highAndLowGamePanel.WinRarityResults[j].Rarity.text = rarity;
							highAndLowGamePanel.WinRarityResults[j].toWin = win;
							highAndLowGamePanel.WinRarityResults[j].fromWin = from;
							highAndLowGamePanel.WinRarityResults[j].count = count;
							from = win + 1;
							j++;
						}
						count++;
					}

				} else {
					SystemDialogManager.Instance.ShowServerError(response.status);
				}

				// onAction runs whether or not the request succeeded.
				onAction.Call();
			};

			return service;
		}

		#endregion

		#region　Get Method

		/// <summary>
		/// 回数によってレアリティを返す
		/// </summary>
		/// <returns>The rarity.</returns>
		/// <param name="count">プレイヤーのカウント</param>
		private string GetRarity(int count)
		{
			// Counts 1 to 4 map to the C, B, A and S text ids. Every other value, including 0 or
			// anything above 4, falls to SS.
			string rarity = string.Empty;
			switch (count)
			{
			case 1: rarity = TextId.SCOUT_HIGH_AND_LOW_RESULT_C; break;
			case 2: rarity = TextId.SCOUT_HIGH_AND_LOW_RESULT_B; break;
			case 3: rarity = TextId.SCOUT_HIGH_AND_LOW_RESULT_A; break;
			case 4: rarity = TextId.SCOUT_HIGH_AND_LOW_RESULT_S; break;
			default: rarity = TextId.SCOUT_HIGH_AND_LOW_RESULT_SS; break;
			}
			return rarity;
		}

		#endregion

		/// <summary>
		/// Borrows a pooled play-tween object, plays the given group forward on the target and its
		/// children, waits for onFinished, and then returns the object to the pool. Set replaces
		/// any handler left from an earlier use.
		/// </summary>
		private IEnumerator PlayTween(GameObject target, int group)
		{
			bool isPlaying = true;
			var playTween = MonoBehaviourSingleton<PlayTweenManager>.Instance.GetObject();
			playTween.tweenGroup = group;
			playTween.tweenTarget = target;
			playTween.playDirection = AnimationOrTween.Direction.Forward;
			playTween.includeChildren = true;
			EventDelegate.Set(playTween.onFinished, () => {
				isPlaying = false;
			});
			playTween.Play(true);
			while (isPlaying)
			{
				yield return null;	
			}
			MonoBehaviourSingleton<PlayTweenManager>.Instance.ReleaseObject(playTween);
		}

		/// <summary>
		/// Plays the confirm sound after a two-second delay; SetSelectButton starts this only for a
		/// max-cost card.
		/// </summary>
		private IEnumerator SEPlay()
		{
			yield return new WaitForSeconds(2f);
			SeHandler.Instance.Play((int) SOUND_LABEL.SYS_OK_UP);
		}

		/// <summary>
		/// A cost equal to MAX_PLAY allows only Low, a cost of 1 allows only High, and any other
		/// cost enables both. Draw is never changed here. For example, cost 10 leaves only Low
		/// enabled.
		/// </summary>
		private void SetSelectButton(int cost, bool openAnime = false)
		{
			if (cost == MAX_PLAY)
			{
				if (openAnime)
				{
					StartCoroutine(SEPlay());
				}
				highAndLowGamePanel.Buttons.High.isEnabled = false;
				highAndLowGamePanel.Buttons.Low.isEnabled = true;
			} else if (cost == 1) {
				highAndLowGamePanel.Buttons.High.isEnabled = true;
				highAndLowGamePanel.Buttons.Low.isEnabled = false;
			} else {
				highAndLowGamePanel.Buttons.High.isEnabled = true;
				highAndLowGamePanel.Buttons.Low.isEnabled = true;
			}
		}
	}
}
