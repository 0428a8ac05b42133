/*
 * Wraps raw development info and builds an OriginalPlayerInfoEx from its playerInfo on first read.
 * Setting opdevInfo drops the cached value, so the next read rebuilds it from the new data.
 */
using System;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	[Serializable]
	public class PlayerTopDrawerData
	{
		//各種API などから受け取った生情報
		private OriginalPlayerDevelopmentInfo _opdevInfo;
		public OriginalPlayerDevelopmentInfo opdevInfo
		{
			get { return _opdevInfo; }
			set { _opdevInfo = value; _playerInfoEx = null;}
		}
		//算出した情報など
		private OriginalPlayerInfoEx _playerInfoEx;
		public OriginalPlayerInfoEx playerInfoEx
		{
			get
			{
				// Throws if opdevInfo was never set.
				if(_playerInfoEx == null) _playerInfoEx = new OriginalPlayerInfoEx(opdevInfo.playerInfo);
				return _playerInfoEx;
			}
		}
		public int index = 1;
	}
}
