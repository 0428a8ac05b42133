// Sound-effect id holders named by the screens that play them. Each constant is an int id
// passed to SeHandler.Play / SeHandler.Instance.Play / BaseballSeUtility.PlayWithAisac.
// A name that matches a SeID / SystemSeID entry takes that id, a name that is only a number
// (_118, SE0138, SE_116, S_523) takes that number, the rest are numbered in order of first use
// within their holder.
namespace Zentenix
{
	/// <summary>
	/// Values are compile-time constants, so each caller holds a copy of the number, and callers in
	/// another assembly keep the old value until they are rebuilt. Several members share a value,
	/// and a shared value reaches the play methods as the same id.
	/// </summary>
	public static class SeId
	{
		/// <summary>
		/// WindowOpen is 3. That is the same number as SoundConst.System.WindowOpen,
		/// SoundConst.System.WindowClose and SystemSE.WindowClose, so all these names pass one id.
		/// </summary>
		public const int WindowOpen = 3;
		public const int VT1_MNG1 = 1;
		public const int VT1_MNG2 = 2;
		public const int SCX_E_COM1 = 4;
		public const int UI_NO = 5;
		public const int SCI_P_CNT = 6;
		public const int CARDATTACH = 7;
		public const int MENU_DECIDE = 8;
		public const int COMM_DECIDE = 9;
		public const int COMM_CLOSE = 10;
		public const int REVERSE = 11;
		/// <summary>
		/// OK and CLICK are both 0: two names for one id. Changing one leaves the other where it
		/// is.
		/// </summary>
		public const int OK = 0;
		public const int CLICK = 0;
		/// <summary>
		/// From here to SE0195 each value is the number in its name, so the name has to change with
		/// the value.
		/// </summary>
		public const int _118 = 118;
		public const int SE0204 = 204;
		public const int SE0138 = 138;
		public const int SE0196 = 196;
		public const int SE0197 = 197;
		public const int SE0198 = 198;
		public const int SE0185 = 185;
		public const int SE0173 = 173;
		public const int SE0194 = 194;
		public const int SE0195 = 195;
		/// <summary>
		/// PENNANT_TEAM_SELECT continues the count after REVERSE (11).
		/// </summary>
		public const int PENNANT_TEAM_SELECT = 12;
	}
	public static class ConstBaseballSe
	{
		/// <summary>
		/// Nested under ConstBaseballSe, so callers write ConstBaseballSe.Id.ThrowArrivalRelay.
		/// This holder has one id, 0.
		/// </summary>
		public static class Id
		{
			public const int ThrowArrivalRelay = 0;
		}
	}
	public static class ConstPlaybackEngineSE
	{
		/// <summary>
		/// Three ids, counting 0 to 2 in declaration order.
		/// </summary>
		public static class ID
		{
			public const int st_startmenber = 0;
			public const int st_switch_in = 1;
			public const int st_switch_in_2 = 2;
		}
	}
	public partial class SeHandler
	{
		/// <summary>
		/// These holders join the partial SeHandler class. Inside SeHandler, the short names
		/// SeIndex and SeType therefore mean the nested classes here. They hide the namespace-level
		/// SeIndex and SeType, whose values differ.
		/// </summary>
		public static class AudioID
		{
			/// <summary>
			/// Each value is the number in its name; the declaration order is not sorted.
			/// </summary>
			public const int SE_501 = 501;
			public const int SE_500 = 500;
			public const int SE_113 = 113;
			public const int SE_114 = 114;
			public const int SE_112 = 112;
			public const int SE_155 = 155;
		}
		public static class EmSe
		{
			public const int SYS_CU1_M = 0;
		}
		public static class SeIndex
		{
			public const int SEID_CONFIRM_UI = 0;
		}
		public static class Id
		{
			public const int Cancel = 1;
			public const int Umu1 = 0;
		}
		public static class Type
		{
			public const int UIDecideSimple = 0;
			public const int UICancel = 1;
		}
		public static class SeEvent
		{
			public const int common_tap_01 = 0;
		}
		/// <summary>
		/// Here DECIDE is 0 and CANCEL is 1. The namespace-level SeType gives 0 to both Click and
		/// Decide and 1 to Change, so the qualifier decides which table applies.
		/// </summary>
		public static class SeType
		{
			public const int DECIDE = 0;
			public const int CANCEL = 1;
			public const int SeMenu = 2;
		}
		public static class SE_ID
		{
			public const int CANCEL = 1;
			public const int PASSIVE_OPEN = 0;
			public const int SKILL_UNLOCK = 2;
		}
	}
	public static class SeDefine
	{
		public static class SE_ID
		{
			public const int GVG_CRUSH_BONUS = 0;
		}
		/// <summary>
		/// DecideButton is 120 while its siblings are 0 and 1, so the values in this holder do not
		/// form a dense range starting at 0.
		/// </summary>
		public static class Se
		{
			public const int DecideButton = 120;
			public const int BaseWindowCancell = 0;
			public const int OpenPopup = 1;
		}
	}
	/// <summary>
	/// Zentenix.Sound and Zentenix.Define.Sound are two separate classes. In code inside namespace
	/// Zentenix, the plain name Sound finds this one before any using of Zentenix.Define, so
	/// Sound.SeVoiceId needs the Define qualifier.
	/// </summary>
	public static class Sound
	{
		public static class AppSe
		{
			public const int S_523 = 523;
			public const int S_526 = 526;
			public const int S_613 = 613;
		}
	}
	/// <summary>
	/// Values 0 to 8 are each used once, but not in declaration order: EVENT_GVG_BLOW3 is 4 because
	/// 3 belongs to WindowClose.
	/// </summary>
	public static class SystemSE
	{
		public const int EVENT_GVG_BLOW1 = 0;
		public const int EVENT_GVG_BLOW_MIX = 1;
		public const int EVENT_GVG_BLOW2 = 2;
		public const int EVENT_GVG_BLOW3 = 4;
		public const int EVENT_GVG_STAR_OWN = 5;
		public const int SmallButton = 6;
		public const int WindowClose = 3;
		public const int MenuWindowOpen = 7;
		public const int WindowOpen2 = 8;
		/// <summary>
		/// Reached as SystemSE.Index, with its own count from 0.
		/// </summary>
		public static class Index
		{
			public const int Window_Switch = 0;
			public const int Dicision = 1;
		}
	}
	/// <summary>
	/// Back and CANCEL are both 1, so the two names play one id.
	/// </summary>
	public static class Se
	{
		public const int OK = 0;
		public const int Back = 1;
		public const int SE_COM_NEGATIVE = 2;
		public const int SE_COM_DECIDE = 4;
		public const int SE_COM_OTHERBOX = 5;
		public const int RESULT_GOOD = 6;
		public const int RESULT_BETTER = 7;
		public const int WINDOW_OPEN = 3;
		public const int REFINEMENT_DECIDE = 8;
		public const int CANCEL = 1;
		public const int COMMON_SELECT_OK = 9;
		public const int TIME_SKIP_CANCEL = 10;
	}
	/// <summary>
	/// SoundDefine and SoundDefines (below) differ by one letter and hold different members.
	/// SE_UI_CANCEL here is 0, while SoundDefines.SE.CLOSE is 1.
	/// </summary>
	public static class SoundDefine
	{
		public const int SE_UI_CANCEL = 0;
		public const int SE_UI_COMMON_OK_2 = 1;
		public const int SE_GACHA_SORT_INMAIN_RARE = 2;
		public const int SE_GACHA_SORT_INMAIN_SRARE = 3;
		public const int SE_GACHA_SORT_INMAIN_NORMAL = 4;
		public const int SE_GACHA_SORT_INEFFECT_NORMAL2RARE = 5;
		public const int SE_GACHA_SORT_INEFFECT_RARE = 6;
		public const int SE_GACHA_SORT_INEFFECT_SRARE = 7;
		public const int SE_GACHA_SORT_INEFFECT_NORMAL = 8;
		public const int SE_SELECT = 9;
		public static class SE_ID
		{
			public const int OPEN_WINDOW = 0;
			public const int CLOSE_WINDOW = 1;
			public const int DECIDE_WINDOW = 2;
			public const int NAVIGATE_SELECT = 3;
		}
		public static class SE27
		{
			public const int SE27_3 = 0;
		}
	}
	public static class SeHandlerSounds
	{
		public const int Button = 0;
		public const int PopUp = 1;
		public const int Drop = 2;
	}
	/// <summary>
	/// Ten ids, counting 0 to 9 in declaration order.
	/// </summary>
	public static class SOUND_LABEL
	{
		public const int SYS_CANCEL = 0;
		public const int HL_SELECTED = 1;
		public const int SUMMON_START = 2;
		public const int HL_WIN = 3;
		public const int HL_LOSE = 4;
		public const int SUMMON_SHINE = 5;
		public const int SUMMON_LEVELUP = 6;
		public const int SUMMON_GEKI = 7;
		public const int SUMMON_RESULT = 8;
		public const int SYS_OK_UP = 9;
	}
	public static class SoundSeList
	{
		public const int TOWN_GATE_OPEN_AND_CLOSE = 0;
		public const int TOWN_GET_IN_TOWN = 1;
		public const int TOWN_UP_DOWN_RIGHT_LEFT = 2;
		public const int TOWN_AMBIENCE = 3;
		public const int TOWN_INFO_CLOSE = 4;
	}
	public static class SoundEffect
	{
		public const int COMMON_TAP = 0;
	}
	/// <summary>
	/// This OptionManager is a static holder with only SeSettingID, so it has no instances.
	/// </summary>
	public static class OptionManager
	{
		public static class SeSettingID
		{
			public const int OPEN = 0;
			public const int CANCEL = 1;
		}
	}
	public static class eSE
	{
		public const int SE_ID_CMN_CLOSE = 0;
		public const int SE_ID_CMN_CONFIRM = 1;
	}
	public static class CommonSE
	{
		public const int ButtonTap = 0;
		public const int FadeOut = 1;
		/// <summary>
		/// Inside CommonSE, the simple name System means this nested class, so code written there
		/// reaches the System namespace as global::System.
		/// </summary>
		public static class System
		{
			public const int dial = 0;
			public const int cancel = 1;
			public const int space_down = 2;
		}
		public static class Decide
		{
			public const int ok_default = 0;
		}
		public static class Battle
		{
			public const int jingle = 0;
		}
	}
	public static class SeFileList
	{
		public const int CONFIRM = 0;
	}
	public partial class Cue
	{
		/// <summary>
		/// Joins the partial Cue class. Inside Cue, SE means this class rather than the
		/// namespace-level SE.
		/// </summary>
		public static class SE
		{
			public const int SYS_START = 0;
		}
	}
	/// <summary>
	/// window is 3 although it is declared after modoru (6), and PanelExpansion skips to 4 around
	/// it.
	/// </summary>
	public static class SE
	{
		public const int CMN_CL_COMP = 0;
		public const int RateUpRow = 1;
		public const int RateUpBonus = 2;
		public const int PanelExpansion = 4;
		public const int kettei = 5;
		public const int modoru = 6;
		public const int window = 3;
		/// <summary>
		/// C# identifiers accept Unicode letters, so this name is valid as written.
		/// </summary>
		public const int se_10_06_02_一覧_一次指名カウント = 7;
	}
	public static class Audio
	{
		public static class SystemSeNameIndex
		{
			public const int UI_DECIDE = 0;
			public const int UI_NEWS = 1;
			public const int UI_NEWS_MODESET = 2;
			public const int UI_PAGEDOWN = 3;
		}
	}
	public static class SoundManager
	{
		public static class SeList
		{
			public const int CANCEL = 1;
			public const int DECISION = 0;
		}
	}
	public static class SoundCueSeType
	{
		/// <summary>
		/// Counted 0 to 7 in declaration order; the suffix in each name is not its value.
		/// </summary>
		public const int OS_SE_83 = 0;
		public const int OS_SE_73 = 1;
		public const int OS_SE_67 = 2;
		public const int OS_SE_59 = 3;
		public const int OS_SE_63 = 4;
		public const int OS_SE_3F = 5;
		public const int OS_SE_B4 = 6;
		public const int OS_SE_03 = 7;
	}
	public static class SeKey
	{
		public const int Button = 0;
	}
	public static class TableId
	{
		/// <summary>
		/// Each value is the number in its name.
		/// </summary>
		public const int SE__S_0049 = 49;
		public const int SE__S_0045 = 45;
		public const int SE__UI_0042 = 42;
		public const int SE__UI_0043 = 43;
	}
	public static class SeIdInfo
	{
		public const int SEID_GAMEOVER_FANFARE = 0;
	}
	public static class SoundConst
	{
		/// <summary>
		/// Inside SoundConst this nested System hides the System namespace. WindowOpen and
		/// WindowClose are both 3. ScoutTicketConfirmPanel plays WindowClose on cancel and
		/// MessageOk (0) on either pack button.
		/// </summary>
		public static class System
		{
			public const int WindowOpen = 3;
			public const int WindowClose = 3;
			public const int MessageOk = 0;
		}
	}
	public static class UGUISoundSpec
	{
		public static class Id
		{
			public const int COMM_BUTTON_DECISION = 0;
		}
	}
	public static class SeCueId
	{
		public const int SYS_SKILLCREATE = 0;
		public const int MAX_POPUP = 1;
	}
	public static class SeIndex
	{
		public const int SE_CANCEL = 0;
		/// <summary>
		/// CATEGORY_ID counts 0 to 2 separately from SE_CANCEL, which is also 0.
		/// </summary>
		public static class CATEGORY_ID
		{
			public const int OP0000_BUTTON_START = 0;
			public const int OP0000_BUTTON_BACK = 1;
			public const int OP0000_BUTTON_DECISION = 2;
		}
	}
	public static class SoundDefines
	{
		public static class SE
		{
			public const int ENTER = 0;
			/// <summary>
			/// SE_116 is 116 by its name; CLOSE and CURTAIN take 1 and 2.
			/// </summary>
			public const int SE_116 = 116;
			public const int CURTAIN = 2;
			public const int CLOSE = 1;
		}
	}
	public static class SoundEffectEnum
	{
		public const int DECIDE_NORMAL = 0;
	}
	public static class SoundResourcesSE
	{
		public const int TabMenu = 0;
		public const int Tap = 2;
		public const int Back = 1;
	}
	public static class SE_TYPE
	{
		public const int PUSH = 0;
		public const int POPUP_CLOSE = 1;
	}
	public static class Resource
	{
		public static class SE
		{
			public const int CANCEL = 1;
			public const int DEC = 0;
		}
	}
	public static class SE_SETTING
	{
		public static class TYPE
		{
			public const int BUTTON_01 = 0;
			public const int YT07_G_ADV_COINGET = 1;
		}
	}
	public static class SeInfo
	{
		public const int SE_CANCEL1 = 0;
		public const int SE_SELECT = 1;
		public const int SE_WINDOW = 2;
	}
	/// <summary>
	/// Click and Decide are both 0, and Window is 3. The digits in the Voice names are not their
	/// values.
	/// </summary>
	public static class SeType
	{
		public const int Click = 0;
		public const int Change = 1;
		public const int Window = 3;
		public const int Voice20173 = 2;
		public const int Voice20172 = 4;
		public const int Move02 = 5;
		public const int Voice20128 = 6;
		public const int Voice20127 = 7;
		public const int Voice20126 = 8;
		public const int Decide = 0;
		public const int Voice20112 = 9;
	}
	public static class SoundcueIndex
	{
		public const int CMNSE_SELECT = 0;
	}
	public static class SoundEffectDefine
	{
		public static class SystemSE
		{
			public const int EVENT_GEKITO_JAPAN_BUTTON_1 = 0;
			public const int EVENT_MATCH_OPEN_GACHA = 1;
		}
	}
}
namespace Zentenix.Define
{
	public partial class CommonDefine
	{
		/// <summary>
		/// Lives in Zentenix.Define as part of CommonDefine, and is a separate class from the
		/// namespace-level Zentenix.SystemSE.
		/// </summary>
		public static class SystemSE
		{
			public const int SE_OPEN_SCREEN_TYPE_A = 0;
		}
		public static class SE
		{
			public const int SYSTEM_FRINE = 0;
			public const int SYSTEM_GOOD = 1;
			public const int SYSTEM_WIN_FANFARE = 2;
			public const int SYSTEM_BONUS_REWARD = 3;
			public const int ACHIEVEMENT = 4;
			public const int URL_CONNECT = 5;
		}
		public static class Se
		{
			/// <summary>
			/// SE_1018 carries the number in its name.
			/// </summary>
			public const int SE_1018 = 1018;
		}
		public static class Sound
		{
			public static class Se
			{
				public const int COMMON_BACK = 0;
				public const int COMMON_DECIDE = 1;
				public const int BACK_BUTTON = 2;
			}
		}
	}
	public static class SoundAisac
	{
		/// <summary>
		/// Three ids, 0 to 2, reached as SoundAisac.SeAisacType.
		/// </summary>
		public static class SeAisacType
		{
			public const int NaturalSoundBallInMitt = 0;
			public const int NaturalSoundBallInGloveEnd = 1;
			public const int NaturalSoundFumble = 2;
		}
	}
	public static class SE_LABEL
	{
		public const int UI_2021_SE_02_BUTTON_1 = 0;
	}
	public static class SoundCue3FID
	{
		public const int Menu = 0;
	}
	/// <summary>
	/// This is Zentenix.Define.Sound; the note at Zentenix.Sound explains which class a plain Sound
	/// reaches.
	/// </summary>
	public static class Sound
	{
		public static class SeVoiceId
		{
			public const int VOICE_002_CHARA_3013 = 0;
		}
		public static class SeCommon
		{
			public const int Cho = 0;
		}
	}
	public static class SoundCommon
	{
		public const int MainButton = 0;
		public const int OpenWindow = 1;
	}
}
