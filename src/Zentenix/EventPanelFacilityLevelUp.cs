/*
 * Shows the club facility's illustration at its current level. Action takes a boxed facility ID,
 * looks up the facility's level, gets the matching prefab from the town drawing worker, and puts a
 * fresh copy into each holder, centred on the holder and matched to its layer and depth.
 */
using UnityEngine;
using Zentenix.ProtocolService.Param;
using System.Collections.Generic;

namespace Zentenix
{
	public class EventPanelFacilityLevelUp : EventPanel
	{
		/// <summary>
		/// 施設イラストの設置先
		/// </summary>
		public List<GameObject> FacilityImageHolders;
		
		public override void Action(object obj)
		{
			base.Action (obj);
			
			int facilityId = (int)obj;
			
			// The dictionary indexer throws if the facility ID has no entry.
			FacilityInfo info = ApplicationModel.Instance.ballClubFacilityInfoDictonary [facilityId];
			TownDrawSceneWorker worker = SceneManager.FindWorker<TownDrawSceneWorker>();
			GameObject prefab = worker.buildingPrefabManager.GetPrefab(facilityId, info.level);
			
			// 施設イラストの表示
			foreach (GameObject facilityImageHolder in FacilityImageHolders) {
				// 設置先の既存イラストを破棄する
				facilityImageHolder.DestroyChildren();
				
				// プレハブを生成して設置する
				GameObject go = NGUITools.AddChild(facilityImageHolder, prefab);
				NGUITools.SetChildLayer(go.transform, facilityImageHolder.layer);
				// 設置先の深度に合わせる
				UIWidget parentMat = facilityImageHolder.GetComponent<UIWidget>();
				go.AdjustDepth(parentMat.depth);
				Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(go.transform);
				// Moving by the negative of the bounds centre puts the illustration's visual
				// centre on the holder's origin: with a centre of (10, -4), localPosition becomes
				// (-10, 4, 0).
				go.transform.localPosition = new Vector3(-bounds.center.x, -bounds.center.y, 0);
			}
		}
		
		public class ActionParam
		{
			public int Type;
			public int Level;
		}
	}
}
