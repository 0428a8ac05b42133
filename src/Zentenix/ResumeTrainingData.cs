/*
 * Pairs development info, whose derived info is cached until opdevInfo is reassigned, with the
 * response from resuming training.
 */
using System;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	[Serializable]
	public class ResumeTrainingData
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
				if(_playerInfoEx == null) _playerInfoEx = new OriginalPlayerInfoEx(opdevInfo.playerInfo);
				return _playerInfoEx;
			}
		}
		/// <summary>
		/// Kept as given; setting opdevInfo does not clear it.
		/// </summary>
		public ResumeOriginalPlayerTraining.Response resumeResponse;
		
		
	}
	
}
