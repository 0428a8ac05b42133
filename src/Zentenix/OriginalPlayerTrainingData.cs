/*
 * Holds the normal and special training card lists and the player in development. It builds an
 * extended player wrapper from that player's record on first read, and assigning a new development
 * record clears the cached wrapper.
 */
using System.Collections.Generic;
using Zentenix.Define.Player;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	// 他にオリジナルプレーヤーに関わるデータ
	
	[System.Serializable]
	public class OriginalPlayerTrainingData
	{
		/// <summary>
		/// 通常のトレーニングカードリスト
		/// </summary>
		public List<TrainingCardDrawerData> normalCardList;

		/// <summary>
		/// スペシャルトレーニングカードリスト
		/// </summary>
		public List<TrainingCardDrawerData> specialCardList;
		
		// Localに保持データ
        OriginalPlayerDevelopmentInfo _opdevInfo;
		OriginalPlayerInfoEx _playerInfoEx;
		
		public OriginalPlayerDevelopmentInfo opdevInfo{
			get{
				return _opdevInfo;
			}
			set{
				_opdevInfo = value;
				_playerInfoEx = null;
			}
		}

		public OriginalPlayerInfoEx playerInfoEx{
			get{
				if(_playerInfoEx == null){
					// Reads opdevInfo.playerInfo, so opdevInfo must be set before the first read.
					_playerInfoEx = new OriginalPlayerInfoEx(opdevInfo.playerInfo);
				}
				return _playerInfoEx;
			}
		}
	}
}
