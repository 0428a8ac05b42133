// Tests of special training, fan club, present box, quests, a study abroad league's detail, the team colour picker,
// excite match, friends and tournament, each through its own scene worker, service and handler.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using Zentenix.Tests.Rules;

namespace Zentenix.Tests.Jobs
{
	static class Session
	{
		/// <summary>
		/// The program's boot to Top (title, login, master data). A test that needs its own team gives the server's
		/// LoginService answer first.
		/// </summary>
		public static void Login(Game game, TeamInfo team = null)
		{
			if (team != null)
			{
				game.Server.SetAnswer("LoginService", LoginAnswer(new UserInfo(), team, new PointInfo()));
			}
			game.BootToTop();
		}

		/// <summary>A LoginService answer for this owner, team and points, its other parts empty.</summary>
		public static LoginService.Response LoginAnswer(UserInfo user, TeamInfo team, PointInfo points)
		{
			return new LoginService.Response
			{
				userInfo = user,
				teamInfo = team,
				pointInfo = points,
				tutorialInfo = new TutorialInfo(),
				mapInfo = new List<MapInfo>(),
				roadInfo = new List<RoadInfo>(),
				facilityInfo = new List<FacilityInfo>(),
				taskInfo = new List<TaskInfo>(),
				effectInfo = new List<EffectInfo>(),
				eventGroupInfo = new List<EventGroup>(),
				scoutBonusInfo = new ScoutBonusInfo(),
				nextGameInfo = new NextGameInfo(),
				mainIconInfo = new MainIconInfo(),
				shopInfo = new ShopInfo(),
				ownerLevelUpInfoList = new List<OwnerLevelUpInfo>(),
			};
		}

		/// <summary>
		/// Logs in, adds the scene as Top's button does, and creates the scene's root object with the job's worker,
		/// its serialized fields set before it wakes as a scene load would.
		/// </summary>
		public static T Open<T>(Game game, ScenePattern pattern, Action<T> fields = null, TeamInfo team = null, params object[] args) where T : SceneWorker
		{
			Login(game, team);
			SceneManager.AddScene(pattern, args);
			game.Run(() => false, 0.2);
			var go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			var worker = go.AddComponent<T>();
			if (fields != null)
			{
				fields(worker);
			}
			go.SetActive(true);
			return worker;
		}
	}

	public class SpecialTrainingJob
	{
		/// <summary>The scene's UI root with the two panels the worker builds its windows on.</summary>
		static void Scene(TrainingSceneWorker worker)
		{
			worker.Root = new GameObject("UI Root").AddComponent<UIRoot>();
			foreach (var name in new[] { "Panel_Set_Common_Special_Training", "Panel_Set_Secretary_Event" })
			{
				new GameObject(name).transform.parent = worker.Root.transform;
			}
		}

		[Theory]
		[InlineData(3)]
		[InlineData(0)]
		public void LoadsTheTrainingRoomAndOpensTheSettingOnlyWhenTheRoomHasALevel(int level)
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetTeamTrainingRoomInfo", new GetTeamTrainingRoomInfo.Response { status = 0, level = level, specialEncourageMax = 5, specialEncourageExecNum = 2 });
				game.Server.SetAnswer("GetTeamTrainingEffectInfo", new GetTeamTrainingEffectInfo.Response { status = 0, fielderEffectInfos = new List<FielderTrainingEffectInfo>(), pitcherEffectInfos = new List<PitcherTrainingEffectInfo>() });
				var worker = Session.Open<TrainingSceneWorker>(game, ScenePattern.Training_New, Scene);
				var log = Harness.Listen<TrainingCue>(Cue.Stream.Training);

				int expected = (int)(level > 0 ? TrainingCue.Id.OpenTrainingSetting : TrainingCue.Id.TrainingLvCautionPanelOpen);
				Assert.True(game.Run(() => log.First(expected) != null));
				Assert.Equal(level, worker.Training.roomInfo.level);
				Assert.Equal(5, worker.Training.roomInfo.specialEncourageMax);
				// A room without a level stops before the effect info: neither it nor the setting window follows.
				Assert.Equal(level > 0 ? 1 : 0, game.Server.Received("GetTeamTrainingEffectInfo").Count);
				Assert.Equal(level > 0, worker.Training.effectInfo != null);
				if (level == 0)
				{
					Assert.Null(log.First((int)TrainingCue.Id.OpenTrainingSetting));
				}
			}
		}

		[Fact]
		public void RegistersThePitchesAndReportsTheScoreTheServerGives()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetTeamTrainingRoomInfo", new GetTeamTrainingRoomInfo.Response { status = 0, level = 2 });
				var worker = Session.Open<TrainingSceneWorker>(game, ScenePattern.Training_New, Scene);
				var log = Harness.Listen<TrainingCue>(Cue.Stream.Training);
				Assert.True(game.Run(() => log.First((int)TrainingCue.Id.OpenTrainingSetting) != null));

				// The pitcher mini-game hands over the frame of each pitch; the score comes from the server.
				game.Server.SetAnswer("RegisterPitcherTrainingResult", new RegisterPitcherTrainingResult.Response { status = 0, score = 870, itemIds = new List<int> { 5 } });
				game.Server.SetAnswer("GetTeamTrainingRoomInfo", new GetTeamTrainingRoomInfo.Response { status = 0, level = 3 });
				MonoBehaviourSingleton<CueManager>.Instance.Post(new TrainingCue(Cue.Category.Data, TrainingCue.Id.PitcherTrainingRegist).With(new List<PitcherTrainingResult>
				{
					new PitcherTrainingResult { position = 1, index = 0, frameNum = 12 },
					new PitcherTrainingResult { position = 1, index = 1, frameNum = 30 },
				}));

				Assert.True(game.Run(() => log.First((int)TrainingCue.Id.PitcherTrainingResultEvent) != null));
				var result = (RegisterPitcherTrainingResult.Response)log.First((int)TrainingCue.Id.PitcherTrainingResultEvent).parameter;
				Assert.Equal(870, result.score);
				var sent = (System.Collections.IList)game.Server.Received("RegisterPitcherTrainingResult")[0]["results"];
				Assert.Equal(new long[] { 12, 30 }, new[] { Frame(sent[0]), Frame(sent[1]) });
				// The room is read again after the result, and the refreshed room replaces the old one.
				Assert.Equal(3, worker.Training.roomInfo.level);
				Assert.NotNull(log.First((int)TrainingCue.Id.MainPanelUpdate));
			}
		}

		static long Frame(object pitch)
		{
			return Convert.ToInt64(((System.Collections.IDictionary)pitch)["frameNum"]);
		}
	}

	public class PresentBoxJob
	{
		[Fact]
		public void ShowsTheFirstPageOfTheItemBox()
		{
			using (var game = new Game())
			{
				var box = new List<PresentBoxInfo>();
				for (long id = 1; id <= 23; id++)
				{
					box.Add(new PresentBoxInfo { presentId = id, presentType = 1, itemId = 100 + (int)id, presentCount = 1 });
				}
				game.Server.SetAnswer("GetPresentBoxInfo", new GetPresentBoxInfo.Response { status = 0, presentItemNum = 23, presentCardNum = 4, presentBox = box, presentItemPeriod = 30 });
				var worker = Session.Open<PresentSceneWorker>(game, ScenePattern.Present);

				Assert.True(game.Run(() => worker.Present != null && worker.Present.presentBoxInfo != null));
				// Items are cached whole and paged ten at a time on the client: 23 items, 3 pages, 23 + 4 in all.
				Assert.Equal(10, worker.Present.presentBoxInfo.Count);
				Assert.Equal(1, worker.Present.presentBoxInfo[0].presentId);
				Assert.Equal(3, worker.Present.maxPage);
				Assert.Equal(27, worker.Present.presentNum);
				Assert.Equal(30, worker.Present.presentItemPeriod);
				var sent = game.Server.Received("GetPresentBoxInfo")[0];
				Assert.Equal(1L, Convert.ToInt64(sent["firstView"]));
				Assert.Equal(990L, Convert.ToInt64(sent["viewCount"]));
			}
		}

		[Fact]
		public void ReceivesTheWholeScoutBoxInBatchesOfTheCardLimitAndMergesTheAnswers()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetPresentBoxInfo", new GetPresentBoxInfo.Response { status = 0, presentBox = new List<PresentBoxInfo>() });
				var worker = Session.Open<PresentSceneWorker>(game, ScenePattern.Present);
				var log = Harness.Listen<PresentCue>(Cue.Stream.Present);
				Assert.True(game.Run(() => log.First((int)PresentCue.Id.FirstUpdate) != null));

				// Each batch answers one hit player, one id over the possession limit and its points.
				game.Server.SetAnswer("RecievePresentBox", new RecievePresentBox.Response
				{
					status = 0,
					pointInfo = new PointInfo { ap = 1234 },
					hitInfo = new HitInfo { hitPlayerInfo = new List<HitPlayerInfo> { new HitPlayerInfo { isNew = true } }, hitManagerInfo = new List<HitManagerInfo>() },
					overPossesion = new List<long> { 99 },
				});
				// "Receive all" of the panel: 23 presents; with no master row the card limit is 10 a request.
				var presents = new List<PresentBoxInfo>();
				for (long id = 1; id <= 23; id++)
				{
					presents.Add(new PresentBoxInfo { presentId = id, presentType = (int)Zentenix.Define.CommonDefine.PresentType.Item });
				}
				worker.Present.SetRecievePresentBoxListCardAll(presents);
				MonoBehaviourSingleton<CueManager>.Instance.Post(new PresentCue(Cue.Category.Data, PresentCue.Id.PresentRecieve).With(new Zentenix.Present.PresentRecieveInfo
				{
					itemType = Zentenix.Define.CommonDefine.PresentBoxType.SCOUT,
					itemIds = presents.ConvertAll(p => p.presentId),
				}));

				Assert.True(game.Run(() => log.First((int)PresentCue.Id.PresentRecievePageAdjust) != null));
				var sent = game.Server.Received("RecievePresentBox").ConvertAll(r => ((System.Collections.IList)r["presentIds"]).Count);
				Assert.Equal(new[] { 10, 10, 3 }, sent);
				var result = (Zentenix.Present.PresentRecieveResponse)log.First((int)PresentCue.Id.PresentRecieveResult).parameter;
				Assert.Equal(3, result.response.hitInfo.hitPlayerInfo.Count);
				Assert.Equal(1234, result.response.pointInfo.ap);
				Assert.Equal(3, (int)log.First((int)PresentCue.Id.PresentRecievePageAdjust).parameter);
			}
		}

		/// <summary>
		/// Receiving scout gifts whose validity ran out: the server answers with the already-received status and no hits.
		/// The merged answer of the batches carries that status, so the expired dialog shows and no receive result is posted.
		/// </summary>
		[Fact]
		public void AScoutReceiveOfExpiredGiftsShowsTheExpiredDialogAndNoResult()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetPresentBoxInfo", new GetPresentBoxInfo.Response { status = 0, presentBox = new List<PresentBoxInfo>() });
				var worker = Session.Open<PresentSceneWorker>(game, ScenePattern.Present);
				var log = Harness.Listen<PresentCue>(Cue.Stream.Present);
				Assert.True(game.Run(() => log.First((int)PresentCue.Id.FirstUpdate) != null));
				Prefab.DialogRoot();

				game.Server.SetAnswer("RecievePresentBox", new RecievePresentBox.Response
				{
					status = (int)Zentenix.Define.ErrorCode.StatusCode.PRESENT_BOX_ALREADY_RECEIVED,
					pointInfo = new PointInfo(),
					hitInfo = new HitInfo { hitPlayerInfo = new List<HitPlayerInfo>(), hitManagerInfo = new List<HitManagerInfo>() },
					overPossesion = new List<long>(),
				});
				var presents = new List<PresentBoxInfo> { new PresentBoxInfo { presentId = 1, presentType = (int)Zentenix.Define.CommonDefine.PresentType.Item } };
				worker.Present.SetRecievePresentBoxListCardAll(presents);
				MonoBehaviourSingleton<CueManager>.Instance.Post(new PresentCue(Cue.Category.Data, PresentCue.Id.PresentRecieve).With(new Zentenix.Present.PresentRecieveInfo
				{
					itemType = Zentenix.Define.CommonDefine.PresentBoxType.SCOUT,
					itemIds = presents.ConvertAll(p => p.presentId),
				}));

				Assert.True(game.Run(() => Prefab.OpenDialog() != null || log.First((int)PresentCue.Id.PresentRecieveResult) != null));
				Assert.Null(log.First((int)PresentCue.Id.PresentRecieveResult));
				Assert.NotNull(Prefab.OpenDialog());
			}
		}
	}

	public class QuestJob
	{
		static List<QuestInfo> Quests(long first, int count)
		{
			var list = new List<QuestInfo>();
			for (int i = 0; i < count; i++)
			{
				list.Add(new QuestInfo { questId = first + i, questTitleId = "Q" + (first + i), achievementMax = 10, currentAchievement = i, presents = new List<QuestPresentInfo>() });
			}
			return list;
		}

		[Fact]
		public void LoadsPennantAndAchievementQuestsAndSkipsRookieQuestsOnceCleared()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetQuestInfo", new GetQuestInfo.Response { status = 0, rookieQuestClear = 1 });
				game.Server.SetAnswer("GetPennantQuest", new GetPennantQuest.Response { status = 0, pennantQuestInfo = Quests(200, 3) });
				game.Server.SetAnswer("GetAchievementsQuest", new GetAchievementsQuest.Response { status = 0, achievementsQuestInfo = Quests(300, 2) });
				var worker = Session.Open<QuestSceneWorker>(game, ScenePattern.Quest);

				Assert.True(game.Run(() => worker.Quest != null && worker.Quest.achievementsQuestInfo != null));
				Assert.True(worker.Quest.isRookieClear);
				Assert.Null(worker.Quest.rookieQuestInfo);
				Assert.Empty(game.Server.Received("GetRookieQuest"));
				Assert.Equal(new long[] { 200, 201, 202 }, worker.Quest.pennantQuestInfo.ConvertAll(q => q.questId));
				Assert.Equal(new long[] { 300, 301 }, worker.Quest.achievementsQuestInfo.ConvertAll(q => q.questId));
			}
		}

		/// <summary>
		/// Top's daily quest button: the scene made by CreateSceneManager and added to the AppUISystem; its window asks
		/// GetDailyQuest once and opens with the answer's progress in the quest rows. A row's clear (0 not cleared,
		/// 1 cleared, 2 received) puts the Clear mark on for 1 and 2; only the row not cleared keeps its shortcut to its
		/// quest link, and tapping it leaves for the link (Top's scout button).
		/// </summary>
		[Fact]
		public void TheDailyQuestWindowAsksOnceAndShowsTheProgress()
		{
			string count = "%%" + (int)TextWildCard.CURRENT_VALUE + "%%/%%" + (int)TextWildCard.MAX_VALUE + "%%";
			using (new FirstTexts(TextId.QUEST_PROGRESS_WC, count))
			using (var game = new Game())
			{
				game.BootToTop();
				// Master data of the asset step: the quests' shortcut links.
				Setup.Master("questLinkInfoSpecDic", new Dictionary<int, QuestLinkInfoSpec> { { (int)Zentenix.Define.CommonDefine.QuestLink.Scout, new QuestLinkInfoSpec { QuestLink = (int)Zentenix.Define.CommonDefine.QuestLink.Scout, Caption = "Scout" } } });
				var root = new GameObject(QuestDailySceneManager.m_uiRootQuestDailyPrefabName);
				Menu.Window(root, "Panel_Set_QuestDaily", "Panel_QuestDaily");
				for (int i = 1; i <= 5; i++)
				{
					foreach (string path in new[] { "Icon_Reward", "Label_Reward", "Progress Bar/Label_Count", "Label_Shortcut", "Label_Title", "Button_Shortcut" })
					{
						Setup.Ui(root, "Panel_Set_QuestDaily/Panel_QuestDaily/DailyQuest/Quest_" + i + "/" + path);
					}
					Setup.Ui(root, "Panel_Set_QuestDaily/Panel_QuestDaily/DailyQuest/Quest_" + i + "/Clear").AddComponent<UISprite>();
				}
				game.Server.SetAsset("operation/questdaily/" + root.name, AssetBundle.Build(root));
				var quests = Quests(400, 3);
				for (int i = 0; i < quests.Count; i++)
				{
					quests[i].clear = i;
					quests[i].questLink = (int)Zentenix.Define.CommonDefine.QuestLink.Scout;
				}
				game.Server.SetAnswer("GetDailyQuest", new GetDailyQuest.Response { status = 0, dailyQuestInfo = quests, allClearInfoList = new List<QuestPresentInfo>(), endTime = "" });
				var scene = QuestDailySceneManager.CreateSceneManager(null);
				Setup.UISystem.AddUIScene(scene);

				Assert.True(game.Run(() => scene.GetWindow() != null && scene.GetWindow().Visible), string.Join(",", game.Server.ReceivedNames()));
				game.Run(() => false, 0.5);
				Assert.Single(game.Server.Received("GetDailyQuest"));
				Assert.Equal("1/10", Setup.Text(scene.SceneRoot, "Panel_Set_QuestDaily/Panel_QuestDaily/DailyQuest/Quest_2/Progress Bar/Label_Count"));
				const string Row = "Panel_Set_QuestDaily/Panel_QuestDaily/DailyQuest/Quest_";
				Assert.Equal(new[] { false, true, true }, Array.ConvertAll(new[] { 1, 2, 3 }, i => scene.SceneRoot.FindChildPath(Row + i + "/Clear").activeSelf));
				Assert.Equal(new[] { true, false, false }, Array.ConvertAll(new[] { 1, 2, 3 }, i => UnityExtention.FindChild(scene.SceneRoot.FindChildPath(Row + i), "Button_Shortcut", true) != null));

				// The window is Top's: the shortcut's jump goes through Top's own buttons.
				TopJob.Scene();
				var menu = Harness.Listen<MainMenuCue>(Cue.Stream.MainMenu);
				scene.SceneRoot.FindChildPath(Row + "1/Button_Shortcut").SendMessage("OnClick");
				Assert.True(game.Run(() => menu.First((int)MainMenuCue.Id.FuncButton) != null && !scene.GetWindow().Visible));
				Assert.Equal(MainMenuCue.FuncButtonId.Scout, menu.First((int)MainMenuCue.Id.FuncButton).parameter);
			}
		}
	}

	public class FanClubJob
	{
		[Fact]
		public void LoadsTheFacilityAndTheFanClubFigureForTheLeagueOfTheDay()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetPreparationTeamfacility", new GetPreparationTeamfacility.Response { status = 0, level = 4 });
				game.Server.SetAnswer("GetFanClubFigureInfo", new GetFanClubFigureInfo.Response { status = 0, planning = 1, fanClubResult = 2, planningMax = 3, memvershipMax = 5000, fanClubPlan = new List<FanClubPlan>() });
				// Pennant day 3 outside a beginners' season asks for league type 1.
				var worker = Session.Open<FanClubSceneWorker>(game, ScenePattern.FanClub_New, null, new TeamInfo { magnification = 1, pennantDay = 3, pennantCnt = 5, beginnerSeason = 1 });

				Assert.True(game.Run(() => worker.FanClub.fanClubFigureInfo != null));
				Assert.Equal(4, worker.FanClub.facilityInfo.level);
				Assert.Equal(5000, worker.FanClub.fanClubFigureInfo.memvershipMax);
				Assert.True(worker.FanClub.FanFesta);
				Assert.Equal(7L, Convert.ToInt64(game.Server.Received("GetPreparationTeamfacility")[0]["type"]));
				Assert.Equal(1L, Convert.ToInt64(game.Server.Received("GetFanClubFigureInfo")[0]["type"]));
			}
		}
	}

	public class FriendsJob
	{
		/// <summary>The friends scene's main panel with the labels and sub-panels the first load and a search touch.</summary>
		static void Scene(FriendSceneWorker worker)
		{
			var main = new GameObject("Panel_Friend_Main").AddComponent<FriendMainPanel>();
			main.widgets = new FriendMainPanel.Widgets
			{
				followLabel = Child<UILabel>(main, "Label_Follow"),
				followerLabel = Child<UILabel>(main, "Label_Follower"),
			};
			var input = Child<FriendSearchInput>(main, "Panel_Search_Input");
			input.myID = Child<UILabel>(input, "Label_MyID");
			input.inputID = Child<UIInput>(input, "Input_ID");
			var result = Child<FriendSearchResult>(main, "Panel_Search_Result");
			result.searchFailObject = new GameObject("Search_Fail");
			result.searchFailObject.SetActive(false);
			main.panels = new FriendMainPanel.Panels
			{
				searchInput = input,
				searchResult = result,
				searchListPanel = Child<FriendSearchListPanel>(main, "Panel_Search_List"),
			};
			worker.friendMainPanel = main;
		}

		static T Child<T>(Component parent, string name) where T : Component
		{
			var go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go.AddComponent<T>();
		}

		[Theory]
		[InlineData(0)]
		[InlineData(ResultCode.FOLLOW_FAIL_ID_NOT_EXISTS)]
		public void ShowsTheOwnIdAndSearchesATeamById(int searchStatus)
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("FollowGetInfo", new FollowGetInfo.Response { status = 0, follow_num = 3, follow_max_num = 50, follower_num = 7, follower_max_num = 100, team_info_id = 4321 });
				var worker = Session.Open<FriendSceneWorker>(game, ScenePattern.Friend, Scene);

				Assert.True(game.Run(() => worker.friendMainPanel.isSetup));
				Assert.Equal(4321, worker.teamInfoId);
				Assert.Equal("0000004321", worker.friendMainPanel.panels.searchInput.myID.text);

				game.Server.SetAnswer("FollowSearchID", new FollowSearchID.Response { status = searchStatus, team_id = searchStatus == 0 ? 77 : 0 });
				MonoBehaviourSingleton<CueManager>.Instance.Post(new FriendCue(Cue.Category.UI, FriendCue.Id.Serach).With((uint)1234567));
				Assert.True(game.Run(() => game.Server.Received("FollowSearchID").Count == 1));
				Assert.Equal(1234567L, Convert.ToInt64(game.Server.Received("FollowSearchID")[0]["team_info_id"]));
				if (searchStatus == 0)
				{
					// A team found opens its page as the other-team scene, with its id.
					object[] page = null;
					Assert.True(game.Run(() => (page = SceneManager.GetParameter(ScenePattern.OwnerInformationTeamOther)) != null));
					Assert.Equal(77L, (long)page[0]);
				}
				else
				{
					// An unknown id is not an error: the result panel shows "not found" and no team page opens.
					Assert.True(game.Run(() => worker.friendMainPanel.panels.searchResult.searchFailObject.activeSelf));
					Assert.Null(SceneManager.GetParameter(ScenePattern.OwnerInformationTeamOther));
				}
			}
		}

		/// <summary>
		/// The follower list (FollowerGetList) marks as followed by us only the teams that follow each other with us:
		/// a team that only follows us (Follower) can be followed back, as the follow list's buttons read it.
		/// </summary>
		[Fact]
		public void OnlyAMutualFollowerCountsAsFollowed()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("FollowGetInfo", new FollowGetInfo.Response { status = 0, team_info_id = 4321 });
				var worker = Session.Open<FriendSceneWorker>(game, ScenePattern.Friend, Scene);
				worker.UpdateUserFollowState(new FollowerGetList.Response { follow_list = new List<FollowInfo>
				{
					new FollowInfo { team_id = 21, follow_status = (int)Zentenix.Define.CommonDefine.FollowStatus.Follower },
					new FollowInfo { team_id = 22, follow_status = (int)Zentenix.Define.CommonDefine.FollowStatus.FollowEachOther },
				} });

				Assert.True(FriendSceneWorker.TryGetFollowState(21, out bool oneWay, out _));
				Assert.False(oneWay);
				Assert.True(FriendSceneWorker.TryGetFollowState(22, out bool mutual, out Zentenix.Define.CommonDefine.FollowStatus status));
				Assert.True(mutual);
				Assert.Equal(Zentenix.Define.CommonDefine.FollowStatus.MUTUAL, status);
			}
		}
	}

	public class StudyAbroadDetailJob
	{
		/// <summary>
		/// A league's detail (StudyAbroadDetailPanel, opened by the place list's detail button with the league's specs):
		/// the explanation shows the text that the last spec's text id names.
		/// </summary>
		[Fact]
		public void TheDetailPanelShowsTheLeaguesExplanationText()
		{
			using (new FirstTexts("ABROAD_LEAGUE_PACIFIC", "A league of sluggers"))
			using (var game = new Game())
			{
				Harness.Login(game);
				var go = new GameObject("Panel_Abroad_Detail");
				var panel = go.AddComponent<StudyAbroadDetailPanel>();
				Prefab.Widgets(panel, "widget");
				panel.widget.YPLabels = new[] { Prefab.Add<UILabel>(go, "Label_YP") };
				// the six fielder and six pitcher skill icons
				var icons = new StudyAbroadDetailPanel.Parameter[6];
				for (int i = 0; i < icons.Length; i++) icons[i] = new StudyAbroadDetailPanel.Parameter { OnIcon = new GameObject("On"), OffIcon = new GameObject("Off") };
				panel.widget.FielderParam = panel.widget.PitcherParam = icons;
				game.Run(() => false, 0.1);

				var cues = MonoBehaviourSingleton<CueManager>.Instance;
				cues.Post(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.MainPanelOpen).With(new StudyAbroadInfo()));
				cues.Post(new StudyAbroadCue(Cue.Category.Data, StudyAbroadCue.Id.DetailPanelOpen).With(new List<AbroadPlaceSpec> { new AbroadPlaceSpec { LeagueName = "Pacific", TextId = "ABROAD_LEAGUE_PACIFIC", Price = 300 } }));

				Assert.True(game.Run(() => panel.widget.LeagueName.text == "Pacific"));
				Assert.Equal("A league of sluggers", panel.widget.Explanation.text);
			}
		}
	}

	public class TeamColorSelectJob
	{
		/// <summary>
		/// The team colour picker (TeamColorSelectPanel) opens on the main panel's OpenSelectPanel cue with the slot, the
		/// first team's 25 players and the owned colours: for a slot with no colour yet the affected players stay hidden and
		/// decide stays off until a colour is picked.
		/// </summary>
		[Fact]
		public void ThePickerOpensOnTheMainPanelsCueForASlotWithNoColour()
		{
			using (var game = new Game())
			{
				Harness.Login(game);
				var go = new GameObject("Panel_TeamColor_Select");
				var panel = go.AddComponent<TeamColorSelectPanel>();
				Prefab.Widgets(panel, "widgets", "Buttons");
				foreach (var kind in new[] { typeof(UIPanel), typeof(UIScrollView), typeof(UIScrollContent) }) panel.widgets.selectTeamColorView.AddComponent(kind);
				panel.widgets.FielderListObject = Prefab.Add<EffectedTeamColorObject>(go, "Fielders");
				panel.widgets.PitcherListObject = Prefab.Add<EffectedTeamColorObject>(go, "Pitchers");
				game.Run(() => false, 0.1);

				var players = new List<PlayerInfo>();
				for (int i = 0; i < 25; i++) players.Add(new PlayerInfo { playerId = 100 + i });
				var slot = new TeamColorListItemProperty(null, new TeamColorFrameInfo { param = new TeamColorFrameParam { frameId = 1 } });
				MonoBehaviourSingleton<CueManager>.Instance.Post(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.OpenSelectPanel).With(new TeamColorCue.SelectTeamColorInfo
				{
					selectedProperty = slot, otherProperty = new List<TeamColorListItemProperty> { slot }, firstPlayers = players, colors = new List<TeamColorInfo>(),
				}));

				Assert.True(game.Run(() => !panel.Buttons.decideButton.isEnabled, 5));
				Assert.False(panel.widgets.FielderListObject.gameObject.activeSelf);
			}
		}
	}

	public class TournamentJob
	{
		internal static TournamentPanel top;

		/// <summary>The tournament scene: its UI root, the camp-style top (hidden here) and the tournament top panel.</summary>
		internal static void Scene(TournamentSceneWorker worker)
		{
			worker.Root = new GameObject("UI Root : Tournament").AddComponent<UIRoot>();
			Prefab.Field<UIElement>(worker, "topWCT", new GameObject("Tournament_WCT").AddComponent<UIElement>());
			top = Prefab.Field(worker, "topTournament", new GameObject("Tournament").AddComponent<TournamentPanel>());
			top.Buttons = new TournamentPanel.ButtonGroup { GoToMain = new GameObject("Button_Back").AddComponent<UIButton>() };
			top.Panels = new TournamentPanel.PanelGroup();
			Prefab.Field(top, "notTournamentCaption", new GameObject("Caption_NoTournament"));
			Prefab.Field(top, "scrollBar", new GameObject("ScrollBar"));
			var view = Prefab.Field(top, "scrollView", new GameObject("ScrollView"));
			view.AddComponent<UIPanel>();
			view.AddComponent<UIScrollView>();
		}

		[Fact]
		public void ListsTheTournamentsAndKeepsTheirEntryStatus()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetTournamentList", new GetTournamentList.Response { status = 0, tournamentInfoList = new List<TournamentInfo>
				{
					new TournamentInfo { tournamentId = 11, tournamentStatus = 2, entryStatus = 1 },
					new TournamentInfo { tournamentId = 12, tournamentStatus = 5, entryStatus = 0 },
				} });
				// Top passes the banners' tournament ids; with none it passes a single 0.
				Session.Open<TournamentSceneWorker>(game, ScenePattern.Tournament, Scene, null, Zentenix.Define.CommonDefine.Transition.TOURNAMENT, new object[] { 0 });

				Assert.True(game.Run(() => MonoBehaviourSingleton<ApplicationModel>.Instance.tournamentStatusList.Count == 2));
				Assert.Equal(new[] { 11, 12 }, TournamentSceneWorker.currentTournamentInfoList.ConvertAll(t => t.tournamentId));
				Assert.Equal(1L, Convert.ToInt64(game.Server.Received("GetTournamentList")[0]["listType"]));
				var statuses = MonoBehaviourSingleton<ApplicationModel>.Instance.tournamentStatusList;
				Assert.Equal(new[] { 2, 5 }, statuses.ConvertAll(t => t.status));
				Assert.Equal(new[] { true, false }, statuses.ConvertAll(t => t.isEntry));
			}
		}

		[Fact]
		public void ShowsTheNoTournamentCaptionWhenNoneIsHeld()
		{
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetTournamentList", new GetTournamentList.Response { status = 0, tournamentInfoList = new List<TournamentInfo>() });
				Session.Open<TournamentSceneWorker>(game, ScenePattern.Tournament, Scene, null, Zentenix.Define.CommonDefine.Transition.TOURNAMENT, new object[] { 0 });

				var caption = (GameObject)typeof(TournamentPanel).GetField("notTournamentCaption", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(top);
				Assert.True(game.Run(() => caption.activeSelf));
				Assert.Empty(MonoBehaviourSingleton<ApplicationModel>.Instance.tournamentStatusList);
			}
		}

		/// <summary>
		/// The team order's entry (PlayerOrderMainPanel.TryEntry opens the confirmation popup as RunEntry): its OK sends
		/// SetTournamentEntry; on success the popup shows the finished entry page, whose OK asks the list again, now with
		/// the tournament entered.
		/// </summary>
		[Fact]
		public void ASuccessfulEntryShowsTheEntryPageAndMarksTheTournamentEntered()
		{
			using (new FirstTexts(TextId.TOURNAMENT_ENTRY_RUN, "Enter?", TextId.TOURNAMENT_ENTRY_FINISH, "Entered"))
			using (var game = new Game())
			{
				game.Server.SetAnswer("GetTournamentList", new GetTournamentList.Response { status = 0, tournamentInfoList = new List<TournamentInfo> { new TournamentInfo { tournamentId = 11, tournamentStatus = 2 } } });
				Session.Open<TournamentSceneWorker>(game, ScenePattern.Tournament, Scene, null, Zentenix.Define.CommonDefine.Transition.TOURNAMENT, new object[] { 0 });
				var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
				Assert.True(game.Run(() => model.tournamentStatusList.Count == 1));
				var popup = new GameObject("TournamentConfirmation").AddComponent<TeamOrganizationTournamentConfirmation>();
				Prefab.Widgets(popup, "Buttons", "Labels");
				Prefab.Field(popup, "BackGround", new GameObject("BackGround"));
				game.Run(() => false, 0.2);
				popup.Open(new TeamOrganizationTournamentConfirmation.EntryInfo { tournamentId = 11, info = new TeamOrganizationInfo(), type = TeamOrganizationTournamentConfirmation.ErrorType.RunEntry });
				Assert.True(game.Run(() => popup.Labels.Window_Explantory.text == "Enter?"));
				game.Server.SetAnswer("SetTournamentEntry", new SetTournamentEntry.Response { status = 0 });
				game.Server.SetAnswer("GetTournamentList", new GetTournamentList.Response { status = 0, tournamentInfoList = new List<TournamentInfo> { new TournamentInfo { tournamentId = 11, tournamentStatus = 2, entryStatus = 1 } } });
				popup.Buttons.OC_OK.SendMessage("OnClick");

				Assert.True(game.Run(() => popup.Labels.Window_Explantory.text == "Entered"));
				Assert.Equal(11, Harness.Field(game.Server.Received("SetTournamentEntry")[0], "tournamentId"));
				popup.Buttons.OK.SendMessage("OnClick");
				Assert.True(game.Run(() => model.tournamentStatusList[0].isEntry));
				Assert.Single(game.Server.Received("SetTournamentEntry"));
			}
		}
	}

	public class ExciteMatchJob
	{
		/// <summary>The excite match scene: its UI root with the BP panel the worker builds on, and the scene panel.</summary>
		static void Scene(ExciteMatchSceneWorker worker)
		{
			worker.Root = new GameObject("UI Root").AddComponent<UIRoot>();
			new GameObject("Panel_Set_Event_Exite_Match_BP_Use").transform.parent = worker.Root.transform;
			worker.ExcitePanel = new GameObject("Panel_Excite_Match").AddComponent<ExciteMatchScenePanel>();
			worker.ExcitePanel.CameraObject = new GameObject("Camera");
		}

		[Theory]
		[InlineData(0)]
		[InlineData(2201)]
		public void LoadsTheBattlePointsAndMarksAMissingTeamOrder(int status)
		{
			using (var game = new Game())
			{
				NPBTeamMatchWorker.LackTeamOrder = status == 0;
				ExciteMatchSceneWorker.MaxTicket = 0;
				game.Server.SetAnswer("GetExciteMatchCommonInfo", new GetExciteMatchCommonInfo.Response
				{
					status = status, battlePoint = 4, maxBattlePoint = 6, teamPower = 51234, clearNpcTeamIds = new List<int> { 1, 2 },
					battlePointRecovaryRemainingTime = "00:10:00", conditions = new List<ExciteMatchCondition>(),
				});
				Session.Open<ExciteMatchSceneWorker>(game, ScenePattern.ExciteMatch, Scene);

				// 2201 (no team order set for NPB matches) is not an error: the top opens with the order marked missing.
				Assert.True(game.Run(() => NPBTeamMatchWorker.LackTeamOrder == (status == 2201) && ExciteMatchSceneWorker.MaxTicket == 6));
				Assert.Single(game.Server.Received("GetExciteMatchCommonInfo"));
			}
		}
	}
}
