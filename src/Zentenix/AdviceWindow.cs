/*
 * Displays two radar charts comparing own and opposing team values, one for fielders and one for
 * pitchers, with a secretary character speaking a line. setAnalysisParam fills what the charts
 * read: it normalizes six values per chart and team against graph limits, stores one line id per
 * value and picks the opening line from the score and total power difference. requestOpen starts a
 * phase sequence that Update advances each frame: open, build and animate the charts once their
 * objects exist, then show the secretary. Parameter buttons swap the line; the close button stops
 * the charts.
 */
using ResultType = Zentenix.Define.SecretaryAdviceTotal.Result;

namespace Zentenix
{
	public class AdviceWindow : AppUIWindow
	{
		// フィールドにおける総合力.
		private const int F_TOTAL = (0);
		// フィールドにおけるチームカラー.
		private const int F_TEAM_COLOR = (F_TOTAL + 1);		
		// フィールドにおける打撃の繋がり.
		private const int F_BATTING_LINKAGE = (F_TEAM_COLOR + 1);
		// フィールドにおけるコンディション.
		private const int F_CONDITION = (F_BATTING_LINKAGE + 1);
		// フィールドにおける成長カーブ.
		private const int F_GROWTH = (F_CONDITION + 1);
		// フィールドにおけるスキル.
		private const int F_SKILL = (F_GROWTH + 1);
		// ピッチャーにおける総合力.
		private const int P_TOTAL = (F_SKILL + 1);
		// ピッチャーにおけるチームカラー.
		private const int P_TEAM_COLOR = (P_TOTAL + 1);
		// ピッチャーにおけるバッテリー相性.
		private const int P_BATTERY_FIT = (P_TEAM_COLOR + 1);
		// ピッチャーにおけるコンディション.
		private const int P_CONDITION = (P_BATTERY_FIT + 1);
		// ピッチャーにおける成長カーブ.
		private const int P_GROWTH = (P_CONDITION + 1);
		// ピッチャーにおけるスキル.
		private const int P_SKILL = (P_GROWTH + 1);
		/// <summary>
		/// Six values per chart; the twelve ids 0 to 11 above index m_aSecretarySerifId and the
		/// button UserData, fielder values first.
		/// </summary>
		private const int PARAMETER_NUM = 6;
		private const int PARAMETER_TYPE_NUM = 12;

#region param
		// レーダーチャート.
		private AdviceRadarChart	m_FielderChart = null;
		private AdviceRadarChart	m_PitcherChart = null;
		// パラメータ: 数値は正規化済み.
		private float[]	m_aFielderParamOwn = new float[PARAMETER_NUM];
		/// <summary>
		/// Normalized values in chart order, each between 0.05 and 1, filled by setAnalysisParam.
		/// </summary>
		private float[]	m_aPitcherParamOwn = new float[PARAMETER_NUM];
		private float[] m_aFielderParamOpp = new float[PARAMETER_NUM];
		private float[] m_aPitcherParamOpp = new float[PARAMETER_NUM];
		// グラフ基準値.
		private SecretaryAdviceGraphMinmaxSpec[] m_aGraph = null;
		public SecretaryAdviceGraphMinmaxSpec[] GraphMinMax { get { return m_aGraph; } }
#endregion param

#region secretary
		private int m_nTeamPointOwn = 0;				// 自チーム総合戦力.
		private int m_nTeamPointOpp = 0;				// 相手チーム総合戦力.
		private SecretaryPanel m_SecretaryPanel = null;	// 秘書用.
		private int[] m_aSecretarySerifId = new int[PARAMETER_TYPE_NUM];		// セリフId.
		private int m_nSecretarySerifId = 0;
		/// <summary>
		/// -1 until a line set supplies an image id.
		/// </summary>
		private int m_nSecretaryImageId = -1;
#endregion secretary

		// 表示開始.
		public bool isOpen
		{
			get;
			set;
		}

		// フェーズ.
		private enum Phase
		{
			None = 0,		//! 初期フェーズ.
			Open,			//! 表示開始.
			StartRadarChart,	//! レーダーチャート開始.
			SecretaryEvent,		//! 秘書セリフ.
			Idle	//! 待機.
		}
		private Phase m_nPhase = Phase.None;

		public AdviceWindow( AppUIControl parent, UnityEngine.GameObject rootObject )
			: base( parent, rootObject, Type.SlideIn, true, true )
		{
			this.m_nSecretarySerifId = 0;
			this.m_nSecretaryImageId = -1;

			this.InitializeUI();
			if( m_aGraph == null ){
				// The graph limits are read once here for all twelve rows, 0 to 11.
				m_aGraph = new SecretaryAdviceGraphMinmaxSpec[PARAMETER_TYPE_NUM];
				for( int i = 0; i < PARAMETER_TYPE_NUM; ++i ) {
					m_aGraph[i] = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSecretaryAdviceGraphMinMax(i);
				}
			}
		}

		public override void Dispose()
		{
			m_aFielderParamOwn = null;
			m_aPitcherParamOwn = null;
			m_aFielderParamOpp = null;
			m_aPitcherParamOpp = null;
			m_aSecretarySerifId = null;
			// Releases the secretary panel and both charts before the base window is disposed.
			if( m_SecretaryPanel != null ) {
				m_SecretaryPanel.Close(true);
				m_SecretaryPanel = null;
			}
			if( m_FielderChart != null ) {
				m_FielderChart.Destroy();
				m_FielderChart = null;
			}
			if( m_PitcherChart != null ) {
				m_PitcherChart.Destroy();
				m_PitcherChart = null;
			}
			base.Dispose();
		}

		public void InitializeUI()
		{
			// 閉じるボタン.
			AppUIButton btn;
			// Without a close button the window closes itself at once.
			if( (btn = GetButton("Panel_Advice/BG/Button_Close")) != null ) {
				btn.onClick += OnClickCloseButton;

			} else {
				isOpen = false;
				Close();
			}
			// Button_1 to Button_6 of each chart get ids 0 to 5 for fielders and 6 to 11 for
			// pitchers, which OnClickParamButton uses to pick the line.
			for( int i = 0; i < PARAMETER_NUM; ++i ) {
				if( (btn = GetButton("Panel_Advice/Analysis /Graph_Fielder/Button_" + (i + 1).ToString())) != null ) {
					btn.UserData = F_TOTAL+i;
					btn.onClick += OnClickParamButton;
				}
			}
			for( int i = 0; i < PARAMETER_NUM; ++i ) {
				if( (btn = GetButton("Panel_Advice/Analysis /Graph_Pitcher/Button_" + (i + 1).ToString())) != null ) {
					btn.UserData = P_TOTAL+i;
					btn.onClick += OnClickParamButton;
				}
			}
		}

		public override void Update( float elapsedTime )
		{
			base.Update(elapsedTime);
			switch( m_nPhase ) {
			case Phase.None:
				break;
			case Phase.Open:
				{
					// Plays the open sound and opens the base window, then moves to the chart
					// phase for the next frame.
					SeHandler.Instance.Play(SeId.WindowOpen);
					base.Open();
					this.isOpen = true;
					m_nPhase = Phase.StartRadarChart;
					break;
				}

			case Phase.StartRadarChart:
				{
					// Stays in this phase, retrying each frame, until the chart objects can be
					// found.
					if( _initRadarChart() == false ) { break; }
					// レーダーチャートスタート.
					if( m_FielderChart != null ) {
						m_FielderChart.StartAnimation();
					}
					if( m_PitcherChart != null ) {
						m_PitcherChart.StartAnimation();
					}
					m_nPhase = Phase.SecretaryEvent;
					break;
				}

			case Phase.SecretaryEvent:
				{
					// Waits for an object named "Secretary" before starting the secretary
					// coroutine on ApplicationCore.
					if( UnityEngine.GameObject.Find("Secretary") == null ) { break; }

					MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(_readySecretary());
					m_nPhase = Phase.Idle;
					break;
				}

			case Phase.Idle:
				{
					break;
				}

			default:
				break;
			}

			// 各チャート表示.
			if( m_FielderChart != null ) { m_FielderChart.Update(elapsedTime); }
			if( m_PitcherChart != null ) { m_PitcherChart.Update(elapsedTime); }
		}

		// 開く要求.
		public void requestOpen()
		{
			// Requests during the opening sequence are ignored; only the start and idle phases
			// restart it.
			if( this.m_nPhase == Phase.None || this.m_nPhase == Phase.Idle ) {
				this.m_nPhase = Phase.Open;
			}
		}

		// パラメータセット.
		public void setAnalysisParam( Zentenix.ProtocolService.GetTeamPotentialCompareAnalysis.Response param )
		{
			// 正規化.
			// フィールド.自軍.
			_normalizeParam(out m_aFielderParamOwn[F_TOTAL], param.fielderTotal.ownTeamPoint, F_TOTAL);
			// Each value is normalized against its own graph row: fielder values use rows 0, 6, 2,
			// 8, 10, 4 and pitcher values rows 1, 7, 3, 9, 11, 5, which differ from the F_ and P_
			// ids used for lines.
			_normalizeParam(out m_aFielderParamOwn[F_TEAM_COLOR], param.fielderTeamColor.ownTeamPoint, 6);
			_normalizeParam(out m_aFielderParamOwn[F_BATTING_LINKAGE], param.battingLinkage.ownTeamPoint, F_BATTING_LINKAGE);
			_normalizeParam(out m_aFielderParamOwn[F_CONDITION], param.fielderCondition.ownTeamPoint, 8);
			_normalizeParam(out m_aFielderParamOwn[F_GROWTH], param.fielderGrowth.ownTeamPoint, P_GROWTH);
			_normalizeParam(out m_aFielderParamOwn[F_SKILL], param.fielderSkill.ownTeamPoint, 4);

			// ピッチャー.自軍.
			_normalizeParam(out m_aPitcherParamOwn[0], param.pitcherTotal.ownTeamPoint, 1);
			_normalizeParam(out m_aPitcherParamOwn[1], param.pitcherTeamColor.ownTeamPoint, 7);
			_normalizeParam(out m_aPitcherParamOwn[2], param.batteryFit.ownTeamPoint, 3);
			_normalizeParam(out m_aPitcherParamOwn[3], param.pitcherCondition.ownTeamPoint, 9);
			_normalizeParam(out m_aPitcherParamOwn[4], param.pitcherGrowth.ownTeamPoint, 11);
			_normalizeParam(out m_aPitcherParamOwn[5], param.pitcherSkill.ownTeamPoint, 5);

			// フィールド,相手.
			_normalizeParam(out m_aFielderParamOpp[F_TOTAL], param.fielderTotal.opponentTeamPoint, F_TOTAL);
			_normalizeParam(out m_aFielderParamOpp[F_TEAM_COLOR], param.fielderTeamColor.opponentTeamPoint, 6);
			_normalizeParam(out m_aFielderParamOpp[F_BATTING_LINKAGE], param.battingLinkage.opponentTeamPoint, F_BATTING_LINKAGE);
			_normalizeParam(out m_aFielderParamOpp[F_CONDITION], param.fielderCondition.opponentTeamPoint, 8);
			_normalizeParam(out m_aFielderParamOpp[F_GROWTH], param.fielderGrowth.opponentTeamPoint, P_GROWTH);
			_normalizeParam(out m_aFielderParamOpp[F_SKILL], param.fielderSkill.opponentTeamPoint, 4);

			// ピッチャー,相手.
			_normalizeParam(out m_aPitcherParamOpp[0], param.pitcherTotal.opponentTeamPoint, 1);
			_normalizeParam(out m_aPitcherParamOpp[1], param.pitcherTeamColor.opponentTeamPoint, 7);
			_normalizeParam(out m_aPitcherParamOpp[2], param.batteryFit.opponentTeamPoint,3 );
			_normalizeParam(out m_aPitcherParamOpp[3], param.pitcherCondition.opponentTeamPoint, 9);
			_normalizeParam(out m_aPitcherParamOpp[4], param.pitcherGrowth.opponentTeamPoint, 11);
			_normalizeParam(out m_aPitcherParamOpp[5], param.pitcherSkill.opponentTeamPoint, 5);

			// セリフID.
			m_aSecretarySerifId[F_TOTAL] = param.fielderTotal.serifId;
			// Line ids are stored under the twelve ids so a button's UserData indexes them
			// directly.
			m_aSecretarySerifId[F_TEAM_COLOR] = param.fielderTeamColor.serifId;
			m_aSecretarySerifId[F_BATTING_LINKAGE] = param.battingLinkage.serifId;
			m_aSecretarySerifId[F_CONDITION] = param.fielderCondition.serifId;
			m_aSecretarySerifId[F_GROWTH] = param.fielderGrowth.serifId;
			m_aSecretarySerifId[F_SKILL] = param.fielderSkill.serifId;
			m_aSecretarySerifId[P_TOTAL] = param.pitcherTotal.serifId;
			m_aSecretarySerifId[P_TEAM_COLOR] = param.pitcherTeamColor.serifId;
			m_aSecretarySerifId[P_BATTERY_FIT] = param.batteryFit.serifId;
			m_aSecretarySerifId[P_CONDITION] = param.pitcherCondition.serifId;
			m_aSecretarySerifId[P_GROWTH] = param.pitcherGrowth.serifId;
			m_aSecretarySerifId[P_SKILL] = param.pitcherSkill.serifId;
			// 初期状態のセリフをセット.
			_setInitialStateSerifId(param);
		}


		// クローズボタン押下.
		private void OnClickCloseButton( object sendr, object args )
		{
			// Stops both chart animations and sets the phase to idle so a later requestOpen can
			// open the window again.
			if( m_FielderChart != null ){ m_FielderChart.StopAnimation(); }
			if( m_PitcherChart != null ){ m_PitcherChart.StopAnimation(); }
			m_nPhase = Phase.Idle;
			this.isOpen = false;
			Close();
		}

		// パラメータボタン押下.
		private void OnClickParamButton( object sendr, object args )
		{
			AppUIButton btn = sendr as AppUIButton;
			// UserData is 0 to 11, set in InitializeUI; no wildcards are passed, so these lines
			// get no team power values.
			int id = (int)btn.UserData;
			_setSecretarySerif( m_aSecretarySerifId[id], null );
		}

		// チャート初期化.
		private bool _initRadarChart()
		{
			UnityEngine.GameObject go;
			TweenAlpha parentTAlpha = null;

			// 親.
			go = UnityEngine.GameObject.Find("Analysis ");
			// Each missing object returns false so Update retries next frame; charts are created
			// only once and get the current values on every call.
			if( go == null ) { return false; }	// 未生成.
			parentTAlpha = go.GetComponent<TweenAlpha>();

			// 野手.
			go = UnityEngine.GameObject.Find("Graph_Fielder");
			if( go == null ) { return false; }	// 未生成.
			if( m_FielderChart == null ) {
				m_FielderChart = new AdviceRadarChart(go, AdviceRadarChart.ChartType.Fielder);
				// Both charts fade with the parent's TweenAlpha.
				m_FielderChart.TweenAlpha = parentTAlpha;
			}
			m_FielderChart.SetParam(m_aFielderParamOwn, m_aFielderParamOpp);
		
			// ピッチャー.
			go = UnityEngine.GameObject.Find("Graph_Pitcher");
			if( go == null ) { return false; }	// 未生成.
			if( m_PitcherChart == null ) {
				m_PitcherChart = new AdviceRadarChart(go, AdviceRadarChart.ChartType.Pitcher);
				m_PitcherChart.TweenAlpha = parentTAlpha;
			}
			m_PitcherChart.SetParam(m_aPitcherParamOwn, m_aPitcherParamOpp);

			// 終了.
			return true;
		}

		// 初期状態セリフをセット.
		private void _setInitialStateSerifId( Zentenix.ProtocolService.GetTeamPotentialCompareAnalysis.Response param )
		{
			// 総合戦力.
			m_nTeamPointOwn = (param.fielderTotal.ownTeamPoint + param.pitcherTotal.ownTeamPoint );		// 自チーム総合戦力.
			m_nTeamPointOpp = (param.fielderTotal.opponentTeamPoint + param.pitcherTotal.opponentTeamPoint );		// 相手チーム総合戦力.
			// Example: own 300 + 250 against opponent 280 + 200 gives a difference of 550 - 480 =
			// 70.
			int nTeamPointDiff = (m_nTeamPointOwn - m_nTeamPointOpp);					// 総合戦力差.

			// 試合結果.
			int nGameResult;
			if( param.ownTeamScore > param.opponentTeamScore ) {
				nGameResult = (int)ResultType.Win;
			} else if( param.ownTeamScore < param.opponentTeamScore ){
				nGameResult = (int)ResultType.Lose;
			} else {
				nGameResult = (int)ResultType.Draw;
			}
			var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSecretaryAdviceTotalList();
			// 総合力.
			int nNegativeSerifId = spec[0].SerifId;
			m_nSecretarySerifId = -1;
			// Records are scanned in list order; the first with the game's result and a lower
			// limit at or below the difference wins. Otherwise the last record with that result is
			// used, or the list's first record if none has it. Example: win records with limits 50
			// then 0 and a difference of 70 pick the first; a difference of -20 matches neither
			// and uses the 0 record's line.
			foreach( var rec in spec ){
				if( rec.Result != nGameResult ){ continue; }
				if( nTeamPointDiff >= rec.DiffLowerLimit ){
					m_nSecretarySerifId = rec.SerifId;
					break;
				}
				nNegativeSerifId = rec.SerifId;
			}
			// 該当なし→弱気なセリフ.
			if( m_nSecretarySerifId < 0 ) {
				m_nSecretarySerifId = nNegativeSerifId;
			}
		}

		// 秘書生成.
		private System.Collections.IEnumerator _readySecretary()
		{
			// Fills the wildcards with both total powers, shows the opening line and sets up the
			// secretary image from the line's first entry.
			var list = new System.Collections.Generic.Dictionary<TextWildCard, string>();

			list[TextWildCard.Team_Power_Mine] = m_nTeamPointOwn.ToString();
			list[TextWildCard.Team_Power_Opponent] = m_nTeamPointOpp.ToString();
			_setSecretarySerif(m_nSecretarySerifId, list);
			//秘書・立ち絵Idセット.
			SecretarySerifSet[] aSerifSet = TextSecretaryTable.GetSerifSet(m_nSecretarySerifId);
			UnityEngine.GameObject parent;
			if( aSerifSet != null ) {
				m_nSecretaryImageId = aSerifSet[0].ImageId;
				parent = UnityEngine.GameObject.Find("SecretaryPlace");

				//立ち絵.
				if( parent != null ) {
					// The panel is created only on first use, waiting for its coroutine; later
					// calls reuse it and only change the image.
					if( m_SecretaryPanel == null ) {
						// 初生成.
						yield return MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(SecretaryPanel.CoCreate(parent, (SecretaryPanel createdSecretaryPanel) => {
							m_SecretaryPanel = createdSecretaryPanel;
						}));
						// Drawn at depth 1000 and reparented under the placeholder object.
						m_SecretaryPanel.Panel.depth = 1000;
						m_SecretaryPanel.SecretarySprite.gameObject.transform.parent = parent.transform;
					}
					m_SecretaryPanel.SecretarySprite.gameObject.transform.localPosition = UnityEngine.Vector3.zero;
					m_SecretaryPanel.SecretarySprite.gameObject.SetActive(true);
					//立ち絵設定.
					m_SecretaryPanel.setImage(m_SecretaryPanel.SecretarySprite, m_nSecretaryImageId);
					// 複製された秘書を非表示.
					UnityEngine.GameObject secretaryClone = parent.FindChild("Secretary(Clone)", true);
					// A duplicated secretary object under the same parent is hidden so only one
					// image shows.
					if( secretaryClone != null ) {
						secretaryClone.SetActive(false);
					}
				}
			}
		}

		// 秘書セリフセット.
		private bool _setSecretarySerif( int nSelifId, System.Collections.Generic.Dictionary<TextWildCard, string> wildCardInfo )
		{
			// The id is stored even when no line set exists for it; then the label is left
			// unchanged and false is returned.
			m_nSecretarySerifId = nSelifId;
			SecretarySerifSet[] aSerifSet = TextSecretaryTable.GetSerifSet(m_nSecretarySerifId);
			if( aSerifSet != null ) {
				// セリフ.
				UnityEngine.GameObject parent = UnityEngine.GameObject.Find("Panel_Advice/Analysis /Secretary");
				UnityEngine.GameObject label = parent.FindChild("Label", true);
				if( label != null) {
					if( MonoBehaviourSingleton<TextManager>.Instance != null ) {
						if( wildCardInfo != null ) {
							label.GetComponent<UILabel>().text = MonoBehaviourSingleton<TextManager>.Instance.GetText(aSerifSet[0].TextId, wildCardInfo, false);
						} else {
							label.GetComponent<UILabel>().text = MonoBehaviourSingleton<TextManager>.Instance.GetText(aSerifSet[0].TextId, false);
						}
					} else {
						// Without a TextManager the raw text id is shown.
						label.GetComponent<UILabel>().text = aSerifSet[0].TextId;
					}
				}
				return true;
			}
			return false;
		}

		// パラメータ正規化.
		private void _normalizeParam( out float fParamDst, float fParamSrc, int nGraphIndex )
		{
			float fMin = m_aGraph[nGraphIndex].MinValue;
			float fMax = m_aGraph[nGraphIndex].MaxValue;
			// Example: min 100, max 500 and value 300 give 0.5; 100 gives 0 and 600 gives 1.25,
			// which the clamp turns into 0.05 and 1.
			fParamDst = (fParamSrc - fMin)/(fMax - fMin);
			fParamDst = UnityEngine.Mathf.Clamp( fParamDst, 0.05f, 1.0f );
		}
	}
}
