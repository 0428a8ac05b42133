/*
 * Keeps server responses for games in memory: scoreboards, inning records, scene data, raw scene
 * bytes and NPC flags for several match kinds. Each Dictionary is keyed by a long, and each
 * MultipleDictionary by a long together with an int. The class only stores them: callers add and
 * read entries through the public fields directly, and ClearCache drops most of them at once.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class GameScoreCache
	{
		public Dictionary<long, GetScoreboardInfo.Response> ScoreBoardCache = new Dictionary<long, GetScoreboardInfo.Response>();
		public MultipleDictionary<long, int, GetFirstLastResults.Response> FirstLastResultCache = new MultipleDictionary<long, int, GetFirstLastResults.Response>();
		public Dictionary<long, GetBaseballSceneInfo.Response> BaseballSceneCache = new Dictionary<long, GetBaseballSceneInfo.Response>();
		public Dictionary<long, GetExciteMatchScoreboard.Response> ExciteMatchScoreBoardCache = new Dictionary<long, GetExciteMatchScoreboard.Response>();
		public MultipleDictionary<long, int, GetExciteMatchRecord.Response> ExciteMatchRecordCache = new MultipleDictionary<long, int, GetExciteMatchRecord.Response>();
		public MultipleDictionary<long, int, GetExciteMatchSeriesRecord.Response> DreamMatchRecordCache = new MultipleDictionary<long, int, GetExciteMatchSeriesRecord.Response>();
		public Dictionary<long, GetExciteMatchSceneData.Response> ExciteMatchSceneDataCache = new Dictionary<long, GetExciteMatchSceneData.Response>();
		public Dictionary<long, GetGvgScoreboard.Response> GvgScoreBoardCache = new Dictionary<long, GetGvgScoreboard.Response>();
		public MultipleDictionary<long, int, GetGvgGameRecord.Response> GvgRecordCache = new MultipleDictionary<long, int, GetGvgGameRecord.Response>();
		public Dictionary<long, GetGvgGameSceneData.Response> GvgSceneDataCache = new Dictionary<long, GetGvgGameSceneData.Response>();
		public Dictionary<long, List<bool>> ExciteNpcCache = new Dictionary<long, List<bool>>();
		public Dictionary<long, byte[]> ExciteSceneBinary = new Dictionary<long, byte[]>();
		public Dictionary<long, byte[]> GvgSceneBinary = new Dictionary<long, byte[]>();
		public Dictionary<long, GetTournamentScoreboard.Response> TournamentScoreBoardCache = new Dictionary<long, GetTournamentScoreboard.Response>();
		public MultipleDictionary<long, int, GetTournamentRecord.Response> TournamentRecordCache = new MultipleDictionary<long, int, GetTournamentRecord.Response>();
		public Dictionary<long, GetTournamentSceneData.Response> TournamentSceneDataCache = new Dictionary<long, GetTournamentSceneData.Response>();
		/// <summary>
		/// A plain list, so adding the same id twice stores it twice, and Contains scans every
		/// entry.
		/// </summary>
		public List<long> ConfirmedExciteMatchGameList = new List<long>();

		void Start () {
		
		}
	
		void Update () {
		
		}

		/// <summary>
		/// Empties twelve of the seventeen collections. ExciteMatchRecordCache,
		/// DreamMatchRecordCache and the three Tournament caches keep their entries through this
		/// call.
		/// </summary>
		public void ClearCache()
		{
			ScoreBoardCache.Clear();
			FirstLastResultCache.Clear();
			BaseballSceneCache.Clear();
			ExciteMatchScoreBoardCache.Clear();
			ExciteMatchSceneDataCache.Clear();
			ConfirmedExciteMatchGameList.Clear();
			GvgScoreBoardCache.Clear();
			GvgRecordCache.Clear();
			GvgSceneDataCache.Clear();
			ExciteNpcCache.Clear();
			ExciteSceneBinary.Clear();
			GvgSceneBinary.Clear();
		}
	}
}
