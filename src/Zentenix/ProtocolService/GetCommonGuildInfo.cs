/*
 * Loads guild-wide limits and banners from api/GetCommonGuildInfo/ without request parameters.
 * These are the member cap, the input-length caps for messages, profile, name and join requests,
 * and two banner entries.
 */
using System;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetCommonGuildInfo:ProtocolServiceBase
	{
		public GetCommonGuildInfo.Request request = new GetCommonGuildInfo.Request ();
		public GetCommonGuildInfo.Response response = new GetCommonGuildInfo.Response ();

		public override string url { get { return "api/GetCommonGuildInfo/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject {
			get {
				return response;
			}
			set {
				// The as cast stores null for a mismatched response type.
				response = (value as GetCommonGuildInfo.Response);
			}
		}

        [Serializable]
		public class Request : ProtocolRequest
		{
		}

        [Serializable]
		public class Response:ProtocolResponse
		{
			//シリアライズ対象
			public Int32 status;			//!< ステータス
			/// <summary>
			/// Every limit here reads 0 until a server response replaces the initial empty object.
			/// </summary>
			public Int32 maxMember;		    //!< 最大所属ユーザ数
			public Int32 maxCommentLength;  //!< 新規メッセージ最大入力文字数
			public Int32 maxGuildProfileLength;           //!< ギルド紹介最大入力文字数
			public Int32 maxGuildNameLength;              //!< ギルド名最大入力文字数
			public Int32 maxJoinGuildCommentLength;       //!< 加入申請メッセージ最大入力文字数
			public Param.BannerInfo guildIntroBanner;          //!< ギルド紹介ダイアログ下部バナー
			public Param.BannerInfo guildInfoBanner;           //!< ギルド情報ダイアログ下部バナー
		}
	}
}
