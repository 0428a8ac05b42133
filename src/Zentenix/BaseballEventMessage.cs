using UnityEngine;

namespace Zentenix
{
	public class BaseballEventMessage
	{
		// メッセージタイプ一覧
		// 順番が重要な場合がある
		public enum MessageType
		{
			None = 0,

			// エキシビション開始
			StandBy,					// 準備する
			Reposition,					// 配置する
			ProfileBatterBegin,			// 打者紹介
			UpdateStats,					// 所属名などを更新し直す
			Introduce,					// 投手紹介

			// バッターボックス
			BattersBoxBegin,			// バッター開始

			PitchReady,					// 投球準備開始
			PitchBegin,					// 投球開始

			// ピッチング
			Takeback,					// テイクバックモーション
			ReleaseBall,				// ボールをリリースする
			ReleaseWarmupBall,			// ウォームアップボールをリリースする
			// バッティング
			Swing,						// バットをスイング

			// 着弾
			ImpactBall,					// バットにボールが着弾

			// グラブにボールが届く準備
			CatchBallBegin,				// キャッチボール開始
			CatchIrregularBallBegin,	// イレギュラー投球のキャッチボール開始

			// 野手キャッチ
			CatchBall,					// キャッチボール

			ReleaseBat,					// 打者がバットを離す
			BatSwitch,					// バット切替

			// ストライクゾーン判定
			JudgeBall,					// ストライクゾーン判定
			HitByPitch,					// 死球

			CastMask,					// マスク
			ThrowSteal,					// 盗塁の送球
			Squeeze,					// スクイズ

			// 守備遷移開始
			FieldingBegin,				// 守備行動開始

			// オーバービューカメラ
			FieldingBallBegin,			// オーバービューカメラのキャッチボール開始
			FieldingBeginOverview,		// オーバービューカメラの守備行動開始

			// グラブの構え切り替え
			GrabStartPositionArrival,	// GrabStartPositionへの到着
			ContactBall,				// 打球への接触
			GrabBall,					// ボールをキャッチ
			DirectGrabBall,				// ボールをキャッチ（直接取る）
			ThrowBall,					// ボールを投げる
			GrabSwitch,					// グラブ切替

			// イベント発生
			ForcedRunBegin,				// 押し出しの再生を開始
			HomerunBegin,				// ホームラン専用処理開始
			ChangeInningBegin,			// インニング変更
			GameSet,					// ゲームセット

			// 送球系
			CatchThrowingBall,			// 送球捕球

			ThrowingBegin,				// 送球開始
			DoublePlayBegin,			// ゲッツーの処理を開始

			BobbleBall,					// エラーのポロリ

			TouchRunner,				// タッチアウト
			TouchBase,					// ベースタッチ
			// 走塁遷移
			RunBeginBattar,				// バッターの走塁開始
			RunBeginFirst,				// 一塁走者の走塁開始
			RunBeginSecond,				// 二塁走者の走塁開始
			RunBeginThird,				// 三塁走者の走塁開始

			// 走塁遷移
			RunFinishBattar,			// バッターの走塁終了
			RunFinishFirst,				// 一塁走者の走塁終了
			RunFinishSecond,			// 二塁走者の走塁終了
			RunFinishThird,				// 三塁走者の走塁終了

			HomeIn,						// ホームイン

			TagUp,						// タッチアップ

			StepOnBase,					// 塁に走者が踏み込んだ

			StopOnBase,					// 塁に停止

			NotifyHit,					// ヒットを通知
			NotifyHR,					// ホ−ムランを通知

			NotifyThrowBall,			// 投球命令を通知
			NotifyCatchFly,				// フライの捕球を通知
			NotifyCallUmpire,			// コールを通知

			NotifyError,				// エラーを通知
			HighresStadiumGround,		// スタジアムの高画質グラウンド

			SetupStadiumScoreboard,		// スタジアムの電光掲示板を更新

			ShowHomerunUI,				// ホームラン演出
			HideHomerunUI,				// ホームラン演出
			ShowWinningHit,				// サヨナラ安打演出
			HideWinningHit,				// サヨナラ安打演出
			ShowWinningRecord,			// サヨナラ記録演出
			HideWinningRecord,			// サヨナラ記録演出
			ShowWinningPennant,			// サヨナラ記録演出
			HideWinningPennant,			// サヨナラ記録演出
			ShowCycleHit,				// サイクルヒット記録演出

			TerminateUI,				// UIの終了処理を行う

			VisualSettingFirst,			// ビジュアルの初期設定
			VisualSetting,				// ビジュアルの設定
			AnimatorSetting,			// アニメーターの設定
			PropsSetting,				// 小道具の設定
			PlayMode,					// 再生モードの変更

			RequestPlayAll,				// 全て再生
			RequestPlayDigest,			// ダイジェスト再生
			RequestPlayInning,			// インニング分を再生
			RequestExit,				// 終了

			NextSceneEvent,				// 次シーンのイベント

			GameSpeed,					// ゲームスピードを変更

			SceneNextInning,			// 次のインニング

			SceneStop,					// シーン停止

			Opening,					// オープニングカットシーン

			StartingMember,				// 開始選手紹介カット
			BattedDetailedResult,		// 打席の詳細結果
			BattedResultUI,				// 打席結果UI
			Scoring,					// 得点
			DigestFade,					// ダイジェスト再生のフェード
			ReplayFade,					// リプレイのフェード

			TerminateProps,				// 小道具の終了処理を行う

			UpdateStadiumScoreboard,	// 電光掲示板の更新

			ShowPotentialUI,			// 凄いアピールUIを表示する

			// 監督歩き
			ManagerWalk,				// 監督歩き

			// 技解説
			InstructionBegin,			// 技解説開始
			Instruction,				// 技解説

			Warmup, // ウォームアップ開始

			ShowSwitchedLabel,		// 検証用UIスイッチされました表示

			CutSceneBegin,				// カットシーン開始
			EventCamera,				// イベント用カメラ

			// タッチアップ
			StartTagupCamera,				// タッチアップカメラ開始
			EndTagupCamera,					// タッチアップカメラ終了

			TerminateCameraMovement,		// カメラの動きを止める

			// 操作イベント
			SceneNext,					// 次シーン再生
			ScenePrev,					// 前シーン再生
			SceneSkip,					// スキップ
			ScenePlay,					// 再生ボタン
			SceneReplay,				// もう一度再生ボタン
			SceneInningLast,			// 回の裏最終シーン再生
			SceneLast,					// 最終シーン再生
			SceneExit,					// 試合終了ボタン
		}

		public BaseballEventMessage(MessageType message, object data = null)
		{
			this.message = message;
			this.data	= data;
			this.sender	= null;
		}

		public BaseballEventMessage(MessageType message, GameObject sender, object data = null)
		{
			this.message = message;
			this.data	= data;
			this.sender	= sender;
		}

		/** メッセージタイプ */
		public MessageType message { get; private set; }
		/** ユーザーデータ */
		public object data { get; private set; }
		/** 送信者 存在しないときがある */
		public GameObject sender { get; private set; }

		public T GetUserData<T>() where T : class
		{
			// Returns null when data is missing or is of another type, rather than throwing.
			return data as T;
		}
	}
}
