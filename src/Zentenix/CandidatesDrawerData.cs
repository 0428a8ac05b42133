/*
 * Holds a player record and builds its extended wrapper on first read. Assigning a new record
 * drops the cached wrapper, so the next read rebuilds it.
 */
namespace Zentenix
{
	[System.Serializable]
	public class CandidatesDrawerData
	{
		Zentenix.ProtocolService.Param.OriginalPlayerInfo _opInfo;
		OriginalPlayerInfoEx _playerInfoEx;
		
		public Zentenix.ProtocolService.Param.OriginalPlayerInfo opInfo{
			get{
				return _opInfo;
			}
			set{
				_opInfo = value;
				_playerInfoEx = null;
			}
		}

		public OriginalPlayerInfoEx playerInfoEx{
			get{
				if(_playerInfoEx == null){
					_playerInfoEx = new OriginalPlayerInfoEx(opInfo);
				}
				return _playerInfoEx;
			}
		}
	}
}
