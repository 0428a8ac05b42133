/*
 * Runs a panel where the user picks a training card set for one player, and shows that player's
 * remaining training count, stamina gauge, parameters and a countdown timer. SetParameter is the
 * main entry point: it fetches the normal card sets and chance time from the server and waits for
 * both, starts the special card set fetch in the background, then fills in the display and plays
 * announcement tweens. The fetched lists and counters are cached in fields and reused until the
 * player changes or a set is chosen. Clicks on card sets are ignored while bSelectedCardSet is
 * true. Start sets that flag, SetParameter clears it at its end, and a click sets it again.
 * Shuffle and the special tab stay disabled until their data has arrived.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Zentenix;
using static Zentenix.Define.CommonDefine;
using static Zentenix.Define.ErrorCode;
using Zentenix.Define.Original;
using Zentenix.Define.Support;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
/// <summary>
/// 追加特訓相性設定パネルクラス
/// </summary>
public class OriginalTrainingSetSelectPanel : UIElement
{
	public GameObject MiniCardRoot;
	public GameObject MiniCard;
	public UILabel TrainingNum;
	/// <summary>
	/// Always indexed 0 to 2 for the three stamina gauge cells. A cell shows the filled image when
	/// its index is below the stamina value.
	/// </summary>
	public List<UISprite> GaugeSprite;
	public UILabel StaminaOverflowGauge;
	public OriginalPlayerParamDrawer ParamDrawer;
	public GameObject ChanceTimeBar;
	public UILabel LeftChanceTime;

	public GameObject NormalSetListRoot;
	/// <summary>
	/// Indexed in parallel with normalCardList, so it needs at least as many entries as the server
	/// returns card set ids.
	/// </summary>
	public List<GameObject> NormalSetList;
	public GameObject SpecialSetListRoot;
	public GameObject SpecialSetPrefab;
	public UIScrollView SpecialScrollView;
	public UILabel LeftShuffleNum;

	public GameObject HardTrainingRoot;
	public UILabel LeftHardTrainingNum;
	
	public UIButtonCustom NormalButton;
	public UIButtonCustom SpecialButton;
	public UIButtonCustom ShuffleButton;
	public UIButtonCustom BackButton;
	public UIButtonCustom NextButton;
	public UIButtonCustom PrevButton;

	public GameObject TrainingPanel;
	public GameObject ChanceTimeEffect;

	public GameObject HardTrainingEffect;
	public GameObject ShuffleAfterAnime;
	public UILabel ChanceTimeEffectLabel;
	public OriginalCautionPanel CautionPanel;

	//特別トレーニングは3枚固定
	const int SpecialCardNum = 3;

	//サーバと通信して受け取るデータ
	SupportCenterInfo supportInfo;
	/// <summary>
	/// Set by SetParameter or SetPlayerInfomation. Every request method reads
	/// playerInfo.playerInfo.originalPlayerId, so one of those two must run before any request is
	/// sent.
	/// </summary>
	OriginalPlayerDevelopmentInfo playerInfo;
	int shuffleNum;                             //シャッフル回数
	/// <summary>
	/// Holds the server's remaining count before a hard training set appears: above zero shows that
	/// count, zero shows the "now" label, and below zero hides the indicator. The normal and
	/// special responses both write it, so it holds whichever of the two arrived last.
	/// </summary>
	int hardNum;                                //出現困難判定
	/// <summary>
	/// Null means not yet fetched or cleared. SetParameter refetches when it is null and reuses it
	/// otherwise.
	/// </summary>
	List<int> normalCardList;                   //通常カードセット
	List<SpecialTrainingCardSetInfo> specialCardList;	    //特別カードセット

	/// <summary>
	/// One instantiated scroll item per entry of specialCardList, in the same order, so a scroll
	/// index picks the matching object.
	/// </summary>
	List<GameObject> specialCardObjList;
	/// <summary>
	/// Starts at SpecialCardNum - 1 = 2, which is also the value CreateSpecialCardList restores
	/// when the scroll offset is reset to zero.
	/// </summary>
	int currentSpecialScrollIdx = SpecialCardNum - 1;

	// 追加特訓強化期間残り時間
	double restTimer;

	/// <summary>
	/// Keeps the chance time tween to one showing per active period. It is set after the tween
	/// plays and cleared once the timer reaches zero.
	/// </summary>
	bool bChanceTimeEffect;
	/// <summary>
	/// Same once-only guard for the hard training tween. It is cleared whenever hardNum is above
	/// zero, so the tween can play again the next time the count reaches zero.
	/// </summary>
	bool bHardTrainingEffect;
	/// <summary>
	/// Starts true, so card set clicks do nothing until SetParameter finishes loading and sets it
	/// to false.
	/// </summary>
	bool bSelectedCardSet;

	/// <summary>
	/// 初期化
	/// </summary>
	private void Start()
	{
		EventDelegate.Add( this.NormalButton.onClick, this.OnNormal );
		EventDelegate.Add( this.SpecialButton.onClick, this.OnSpecial );
		EventDelegate.Add( this.ShuffleButton.onClick, this.OnShuffle );
		EventDelegate.Add( this.BackButton.onClick, this.OnBack );
		EventDelegate.Add( this.NextButton.onClick, this.OnNext );
		EventDelegate.Add( this.PrevButton.onClick, this.OnPrev );

		// Special and shuffle start disabled because they depend on server data.
		// RequestGetSpecialTrainingCardSetsAsync enables special, and the shuffle count decides
		// shuffle.
		this.NormalButton.isEnabled = true;
		this.SpecialButton.isEnabled = false;
		this.ShuffleButton.isEnabled = false;
		this.BackButton.isEnabled = true;
		// Input stays blocked until SetParameter sets AllowInput back to true.
		Basic.AllowInput = false;
		this.bSelectedCardSet = true;
	}

	/// <summary>
	/// 破棄処理
	/// </summary>
	public override void OnDestroy()
	{
		// ミニカードを削除する
		MiniCardDrawer miniCard = this.MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
		// The mini card is created under MiniCardRoot as a child by SetParameter or
		// SetPlayerInfomation. If neither ran, there is nothing to destroy.
		if (miniCard != null) {
			GameObject.Destroy(miniCard.gameObject);
		}

		base.OnDestroy();
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	private void Update()
	{
		// Nothing to show until a player has been assigned.
		if (this.playerInfo != null)
		{
			OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
			if (sceneWorker != null)
			{
				// 通信で取得した時間で更新
				OriginalSceneWorker.TimerType timerType = sceneWorker.GetTrainingPlayerIndex(playerInfo.developmentId) > 0 ? OriginalSceneWorker.TimerType.AppSecond_CounterStopTimer : OriginalSceneWorker.TimerType.AppSecond_ChanceTimeTimer;
				System.TimeSpan span = sceneWorker.GetCountDownTimeSpan(timerType);
				// The label is rebuilt only when the remaining seconds change, not every frame. A
				// negative span means the timer has expired, so the bar is hidden.
				if (this.restTimer != span.TotalSeconds && span.TotalSeconds >= 0.0)
				{
					this.restTimer = span.TotalSeconds;
					this.ChanceTimeBar.SetActive(restTimer > 0.0);
					this.SetWildCard( TextWildCard.TIMER, TimeUtility.TimeSpanToStr( span, false, false, false ) );
					this.LeftChanceTime.text = base.GetText( TextId.ORIGINAL_CHANCE_TIME_REMAIN_WC );
				}
				else if (span.TotalSeconds < 0.0)
				{
					this.ChanceTimeBar.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// 通常カードセットボタン
	/// </summary>
	private void OnNormal()
	{
		this.NormalSetListRoot.SetActive(true);
		this.SpecialSetListRoot.SetActive(false);
		SeHandler.Instance.Play(SystemSeID.TabSwitch);
	}

	/// <summary>
	/// 特別カードセットボタン
	/// </summary>
	private void OnSpecial()
	{
		this.NormalSetListRoot.SetActive(false);
		this.SpecialSetListRoot.SetActive(true);
		SeHandler.Instance.Play(SystemSeID.TabSwitch);
	}

	/// <summary>
	/// 戻るボタン
	/// </summary>
	private void OnBack()
	{
		SeHandler.Instance.Play(SystemSeID.Cancel);
	}

	/// <summary>
	/// Finds which special item is centred now from the scroll clip offset, then centres the one
	/// after it, wrapping around the list. With three sets and clipOffset.x = 0: idx = 0, the
	/// current index becomes 2, and (2 + 1) % 3 = 0, so item 0 is centred.
	/// </summary>
	private void OnNext()
	{
		Vector2 pos = this.SpecialScrollView.panel.clipOffset;
		// The rounded x offset is divided by 220 and truncated before the modulo. For example, x =
		// -220 gives -1, and -1 % 3 = -1, which the next step turns into 2.
		int idx = (int)(System.Math.Round( pos.x ) / 220.0) % specialCardList.Count;
		if (idx < 0)
		{
			idx = specialCardList.Count + idx;
		}
		// Adds the base index of 2 that matches a zero offset, as set in CreateSpecialCardList.
		this.currentSpecialScrollIdx = SpecialCardNum - 1 + idx;
		this.currentSpecialScrollIdx = (this.currentSpecialScrollIdx + 1) % specialCardList.Count;

		UICenterOnChild centerOnChild = this.SpecialScrollView.gameObject.GetComponent<UICenterOnChild>();
		Transform targetObj = this.specialCardObjList[this.currentSpecialScrollIdx].transform;
		centerOnChild.CenterOn( targetObj );

		SeHandler.Instance.Play(SystemSeID.Click);
	}

	/// <summary>
	/// Mirror of OnNext that steps one item back. With three sets and a zero offset, (2 - 1) % 3 =
	/// 1, so item 1 is centred.
	/// </summary>
	private void OnPrev()
	{
		Vector2 pos = this.SpecialScrollView.panel.clipOffset;
		int idx = (int)(System.Math.Round( pos.x ) / 220.0) % specialCardList.Count;
		if (idx < 0)
		{
			idx = specialCardList.Count + idx;
		}
		this.currentSpecialScrollIdx = SpecialCardNum - 1 + idx;
		this.currentSpecialScrollIdx = (this.currentSpecialScrollIdx - 1) % specialCardList.Count;

		UICenterOnChild centerOnChild = this.SpecialScrollView.gameObject.GetComponent<UICenterOnChild>();
		Transform targetObj = this.specialCardObjList[this.currentSpecialScrollIdx].transform;
		centerOnChild.CenterOn( targetObj );

		SeHandler.Instance.Play(SystemSeID.Click);
	}

	/// <summary>
	/// シャッフルボタン
	/// </summary>
	private void OnShuffle()
	{
		// Input is blocked until StartShuffleNormalCard finishes the request, the swap tween and
		// the card reset.
		Basic.AllowInput = false;
		StartCoroutine(StartShuffleNormalCard());
		SeHandler.Instance.Play(SystemSeID.Click);
		SeHandler.Instance.Play(SeID.ORIGINAL_TRAINING_SHUFFLE);
	}

	/// <summary>
	/// 通常カードをリセットして前後にスライドさせる
	/// </summary>
	/// <returns></returns>
	private IEnumerator ResetNormalCardSet()
	{
		int idx;
		for (idx = 0; idx < normalCardList.Count; ++idx)
		{
			OriginalCardSetDrawer card = NormalSetList[idx].GetComponent<OriginalCardSetDrawer>();
			// Each normal set is drawn with a count of 1. The third argument is true only while
			// hardNum is zero.
			card.SetCardId(normalCardList[idx], 1, this.hardNum == 0 );
		}

		// カードのスライドアニメーションをリセットしておく
		foreach (GameObject card in NormalSetList)
		{
			TweenPosition tp = card.GetComponent<TweenPosition>();
			tp.ResetToBeginning();
		}

		// シャッフルボタン押して、カード入れ替えした後の結果次第でシャッフルボタンが押せるかどうか決まる
		ShuffleButton.isEnabled = this.shuffleNum > 0;
		this.SetWildCard( TextWildCard.SHUFFLE, this.shuffleNum.ToString() );
		this.LeftShuffleNum.text = base.GetText( TextId.ORIGINAL_CHANCE_TIME_REMAIN_NUM_WC );

		yield return StartCoroutine(CoActionTween(this.ShuffleAfterAnime));
	}

	/// <summary>
	/// カードセットがタッチされた
	/// </summary>
	/// <param name="obj">カードセットの情報</param>
	private void OnCardSetClick(GameObject obj)
	{
		// The guard makes a second tap ignored while a choice is being processed. The flag stays
		// set after a confirmed choice until SetParameter runs again.
		if( !this.bSelectedCardSet )
		{
			this.bSelectedCardSet = true;

			int upperNum = this.GetPlayerTrainingParameterUpperNum( obj );
			// Any stat already at its limit for one of the set's card types sends the user through
			// a confirmation dialog instead of choosing at once.
			if( upperNum > 0 )
			{
				// 限界値を超えている
				StartCoroutine( this.CoCounterStopWarning( obj ) );
			}
			else
			{
				// 決定
				OriginalCardSetDrawer card = obj.GetComponent<OriginalCardSetDrawer>();
				TrainingCardSetSpec cardSetInfo = card.GetCardSpec();
				
				// Hands the chosen set id to the training panel. Both cached lists are then
				// cleared so the next SetParameter refetches them, and the count and stamina
				// display is lowered by one locally.
				StartCoroutine(this.TrainingPanel.GetComponent<OriginalTrainingPanel>().SetParameter(this.playerInfo, cardSetInfo.CardSetId));
				this.normalCardList = null;
				this.specialCardList = null;
				this.DecreaseTrainingAndStamina();
			}

			SeHandler.Instance.Play(SystemSeID.Click);
		}
	}

	/// <summary>
	/// Shows an OK/Cancel dialog and waits frame by frame until the callback sets isDialogEnd.
	/// </summary>
	private IEnumerator CoCounterStopWarning( GameObject obj )
	{
		bool isDialogEnd = false;

		Coroutine dialog = MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
		                                                                    base.GetText( TextId.ORIGINAL_ATTENTION ),
		                                                                    MonoBehaviourSingleton<TextManager>.Instance.GetTextWithTag( TextId.ORIGINAL_TRAINING_MAX_ERROR ),
		                                                                    base.GetText( TextId.COMM_OK ),
		                                                                    base.GetText( TextId.COMM_CANCEL ),
		                                                                    ( SystemDialogManager.Button button ) =>
		                                                                    {
			// Left is the OK button, as the argument order passes COMM_OK before COMM_CANCEL. It
			// passes the set id to the training panel and clears the cached lists, as the direct
			// path does.
			if( button == SystemDialogManager.Button.Left )
			{
				// 決定
				OriginalCardSetDrawer card = obj.GetComponent<OriginalCardSetDrawer>();
				TrainingCardSetSpec cardSetInfo = card.GetCardSpec();
				
				StartCoroutine(this.TrainingPanel.GetComponent<OriginalTrainingPanel>().SetParameter(this.playerInfo, cardSetInfo.CardSetId));
				this.normalCardList = null;
				this.specialCardList = null;

				SeHandler.Instance.Play(SystemSeID.Click);
			}
			else
			{
				// キャンセル
				SeHandler.Instance.Play(SystemSeID.Cancel);
				// Cancelling reopens card selection so another set can be tapped.
				this.bSelectedCardSet = false;
			}

			isDialogEnd = true;
		} );

		while( !isDialogEnd )
		{
			yield return null;
		}
	}

	/// <summary>
	/// ダブルクリック処理
	/// </summary>
	/// <param name="obj">ダブルクリックされたゲームオブジェクト</param>
	private void OnDoubleClickMiniCard(GameObject obj, OriginalPlayerInfo player)
	{
		OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
		if (sceneWorker != null)
		{
			sceneWorker.SetBigCardOriginalPlayerInfo(player, false, Zentenix.Define.BigCard.BigCardDispType.Base, null);
		}
		SceneManager.AddScene(ScenePattern.BigCard);
		SeHandler.Instance.Play(SystemSeID.Click);
	}

	/// <summary>
	/// 限界値を超えてるステータス数を調べる
	/// </summary>
	/// <param name="obj">カードセットオブジェクト</param>
	/// <returns>限界値を超えてるステータス数</returns>
	private int GetPlayerTrainingParameterUpperNum( GameObject obj )
	{
		OriginalCardSetDrawer card = obj.GetComponent<OriginalCardSetDrawer>();
		TrainingCardSetSpec cardSetInfo = card.GetCardSpec();

		List<int> cardTypeList = new List<int>();
		cardTypeList.Add( cardSetInfo.Card1Type );
		cardTypeList.Add( cardSetInfo.Card2Type );

		int cappedCount = 0;
		OriginalPlayerTrainingLimitSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingLimitSpec();
		// Wraps the raw player info so each stat can be read by capability type.
		OriginalPlayerInfoEx playerInfoEx = new OriginalPlayerInfoEx( playerInfo.playerInfo );  
		foreach( int cardType in cardTypeList )
		{
			switch( ( TrainingCardType )cardType )
			{
			case TrainingCardType.RIGHT_HIT:
				if( playerInfoEx.GetPower( PlayerInfoExtends.PlayerCapability.Type.Hit ) >= spec.RightHitLv )
				{
					++cappedCount;
				}
				break;
				
			case TrainingCardType.LONG_HIT:
                if (playerInfoEx.GetPower(PlayerInfoExtends.PlayerCapability.Type.LongHit) >= spec.LongHitLv)
				{
					++cappedCount;
				}
				break;
				
			case TrainingCardType.FIRST_REACTION:
                if (playerInfoEx.GetPower(PlayerInfoExtends.PlayerCapability.Type.Defense) >= spec.FirstReactionLv)
				{
					++cappedCount;
				}
				break;

			case TrainingCardType.RUNNING:
                if (playerInfoEx.GetPower(PlayerInfoExtends.PlayerCapability.Type.Run) >= spec.RunningLv)
				{
					++cappedCount;
				}
				break;
				
			case TrainingCardType.BUNT:
                if (playerInfoEx.GetPower(PlayerInfoExtends.PlayerCapability.Type.Bunt) >= spec.BuntLv)
				{
					++cappedCount;
				}
				break;
				
			case TrainingCardType.EMOTIONAL_STRENGTH:
				// 野手
                if (playerInfoEx.GetPower(PlayerInfoExtends.PlayerCapability.Type.F_Spilit) >= spec.EmotionalStrengthLv)
				{
					++cappedCount;
				}
				break;

			case TrainingCardType.BALL_SPEED:
                if (playerInfoEx.GetPower(PlayerInfoExtends.PlayerCapability.Type.BallSpeed) >= spec.BallSpeedLv)
				{
					++cappedCount;
				}
				break;

			case TrainingCardType.POWER:
                if (playerInfoEx.GetPower(PlayerInfoExtends.PlayerCapability.Type.BallPower) >= spec.PowerLv)
				{
					++cappedCount;
				}
				break;
				
			case TrainingCardType.PHYSICAL_STRENGTH:
                if (playerInfoEx.GetPower(PlayerInfoExtends.PlayerCapability.Type.PhysicalStrength) >= spec.PhysicalStrengthLv)
				{
					++cappedCount;
				}
				break;
				
			case TrainingCardType.PITCHES_VARIETY:
                if (playerInfoEx.GetPower(PlayerInfoExtends.PlayerCapability.Type.BreakingBall) >= spec.PitchesVarietyLv)
				{
					++cappedCount;
				}
				break;
				
			case TrainingCardType.CONTROL:
                if (playerInfoEx.GetPower(PlayerInfoExtends.PlayerCapability.Type.BallControl) >= spec.ControlLv)
				{
					++cappedCount;
				}
				break;

			case TrainingCardType.PITCHER_EMOTIONAL_STRENGTH:
				// 投手
                if (playerInfoEx.GetPower(PlayerInfoExtends.PlayerCapability.Type.P_Spilit) >= spec.EmotionalStrengthLv)
				{
					++cappedCount;
				}
				break;
			}
		}

		return cappedCount;
	}

	/// <summary>
	/// UIに渡ってきた選手データを展開
	/// </summary>
	/// <param name="player">選手データ</param>
	public IEnumerator SetParameter(OriginalPlayerDevelopmentInfo player)
	{
        bool isGetChanceTime = false;

		Basic.AllowInput = true;
		// 選手が変わる場合のみリセットする
		if ( ( this.playerInfo != null ) && ( this.playerInfo.playerInfo.originalPlayerId != player.playerInfo.originalPlayerId ) )
		{
			this.normalCardList = null;
			this.specialCardList = null;
		}

		this.playerInfo = player;
		SpecialSetListRoot.SetActive(false);
		NormalSetListRoot.SetActive(true);

		// カードセットボタン
		UIToggle toggle = NormalButton.GetComponent<UIToggle>();
		toggle.Set( true );

		// Shows the first-time explanation for card sets when the helper reports it has not been
		// seen. Its completion callback has nothing to do.
		if( FirstDescriptionHelper.FirstDescriptionCheck( Zentenix.Define.CommonDefine.SecretaryDescription.ORIGINAL_TRAINING_CARDSET ) )
		{
			FirstDescriptionHelper.FirstDescriptionStart( Zentenix.Define.CommonDefine.SecretaryDescription.ORIGINAL_TRAINING_CARDSET, () =>
			                                             {
				// nothing to do
			} );
		}

		// 通常カードセットリスト
		if( this.normalCardList == null )
		{
			bool isLoaded = false;
			// Blocks this coroutine until the normal card set response arrives. The callback runs
			// on success and on error alike, so the wait ends in both cases.
			this.RequestGetNormalTrainingCardSets( ( response ) =>
			                                      {
				isLoaded = true;
			} );
			while( !isLoaded ) yield return null;

            // 追加特訓強化期間残り時間
            isLoaded = false;
            OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
            if (sceneWorker != null)
            {
                // The chance time request is made here, after the normal sets. isGetChanceTime
                // records it so it is not repeated below.
                sceneWorker.RequestGetOriginalPlayerTrainingChanceTime( ( response ) =>
                {
                    isGetChanceTime = true;
                    isLoaded = true;
                } );
            }
            while( !isLoaded ) yield return null;

			for (int cnt = 0; cnt < this.normalCardList.Count; ++cnt)
			{
				OriginalCardSetDrawer card = NormalSetList[cnt].GetComponent<OriginalCardSetDrawer>();
				card.SetCardId(normalCardList[cnt], 1, this.hardNum == 0 );
				// Click handlers are attached only when the normal list is fetched. A shuffle then
				// reuses the same card objects and their handlers.
				card.OnClickAction = ( GameObject target ) => { this.OnCardSetClick( target ); };
			}
		}

		//サービスセンターのキャッシュを貼っておく
		if( this.supportInfo == null )
		{
			OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
			if (sceneWorker != null)
			{
				supportInfo = sceneWorker.GetSupportCenterInfomation();
			}
		}
		MiniCardDrawer miniCard = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
		if (miniCard == null)
		{
			GameObject obj = MiniCardRoot.AddChild(this.MiniCard);
			NGUITools.SetLayer(obj, MiniCardRoot.layer);
			miniCard = obj.GetComponent<MiniCardDrawer>();
		}
		// The handler is reassigned on every call so a double click opens the player passed to
		// this call, not an earlier one.
		miniCard.OnDoubleClickAction = ( GameObject obj ) => { this.OnDoubleClickMiniCard(MiniCardRoot, player.playerInfo); };
        miniCard.SetOriginalPlayerInfo( player.playerInfo );
        // Marks the mini card as someone else's card.
        miniCard.SetOthersCard(); // サービスセンターのカードは他人扱い

		// 残り回数
		StringBuilder trainingSb = new StringBuilder();
		trainingSb.Append( this.playerInfo.restTrainingNum );
		trainingSb.Append( this.GetText( TextId.COMM_SLASH ) );
		trainingSb.Append( this.playerInfo.maxTrainingNum );
		TrainingNum.text = trainingSb.ToString();

		// ゲージ
		for( int i=0; i < 3; ++i )
		{
			GaugeSprite[i].spriteName = OriginalDefines.StaminaGaugeImageNameDict[( i < this.playerInfo.stamina ? 1 : 0 )];
		}

		if( player.stamina > 3 )
		{
			this.SetWildCard( TextWildCard.GAUGE_OVER, ( playerInfo.stamina - 3 ).ToString() );
			StaminaOverflowGauge.text = GetText( TextId.ORIGINAL_TRAINING_LIMITOVER_WC );
		}
		else
		{
			StaminaOverflowGauge.text = string.Empty;
		}

		// パラメータ
		OriginalPlayerInfoEx playerEx = new OriginalPlayerInfoEx( playerInfo.playerInfo );
		ParamDrawer.SetParameter( playerEx );

		// 特別カードセットリスト
		if( this.specialCardList == null )
		{
			// The special list fetch is started but not awaited. The tab button is enabled by that
			// coroutine once the list is built, so SetParameter may finish first.
			StartCoroutine(this.RequestGetSpecialTrainingCardSetsAsync());

            // 追加特訓強化期間残り時間
			if( !isGetChanceTime )
			{
                bool isLoaded = false;
                OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
                if (sceneWorker != null)
                {
                    sceneWorker.RequestGetOriginalPlayerTrainingChanceTime( ( response ) =>
					                                                       {
						isGetChanceTime = true;
						isLoaded = true;
					} );
                }
                while( !isLoaded ) yield return null;
			}
		}
		else
		{
			// 中央に設定
			Vector2 pos = new Vector2( 0.0f, 0.0f );
			if( this.SpecialScrollView.panel != null )
			{
				pos = this.SpecialScrollView.panel.clipOffset;
			}

			int idx = (int)(System.Math.Round( pos.x ) / 220.0) % this.specialCardList.Count;
			if (idx < 0)
			{
				idx = this.specialCardList.Count + idx;
			}

			// Example: with a zero offset and three sets, (2 + 0) % 3 = 2, so item 2 is centred
			// again.
			this.currentSpecialScrollIdx = (SpecialCardNum - 1 + idx) % this.specialCardList.Count;
			UICenterOnChild centerOnChild = this.SpecialScrollView.gameObject.GetComponent<UICenterOnChild>();
			Transform targetObj = this.specialCardObjList[this.currentSpecialScrollIdx].transform;
			centerOnChild.CenterOn( targetObj );
		}

		{
			OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
			if (sceneWorker != null)
			{
				// 通信で取得した時間で更新
				OriginalSceneWorker.TimerType timerType = sceneWorker.GetTrainingPlayerIndex(this.playerInfo.developmentId) > 0 ? OriginalSceneWorker.TimerType.AppSecond_CounterStopTimer : OriginalSceneWorker.TimerType.AppSecond_ChanceTimeTimer;
				System.TimeSpan span = sceneWorker.GetCountDownTimeSpan(timerType);
				this.ChanceTimeBar.SetActive(span.TotalSeconds > 0.0);
				this.SetWildCard( TextWildCard.TIMER, TimeUtility.TimeSpanToStr( span, false, false, false ) );
				this.LeftChanceTime.text = base.GetText( TextId.ORIGINAL_CHANCE_TIME_REMAIN_WC );
				this.restTimer = span.TotalSeconds;

				if( span.TotalSeconds > 0.0 )
				{
					// The chance time announcement plays only once per active period, and only
					// while hardNum is not zero, so it does not overlap the hard training
					// announcement shown when the count is zero.
					if( !this.bChanceTimeEffect && this.hardNum != 0 )
					{
						OriginalPlayerMiscParameterSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerMiscParameterSpec( ( int )MiscParameterSpec.CHANCE_TIME_MAX );
						// The CHANCE_TIME_MAX spec value is divided by 60 with integer division
						// before it goes into the text. For example, 1800 becomes 30.
						this.SetWildCard( TextWildCard.CHANCE_TIME, ( spec.Value / 60 ).ToString() );
						ChanceTimeEffectLabel.text = GetText( TextId.ORIGINAL_CARD_EFFECT );

						SeHandler.Instance.Play(SeID.ORIGINAL_CHANCE_TIME_ANOUNCE);

						// Each announcement tween is awaited, so the card clicks enabled at the
						// end of this method open only after the tweens finish.
						yield return StartCoroutine(CoActionTween(this.ChanceTimeEffect));

						this.bChanceTimeEffect = true;
					}
				}
				else
				{
					this.bChanceTimeEffect = false;
				}
			}
		}

		// シャッフル回数
		this.ShuffleButton.isEnabled = this.shuffleNum > 0;
		this.SetWildCard( TextWildCard.SHUFFLE, this.shuffleNum.ToString() );
		this.LeftShuffleNum.text = base.GetText( TextId.ORIGINAL_CHANCE_TIME_REMAIN_NUM_WC );

		// 特別シャッフル演出
		if( this.hardNum > 0 )
		{
			// 出現回数を表示
			this.HardTrainingRoot.SetActive(true);
			this.SetWildCard( TextWildCard.SPECIAL_TRAINING_LIMIT, this.hardNum.ToString() );
			this.LeftHardTrainingNum.text = base.GetText( TextId.ORIGINAL_SPECIAL_TRAINING_APPEAR_NUM_WC );

			this.bHardTrainingEffect = false;
		}
		else if( this.hardNum == 0 )
		{
			// あと1回で出現することを表示
			this.HardTrainingRoot.SetActive(true);
			this.LeftHardTrainingNum.text = base.GetText( TextId.ORIGINAL_SPECIAL_TRAINING_NOW );

			if( !this.bHardTrainingEffect )
			{
				SeHandler.Instance.Play(SeID.ORIGINAL_RARE_CARD_ANOUNCE);

				yield return StartCoroutine(CoActionTween(this.HardTrainingEffect));

				this.bHardTrainingEffect = true;
			}
		}
		else if (hardNum < 0)
		{
			this.HardTrainingRoot.SetActive( false );
		}
		// これで入力受付できるようになる
		this.bSelectedCardSet = false;
	}

	/// <summary>
	/// Refreshes the mini card, training count, stamina gauge and parameters for a player without
	/// any server request and without touching the card lists or timer. It also assigns playerInfo,
	/// which the request methods need.
	/// </summary>
	public void SetPlayerInfomation(OriginalPlayerDevelopmentInfo player)
	{
		this.playerInfo = player;

		MiniCardDrawer miniCard = MiniCardRoot.GetComponentInChildren<MiniCardDrawer>();
		if (miniCard == null)
		{
			GameObject obj = MiniCardRoot.AddChild(this.MiniCard);
			NGUITools.SetLayer(obj, MiniCardRoot.layer);
			miniCard = obj.GetComponent<MiniCardDrawer>();
		}
		// Unlike SetParameter, this does not call SetOthersCard.
		miniCard.OnDoubleClickAction = ( GameObject obj ) => { this.OnDoubleClickMiniCard(MiniCardRoot, player.playerInfo); };
		miniCard.SetOriginalPlayerInfo(player.playerInfo);

		// 残り回数
		if( this.supportInfo == null )
		{
			OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();
			if (sceneWorker != null)
			{
				supportInfo = sceneWorker.GetSupportCenterInfomation();
			}
		}
		StringBuilder trainingSb = new StringBuilder();
		trainingSb.Append( this.playerInfo.restTrainingNum );
		trainingSb.Append( this.GetText( TextId.COMM_SLASH ) );
		trainingSb.Append( this.playerInfo.maxTrainingNum );
		TrainingNum.text = trainingSb.ToString();

		// ゲージ
		for( int i=0; i < 3; ++i )
		{
			GaugeSprite[i].spriteName = OriginalDefines.StaminaGaugeImageNameDict[( i < playerInfo.stamina ? 1 : 0 )];
		}

		if( player.stamina > 3 )
		{
			this.SetWildCard( TextWildCard.GAUGE_OVER, ( playerInfo.stamina - 3 ).ToString() );
			StaminaOverflowGauge.text = GetText( TextId.ORIGINAL_TRAINING_LIMITOVER_WC );
		}
		else
		{
			StaminaOverflowGauge.text = string.Empty;
		}

		// パラメータ
		OriginalPlayerInfoEx playerEx = new OriginalPlayerInfoEx( playerInfo.playerInfo );
		ParamDrawer.SetParameter( playerEx );
	}

	/// <summary>
	/// 通常のトレーニングカードセットリストを取得する
	/// </summary>
	/// <param name="onAction">コールバック</param>
	private void RequestGetNormalTrainingCardSets( System.Action<GetNormalTrainingCardSets.Response> onAction )
	{
		GetNormalTrainingCardSets protocol = new GetNormalTrainingCardSets();
		protocol.request.originalPlayerId = playerInfo.playerInfo.originalPlayerId;
		ProtocolManager.Request( protocol, -1 );
		// The handler is attached after Request is called. It calls onAction even when the status
		// is an error, so callers waiting on a flag always continue.
		protocol.onReceiveResponse += ( ProtocolServiceBase s ) =>
		{
			GetNormalTrainingCardSets.Response response = s.responseObject as GetNormalTrainingCardSets.Response;
			if (response.status == (int)StatusCode.SUCCESS)
			{
				this.normalCardList = response.cardSetIds;
				this.shuffleNum = response.shuffleCountRemaining;
				this.hardNum = response.nextHardTrainingRemaining;
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status, null);
			}
			if (onAction != null)
			{
				onAction(response);
			}
		};
	}

	/// <summary>
	/// 特別トレーニングカードセットリストを取得する
	/// </summary>
	/// <returns>終了判定</returns>
	private IEnumerator RequestGetSpecialTrainingCardSetsAsync()
	{
		bool isLoaded = false;
		this.RequestGetSpecialTrainingCardSets( (response) => { isLoaded = true; } );
		while (!isLoaded) yield return null;

		this.CreateSpecialCardList();

		int specialCardTotal = 0;
		foreach (SpecialTrainingCardSetInfo card in this.specialCardList)
		{
			specialCardTotal += card.num;
		}
		UILabel label = this.SpecialButton.gameObject.GetComponentInChildren<UILabel>();
		this.SetWildCard( TextWildCard.SPECIAL_TRAINING_NUM, specialCardTotal.ToString() );
		label.text = GetText( TextId.ORIGINAL_SPECIAL_TRAINING_WC );
		this.SpecialButton.isEnabled = true;
	}

	/// <summary>
	/// Rebuilds the special scroll from specialCardList. Sets whose num is zero are still shown but
	/// get no click handler, so they cannot be chosen.
	/// </summary>
	private void CreateSpecialCardList()
	{
		this.ClearSpecialCardItems();

		this.specialCardObjList = new List<GameObject>();
		foreach( SpecialTrainingCardSetInfo setInfo in this.specialCardList )
		{
			GameObject obj = this.SpecialScrollView.gameObject.AddChild(this.SpecialSetPrefab);
			OriginalCardSetDrawer card = obj.GetComponent<OriginalCardSetDrawer>();
			card.SetCardId( setInfo.id, setInfo.num, false );
			this.specialCardObjList.Add( obj );

			if( setInfo.num > 0 )
			{
				card.OnClickAction = ( GameObject target ) => { this.OnCardSetClick( target ); };
			}

			UIPlayTween pt = obj.GetComponent<UIPlayTween>();
			if( pt != null )
			{
			    // Each item's play tween is pointed at this panel's game object.
			    pt.tweenTarget = gameObject;
			}
		}
		
		// 並び替え
		this.SpecialScrollView.GetComponent<UIGrid>().Reposition();
		this.SpecialScrollView.ResetPosition();
		this.SpecialScrollView.GetComponent<UIWrapContent>().SortBasedOnScrollMovement();
		
		// ScrollView自体の位置を移動させる
		this.SpecialScrollView.transform.localPosition = new Vector3( -440.0f, -42.0f, 0.0f );
		this.SpecialScrollView.GetComponent<UIPanel>().clipOffset = new Vector2( 0.0f, 0.0f );
		
		this.currentSpecialScrollIdx = SpecialCardNum-1;
	}

	private void ClearSpecialCardItems()
	{
		// Each child is detached before Destroy because Unity destroys objects only at the end of
		// the frame. Without the detach, the grid would still see old items when it repositions
		// the new ones.
		List<Transform> list = this.SpecialScrollView.GetComponent<UIGrid>().GetChildList();
		foreach( Transform item in list )
		{
			item.parent = null;
			GameObject.Destroy( item.gameObject );
		}
	}

	/// <summary>
	/// 特別のトレーニングカードセットリストを取得する
	/// </summary>
	/// <param name="onAction">コールバック</param>
	private void RequestGetSpecialTrainingCardSets( System.Action<GetSpecialTrainingCardSets.Response> onAction )
	{
		GetSpecialTrainingCardSets protocol = new GetSpecialTrainingCardSets();
		protocol.request.originalPlayerId = playerInfo.playerInfo.originalPlayerId;
		ProtocolManager.Request( protocol, -1 );
		protocol.onReceiveResponse += ( ProtocolServiceBase s ) =>
		{
			GetSpecialTrainingCardSets.Response response = s.responseObject as GetSpecialTrainingCardSets.Response;
			if (response.status == (int)StatusCode.SUCCESS)
			{
				this.specialCardList = response.cardSets;
				this.hardNum = response.nextHardTrainingRemaining;
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status, null);
			}
			if (onAction != null)
			{
				onAction(response);
			}
		};
	}

	/// <summary>
	/// シャッフルのためのリクエストを送る
	/// </summary>
	/// <returns>終了判定</returns>
	private IEnumerator StartShuffleNormalCard()
	{
		bool isLoaded = false;
		this.RequestShuffleNormalTrainingCardSets( ( response ) =>
		                                          {
			isLoaded = true;
		} );
		while( !isLoaded ) yield return null;

		// カード入れ替わる演出
		yield return StartCoroutine(CoActionTween(this.ShuffleButton.gameObject));

		yield return StartCoroutine( this.ResetNormalCardSet() );

		Basic.AllowInput = true;
	}

	/// <summary>
	/// 通常のトレーニングカードセットをシャッフルする
	/// </summary>
	/// <param name="onAction">コールバック</param>
	private void RequestShuffleNormalTrainingCardSets( System.Action<ShuffleNormalTrainingCardSets.Response> onAction )
	{
		ShuffleNormalTrainingCardSets protocol = new ShuffleNormalTrainingCardSets();
		protocol.request.originalPlayerId = playerInfo.playerInfo.originalPlayerId;
		ProtocolManager.Request( protocol, -1 );
		protocol.onReceiveResponse += ( ProtocolServiceBase s ) =>
		{
			ShuffleNormalTrainingCardSets.Response response = s.responseObject as ShuffleNormalTrainingCardSets.Response;
			if (response.status == (int)StatusCode.SUCCESS)
			{
				this.normalCardList = response.cardSetIds;
			    this.shuffleNum = response.shuffleCountRemaining;
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)response.status, null);
			}
			if (onAction != null)
			{
				onAction(response);
			}
		};
	}

	/// <summary>
	/// トレーニング回数とスタミナ表示を減らす
	/// </summary>
	private void DecreaseTrainingAndStamina()
	{
		int trainingNum = playerInfo.restTrainingNum - 1;
		int stamina = playerInfo.stamina - 1;

		// 残り回数
		StringBuilder trainingSb = new StringBuilder();
		trainingSb.Append( trainingNum );
		trainingSb.Append( this.GetText( TextId.COMM_SLASH ) );
		trainingSb.Append( this.playerInfo.maxTrainingNum );
		TrainingNum.text = trainingSb.ToString();

		// ゲージ
		for( int i=0; i < 3; ++i )
		{
			GaugeSprite[i].spriteName = OriginalDefines.StaminaGaugeImageNameDict[( i < stamina ? 1 : 0 )];
		}

		if( stamina > 3 )
		{
			this.SetWildCard( TextWildCard.GAUGE_OVER, ( stamina - 3 ).ToString() );
			StaminaOverflowGauge.text = GetText( TextId.ORIGINAL_TRAINING_LIMITOVER_WC );
		}
		else
		{
			StaminaOverflowGauge.text = string.Empty;
		}
	}
}
}
