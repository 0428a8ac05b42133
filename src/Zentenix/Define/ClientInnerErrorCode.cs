/*
 * Defines three enums: dialog kinds, an action to take, and inner status codes grouped in blocks
 * by explicit base values.
 */
namespace Zentenix.Define
{
	//拡張エラー処理用定義
	//ResponseInfo.faultCodeは以下の値と取り得る
	//サーバーからのWebAPIによる応答エラー（faultCodeは正の値）
	//Unityからのリクエスト中に起きるエラー（faultCodeは負の値）
	public class ClientInnerErrorCode
	{
		//プロンプトのダイアログ種類
		public enum DialogType
		{
			None			= 0,		//ダイアログ未使用
			CommonError		= 1,		//エラー
			FuncCaution		= 11,		//注意
			FuncWarning		= 12,		//警告
			FuncError		= 13,		//エラー
			Other			= 20,		//その他
			Confirm			= 30,		//確認
		}
		//固有処理
		public enum SpecificOperation
		{
			None = 0,		//特に無し
			/// <summary>
			/// These take implicit values: GotoTitle is 1, GotoMain 2 and Continue 3.
			/// </summary>
			GotoTitle,		//タイトルへ戻る
			GotoMain,		//メイン部屋へ戻る
			Continue,		//メッセージ発行のみして処理を継続する
		}
		//インクリメントに加算してexceptions.ymodの値と対応させる
		public enum StatusCode {
			EInnerOk = 0,
			EInnerApiNotReachable = 100000,
			/// <summary>
			/// Members without a value count up from the last explicit one, so this is 100001 and
			/// EInnerApiZlibException is 100007. Inserting a member shifts every later value in the
			/// run.
			/// </summary>
			EInnerApiTimeout,
			EInnerApiFailedUnityEngine,
			EInnerApiResponseEmpty,
			EInnerApiResponseFailedDecrypt,
			EInnerApiResponseWrongMsgpack,
			EInnerApiRequestFailedEncrypt,
			EInnerApiZlibException,					//zlibの解凍に失敗

			EInnerApiHttpStatus = 110000,

			EInnerAssetNotReachable = 200000,
			/// <summary>
			/// The same rule applies here: this is 200001, and the next member is 200002.
			/// </summary>
			EInnerAssetTimeout,
			EInnerAssetFailedUnityEngine,

			EInnerAssetHttpStatus = 210000,
		}
	}
}
