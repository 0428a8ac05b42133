using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using System;
using System.Collections.Generic;


namespace Zentenix
{
    /// <summary>
    /// 期間イベント SAC_一斉攻撃大会 TOP画面
    /// </summary>
    public partial class EventAllStarsTopWindow : AppUIWindow
    {
        #region 定数
        /// <summary>
        /// 表示チャット数
        /// </summary>
        private const int CHAT_LOG_NUM = 4;

        /// <summary>
        /// リザルト画面の星の最大数
        /// </summary>
        private const int RESULT_GAME_WIN_STAR_MAX = 4;

        /// <summary>
        /// 表示対戦数
        /// </summary>
        private const int RESULTGAME_MAX = 8;

        /// <summary>
        /// コンボ変更時間
        /// </summary>
        private const float CHANGE_COMBO_TIME = 2f;

        /// <summary>
        /// チャット表示文字列長さ
        /// </summary>
        private const int CHAT_LOG_COMMENT_LENGTH = 18;

        /// <summary>
        /// ゲームログ表示文字列長さ
        /// </summary>
        private const int GAME_LOG_COMMENT_LENGTH = 18;

        /// <summary>
        /// チャット表示チーム名長さ
        /// </summary>
        private const int CHAT_LOG_TEAM_NAME_LENGTH = 4;

        /// <summary>
        /// ゲームログ表示チーム名長さ
        /// </summary>
        private const int GAME_LOG_TEAM_NAME_LENGTH = 4;

        /// <summary>
        /// ボタン更新間隔時間
        /// </summary>
        private const float UPDATE_BUTTON_INTERVAL_SEC = 5f;

        /// <summary>
        /// 最終更新時間文字列形式
        /// </summary>
        private const string LAST_UPDATE_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        #endregion

        #region ローカル変数
        #region コンポーネント
        /// <summary>
        /// TOP画面開閉ボタン
        /// </summary>
        private AppUIButton m_openTopTweenController;

        /// <summary>
        /// TOP画面閉じるボタン
        /// </summary>
        private AppUIButton m_closeTopTweenController;

        /// <summary>
        /// VSチーム情報画面開閉ボタン
        /// </summary>
        private AppUIButton m_openVsTweenContoller;

        /// <summary>
        /// VSチーム情報画面閉じるボタン
        /// </summary>
        private AppUIButton m_closeVsTweenController;

        /// <summary>
        /// VSチーム情報画面上に移動ボタン
        /// </summary>
        private AppUIButton m_upVsTweenContoller;

        /// <summary>
        /// VSチーム情報下に移動ボタン
        /// </summary>
        private AppUIButton m_downVsTweenController;

        /// <summary>
        /// ゲーム情報リスト開閉ボタン
        /// </summary>
        private AppUIButton m_openGameListTweenContoller;

        /// <summary>
        /// ゲーム情報リスト閉じるボタン
        /// </summary>
        private AppUIButton m_closeGameListTweenController;

        /// <summary>
        /// リザルト画面開閉ボタン
        /// </summary>
        private AppUIButton m_openResultTweenContoller;

        /// <summary>
        /// リザルト画面閉じるボタン
        /// </summary>
        private AppUIButton m_closeResultTweenController;

        /// <summary>
        /// 他ゲーム演出ボタン
        /// </summary>
        private AppUIButton m_otherGameEffectTweenContoller;

        /// <summary>
        /// 総力戦誘導
        /// TweenController
        /// </summary>
        private AppUIButton m_collectiveGameTweenController;

        /// <summary>
        /// TOPに戻るボタン
        /// </summary>
        private AppUIButton m_goToMainButton;

        /// <summary>
        /// SACトップに戻るボタン
        /// </summary>
        private AppUIButton m_goToGameButton;

        /// <summary>
        ///  ゲームトップに戻るボタン
        /// </summary>
        private AppUIButton m_goToTopButton;

        /// <summary>
        /// ショップページに戻るボタン
        /// </summary>
        private AppUIButton m_goToShopButton;

        /// <summary>
        /// TEAM編成に戻るボタン
        /// </summary>
        private AppUIButton m_goToTeamOrganizationButton;

        /// <summary>
        /// ギルドBBSページを開くボタン
        /// </summary>
        private AppUIButton m_gameBBSButton;

        /// <summary>
        /// ギルドログページを開くボタン
        /// </summary>
        private AppUIButton m_gameLogButton;

        /// <summary>
        /// ブーストページを開くボタン
        /// </summary>
        private AppUIButton m_gameBoostButton;

        /// <summary>
        /// 総力戦誘導ページを開くボタン
        /// </summary>
        private AppUIButton m_gameYellButton;

        /// <summary>
        /// TEAM編成に戻るボタン
        /// </summary>
        private AppUIButton m_gameGoToTeamOrganizationButton;

        /// <summary>
        /// リザルト画面閉じるボタン
        /// </summary>
        private AppUIButton m_resultBackButton;

        /// <summary>
        /// リザルト画面スコアを開くボタン
        /// </summary>
        private AppUIButton m_resultScoeButton;

        /// <summary>
        /// リザルト画面の余興ゲームを見るボタン
        /// </summary>
        private AppUIButton m_resultViewButton;

        /// <summary>
        /// ランキングボタン
        /// </summary>
        private AppUIButton m_rankingButton;

        /// <summary>
        /// イベントボーナスページを開くボタン
        /// </summary>
        private AppUIButton m_rewardButton;

        /// <summary>
        /// ギルドクエストページを開くボタン
        /// </summary>
        private AppUIButton m_questButton;

        /// <summary>
        /// アップデートボタン
        /// </summary>
        private AppUIButton m_updateButton;

        /// <summary>
        /// イベント詳細ボタン
        /// </summary>
        private AppUIButton m_eventDetail;

        /// <summary>
        /// オートアップデートトグル
        /// </summary>
        private UIToggle m_autoUpdateToggle;

        /// <summary>
        /// イベント稼働時の装飾用のGameObject
        /// </summary>
        private GameObject m_eventOnObject;

        /// <summary>
        /// イベント停止時の装飾用のGameObject
        /// </summary>
        private GameObject m_eventOffObject;

        /// <summary>
        /// ポイント制限にかかった時の装飾用のGameObject
        /// </summary>
        private GameObject m_eventOffCostOverObject;

        /// <summary>
        /// 集計中のイベントの装飾用のGameObject
        /// </summary>
        private GameObject m_eventOffTotalingObject;

        /// <summary>
        /// 終了状態の装飾用のGameObject
        /// </summary>
        private GameObject m_eventOffEndObject;

        /// <summary>
        /// ショップへのリンクへ飛ぶ為のGameObject
        /// </summary>
        private GameObject m_shopBannerObject;

        /// <summary>
        /// イベント特別報酬へのリンクへ飛ぶ為のGameObject
        /// </summary>
        private GameObject m_rewardBannerObject;

        /// <summary>
        /// ギルドクエストへのリンクへ飛ぶ為のGameObject
        /// </summary>
        private GameObject m_questBannerObject;

        /// <summary>
        /// ゲームトップの対戦勝利数ラベル
        /// </summary>
        private AppUILabel m_gameTotalWinNumLabel;

        /// <summary>
        /// ゲームトップの本日の対戦勝利数ラベル
        /// </summary>
        private AppUILabel m_gameTodaysWinNumLabel;

        /// <summary>
        /// ゲームトップの個人ポイントラベル
        /// </summary>
        private AppUILabel m_gamePersonalPointLabel;

        /// <summary>
        /// ゲームトップのギルドポイントラベル
        /// </summary>
        private AppUILabel m_gameGuildPointLabel;

        /// <summary>
        /// ゲームトップの対戦敗北ポイントラベル
        /// </summary>
        private AppUILabel m_gameDefeatPointLabel;

        /// <summary>
        /// ゲームトップのブーストアイテムラベル
        /// </summary>
        private AppUILabel m_gameBoostItemLabel;

        /// <summary>
        /// 集計中画面のガイドラインラベル
        /// </summary>
        private AppUILabel m_aggregationLabel;

        /// <summary>
        /// 集計中画面の集計中期間ラベル
        /// </summary>
        private AppUILabel m_aggregationTermLabel;

        /// <summary>
        /// オートアップデートラベル
        /// </summary>
        private AppUILabel m_autoUpdateLabel;

        /// <summary>
        /// 対戦ギルド情報（自ギルドのスクロールビュー）
        /// </summary>
        private AppUIScrollViewController m_ownerGuildScrollView;

        /// <summary>
        /// 対戦ギルド情報（敵ギルドのスクロールビュー）
        /// </summary>
        private AppUIScrollViewController m_enemyGuildScrollView;

        /// <summary>
        /// 対戦ギルド情報（自ギルドロゴ）
        /// </summary>
        private UITexture m_ownerGuildLogoTexture;

        /// <summary>
        /// 対戦ギルド情報（自ギルド名）
        /// </summary>
        private AppUILabel m_ownerGuildName;

        /// <summary>
        /// 対戦ギルド情報（自ギルドのメンバー人数）
        /// </summary>
        private AppUILabel m_ownerGuildMemberNum;

        /// <summary>
        /// 対戦ギルド情報（敵ギルドロゴ）
        /// </summary>
        private UITexture m_enemyGuildLogoTexture;

        /// <summary>
        /// 対戦ギルド情報（敵ギルド名）
        /// </summary>
        private AppUILabel m_enemyGuildName;

        /// <summary>
        /// 対戦ギルド情報（敵ギルドのメンバー人数）
        /// </summary>
        private AppUILabel m_enemyGuildMemberNum;

        /// <summary>
        /// コンボ増減タイマー
        /// </summary>
        private float m_changeComboTimer;

        /// <summary>
        /// コンボオブジェクト
        /// </summary>
        private GameObject m_comboGameObject;

        /// <summary>
        /// コンボ
        /// </summary>
        private AppUILabel m_comboCountLabel;

        /// <summary>
        /// コンボボーナス
        /// </summary>
        private AppUILabel m_comboEffectLabel;

        /// <summary>
        /// コンボ最大効果
        /// </summary>
        private AppUILabel m_comboEffectMaxLabel;

        /// <summary>
        /// コンボ (ボーナスタイム) 制限時間
        /// </summary>
        private AppUILabel m_comboTimeLabel;

        /// <summary>
        /// コンボ (ボーナスタイム) 残り時間
        /// </summary>
        private TimeSpan m_comboTimeSpan;

        /// <summary>
        /// コンボ (ボーナスタイム) 残り時間のタイマー
        /// </summary>
        private CountDownTimer m_comboTimer;

        /// <summary>
        /// コンボ表示フラグ
        /// </summary>
        private bool m_isDispComboCount;

        /// <summary>
        /// 更新順位ラベル
        /// </summary>
        private AppUILabel m_updateRankingLabel;

        /// <summary>
        /// 個人順位ラベル
        /// </summary>
        private AppUILabel m_personalRankingLabel;

        /// <summary>
        /// 個人ポイントラベル
        /// </summary>
        private AppUILabel m_personalPointLabel;

        /// <summary>
        /// ギルド順位ラベル
        /// </summary>
        private AppUILabel m_guildRankingLabel;

        /// <summary>
        /// ギルドポイントラベル
        /// </summary>
        private AppUILabel m_guildPointLabel;

        /// <summary>
        /// チームロゴ
        /// </summary>
        private UITexture m_teamLogoTexture;

        /// <summary>
        /// チーム名ラベル
        /// </summary>
        private AppUILabel m_teamNameLabel;

        /// <summary>
        /// 優勝評価ラベル
        /// </summary>
        private AppUILabel m_teamPowerLabel;

        /// <summary>
        /// チーム能力評価ラベル
        /// </summary>
        private AppUILabel m_abilityPowerLabel;

        /// <summary>
        /// ポイント評価ラベル
        /// </summary>
        private AppUILabel m_pointPowerLabel;

        /// <summary>
        /// ブーストタイムのGameObject
        /// </summary>
        private GameObject m_boostTimeObject;

        /// <summary>
        /// ブースト (ボーナスタイム) 残り時間
        /// </summary>
        private AppUILabel m_boostTimeLabel;

        /// <summary>
        /// ブースト (ボーナスタイム) 効果内容
        /// </summary>
        private AppUILabel m_boostEffectLabel;

        /// <summary>
        /// ブースト残り時間
        /// </summary>
        private TimeSpan m_boostTimeSpan;

        /// <summary>
        /// ブースト残り時間のタイマー
        /// </summary>
        private CountDownTimer m_boostTimer;

        /// <summary>
        /// GameTopのブーストタイムのGameObject
        /// </summary>
        private GameObject m_gameBoostTimeObject;

        /// <summary>
        /// GameTopのブースト (ボーナスタイム) 残り時間
        /// </summary>
        private AppUILabel m_gameBoostTimeLabel;

        /// <summary>
        /// GameTopのブースト (ボーナスタイム) 効果内容
        /// </summary>
        private AppUILabel m_gameBoostEffectLabel;

        /// <summary>
        /// ボーナスタイムのGameObject
        /// </summary>
        private GameObject m_bonusTimeObject;

        /// <summary>
        /// 総力戦 (ボーナスタイム) 残り時間
        /// </summary>
        private AppUILabel m_bonusTimeLabel;

        /// <summary>
        /// 総力戦 (ボーナスタイム) 効果内容
        /// </summary>
        private AppUILabel m_bonusEffectLabel;

        /// <summary>
        /// 総力戦残り時間
        /// </summary>
        private TimeSpan m_bonusTimeSpan;

        /// <summary>
        /// 総力戦残り時間のタイマー
        /// </summary>
        private CountDownTimer m_bonusTimer;

        /// <summary>
        /// GameTopの総力戦タイムのGameObject
        /// </summary>
        private GameObject m_gameBonusTimeObject;

        /// <summary>
        /// GameTopの総力戦 (ボーナスタイム) 残り時間
        /// </summary>
        private AppUILabel m_gameBonusTimeLabel;

        /// <summary>
        /// GameTopの総力戦 (ボーナスタイム) 効果内容
        /// </summary>
        private AppUILabel m_gameBonusEffectLabel;

        /// <summary>
        /// ギルドポイント分子ラベル
        /// </summary>
        private AppUILabel m_gpNumeratorLabel;

        /// <summary>
        /// ギルドポイント分母ラベル
        /// </summary>
        private AppUILabel m_gpDenominatorLabel;

        /// <summary>
        /// ギルドポイント回復時間ラベル
        /// </summary>
        private AppUILabel m_gpTimeLabel;

        /// <summary>
        /// ギルドポイント回復ボタン
        /// </summary>
        private AppUIButton m_gpRecoerButton;

        /// <summary>
        /// ギルドポイント回復時間
        /// </summary>
        private TimeSpan m_gpRecoverTimeSpan;

        /// <summary>
        /// ギルドポイント回復時間のタイマー
        /// </summary>
        private CountDownTimer m_gpRecoverTimer;

        /// <summary>
        /// Yellでのギルドポイントラベル
        /// </summary>
        private AppUILabel m_yellGPLabel;

        /// <summary>
        /// TOP画面でのギルドポイント分子ラベル
        /// </summary>
        private AppUILabel m_gameGPNumeratorLabel;

        /// <summary>
        /// TOP画面でのギルドポイント分母ラベル
        /// </summary>
        private AppUILabel m_gameGPDenominatorLabel;

        /// <summary>
        /// TOP画面でのギルドポイント回復時間ラベル
        /// </summary>
        private AppUILabel m_gameGPTimeLabel;

        /// <summary>
        /// TOP画面でのギルドポイント回復ボタン
        /// </summary>
        private AppUIButton m_gameGPRecoerButton;

        /// <summary>
        /// TOP画面でのギルドポイントラベル
        /// </summary>
        private AppUILabel m_gameYellGPLabel;

        /// <summary>
        /// 期間ラベル
        /// </summary>
        private AppUILabel m_termLabel;

        /// <summary>
        /// チャットログのGameObjectのリスト
        /// </summary>
        private List<GameObject> m_chatGameObjectList;

        /// <summary>
        /// ゲームログのGameObjectのリスト
        /// </summary>
        private List<GameObject> m_logGameObjectList;

        /// <summary>
        /// BBSTop画面
        /// </summary>
        private BBSSceneManager m_bbsSceneManager;

        /// <summary>
        /// GPの回復ウィンドウ
        /// </summary>
        private EventAllStarsGpSelectWindow m_gpSelectWindow;

        /// <summary>
        /// コンファームウィンドウ
        /// </summary>
        private EventAllStarsConfirmWindow m_confirmWindow;

        /// <summary>
        /// ブーストウィンドウ
        /// </summary>
        private EventAllStarsBoostTimeWindow m_boostWindow;

        /// <summary>
        /// 対戦結果メインウィンドウ
        /// </summary>
        private EventAllStarsGameResultWindow m_gameResultWindow;

        /// <summary>
        /// ボーナスタイムウィンドウ
        /// </summary>
        private EventAllStarsBonusTimeWindow m_bonusTimeWindow;

        /// <summary>
        /// ギルドログ一覧ウィンドウ
        /// </summary>
        private EventAllStarsGameLogWindow m_gameLogWindow;

        /// <summary>
        /// 生贄ギルドの攻撃ログウィンドウ
        /// </summary>
        private EventAllStarsCrushGuildEventWindow m_crushGuildEventWindow;

        /// <summary>
        /// ゲーム終了演出用の本部選出のログウィンドウ
        /// </summary>
        private EventAllStarsAppearanceGuildEvent m_appearanceGuildEventWindow;

        /// <summary>
        /// リザルトウィンドウの開閉状態
        /// </summary>
        private EventAllStarsGameResultWindow.CloseStatus m_gameResultCloseStatus;

        /// <summary>
        /// イベント情報ウィンドウ
        /// </summary>
        private InfoEventAllStarsTopWindow m_gvgInfoWindow;

        /// <summary>
        /// GetGuildInfo WebAPI Response
        /// ギルド情報取得 (GVG対戦状況の取得)
        /// </summary>
        private GetGuildInfo.Response m_getGuildInfoResponse;

        /// <summary>
        /// GetGuildChatLog WebAPI Response
        /// ギルドチャットログ情報取得 (GVG対戦状況の取得)
        /// </summary>
        private GetGuildChatLog.Response m_getGuildChatLogResponse;

        /// <summary>
        /// GetGvgEventInfo WebAPI Response
        /// 全鯖バトルイベント情報取得 (GVGイベント情報の取得)
        /// </summary>
        private GetGvgEventInfo.Response m_getGvgEventInfoResponse;

        /// <summary>
        /// GetGvgDialogInfo WebAPI Response
        /// GVGイベント情報取得
        /// </summary>
        private GetGvgDialogInfo.Response m_getGvgDialogInfoResponse;

        /// <summary>
        /// GetGvgBoostTimeRemainingSec WebAPI Response
        /// ギルドブースト残り時間取得
        /// </summary>
        private GetGvgBoostTimeRemainingSec.Response m_getGvgBoostTimeRemainingSecResponse;

        /// <summary>
        /// GetGvgBonusTimeRemainingSec WebAPI Response
        /// ボーナスタイム残り時間取得
        /// </summary>
        private GetGvgBonusTimeRemainingSec.Response m_getGvgBonusTimeRemainingSecResponse;

        /// <summary>
        /// GetGuildPointInfo WebAPI Response
        /// ギルドポイント情報の取得
        /// </summary>
        private GetGuildPointInfo.Response m_getGuildPointInfoResponse;

        /// <summary>
        /// GetGvgBonusTimeInfo WebAPI Response
        /// </summary>
        private GetGvgBonusTimeInfo.Response m_getGvgBonusTimeInfoResponse;

        /// <summary>
        /// GetGvgBoostTimeInfo WebAPI Response
        /// </summary>
        private GetGvgBoostTimeInfo.Response m_getGvgBoostTimeInfoResponse;

        /// <summary>
        /// GetGvgComboInfo WebAPI Response
        /// </summary>
        private GetGvgComboInfo.Response m_getGvgComboInfoResponse;

        /// <summary>
        /// GetGvgBoostItemNum WebAPI Response
        /// ギルドポイントブーストアイテム数取得
        /// </summary>
        private GetGvgBoostItemNum.Response m_getGvgBoostItemNumResponse;

        /// <summary>
        /// GetGvgOwnGuildInfo WebAPI Response
        /// 自ギルドプロフィール情報の取得
        /// </summary>
        private GetGvgOwnGuildInfo.Response m_getGvgOwnGuildInfoResponse;

        /// <summary>
        /// 前回取得したGetGvgOwnGuildInfo WebAPI Res
        /// </summary>
        private GetGvgOwnGuildInfo.Response m_prevGetGvgOwnGuildInfoResponse;

        /// <summary>
        /// GetGvgOpponentGuildInfo WebAPI Response
        /// 対戦相手ギルドプロフィール情報取得
        /// </summary>
        private GetGvgOpponentGuildInfo.Response m_getGvgOpponentGuildInfoResponse;

        /// <summary>
        /// 前回取得したGetGvgOpponentGuildInfo WebAPI Res
        /// </summary>
        private GetGvgOpponentGuildInfo.Response m_prevGetGvgOpponentGuildInfoResponse;

        /// <summary>
        /// 次のGetGvgOpponentGuildInfo WebAPI Res
        /// </summary>
        private GetGvgOpponentGuildInfo.Response m_nextGetGvgOpponentGuildInfoResponse;

        /// <summary>
        /// GetGvgTeamPowerInfo WebAPI Response
        /// </summary>
        private GetGvgTeamPowerInfo.Response m_getGvgTeamPowerInfoResponse;

        /// <summary>
        /// ギルドポイント回復情報取得
        /// </summary>
        private GetGvgGuildPointRecoverInfo.Response m_getGvgGuildPointRecoverInfoResponse;

        /// <summary>
        /// レンタル選手ごとのイベントポイント情報格納
        /// </summary>
        private GetGvgEventPointByRentablePlayer.Response m_getGvgEventPointByRentablePlayerResponse;

        /// <summary>
        /// 累計スコア
        /// </summary>
        private GetGvgTeamScore.Response m_getGvgTeamScoreResponse;

        /// <summary>
        /// 仮スコア
        /// 進行中のスコア
        /// </summary>
        private GetGvgGuildScore.Response m_getGvgGuildScoreResponse;

        /// <summary>
        /// 暫定スコア
        /// 対戦結果内容、スコア
        /// </summary>
        private GetGvgGuildMiddleScore.Response m_getGvgGuildMiddleScoreResponse;

        /// <summary>
        /// 対戦結果内容、リザルト
        /// </summary>
        private GetGvgGuildLog.Response m_getGvgGuildLogResponse;

        /// <summary>
        /// 対戦開始レスポンス
        /// </summary>
        private StartGvgGame.Response m_startGvgGameResponse;

        /// <summary>
        /// ボックス用のレスポンス
        /// </summary>
        private GetGvgOwnGuildWinInfo.Response m_getGvgOwnGuildWinInfoResponse;

        /// <summary>
        /// 対戦結果取得
        /// </summary>
        private GetGvgGameResult.Response m_getGvgGameResultResponse;

        /// <summary>
        /// ボーナスタイムゲージ取得
        /// </summary>
        private GetGvgBonusTimeGauge.Response m_getGvgBonusTimeGaugeReponse;

        /// <summary>
        /// GetGuildPointBoostSetting Response
        /// 消費アイテム情報
        /// </summary>
        private GetGuildPointBoostSetting.Response m_getGuildPointBoostSettingResponse;

        /// <summary>
        /// 自分のギルドのチーム情報
        /// </summary>
        private List<OwnGuildTeam> m_ownGuildTeamList;

        /// <summary>
        /// 敵ギルドのチーム情報
        /// </summary>
        private List<EnemyGuildTeam> m_enemyGuildTeamList;

        /// <summary>
        /// 現在の対戦チーム
        /// </summary>
        private EnemyGuildTeam m_currentEnemyGuildTeam;

        /// <summary>
        /// ScoreBordの返却情報
        /// </summary>
        private ScoreBoardWorker currentScoreBoard;

        /// <summary>
        /// スコアボードのプレハブ情報
        /// </summary>
        private GameObject m_scoreBoardPrefab;

        /// <summary>
        /// 選んだゲームのID
        /// </summary>
        private long selectedGameId;

        /// <summary>
        /// 現在のリザルトの総当たり数
        /// </summary>
        private int currentResultIndex;

        /// <summary>
        /// リザルトの自チーム名前ラベル部品
        /// </summary>
        private UITeamName m_resultOwnerTeamName;

        /// <summary>
        /// リザルトの自チーム星のリスト
        /// </summary>
        private List<UISprite> m_resultOwnerStarList;

        /// <summary>
        /// リザルト自チームアイコン
        /// </summary>
        private UITexture m_resultOwnerTeamLogoTexture;

        /// <summary>
        /// リザルト自チーム優勝評価数
        /// </summary>
        private AppUILabel m_resultOwnerPowerLabel;

        /// <summary>
        /// リザルトの敵チーム名前ラベル部品 vs画面
        /// </summary>
        private UITeamName m_resultEnemyTeamName;

        /// <summary>
        /// リザルトの敵チーム星のリスト
        /// </summary>
        private List<UISprite> m_resultEnemyStarList;

        /// <summary>
        /// リザルトの敵チーム条件クリア
        /// </summary>
        private UISprite m_resultEnemyConditionSprite;

        /// <summary>
        /// リザルト敵チームアイコン
        /// </summary>
        private UITexture m_resultEnemyTeamLogoTexture;

        /// <summary>
        /// リザルト敵チーム優勝評価数
        /// </summary>
        private AppUILabel m_resultEnemyPowerLabel;

        /// <summary>
        /// 対戦結果一覧
        /// </summary>
        private List<ResultGame> m_resultGameList;

        /// <summary>
        /// VSリザルト自チームロゴ
        /// </summary>
        private UITexture m_vsResultOwnerTeamLogoTexture;

        /// <summary>
        /// VSリザルト自チームチーム名前ラベル
        /// </summary>
        private UITeamName m_vsResultOwnerTeamName;

        /// <summary>
        /// VSリザルト自チーム勝利アニメーション
        /// </summary>
        private GameObject m_vsResultOwnerWinObject;

        /// <summary>
        /// VSリザルト自チーム敗北アニメーション
        /// </summary>
        private GameObject m_vsResultOwnerLoseObject;

        /// <summary>
        /// VSリザルト自チーム星のリスト
        /// </summary>
        private List<GameObject> m_vsResultOwnerStarObjectList;

        /// <summary>
        /// VSリザルト敵チームロゴ
        /// </summary>
        private UITexture m_vsResultEnemyTeamLogoTexture;

        /// <summary>
        /// VSリザルト敵チームチーム名前ラベル
        /// </summary>
        private UITeamName m_vsResultEnemyTeamName;

        /// <summary>
        /// VSリザルト敵チーム勝利アニメーション
        /// </summary>
        private GameObject m_vsResultEnemyWinObject;

        /// <summary>
        /// VSリザルト敵チーム敗北アニメーション
        /// </summary>
        private GameObject m_vsResultEnemyLoseObject;

        /// <summary>
        /// VSリザルト敵チーム星のリスト
        /// </summary>
        private List<GameObject> m_vsResultEnemyStarObjectList;

        /// <summary>
        /// 通信のシーケンス番号
        /// </summary>
        private SeqStatus m_seqStatus;

        /// <summary>
        /// リクエストの送信前のシーケンス番号
        /// </summary>
        private SeqStatus m_requestSeqStatus;

        /// <summary>
        /// タイマー更新停止フラグ (trueでタイマー更新停止)
        /// </summary>
        private bool m_stopUpdateTimer;

        /// <summary>
        /// 自動更新タイマー
        /// </summary>
        private float m_autoUpdateTimer;

        /// <summary>
        /// ボタン更新タイマー
        /// </summary>
        private float m_updateButtonTimer;

        /// <summary>
        /// ギルド情報で使うギルドポイントの最終使用量
        /// </summary>
        private int m_useGuildPoint;

        /// <summary>
        /// UI更新時間文字列
        /// </summary>
        private string m_lastUpdateTimeStamp;

        /// <summary>
        /// vsチームがすでに開いているかどうか
        /// </summary>
        private bool m_isOpenedVSTeam;

        /// <summary>
        /// ブースト予約実施フラグ
        /// </summary>
        private bool m_isReserveBoostEvent;

        /// <summary>
        /// 自分のギルドの情報ウィンドウが開いているかどうか
        /// </summary>
        private bool m_isOpenOwnerInformation;

        /// <summary>
        /// バナーリスト
        /// </summary>
        private List<string> m_bannerList;

        /// <summary>
        /// ゲーム演出再生OFF時に再生済みの対戦終了画面の
        /// 対戦完了済みの対戦の数値 4なら演出シーケンス中
        /// </summary>
        private int m_playFinishedIndex;

        /// <summary>
        /// 勝利時の色
        /// </summary>
        private Color32 m_winColor = new Color32(255, 43, 0, 255);

        /// <summary>
        /// 敗北時の色
        /// </summary>
        private Color32 m_loseColor = new Color32(255, 255, 255, 255);

        /// <summary>
        /// 引き分け時の色
        /// </summary>
        private Color32 m_drawColor = new Color32(255, 255, 255, 255);

        /// <summary>
        /// 更新可能時の色
        /// </summary>
        private Color m_updateColor = new Color32(255, 255, 255, 255);

        /// <summary>
        /// 更新停止時の色
        /// </summary>
        private Color m_stopUpdateColor = new Color32(160, 160, 160, 255);
        #endregion
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">親</param>
        /// <param name="go">ゲームオブジェクト</param>
        public EventAllStarsTopWindow(AppUIControl parent, GameObject go)
            : base(parent, go, Type.None, true, true)
        {
            // The window's root object is switched on as soon as the window is built, so the
            // screen is active whatever state the object had before; NGUITools.SetActive applies
            // this to the whole hierarchy under the root, not just the root itself.
            NGUITools.SetActive(go, true);
            // This runs only after the base constructor has finished and after the root has been
            // activated, so everything it touches belongs to a fully constructed window and an
            // active object tree; moving it above the SetActive call would run it against a
            // hierarchy that may still be inactive.
            this.InitializeUI();
        }
        #endregion
    }
}
