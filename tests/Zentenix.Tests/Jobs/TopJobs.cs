// Job test (issue 14) for job 3: the main menu (Top) opening after login: TopSceneWorker asks for the user status
// (UpdateUserStatus) before it shows the hometown, applies the answer to ApplicationModel, then sets itself up.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.Tests.Jobs
{
	public class TopJob
	{
		[Fact]
		public void OpensAfterApplyingTheUserStatusTheServerGives()
		{
			using (var game = new Game())
			{
				game.BootToTop();
				game.Server.SetAnswer("UpdateUserStatus", new UpdateUserStatus.Response
				{
					status = 0, userInfo = new UserInfo(), teamInfo = new TeamInfo { teamName = "Harbor Gulls", magnification = 1, pennantDay = 9 },
					pointInfo = new PointInfo(), mapInfo = new List<MapInfo>(), roadInfo = new List<RoadInfo>(), facilityInfo = new List<FacilityInfo>(),
					taskInfo = new List<TaskInfo>(), effectInfo = new List<EffectInfo>(), eventGroupInfo = new List<EventGroup>(),
					scoutBonusInfo = new ScoutBonusInfo(), nextGameInfo = new NextGameInfo(), mainIconInfo = new MainIconInfo(), shopInfo = new ShopInfo(),
					updateBannerTime = "2026-12-13 12:00:00", monument = 1, scheduleUpdating = UpdateUserStatus.Response.SCHEDULEUPDATING_ON,
				});

				// The Top scene's root object with its worker (the level load creates nothing).
				var go = new GameObject("TopSceneWorker");
				go.SetActive(false);
				var worker = go.AddComponent<TopSceneWorker>();
				worker.Root = new GameObject("UI Root").AddComponent<UIRoot>();
				go.SetActive(true);

				// Top holds its opening until the hometown it adds is ready; the test stands in for that scene once
				// the status has been applied (the hometown's worker is job 4's).
				Assert.True(game.Run(() => MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamName == "Harbor Gulls"));
				Assert.False(worker.GetInitComplete());
				HomeTownSceneWorker.isHomeTownReady = true;
				try
				{
					Assert.True(game.Run(() => worker.GetInitComplete()));
				}
				finally
				{
					HomeTownSceneWorker.isHomeTownReady = false;
				}
				// The status is asked with the fortune reset and the flexible secretary skipped.
				var sent = game.Server.Received("UpdateUserStatus")[0];
				Assert.Equal(0L, Convert.ToInt64(sent["lotteryState"]));
				Assert.Equal(1L, Convert.ToInt64(sent["isNotGetFlexibleSecretary"]));
				var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
				Assert.Equal("Harbor Gulls", model.teamInfo.teamName);
				Assert.Equal(9, model.teamInfo.pennantDay);
				Assert.Equal("2026-12-13 12:00:00", model.updateBannerTime);
				Assert.Equal(1, model.monumentStatus);
				Assert.True(model.scheduleUpdating);
			}
		}
	}
}
