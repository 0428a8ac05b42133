using System;
using System.Collections;
using System.Reflection;

namespace Zentenix.ProtocolService
{
	/// <summary>
	/// Base of every server API service: the request sent, the response received and the state
	/// ProtocolManager leaves on it (result code, error message, success and done flags).
	/// </summary>
	public abstract class ProtocolServiceBase
	{
		/// <summary>
		/// Error codes set in resultCode by ProtocolManager when no response from the server could be
		/// read; they are the client's inner error codes (Define.ClientInnerErrorCode.StatusCode) the
		/// retry dialog and the error texts know. ERROR_WWW is the base of a range: ERROR_WWW + HTTP
		/// status, below ERROR_WWW + 10000.
		/// </summary>
		public enum ErrorCode
		{
			ERROR_INTERNET_UNREACHABLE_PRIOR_REQUEST = (int)Define.ClientInnerErrorCode.StatusCode.EInnerApiNotReachable,
			ERROR_CONNECTION_TIMEOUT = (int)Define.ClientInnerErrorCode.StatusCode.EInnerApiTimeout,
			ERROR_WWW_INSTANCE_DROP = (int)Define.ClientInnerErrorCode.StatusCode.EInnerApiFailedUnityEngine,
			ERROR_EMPTY_REPLY_FROM_SERVER = (int)Define.ClientInnerErrorCode.StatusCode.EInnerApiResponseEmpty,
			ERROR_MSGPACK_RESPONSE_CONVERT_TO_NON_COMPRESSED = (int)Define.ClientInnerErrorCode.StatusCode.EInnerApiResponseFailedDecrypt,
			ERROR_MSGPACK_RESPONSE_CONVERT_TO_OBJECT = (int)Define.ClientInnerErrorCode.StatusCode.EInnerApiResponseWrongMsgpack,
			ERROR_MSGPACK_REQUEST_PACK = (int)Define.ClientInnerErrorCode.StatusCode.EInnerApiRequestFailedEncrypt,
			ERROR_ZLIB_UNCOMPRESS = (int)Define.ClientInnerErrorCode.StatusCode.EInnerApiZlibException,
			ERROR_WWW = (int)Define.ClientInnerErrorCode.StatusCode.EInnerApiHttpStatus,
		}

		public delegate void OnReceiveResponse(ProtocolServiceBase service);

		/// <summary>Raised when the request ended with a result code counted as OK.</summary>
		public event OnReceiveResponse onReceiveResponse;

		/// <summary>Raised when the request failed (transport, unpack or a result code not OK).</summary>
		public event OnReceiveResponse onReceiveResponseError;

		/// <summary>API path below the host, "api/Name/".</summary>
		public abstract string url { get; }

		public abstract ProtocolRequest requestObject { get; }

		public abstract ProtocolResponse responseObject { get; set; }

		/// <summary>result of the response, or one of ErrorCode when none was read.</summary>
		public int resultCode { get; set; }

		public string errorMessage { get; set; }

		public bool isSuccess { get; set; }

		/// <summary>Set by ProtocolManager when the request has ended, after the handlers ran.</summary>
		public bool isDone { get; set; }

		/// <summary>Set by a handler that still has work to finish; CoWait keeps waiting while it is set.</summary>
		public bool isHold { get; set; }

		/// <summary>
		/// The status the service's response carries in its "status" field; the result code when the
		/// response has no such field.
		/// </summary>
		public ProtocolStatusCode statusCode
		{
			get
			{
				object response = responseObject;
				if (response != null)
				{
					FieldInfo statusField = response.GetType().GetField("status");
					if (statusField != null && statusField.FieldType == typeof(int))
					{
						return (ProtocolStatusCode)(int)statusField.GetValue(response);
					}
				}
				return (ProtocolStatusCode)resultCode;
			}
		}

		public void ReceiveResponse()
		{
			if (onReceiveResponse != null)
			{
				onReceiveResponse(this);
			}
		}

		public void ReceiveResponseError()
		{
			if (onReceiveResponseError != null)
			{
				onReceiveResponseError(this);
			}
		}

		public bool IsExistReceiveResponseError()
		{
			return onReceiveResponseError != null;
		}

		public int ReceiveResponseErrorCount()
		{
			return onReceiveResponseError == null ? 0 : onReceiveResponseError.GetInvocationList().Length;
		}

		/// <summary>Waits until the request has ended and no handler holds the service.</summary>
		public IEnumerator CoWait()
		{
			while (!isDone || isHold)
			{
				yield return null;
			}
		}
	}
}
