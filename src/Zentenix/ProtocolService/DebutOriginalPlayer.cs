/*
 * Wraps the api/DebutOriginalPlayer/ call: the caller fills one Request with an original player id
 * and a set of int ratings, requestObject exposes it, and the reply's status comes back through
 * responseObject.
 */
using System;

namespace Zentenix.ProtocolService
{
	public class DebutOriginalPlayer : ProtocolServiceBase
	{
		public DebutOriginalPlayer.Request request = new DebutOriginalPlayer.Request();
		public DebutOriginalPlayer.Response response = new DebutOriginalPlayer.Response();

		public override string url
		{
			get
			{
				return "api/DebutOriginalPlayer/";
			}
		}
		public override ProtocolRequest requestObject
		{
			get
			{
				return this.request;
			}
		}
		public override ProtocolResponse responseObject
		{
			set
			{
				this.response = (value as DebutOriginalPlayer.Response);
			}
			get
			{
				return this.response;
			}
		}
		[Serializable]
		public class Request : ProtocolRequest
		{
			/// <summary>
			/// This is a long, unlike the int ratings below, and each int field defaults to 0 when
			/// the caller leaves it unset, so the request then carries 0 for it.
			/// </summary>
			public long originalPlayerId;
			public int niceHit;
			public int longHit;
			public int running;
			public int bunt;
			public int defense;
			public int battingOrderTopProper;
			public int cleanupProper;
			public int battingOrderBottomProper;
			public int ballSpeed;
			public int ballPower;
			public int physical;
			public int breakingBall;
			public int ballControl;
			public int pitcherProper;
			public int middleProper;
			public int setupperProper;
			public int closerProper;
			public int emotional;
		}
		[Serializable]
		public class Response : ProtocolResponse
		{
			public int status;
		}
	}
}
