/*
 * Holds the playback timings of one pitch: how long the batted ball flies, how long a fielder
 * takes to reach it, and one time per target base in an array indexed by base id. Per-base reads
 * and writes ignore ids outside the array. TotalPlayingSeconds sums the fielder and per-base
 * times, and GetDebugString prints the nonzero times in the order of an at-bat's throw list.
 */
using System.Text;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// 1球分の再生時間のデータです。球ごとに1インスタンスを作成して登録するのが理想的です。
	/// </summary>
	public class BaseballPlaytimeData
	{
		/// <summary>
		/// 各塁に向かってプレイしている時間。添字は塁ID。
		/// </summary>
		float[] targetBaseSeconds = new float[5];

		/// <summary>
		/// 打球が飛んでいる時間
		/// </summary>
		public float battedBallSeconds { get; set; }

		/// <summary>
		/// 野手が触球するまでに要した時間
		/// </summary>
		public float fielderReachSeconds { get; set; }

		public BaseballPlaytimeData ()
		{
			// Both construction and later reuse go through Clear, so every value starts at 0.
			Clear();
		}

		public void Clear(){
			battedBallSeconds = 0;
			fielderReachSeconds = 0;
			for (int i = 0; i < targetBaseSeconds.Length; i++) {
				targetBaseSeconds [i] = 0;
			}
		}

		/// <summary>
		/// ボールプレイ全体の再生時間を取ります。
		/// </summary>
		public float TotalPlayingSeconds{
			get {
				// battedBallSeconds is not part of the sum; for example, fielder 1.2 plus bases
				// 0.8 and 1.0 gives 3.0.
				float ans = fielderReachSeconds;
				for (int i = 0; i < targetBaseSeconds.Length; i++) {
					ans += targetBaseSeconds [i];
				}
				return ans;
			}
		}

		/// <summary>
		/// 特定の塁に向かって走る時間を取得します。
		/// </summary>
		/// <param name="targetBaseId">Target base identifier.</param>
		public float GetPlayingSeconds(ConstBaseballCommon.TargetBaseId targetBaseId){
			int baseId = (int)targetBaseId;
			// Ids outside 0 to 4 read as 0, and SetPlayingSeconds silently drops writes for them.
			if (0 <= baseId && baseId < targetBaseSeconds.Length) {
				return targetBaseSeconds [baseId];
			} else {
				return 0;
			}
		}

		/// <summary>
		/// プレイ時間を設定
		/// </summary>
		/// <param name="targetBaseId">Target base identifier.</param>
		/// <param name="seconds">Seconds.</param>
		public float SetPlayingSeconds(ConstBaseballCommon.TargetBaseId targetBaseId, float seconds){
			int baseId = (int)targetBaseId;
			if (0 <= baseId && baseId < targetBaseSeconds.Length) {
				targetBaseSeconds [baseId] = seconds;
			}
			return default(float);
		}

		public string GetDebugString(BaseballSceneAtBatData atbatData){
			StringBuilder sb = new StringBuilder ();
			if (battedBallSeconds > 0) {
				sb.AppendFormat ("Batted[ {0} ]", battedBallSeconds);
			}
			// Times appear in throw-list order, once per throw, so a base thrown to twice is
			// printed twice.
			foreach(BaseballSceneFielderThrowingInfoRawData info in atbatData.fielderThrowingInfoList){
				if (info.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Invalid) {
					// 無効なデータに関しては記載しない。
				} else {
					int index = (int)info.m_targetBaseId;
					if (this.targetBaseSeconds [index] > 0) {
						// 0のデータに関しては表示しない。
						sb.AppendFormat (" -> {0}[ {1} ]", info.m_targetBaseId, targetBaseSeconds [index]);
					}
				}
			}
			return sb.ToString();
		}
	}
}
