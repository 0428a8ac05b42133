/*
 * Holds development info with the same cached-derived-info pattern, plus a birth date formatter.
 */
using System;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	[Serializable]
	public class ProfileData
	{
		/// <summary>
		/// Example: (4, 1) gives "4月1日"; no range check is made.
		/// </summary>
		public static string GetBirthDateString(int month, int day)
		{
			return month+"月"+day+"日";
		}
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
				if(_playerInfoEx == null) _playerInfoEx = new OriginalPlayerInfoEx(opdevInfo.playerInfo);
				return _playerInfoEx;
			}
		}
	}
}
