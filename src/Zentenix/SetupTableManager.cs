using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// 試合シーンのエリア別セットアップ（ベンチ等の配置）を読み込む。
	/// Each area's setup is a level named after the area (e.g. BaseballBench1) that is added to the
	/// running stadium scene; as in the engine the load completes on the next frame, so callers wait
	/// one frame before using what it places.
	/// </summary>
	public class SetupTableManager
	{
		static SetupTableManager instance;

		public static SetupTableManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SetupTableManager();
				}
				return instance;
			}
		}

		public void LoadArea(ConstBaseballScene.Area area)
		{
			Application.LoadLevelAdditive(area.ToString());
		}
	}
}
