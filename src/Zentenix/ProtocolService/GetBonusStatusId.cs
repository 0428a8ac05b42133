/*
 * Describes the GetBonusStatusId exchange: an empty request sent to the api/GetBonusStatusId/ path
 * and a response with a status and a bonus ID. The base class reaches both objects through the
 * requestObject and responseObject overrides.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix.ProtocolService
{
	public class GetBonusStatusId : ProtocolServiceBase
	{
		/// <summary>
		/// Created along with the instance, so requestObject returns a usable object even before a
		/// caller touches it.
		/// </summary>
		public GetBonusStatusId.Request request = new GetBonusStatusId.Request();
		public GetBonusStatusId.Response response = new GetBonusStatusId.Response();

		public override string url { get { return "api/GetBonusStatusId/"; } }
		public override ProtocolRequest requestObject { get { return request; } }
		public override ProtocolResponse responseObject
		{
			get
			{
				return response;
			}
			set
			{
				// The cast uses as, so a response of any other type leaves this field null instead
				// of throwing.
				response = (value as GetBonusStatusId.Response);
			}
		}

		[Serializable]
		public class Request : ProtocolRequest
		{
		}

		[Serializable]
		public class Response : ProtocolResponse
		{
			//シリアライズ対象
			public Int32 status;                                       //!< ステータス(0の場合、ダイアログ未オープン。)
			public Int32 bonusId;                                      //!< ボーナスID
		}
	}
}
