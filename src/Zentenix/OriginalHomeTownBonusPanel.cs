/*
 * Two panels shown while an original player is being created.
 * OriginalHomeTownBonusPanel.SetParameter fills five rows of labels from one OriginalHomeTownInfo.
 * The first row shows a talent find rate worked out from the ratio spec for the population; the
 * other four look up a training bonus spec by category 1 to 4 and show its first positive card
 * effect. Each row also shows the next threshold, or the max text when there is no next tier.
 * OriginalPackOpenPanel.SetParameter starts StartEvent, which builds the pack and big card, waits
 * for the opening animations (counted in packAnimeCount) and a data refresh, and then enables the
 * decide button; OnDecide then plays a scenario and closes the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Original;

namespace Zentenix
{
	/// <summary>
	/// オリジナル選手作成の街ボーナス確認パネル
	/// </summary>
	public class OriginalHomeTownBonusPanel : UIElement
	{
		[SerializeField] public UIButtonCustom	GoToTownButton;				//!<	「故郷の街に住む」ボタン
		[SerializeField] public UIButtonCustom	CloseButton;				//!<	「閉じる」ボタン
		/// <summary>
		/// SetParameter indexes rows 0 to 4 directly (population, life, traffic, economy,
		/// amusement), so the list needs at least five entries in that order.
		/// </summary>
		[SerializeField] public List<TownBonus>	TownBonusLabels;			//!<	街ボーナスラベル

		///	街ボーナスの表示ラベル群
		[Serializable]
		public class TownBonus
		{
			public UILabel value;					//!<	街の数値
			public UILabel bonus;					//!<	獲得補正
			public UILabel next;					//!<	次のボーナスの必要値
		}
	
		///	初期化処理
		private void Start()
		{
			// Both buttons are wired here rather than in the inspector; the handlers end by
			// starting PanelClose.
			EventDelegate.Add(GoToTownButton.onClick, OnGoToTown);
			EventDelegate.Add(CloseButton.onClick, OnClose);
			Basic.AllowInput = true;
		}

		///	PanelClose
		private IEnumerator PanelClose(GameObject obj)
		{
			// Waits for the tween on the pressed button to finish before the whole panel is
			// deactivated, so the button animation is seen first.
			yield return StartCoroutine(CoActionTween(obj));

			NGUITools.SetActive(gameObject, false);
			yield return new WaitForEndOfFrame();
		}

		///	「故郷の街に住む」ボタンのコールバック
		private void OnGoToTown()
		{
			// If no OriginalSceneWorker is found, the panel still closes but no move happens.
			OriginalSceneWorker worker = SceneManager.FindWorker<OriginalSceneWorker>();
			if( worker != null )
			{
				// The move is requested before the close coroutine starts, in the same call.
				worker.GoToHomeTown();
			}

			StartCoroutine( PanelClose( GoToTownButton.gameObject ) ) ;
			SeHandler.Instance.Play( SystemSeID.Click );
		}
		
		/// 「閉じる」ボタンのコールバック
		private void OnClose()
		{
			SeHandler.Instance.Play( SystemSeID.Cancel );
			StartCoroutine( PanelClose( CloseButton.gameObject ) ) ;
		}

		///	街から受けることができるボーナスの表示パラメータの作成を行う。
		public void SetParameter( OriginalHomeTownInfo townInfo )
		{
			//	カード発見率補正
			TownBonusLabels[0].value.text = StringConversion.CommaStyle( townInfo.population );

			// The talent ratio spec is picked by the current population; when it is null the bonus
			// label keeps whatever text it had.
			CadetTalentedRatioSpec talentRatio = MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetCadetTalentedRatioSpec( townInfo.population );
			if( talentRatio != null )
			{
				// Share of talented cadets among all three kinds, e.g. mediocre 80, brilliant 15,
				// genius 5 gives 20 / 100 = 0.2, shown as "20" after the multiplication by 100;
				// uneven ratios can print many decimals.
				float findRate = (float)(talentRatio.BrilliantPersonRatio + talentRatio.GeniusPersonRatio) / (float)(talentRatio.MediocrePersonRatio + talentRatio.BrilliantPersonRatio + talentRatio.GeniusPersonRatio);
				// The value is handed to SetWildCard before the text with the matching id is read,
				// so these two calls must stay in this order.
				SetWildCard( TextWildCard.ORIGINAL_TALENT_FIND_WC, (findRate * 100).ToString() );
				TownBonusLabels[0].bonus.text = GetText(TextId.ORIGINAL_TALENT_FIND_WC);
			}
			// The next spec gives the population needed for the next tier; null means the town is
			// already at the top tier, so the max text is shown.
			CadetTalentedRatioSpec nextTalentRatio = MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetCadetTalentedRatioNextSpec( townInfo.population );
			if( nextTalentRatio != null )
			{
				TownBonusLabels[0].next.text = StringConversion.CommaStyle( nextTalentRatio.Population );
			}
			else
			{
				TownBonusLabels[0].next.text = GetText(TextId.ORIGINAL_CARD_EFFECT_MAX);
			}

			//	生活ボーナス
			TownBonusLabels[1].value.text = StringConversion.CommaStyle( townInfo.life );

			// Category 1 is the life row; the same category number is passed to both the current
			// and next lookups, and traffic, economy and amusement use 2, 3 and 4.
			TownParamTrainingBonusSpec townLifeSpec = MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetTownParamTrainingBonusSpec( 1, townInfo.life );
			if( townLifeSpec != null )
			{
				// Only points[0] is shown, which is the first positive effect in
				// GetCardEffectPointList's fixed order, or 0 when the spec has none.
				List<int> points = GetCardEffectPointList( townLifeSpec );
				SetWildCard( TextWildCard.ORIGINAL_CARD_EFFECT_LIFE_WC, points[0].ToString() );
				TownBonusLabels[1].bonus.text = GetText(TextId.ORIGINAL_CARD_EFFECT_LIFE_WC);
			}
			TownParamTrainingBonusSpec nextTownLifeSpec = MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetTownParamTrainingBonusNextSpec( 1, townInfo.life );
			if( nextTownLifeSpec != null )
			{
				TownBonusLabels[1].next.text = StringConversion.CommaStyle( nextTownLifeSpec.TownParam );
			}
			else
			{
				TownBonusLabels[1].next.text = GetText(TextId.ORIGINAL_CARD_EFFECT_MAX);
			}

			//	交通ボーナス
			TownBonusLabels[2].value.text = StringConversion.CommaStyle( townInfo.traffic );

			// Same pattern as the life row, with category 2 and the traffic wildcard.
			TownParamTrainingBonusSpec townTrafficSpec = MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetTownParamTrainingBonusSpec( 2, townInfo.traffic );
			if( townTrafficSpec != null )
			{
				List<int> points = GetCardEffectPointList( townTrafficSpec );
				SetWildCard( TextWildCard.ORIGINAL_CARD_EFFECT_TRAFFIC_WC, points[0].ToString() );
				TownBonusLabels[2].bonus.text = GetText(TextId.ORIGINAL_CARD_EFFECT_TRAFFIC_WC);
			}
			TownParamTrainingBonusSpec nextTownTrafficSpec = MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetTownParamTrainingBonusNextSpec( 2, townInfo.traffic );
			if( nextTownTrafficSpec != null )
			{
				TownBonusLabels[2].next.text = StringConversion.CommaStyle( nextTownTrafficSpec.TownParam );
			}
			else
			{
				TownBonusLabels[2].next.text = GetText(TextId.ORIGINAL_CARD_EFFECT_MAX);
			}

			//	経済ボーナス
			TownBonusLabels[3].value.text = StringConversion.CommaStyle( townInfo.economy );

			// Same pattern with category 3 for economy.
			TownParamTrainingBonusSpec townEconomySpec = MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetTownParamTrainingBonusSpec( 3, townInfo.economy );
			if( townEconomySpec != null )
			{
				List<int> points = GetCardEffectPointList( townEconomySpec );
				SetWildCard( TextWildCard.ORIGINAL_CARD_EFFECT_ECONOMY_WC, points[0].ToString() );
				TownBonusLabels[3].bonus.text = GetText(TextId.ORIGINAL_CARD_EFFECT_ECONOMY_WC);
			}
			TownParamTrainingBonusSpec nextTownEconomySpec = MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetTownParamTrainingBonusNextSpec( 3, townInfo.economy );
			if( nextTownEconomySpec != null )
			{
				TownBonusLabels[3].next.text = StringConversion.CommaStyle( nextTownEconomySpec.TownParam );
			}
			else
			{
				TownBonusLabels[3].next.text = GetText(TextId.ORIGINAL_CARD_EFFECT_MAX);
			}

			//	娯楽ボーナス
			TownBonusLabels[4].value.text = StringConversion.CommaStyle( townInfo.amusement );

			// Same pattern with category 4; the amusement row uses the recreation wildcard and
			// text id.
			TownParamTrainingBonusSpec townAmusementSpec = MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetTownParamTrainingBonusSpec( 4, townInfo.amusement );
			if( townAmusementSpec != null )
			{
				List<int> points = GetCardEffectPointList( townAmusementSpec );
				SetWildCard( TextWildCard.ORIGINAL_CARD_EFFECT_RECREATION_WC, points[0].ToString() );
				TownBonusLabels[4].bonus.text = GetText(TextId.ORIGINAL_CARD_EFFECT_RECREATION_WC);
			}
			TownParamTrainingBonusSpec nextTownAmusementSpec = MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetTownParamTrainingBonusNextSpec( 4, townInfo.amusement );
			if( nextTownAmusementSpec != null )
			{
				TownBonusLabels[4].next.text = StringConversion.CommaStyle( nextTownAmusementSpec.TownParam );
			}
			else
			{
				TownBonusLabels[4].next.text = GetText(TextId.ORIGINAL_CARD_EFFECT_MAX);
			}
		}

		///	カード効果の取得
		private List<int> GetCardEffectPointList( TownParamTrainingBonusSpec townSpec )
		{
			// Collects the twelve effect fields in a fixed order, batting fields first and
			// pitching fields after, keeping only positive ones; e.g. only Running 3 and BallSpeed
			// 5 set gives [3, 5], and the caller shows 3.
			List<int> ret = new List<int>();
			int[] Points =
			{
				townSpec.NiceHit,
				townSpec.LongHit,
				townSpec.Bunt,
				townSpec.Running,
				townSpec.Defense,
				townSpec.EmotionalFielder,
				townSpec.Physical,
				townSpec.BallSpeed,
				townSpec.BallPower,
				townSpec.BreakingBall,
				townSpec.BallControl,
				townSpec.EmotionalPitcher
			};

			foreach( int p in Points )
			{
				if( p > 0)
				{
					ret.Add(p);
				}
			}
			// Adding a 0 when nothing is positive means the list is never empty, so callers can
			// read points[0] without a check.
			if( ret.Count == 0 )
			{
				ret.Add(0);
			}
			
			return ret;
		}
	}

	
	//---------------------------------------------------------
	//	オリジナル選手の作成中のイベントシーンに使う演出のための 1Pack 開封演出
	//
	public class OriginalPackOpenPanel : UIElement
	{
		
		// --------------
		// パブリックフィールド
		// --------------
		[SerializeField] public Camera	CardCamera;						//!<	レンダーテクスチャを使うカメラ
		[SerializeField] public GameObject	goCamera2D;					//!<	2Dカメラ
		[SerializeField] public GameObject	goCamera3D;					//!<	3Dカメラ

		[SerializeField] public UIButtonCustom DecideButton;			//!<	「決定」ボタン
		[SerializeField] public GameObject	DebutPanelRoot;				//!<	「プロデビュー」パネル用ルートオブジェクト
		[SerializeField] public GameObject	EventPlayer;				//!<	ライトシナリオプレイヤー
		/// <summary>
		/// Seconds into the wait loop of StartEvent at which sound 145 plays; if the animations
		/// finish before this, the sound is not played.
		/// </summary>
		[SerializeField] public float	OnePackCardOpenTime = 3.5f;		//!<	1パック演出から、カードを開けるまでの時間
		
		// --------------
		// プライベートフィールド
		// --------------
		int	packAnimeCount;				//!< パックの開封アニメ数

	
		/// <summary>
		///	初期化処理
		/// </summary>
		void Start()
		{
			// Only the decide button is wired; it is shown and enabled later by StartEvent.
			EventDelegate.Add( DecideButton.onClick, OnDecide );
			Basic.AllowInput = true;
		}

		/// <summary>
		///	パネルを閉じる
		/// </summary>
		private IEnumerator PanelClose( GameObject obj )
		{
			yield return StartCoroutine( CoActionTween(obj) );
			
			NGUITools.SetActive( gameObject, false );
			yield return new WaitForEndOfFrame();
		}

		/// <summary>
		///	「決定」ボタンのコールバック
		/// </summary>
		private void OnDecide()
		{
			// The button is hidden as soon as it is pressed; its object is still used later as the
			// tween target for PanelClose.
			DecideButton.gameObject.SetActive(false);
			OnePackOpenValues valuse = gameObject.GetComponentInChildren<OnePackOpenValues>();
			if( valuse != null )
			{
				// DestroyImmediate removes the pack object created in StartEvent within this
				// frame, before the event player is added as another child.
				DestroyImmediate( valuse.gameObject );
			}

			StartCoroutine(PlaySecretaryEvent());
			
			SeHandler.Instance.Play( SystemSeID.Click );
		}

		/// <summary>
		///	「決定」ボタンを押されたので、秘書のシナリオパートを表示
		/// </summary>
		private IEnumerator PlaySecretaryEvent()
		{
			// The event player comes from the EventPlayer prefab; the image id and the serif set
			// use the same number, 24002.
			GameObject playerObj = NGUITools.AddChild( gameObject, EventPlayer );
			SimpleEventPlayer eventPlayer = playerObj.GetComponent<SimpleEventPlayer>();
			eventPlayer.SetImageId( 24002 );
			eventPlayer.SetEventTitle( GetText( TextId.ORIGINAL_EVENT_DEBUT_CAPTION ) );
			SecretarySerifSet[]	serifs = TextSecretaryTable.GetSerifSet( 24002 );

			// シナリオSE
			SeHandler.Instance.Play(110);

			// The panel closes only after the scenario playback has finished.
			yield return eventPlayer.Play( serifs );

			// 「プロデビュー」文字表示後、決定ボタンを押されたことにする
			StartCoroutine( PanelClose( DecideButton.gameObject ) );
		}
	
		/// <summary>
		///	「プロデビュー」文字画像を表示
		///  Packを開封して選手が出現し、パネルが左上に移動したのを確認して、「決定」ボタンが表示体制になる
		/// </summary>
		public void SetParameter( OriginalPlayerInfoEx playerEx )
		{
			// Returns at once; all the work happens over later frames in StartEvent.
			StartCoroutine( StartEvent( playerEx ) );
		}

		/// <summary>
		/// The top bar is moved out to x 5000 at the start and only returned to 0 at the very end,
		/// after the refresh finishes.
		/// </summary>
		private IEnumerator StartEvent( OriginalPlayerInfoEx playerEx )
		{
			//	上のタブの移動
			WindowManager.ChangeTopBarPosition( new Vector3( 5000, 0 ) );

			//	パックを作成
			AssetLoader packLoader = AssetLoader.Create() ;

			// １パック開封用Prefabをロード
			yield return packLoader.LoadAsync<GameObject>( AssetLoader.Type.Scout, "1Pack_Open" );
			// The prefab is instantiated under this panel before packLoader.UnLoadAll runs below.
			GameObject packPrefab = packLoader.GetAsset<GameObject>();
			GameObject cardParent = NGUITools.AddChild( gameObject, packPrefab );
			OnePackOpenValues onePackValues = cardParent.GetComponent<OnePackOpenValues >();
			
			// 開封演出のアセットをロード
			ScoutPackImageSpec spec = MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetScoutPackImageSpec(6, 0);
			// Pack image spec (6, 0) selects the assets loaded into the pack object.
			yield return StartCoroutine( onePackValues.CoLoadPackAsset( spec ) );		
			
			// 1パック開封後に用いる文字をセット.
			onePackValues.SetResultMassage(0);
			// Unloaded only after the prefab is instantiated and the pack assets are loaded.
			packLoader.UnLoadAll();

			// These player values are written before playerEx is given to BigCardLoader.Create:
			// remaining comes from misc spec 33, fatigue is zeroed and the first condition is set
			// to 4.
			playerEx.playerInfo.remaining = MonoBehaviourSingleton<Zentenix.ApplicationModel>.Instance.GetOriginalPlayerMiscParameterSpec(33).Value;
			playerEx.playerInfo.fatigue = 0;
			playerEx.playerInfo.currentConditions[0] = 4;
			
			BigCardLoader loader = BigCardLoader.Create( BigCardLoader.Mode.CardOnly, playerEx );
			yield return loader.LoadAsset();
			
			// The big card is put under the pack's cardParent and given that parent's layer, with
			// CardCamera passed in.
			GameObject bigCard = loader.CreateBigCard( onePackValues.cardParent, CardCamera );
			NGUITools.SetLayer( bigCard, onePackValues.cardParent.layer );
			BigCardValues bigCardValues = bigCard.GetComponent<BigCardValues>();
			bigCardValues.SetAssets( loader );
			bigCardValues.SetViewData( playerEx, playerEx.playerSpec, Zentenix.Define.BigCard.BigCardDispType.Base, false );
			// The button is shown now but stays disabled until the animations and the refresh are
			// done.
			DecideButton.gameObject.SetActive(true);
			DecideButton.isEnabled = false;

			// 開封アニメーションの作成.
			List<UIPlayAnimation> playAnimation = new List<UIPlayAnimation>();
			// One UIPlayAnimation is added to cardParent for each animator in the pack.
			foreach (Animator animator in onePackValues.animatorTargets)
			{
				UIPlayAnimation target = cardParent.AddComponent<UIPlayAnimation>();
				target.animator = animator;
				playAnimation.Add(target);
			}

			SeHandler.Instance.Play(103);
			// The count covers every animation plus this panel's own UIPlayTween; each onFinished
			// calls OnAnimeFinish, e.g. 3 animators start at 4 and reach 0 when the tween and all
			// three animations finish.
			packAnimeCount = playAnimation.Count + 1;
			UIPlayTween tween = gameObject.GetComponent<UIPlayTween>();
			// Each player gets its own new delegate list from SetEventDelegeteList.
			tween.onFinished = SetEventDelegeteList();
			tween.Play(true);
			//開封アニメーション開始.
			foreach (UIPlayAnimation	anim in playAnimation)
			{
				anim.onFinished = SetEventDelegeteList();
				anim.Play(true);
			}

			float time = 0.0f;
			bool bSound = false;
			float skipTime = 6.6f;
			// The loop stops when every counted animation has finished or after 6.6 seconds,
			// whichever comes first.
			while (packAnimeCount != 0 && time < skipTime)
			{
				time += Time.deltaTime;
				if (bSound == false && time >= OnePackCardOpenTime)
				{
					SeHandler.Instance.Play(145);
					bSound = true;
				}
				yield return null;
			}

			// Both refreshes are started together, and the loop below waits until both callbacks
			// have set their flags; with no worker, the wait is skipped.
			OriginalSceneWorker worker = SceneManager.FindWorker<OriginalSceneWorker>();
			if( worker != null )
			{
				bool isRefleshDevelop = false;
				StartCoroutine( worker.RefleshOriginalPlayerDevelopmentInfo( response =>
				{
					isRefleshDevelop = true;
				} ) );
				bool isRefleshRecord = false;
				StartCoroutine( worker.RefleshGetActiveOriginalPlayers( response =>
				{
					isRefleshRecord = true;
				} ) );

				while( !isRefleshDevelop || !isRefleshRecord )
				{
					yield return null;
				}
			}
			// The button is enabled only after the wait above, so OnDecide cannot run before the
			// data is refreshed.
			DecideButton.isEnabled = true;
			WindowManager.ChangeTopBarPosition( new Vector3( 0, 0 ) );
		}

		/// <summary>
		///	アニメーション終了時のコールバックリストを作成
		/// </summary>
		public List<EventDelegate> SetEventDelegeteList()
		{
			// The delegate is bound to the method by its name, so OnAnimeFinish must keep this
			// exact name and stay callable by name.
			EventDelegate	del = new EventDelegate( this, "OnAnimeFinish" );
			
			return	new List<EventDelegate>() { del };
		}

		public void OnAnimeFinish()
		{
			// Called once for each finished tween or animation; StartEvent waits for the count to
			// reach 0.
			packAnimeCount--;
		}

	}
}
