/*
 * Fills one row of a fan club schedule with up to three game items that share a start time.
 * ScheduleListSet clears the earlier children, writes the first result's date and time to the two
 * labels, then creates one prefab per result at a fixed x offset. It keeps each item's component
 * in valueList, which CheckUnkownGame later scans.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix{
	public class FanClubScheduleListManager : MonoBehaviourExtends
	{
		public GameObject Prefab;
		public GameObject PrefabArea;
		public GameObject NextGame;
		public UILabel DayLabel;
		public UILabel TimeLabel;
		/// <summary>
		/// X positions by 1-based slot: slots 1, 2 and 3 sit at -136, 40 and 216, so a row holds at
		/// most three items and a fourth entry has no key.
		/// </summary>
		private readonly Dictionary<int, int> ItemPosition = new Dictionary<int, int>()
		{
			{1, -136},
			{2, 40},
			{3, 216}
		};
		private List<FanClubScheduleValues> valueList = new List<FanClubScheduleValues>();
		
		public void ScheduleListSet(List<GameResult> list, long myTeamId)
		{
			var i = 1;
			for (int n = PrefabArea.transform.childCount, m = 0; m < n; m++)
			{
				var t = PrefabArea.transform.GetChild(m);
				Destroy(t.gameObject);
			}
			
			// The caller must pass a non-empty list; only the first entry's schedule is shown.
			var datetime = list[0].schedule;
			const string format = "MM/dd HH:mm";
			var dateTime = DateTime.ParseExact(datetime, format, System.Globalization.CultureInfo.InvariantCulture);
			
			// Two-letter specifiers keep leading zeros; "04/12 18:00" gives "04/12" and
			// "18:00".
			var setDateTime = dateTime.ToString("MM/dd");
			DayLabel.text = setDateTime;
			var setTime = dateTime.ToString("HH:mm");
			TimeLabel.text = setTime;
			valueList = new List<FanClubScheduleValues>();
			
			foreach(var data in list){
				var scheduleValues = NGUITools.AddChild(PrefabArea, Prefab);
				scheduleValues.transform.localPosition = new Vector3((float)ItemPosition[i], 0.0f);
				scheduleValues.GetComponent<FanClubScheduleValues>().ScheduleValueSet(data, myTeamId);
				valueList.Add(scheduleValues.GetComponent<FanClubScheduleValues>());
				i++;
			}
		}

		/// <summary>
		/// Returns true at the first item whose gameId is 0; an empty valueList gives false.
		/// </summary>
		public bool CheckUnkownGame()
		{
			//gameIdを持っていない == 未定の試合が含まれている
			foreach (var value in valueList)
			{
				if (value.gameId == 0)
				{
					return true;
				}
			}
            return false;
		}
	}
}
