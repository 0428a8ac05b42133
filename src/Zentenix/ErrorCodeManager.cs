/*
 * Converts server and client status codes into error text, dialog captions, dialog types and
 * special-operation codes, using a table loaded from TSV master data. The TSV is parsed into an
 * ErrorCodeSpecList, and its entries are indexed by status code into two dictionaries that every
 * lookup reads. Initialize replaces both dictionaries, while AddErrorCodeSpecListTsvImage only
 * fills codes not yet present. The ClientInnerErrorCode overloads cast to ErrorCode.StatusCode by
 * numeric value and reuse the server-code path, so both kinds share one table.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;

namespace Zentenix
{
	/// <summary>
	/// エラーメッセージコード表に書かれたサーバーからのエラーコード(ステータスコード)をテキストに変換して返すクラス.
	/// 使い方
	/// 
	/// 1. コンストラクタで初期化、または Initialize() メソッドで初期化.
	///  - エラーコードテーブルTSVファイルからインスタンスを作る下のスタティクメソッドを呼ぶ
	///  	・ ErrorCodeManager.CreateFromMasterDataTsvImage(tsvImage)
	///  
	/// 2. GetErrorMessage(ステータスコード) でエラーテキストを取得する
	/// </summary>
	public class ErrorCodeManager
	{
		// エラーメッセージコード表に書かれたサーバーからのエラーコード(ステータスコード)をテキストIDに変換して返す
		private ErrorCodeSpecList m_errorCodeSpecList;
		/// <summary>
		/// Kept in step with m_errorCodeToSpecTbl: Initialize rebuilds both together, and
		/// AddErrorCodeSpecListTsvImage extends both together.
		/// </summary>
		private Dictionary<ErrorCode.StatusCode, string>  m_errorCodeToTextIdTbl;
		private Dictionary<ErrorCode.StatusCode, ErrorCodeSpec> m_errorCodeToSpecTbl;

		// ダイアログ種別からダイアログキャプションテキストIDへの変換に使う
		private readonly Dictionary<ErrorCode.DialogType, string> m_dialogTypeToTextIdTbl
			= new Dictionary<ErrorCode.DialogType, string>(){
			{ ErrorCode.DialogType.NONE,                   TextId.NONE_ERROR_CAPTION },
			{ ErrorCode.DialogType.COMMON,                 TextId.COMMON_ERROR_CAPTION },
			{ ErrorCode.DialogType.FUNCTION_CAUTION,       TextId.FUNC_CAUTION_CAPTION },
			{ ErrorCode.DialogType.FUNCTION_ERROR,         TextId.FUNC_ERROR_CAPTION },
			{ ErrorCode.DialogType.FUNCTION_WARNING,       TextId.FUNC_WARNING_CAPTION },
			{ ErrorCode.DialogType.PERMISSION_CAUTION,     TextId.PERMISSION_CAUTION_CAPTION }
			};

		// コンストラクタ ・・・ インスタンス作成直後、 Initialize メソッドを呼んで初期化する.
		public ErrorCodeManager()
		{
			// Leaves m_errorCodeSpecList null; the tables start empty, so
			// AddErrorCodeSpecListTsvImage can fill them without a call to Initialize.
			m_errorCodeToSpecTbl = new Dictionary<ErrorCode.StatusCode, ErrorCodeSpec>();
			m_errorCodeToTextIdTbl = new Dictionary<ErrorCode.StatusCode, string>();
		}

		// コンストラクタ ・・・ あらかじめ初期化された ErrorCodeSpecListオブジェクトを渡す
		public ErrorCodeManager(ErrorCodeSpecList errorCodeSpecList)
		{
			this.Initialize(errorCodeSpecList);
		}

		// コンストラクタ ・・・ TSV文字列から、自身を初期化する
		public ErrorCodeManager(string tsvImage)
		{
			ErrorCodeSpecList specList = ErrorCodeManager.CreateFromMasterDataTsvImage(tsvImage);

			if (specList != null)
			{
				this.Initialize(specList);
			}
		}

		public void AddErrorCodeSpecListTsvImage(string tsvImage)
		{
			ErrorCodeSpecList specList = ErrorCodeManager.CreateFromMasterDataTsvImage(tsvImage);

			if (specList != null)
			{
				// 既に登録済みのコードは上書きしない
				foreach (var spec in specList.list)
				{
					// The earliest registration wins: codes already loaded are skipped, and so are
					// repeats later in the same added list. m_errorCodeSpecList is not extended,
					// so it still holds only the list given to Initialize.
					if (m_errorCodeToSpecTbl.ContainsKey((ErrorCode.StatusCode)spec.StatusId))
					{
						continue;
					}

					// 登録されていない場合のみ追加
					m_errorCodeToSpecTbl[(ErrorCode.StatusCode)spec.StatusId] = spec;
					m_errorCodeToTextIdTbl[(ErrorCode.StatusCode)spec.StatusId] = spec.TextId;
				}
			}
		}

		// 内部メンバ初期化
		// ・・・ ErrorCodeSpecListインスタンスを引数に取る.
		public void Initialize(ErrorCodeSpecList errorCodeSpecList)
		{
			m_errorCodeSpecList = errorCodeSpecList;
			m_errorCodeToSpecTbl = new Dictionary<ErrorCode.StatusCode, ErrorCodeSpec>();
			m_errorCodeToTextIdTbl = new Dictionary<ErrorCode.StatusCode, string>();
			if (errorCodeSpecList != null)
			{
				foreach (ErrorCodeSpec spec in m_errorCodeSpecList.list)
				{
					// Here a repeated status ID in one list overwrites the earlier entry, so the
					// last row wins, unlike in AddErrorCodeSpecListTsvImage.
					m_errorCodeToSpecTbl[(ErrorCode.StatusCode)spec.StatusId] = spec;
					m_errorCodeToTextIdTbl[(ErrorCode.StatusCode)spec.StatusId] = spec.TextId;
				}
			}
		}

		// エラー表TSVファイルからインスタンスを作る
		public static ErrorCodeSpecList CreateFromMasterDataTsvImage(string tsvImage)
		{
			AppSpreadSheet sheet = new AppSpreadSheet();
			sheet.LoadFromTsvImage(tsvImage);

			// Columns are found by their header names, so the column order in the TSV does not
			// matter.
			int statusIdIndex    = sheet.GetColumnIndexFromColumnName("ステータスID");
			int textIdIndex      = sheet.GetColumnIndexFromColumnName("テキストID");
			int dialogIndex      = sheet.GetColumnIndexFromColumnName("ダイアログ種別");
			int specificIndex    = sheet.GetColumnIndexFromColumnName("専用操作");

			ErrorCodeSpecList errorCodeSpecList = ScriptableObject.CreateInstance<ErrorCodeSpecList>();

			// 0行目のみ除外
			for (int row = 1; row < sheet.RowCount; row++)
			{
				// Rows with fewer cells than the sheet's column count are dropped whole.
				if (sheet.GetColumnCount(row) < sheet.ColumnCount)
				{
					continue;
				}

				ErrorCodeSpec spec = new ErrorCodeSpec();

				// A cell that does not parse leaves the field at 0, because int.TryParse writes 0
				// on failure; a row with an unreadable status ID is still added under code 0.
				int.TryParse(sheet.GetCell(row, statusIdIndex)   , out spec.StatusId);
				spec.TextId =        sheet.GetCell(row, textIdIndex);
				int.TryParse(sheet.GetCell(row, dialogIndex)     , out spec.Dialog);
				int.TryParse(sheet.GetCell(row, specificIndex)   , out spec.SpecificOperation);

				errorCodeSpecList.list.Add(spec);
			}

			return errorCodeSpecList;
		}


		// ステータスコードからエラーテキストを受け取ってメッセージ補正を行う
		// ・・・ エラーテキストが見つからなかった場合、 string.Empty　を返す.
		public string GetErrorMessage(ErrorCode.StatusCode errorCode)
		{
			string message = string.Empty;

			// サーバー指定のコードをエラーメッセージに適合させる
			string statusCodeString = ((int)errorCode).ToString();
			// The code's decimal form, for example 404 as "404", fills the ERROR_CODE wildcard in
			// whichever text is chosen.
			Dictionary<TextWildCard, string> dic = new Dictionary<TextWildCard, string>();
			dic[TextWildCard.ERROR_CODE] = statusCodeString;

			// (例)新しいエラーコードがサーバー側から返ってきたがクライアント表にエラーコード情報が登録されていない場合念のため処理いれとく。
			if (m_errorCodeToTextIdTbl.ContainsKey(errorCode))
			{
				// テキストIDを検索し、テキストIDからエラーテキストを探す
				string textId = m_errorCodeToTextIdTbl[errorCode];
				// A registered code whose text ID is null gives string.Empty; an unregistered code
				// instead gives the generic server-error text with the code filled in.
				if (textId != null)
					message = TextManager.Instance.GetText(textId, dic);
			}
			else
			{
				message = TextManager.Instance.GetText(TextId.ERROR_SERVER_WITH_CODE, dic);
			}

			return message;
		}
		// ・・・ クライアント内部エラー型
		public string GetErrorMessage(ClientInnerErrorCode.StatusCode errorCode)
		{
			return GetErrorMessage((ErrorCode.StatusCode)errorCode);
		}

		// ステータスコードからダイアログのキャプションに表示するテキストを受け取る
		// ・・・ エラーテキストが見つからなかった場合、 string.Empty　を返す.
		public string GetErrorDialogCaption( ErrorCode.StatusCode errorCode)
		{
			string caption = string.Empty;

			// An unregistered code yields DialogType.NONE and so the NONE caption, so the caption
			// is empty only when a spec's dialog number matches none of the six table keys.
			ErrorCode.DialogType dialogType = this.GetDialogType(errorCode);
			if (m_dialogTypeToTextIdTbl.ContainsKey(dialogType))
			{
				string textId = m_dialogTypeToTextIdTbl[dialogType];
				caption = TextManager.Instance.GetText(textId);
			}

			return caption;
		}
		// ・・・ クライアント内部エラー型
		public string GetErrorDialogCaption(ClientInnerErrorCode.StatusCode errorCode)
		{
			return GetErrorDialogCaption((ErrorCode.StatusCode)errorCode);
		}
		
		// ステータスコードからエラー仕様定義を受け取る
		public ErrorCodeSpec GetErrorCodeSpec( ErrorCode.StatusCode errorCode)
		{
			ErrorCodeSpec spec = null;

			if (m_errorCodeToSpecTbl.ContainsKey(errorCode))
			{
				spec = m_errorCodeToSpecTbl[errorCode];
			}

			return spec;
		}
		// ・・・ クライアント内部エラー型
		public ErrorCodeSpec GetErrorCodeSpec(ClientInnerErrorCode.StatusCode errorCode)
		{
			return GetErrorCodeSpec((ErrorCode.StatusCode)errorCode);
		}

		// ステータスコードから専用操作を受け取る
		// ・・・ 専用操作が見つからなかった場合、 ERROR_CODE_SPEC_SPECIFIC_NONE　を返す.
		public ErrorCode.SpecificOperation GetSpecificOperaion(ErrorCode.StatusCode errorCode)
		{
			// This default is returned only for unregistered codes; a registered row returns its
			// stored number cast to the enum, which is 0 when its cell did not parse.
			ErrorCode.SpecificOperation result = ErrorCode.SpecificOperation.ERROR_CODE_SPEC_SPECIFIC_NONE;

			ErrorCodeSpec spec = this.GetErrorCodeSpec(errorCode);
			if (spec != null)
			{
				result = (ErrorCode.SpecificOperation)spec.SpecificOperation;
			}

			return result;
		}
		// ・・・ クライアント内部エラー型
		public ErrorCode.SpecificOperation GetSpecificOperaion(ClientInnerErrorCode.StatusCode errorCode)
		{
			return GetSpecificOperaion((ErrorCode.StatusCode)errorCode);
		}

		// ステータスコードからダイアログ種別を受け取る
		// ・・・ ダイアログ種別が見つからなかった場合、 NONE　を返す.
		public ErrorCode.DialogType GetDialogType(ErrorCode.StatusCode errorCode)
		{
			ErrorCode.DialogType result = ErrorCode.DialogType.NONE;

			ErrorCodeSpec spec = this.GetErrorCodeSpec(errorCode);
			if (spec != null)
			{
				result = (ErrorCode.DialogType)spec.Dialog;
			}

			return result;
		}
		// ・・・ クライアント内部エラー型
		public ErrorCode.DialogType GetDialogType(ClientInnerErrorCode.StatusCode errorCode)
		{
			return GetDialogType((ErrorCode.StatusCode)errorCode);
		}
	}
}
