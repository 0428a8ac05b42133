/*
 * Translates ScenePattern values into the scene name strings to load, using one static lookup
 * table filled when the class is first used. Many names differ from their enum members, such as
 * Pennant_New mapping to "BuiltInPennant", so callers should ask GetName rather than derive a name
 * from the enum. Patterns without an entry produce null instead of an exception.
 */
using System.Collections.Generic;


namespace Zentenix
{
	/// <summary>
	/// All lookup state is static and read-only after initialization, so instances carry no data of
	/// their own.
	/// </summary>
	public class SceneName
	{
		/// <summary>
		/// Empty public constructor; creating an instance changes nothing, and lookups go through
		/// the static GetName.
		/// </summary>
		public SceneName() { }

		//読み込みシーン名リスト
		static Dictionary<ScenePattern, string> sceneNameDict = new Dictionary<ScenePattern, string>()
		{
			{ ScenePattern.ApplicationCore,			"ApplicationCore" },
			{ ScenePattern.Login,					"Login" },
			{ ScenePattern.Logout,					"Logout" },
			{ ScenePattern.Top,						"Top" },
			{ ScenePattern.HomeTown,				"HomeTown"},
			{ ScenePattern.LevelUp_New,				"BaseballInstitutionLvup" },
			{ ScenePattern.EventPlayer,				"EventPlayer" },
			{ ScenePattern.Result,					"Result" },
			{ ScenePattern.Pennant_New,				"BuiltInPennant" },
			{ ScenePattern.TeamOrganization,		"BuiltInTeamOrganization" },
			{ ScenePattern.BigCard,					"BigCard" },
			{ ScenePattern.ScoutEvent,				"ScoutEvent" },
			{ ScenePattern.Scout_New,				"BuiltInScout" },
			{ ScenePattern.StudyAbroad_New,			"BuiltInStudyAbroad" },
			{ ScenePattern.Training_New,			"BuiltInTraining" },
			{ ScenePattern.Skill,					"Skill" },
			{ ScenePattern.SupportCenter_New,		"BuiltInSupportCenter" },
			{ ScenePattern.Contract_New,			"BuiltInContract" },
			{ ScenePattern.FanClub_New,				"BuiltInFanClub" },
			{ ScenePattern.OriginalPlayer_New,		"BuiltInOriginalPlayer" },
			{ ScenePattern.Present,					"PresentBox" },
			{ ScenePattern.Quest,					"BuiltInQuestAchievements" },
			{ ScenePattern.ExciteMatch,				"BuiltInExciteMatch" },

			{ ScenePattern.Shop,					"BuiltInShop" },
			{ ScenePattern.ShopGacha,				"ShopGacha" },
			{ ScenePattern.EventLog,				"EventLog" },
			{ ScenePattern.OwnerInformation,		"OwnerInformation" },
			{ ScenePattern.OwnerInformationTeamOther,"OwnerInformationOtherTeam" },
			{ ScenePattern.UniformLogoEdit,			"UniformLogoEdit" },
			{ ScenePattern.Friend,					"BuiltInFriend" },
			{ ScenePattern.LoginBonus,				"BuiltInLoginBonus"},
			{ ScenePattern.Tournament,					"Tournament" },
			{ ScenePattern.Option,						"BuiltInOption" },
			
			{ ScenePattern.FirstSecretaryGuide,					"FirstSecretaryGuide" },
			
			{ ScenePattern.GekitoJapan,				"BuiltInEventGekitoJapan" },
			{ ScenePattern.TrainingCamp,			"BuiltInEventTrainingCamp" },
			{ ScenePattern.DreamScout,				"BuiltInEventDreamScout" },
			{ ScenePattern.ContractFree,			"BuiltInContractFree" },
			{ ScenePattern.Information,				"BuiltInInformation" },
			{ ScenePattern.GraphicsSettings,		"BuiltInGraphicsSettings" },
			{ ScenePattern.Advice,					"BuiltInAdvice" },
			{ ScenePattern.ShortCutMenu,			"BuiltInShortcutMenu" },
			{ ScenePattern.EventAllStars,			"BuiltInEventAllStars" },
			{ ScenePattern.TsukudamaPassport,				"TsukudamaPassport" },
			
			//0000880: UI改善対応
			{ ScenePattern.TopBar, "TopBar" },
			{ ScenePattern.HomeTown_UI, "HomeTown_UI" },
			{ ScenePattern.TownDraw, "TownDraw" },
			{ ScenePattern.Tutorial, "Tutorial" },

			//0000390: 3D野球再生対応
			{ ScenePattern.Baseball, "BaseballPlaybackBootstrap" },
			{ ScenePattern.BaseballExit, "BaseballPlaybackExit" },

			
		};

		/// <summary>
		/// Returns the scene name mapped to pattern, for example "BaseballPlaybackBootstrap" for
		/// ScenePattern.Baseball, or null when the table has no entry for it.
		/// </summary>
		public static string GetName(ScenePattern pattern)
		{
			string sceneName;
			// TryGetValue is used instead of the indexer so an unmapped pattern does not throw
			// KeyNotFoundException.
			if (sceneNameDict.TryGetValue(pattern, out sceneName))
			{
				return sceneName;
			}
			// Callers must check for null before loading, since any ScenePattern member not listed
			// in the table ends up here.
			return null;
		}
	}
}
