/*
 * Turns skill master rows into display data and sums the skill parameter gains for batters and
 * pitchers. CreateSkillDataProperty fills a SkillDataProperty with SkillUpParam entries, reading
 * each system's value from a SkillInfoSpec field found by name through reflection. The effect-text
 * methods and the diff-param methods both read those upParameters. The diff-param methods turn a
 * list of skills into fixed-size arrays of gains, one slot per parameter. Sprite-name tables and
 * the plain holders for synthesis data, materials and facility info sit beside them; their copy
 * constructors build new lists holding the same element objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

using Zentenix;
using Zentenix.Define.Player;

namespace Zentenix.Define.Skill
{
	/// <summary>
	/// Static tables and helpers only; every member used elsewhere is static, so the instance
	/// constructor creates an object with no state.
	/// </summary>
	public class SkillDefines
	{
		public SkillDefines ()
		{
		}

		/// <summary>
		/// Four normal slots and eight in all; NormalSkillMax and AllSkillMax below give the same
		/// counts under other names.
		/// </summary>
		public const int SkillSlotCommonNum = 4;
		public const int SkillSlotMaxNew = 8;
		/// <summary>
		/// The material level sprite table at the end of the file has entries for levels 1 through
		/// 6, the same range as this value.
		/// </summary>
		public const int LevelMax = 6;
		/// <summary>
		/// The same counts under the names the skill lists use: the normal slots and all slots
		/// (normal plus extended).
		/// </summary>
		public const int NormalSkillMax = SkillSlotCommonNum;
		public const int AllSkillMax = SkillSlotMaxNew;
		/// <summary>
		/// The effect-text methods pass the stored value to TextManager.GetText, so H, G and F go
		/// in as literal strings and the higher ranks as text ids; indexing a rank that is not
		/// listed throws KeyNotFoundException.
		/// </summary>
		public static readonly Dictionary<Zentenix.Define.Player.Rank, string> AptitudeRankTable = new Dictionary<Rank, string>()
		{
			{Rank.H,"H"},
			{Rank.G,"G"},
			{Rank.F,"F"},
			{Rank.E,TextId.COMM_RANK1},
			{Rank.D,TextId.COMM_RANK2},
			{Rank.C,TextId.COMM_RANK3},
			{Rank.B,TextId.COMM_RANK4},
			{Rank.A,TextId.COMM_RANK5},
			{Rank.S,TextId.COMM_RANK6},
		{Rank.SS,TextId.COMM_RANK7},
		{Rank.SSP,TextId.COMM_RANK8},
		{Rank.SR,TextId.COMM_RANK9},
		{Rank.SRP,TextId.COMM_RANK10}	
		};

		/// <summary>
		/// Systems whose SkillInfoSpec column has another name, or whose value a later name of the
		/// enum shares (so ToString would not give the column); every other system reads the
		/// column of its own name (EmotionalStrength, BattingPower, ..., HighSliderLearn).
		/// </summary>
		static readonly Dictionary<CommonDefine.SkillSystem, string> SkillSystemColumn = new Dictionary<CommonDefine.SkillSystem, string>()
		{
			{CommonDefine.SkillSystem.BattingControl, "DispBattingControl"},
			{CommonDefine.SkillSystem.Defense, "DispDefence"},
			{CommonDefine.SkillSystem.UpperAptitude, "TopBattingOrderAptitude"},
			{CommonDefine.SkillSystem.CleanupAptitude, "MiddleBattingOrderAptitude"},
			{CommonDefine.SkillSystem.BottomAptitude, "BottomBattingOrderAptitude"},
			{CommonDefine.SkillSystem.CathcerAptitude, "CatcherAptitude"},
			{CommonDefine.SkillSystem.FirstAptitude, "FirstBasemanAptitude"},
			{CommonDefine.SkillSystem.SecondAptitude, "SecondBasemanAptitude"},
			{CommonDefine.SkillSystem.ThirdAptitude, "ThirdBasemanAptitude"},
			{CommonDefine.SkillSystem.BreakingBall, "DispBallBreaking"},
			{CommonDefine.SkillSystem.ShortstopAptitude, "ShortstopAptitude"},
			{CommonDefine.SkillSystem.OutfielderAptitude, "OutfielderAptitude"},
			{CommonDefine.SkillSystem.PreventionAptitude, "PreventionAptitude"},
			{CommonDefine.SkillSystem.ChangeupLearn, "ChangeupLearn"},
			{CommonDefine.SkillSystem.SliderLearn, "SliderLearn"},
			{CommonDefine.SkillSystem.ShootLearn, "ShootLearn"},
			{CommonDefine.SkillSystem.SffLearn, "SffLearn"},
			{CommonDefine.SkillSystem.TwoSeamLearn, "TwoSeamLearn"},
		};

		/// <summary>
		/// The display data of a skill from its master row: id, name, level, batter or pitcher
		/// (Category 1 or 2), the image of the item with the same id, and one raised parameter for
		/// each of the main and sub systems that is set, valued from the spec's column of that
		/// system (0 when the spec has no such column). The owned count starts at 0.
		/// </summary>
		public static SkillDataProperty CreateSkillDataProperty(SkillInfoSpec spec)
		{
			SkillDataProperty data = new SkillDataProperty();
			data.id = spec.SkillId;
			// The item id is the skill id itself, so the item lookup below and SkillListItem's
			// icon lookup use the same key.
			data.itemId = spec.SkillId;
			// Category is cast to SkillKind without a range check, so a value the enum does not
			// name passes through unchanged.
			data.kind = (SkillKind)spec.Category;
			data.name = spec.Name;
			data.level = spec.Level;
			data.mainSystem = spec.MainSystem;
			// When no item spec exists, icon keeps the empty string set by the constructor.
			ItemSpec item = ApplicationModel.Instance.GetItemSpec(spec.SkillId);
			if (item != null)
			{
				data.icon = item.ImageName;
			}
			// The order main, sub1, sub2, sub3 becomes the order of upParameters, which is the
			// order the list row shows them in.
			foreach (int system in new int[] { spec.MainSystem, spec.Sub1System, spec.Sub2System, spec.Sub3System })
			{
				// A system of 0 marks an unused slot and adds no entry.
				if (system == 0)
				{
					continue;
				}
				CommonDefine.SkillSystem type = (CommonDefine.SkillSystem)system;
				string column;
				// For example, Defense reads the field DispDefence, while a system not in the
				// table, such as EmotionalStrength, reads the field of that same name.
				if (!SkillSystemColumn.TryGetValue(type, out column))
				{
					column = type.ToString();
				}
				// GetField with only a name finds public fields only, so a property or a
				// non-public field of that name counts as absent.
				System.Reflection.FieldInfo field = typeof(SkillInfoSpec).GetField(column);
				// The unboxing cast requires the field to be an int; any other field type throws
				// InvalidCastException. A missing field still adds an entry, with value 0.
				int value = (field != null) ? (int)field.GetValue(spec) : 0;
				data.upParameters.Add(new SkillUpParam(type, value));
			}
			return data;
		}

		/// <summary>
		/// Has keys 1 and 2 only; indexing any other key throws KeyNotFoundException.
		/// </summary>
		public static readonly Dictionary<int, string> StudyIconSpriteTable = new Dictionary<int, string>()
		{
			{1, "UIparts_study_number_1"},
			{2, "UIparts_study_number_2"}
		};

		/// <summary>
		/// Returns an empty string when no name spec exists for the type. Otherwise the result
		/// depends on the enum order: types at or above DEFENCE_CATCHING give the name, a space and
		/// a rank text. All lower types give the name, the addition text and the raw value.
		/// </summary>
		public static string GetBatterSkillEffectText(CommonDefine.SkillSystem type, int value)
		{
			string text = string.Empty;
			SkillTypeNameSpec spec = ApplicationModel.Instance.GetSkillTypeNameSpec((int)type);
			if (spec != null) 
			{
				if(type >= CommonDefine.SkillSystem.DEFENCE_CATCHING){
					StringBuilder builder = new StringBuilder();
					builder.Append(TextManager.Instance.GetText(spec.NameId));
					builder.Append(" ");
					// The value becomes a rank id through CardDefines.GetDefenceSenseId and is
					// cast to Rank; an id that AptitudeRankTable does not list throws here.
					builder.Append(TextManager.Instance.GetText(AptitudeRankTable[(Rank)CardDefines.GetDefenceSenseId(value)]));
					text = builder.ToString();
				}else if(type >= CommonDefine.SkillSystem.APTITUDE_DIST_ATT){
					StringBuilder builder = new StringBuilder();
					builder.Append(TextManager.Instance.GetText(spec.NameId));
					builder.Append(TextManager.Instance.GetText(TextId.COMM_ADDITION));
					builder.Append(value);
					text = builder.ToString();
				}else
				{
					StringBuilder builder = new StringBuilder();
					builder.Append(TextManager.Instance.GetText(spec.NameId));
					builder.Append(TextManager.Instance.GetText(TextId.COMM_ADDITION));
					builder.Append(value);
					text = builder.ToString();
				}
			}
			return text;
		}

		/// <summary>
		/// Follows the same pattern as the batter version, with PITCHING_NORMAL as the threshold
		/// for rank display; only types below it show the addition text and the raw value.
		/// </summary>
		public static string GetPitcherSkillEffectText(CommonDefine.SkillSystem type, int value)
		{
			string text = string.Empty;
			SkillTypeNameSpec spec = ApplicationModel.Instance.GetSkillTypeNameSpec((int)type);
			if (spec != null) 
			{
				if(type >= CommonDefine.SkillSystem.PITCHING_NORMAL){
					StringBuilder builder = new StringBuilder();
					builder.Append(TextManager.Instance.GetText(spec.NameId));
					builder.Append(" ");
					// The rank id comes from CardDefines.GetPitchingParameterId, and a rank that
					// AptitudeRankTable does not list throws.
					builder.Append(TextManager.Instance.GetText(AptitudeRankTable[(Rank)CardDefines.GetPitchingParameterId(value)]));
					text = builder.ToString();
				}else if(type >= CommonDefine.SkillSystem.APTITUDE_DEAD_BALL){
					StringBuilder builder = new StringBuilder();
					builder.Append(TextManager.Instance.GetText(spec.NameId));
					builder.Append(TextManager.Instance.GetText(TextId.COMM_ADDITION));
					builder.Append(value);
					text = builder.ToString();
				}else
				{
					StringBuilder builder = new StringBuilder();
					builder.Append(TextManager.Instance.GetText(spec.NameId));
					builder.Append(TextManager.Instance.GetText(TextId.COMM_ADDITION));
					builder.Append(value);
					text = builder.ToString();
				}
			}
			return text;
		}


		/// <summary>
		/// A negative slot takes every skill in skillList; any other slot takes only the skill at
		/// that list position, and a slot past the end yields all zeros. Skills whose id appears in
		/// delList are skipped.
		/// </summary>
		public static int[] GetBatterSkillDiffParams(int slot, List<SkillDataProperty> skillList, List<SkillDataProperty> delList, double rate = 1.0)
		{
			// Index layout: 0 to 4 basic hit, power, run, throw, catch; 5 and 6 add hit and power;
			// 7 to 9 order aptitudes; 10 to 15 defence aptitudes.
			int[] retParams = new int[16];
			int iNum = 0;
			foreach(SkillDataProperty prop in skillList)
			{
				// iNum counts every entry, including skipped ones, so slot always refers to the
				// position in skillList.
				if(iNum == slot || slot < 0)
				{
					bool isSkill = true;
					if(! delList.IsNullOrEmpty())
					{
						foreach(SkillDataProperty del in delList)
						{
							if(del.id == prop.id)
							{
								isSkill = false;
							}
						}
					}
					
					if(isSkill == true)
					{
						foreach(SkillUpParam param in prop.upParameters)
						{
							// Scales and rounds by adding 0.5 before truncating. For example, 3 ×
							// 1.5 = 4.5 → 5.0 → 5, but -3 × 1.5 = -4.5 → -4.0 → -4, because
							// truncation goes toward zero.
							int val = (int)((param.param * rate) + 0.5);
							if (param.type == CommonDefine.SkillSystem.BASIC_HIT) 
							{
								retParams[0] += val;
							}else if(param.type == CommonDefine.SkillSystem.BASIC_POWER){
								retParams[1] += val;
							}else if(param.type == CommonDefine.SkillSystem.BASIC_RUN){
								retParams[2] += val;
							}else if(param.type == CommonDefine.SkillSystem.BASIC_THROW){
								retParams[3] += val;
							}else if(param.type == CommonDefine.SkillSystem.BASIC_CATCH){
								retParams[4] += val;
							}else if(param.type == CommonDefine.SkillSystem.ADD_HIT){
								retParams[5] += val;
							}else if(param.type == CommonDefine.SkillSystem.ADD_POWER){
								retParams[6] += val;
							}else if(param.type == CommonDefine.SkillSystem.APTITUDE_DIST_ATT){
								retParams[7] += val;
							}else if(param.type == CommonDefine.SkillSystem.APTITUDE_DIST_DEF){
								retParams[8] += val;
							}else if(param.type == CommonDefine.SkillSystem.APTITUDE_TIMING){
								retParams[9] += val;
							}else if(param.type == CommonDefine.SkillSystem.DEFENCE_CATCHING && retParams[10] < val){
								retParams[10] = val;
							}else if(param.type == CommonDefine.SkillSystem.DEFENCE_ARM_POWER && retParams[11] < val){
								retParams[11] = val;
							}else if(param.type == CommonDefine.SkillSystem.DEFENCE_SHORT_FIELD && retParams[12] < val){
								retParams[12] = val;
							}else if(param.type == CommonDefine.SkillSystem.DEFENCE_AGILITY && retParams[13] < val){
								retParams[13] = val;
							}else if(param.type == CommonDefine.SkillSystem.DEFENCE_DISTANCE && retParams[14] < val){
								retParams[14] = val;
							}else if(param.type == CommonDefine.SkillSystem.DEFENCE_DEXTERITY && retParams[15] < val){
								retParams[15] = val;
							}
						}
					}
				}
				// Runs for skipped and removed skills too, keeping iNum equal to the list
				// position.
				++iNum;
			}
			return retParams;
		}

		/// <summary>
		/// Uses the same slot, delList and rate rules as the batter version, but all 29 entries are
		/// summed. Batter-only types fall to default and are ignored.
		/// </summary>
		public static int[] GetPitcherSkillDiffParams(int slot, List<SkillDataProperty> skillList, List<SkillDataProperty> delList, double rate = 1.0)
		{
			// Index layout: 0 to 4 basic stamina, control, agility, break ball, pitch; 5 and 6 add
			// pitch and control; 7 to 10 order aptitudes; 11 to 28 pitching types.
			int[] retParams = new int[29];
			int iNum = 0;
			
			foreach(SkillDataProperty prop in skillList)
			{
				if(iNum == slot || slot < 0)
				{
					bool isSkill = true;
					if(! delList.IsNullOrEmpty())
					{
						foreach(SkillDataProperty del in delList)
						{
							if(del.id == prop.id)
							{
								isSkill = false;
							}
						}
					}
					
					if(isSkill == true)
					{
						foreach(SkillUpParam param in prop.upParameters)
						{
							int val = (int)((param.param * rate) + 0.5);
							switch (param.type)
							{
							case CommonDefine.SkillSystem.BASIC_STAMINA:
								retParams[0] += val;
								break;
							case CommonDefine.SkillSystem.BASIC_CONTROL:
								retParams[1] += val;
								break;
							case CommonDefine.SkillSystem.BASIC_AGILITY:
								retParams[2] += val;
								break;
							case CommonDefine.SkillSystem.BASIC_BREAK_BALL:
								retParams[3] += val;
								break;
							case CommonDefine.SkillSystem.BASIC_PITCH:
								retParams[4] += val;
								break;
							case CommonDefine.SkillSystem.ADD_PITCH:
								retParams[5] += val;
								break;
							case CommonDefine.SkillSystem.ADD_CONTROL:
								retParams[6] += val;
								break;
							case CommonDefine.SkillSystem.APTITUDE_DEAD_BALL:
								retParams[7] += val;
								break;
							case CommonDefine.SkillSystem.APTITUDE_STAMINA:
								retParams[8] += val;
								break;
							case CommonDefine.SkillSystem.APTITUDE_CONCENTRATION:
								retParams[9] += val;
								break;
							case CommonDefine.SkillSystem.APTITUDE_DEY:
								retParams[10] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_NORMAL:
								retParams[11] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_AVOID_SPEED:
								retParams[12] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_MOVE_BALL:
								retParams[13] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_NARROW:
								retParams[14] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_MIDDLE_SLIDE:
								retParams[15] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_LMOVE:
								retParams[16] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_EX_01:
								retParams[17] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_EX_02:
								retParams[18] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_EX_03:
								retParams[19] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_EX_04:
								retParams[20] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_EX_05:
								retParams[21] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_EX_06:
								retParams[22] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_EX_07:
								retParams[23] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_EX_08:
								retParams[24] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_EX_09:
								retParams[25] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_EX_10:
								retParams[26] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_EX_11:
								retParams[27] += val;
								break;
							case CommonDefine.SkillSystem.PITCHING_EX_12:
								retParams[28] += val;
								break;
							default:
								break;
							}
						}
					}
				}
				++iNum;
			}
			return retParams;
		}


		/// <summary>
		/// These are the four types that GetPitcherSkillDiffParams sums into indices 7 to 10.
		/// </summary>
		public static bool IsPitcherOrderAptitude(CommonDefine.SkillSystem type)
		{
			switch(type)
			{
			case CommonDefine.SkillSystem.APTITUDE_DEAD_BALL:
			case CommonDefine.SkillSystem.APTITUDE_STAMINA:
			case CommonDefine.SkillSystem.APTITUDE_CONCENTRATION:
			case CommonDefine.SkillSystem.APTITUDE_DEY:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// These are the eighteen types that GetPitcherSkillDiffParams sums into indices 11 to 28.
		/// </summary>
		public static bool IsPitcherBreakBallLearning(CommonDefine.SkillSystem type)
		{
			switch (type)
			{
			case CommonDefine.SkillSystem.PITCHING_NORMAL:
			case CommonDefine.SkillSystem.PITCHING_AVOID_SPEED:
			case CommonDefine.SkillSystem.PITCHING_MOVE_BALL:
			case CommonDefine.SkillSystem.PITCHING_NARROW:
			case CommonDefine.SkillSystem.PITCHING_MIDDLE_SLIDE:
			case CommonDefine.SkillSystem.PITCHING_LMOVE:
			case CommonDefine.SkillSystem.PITCHING_EX_01:
			case CommonDefine.SkillSystem.PITCHING_EX_02:
			case CommonDefine.SkillSystem.PITCHING_EX_03:
			case CommonDefine.SkillSystem.PITCHING_EX_04:
			case CommonDefine.SkillSystem.PITCHING_EX_05:
			case CommonDefine.SkillSystem.PITCHING_EX_06:
			case CommonDefine.SkillSystem.PITCHING_EX_07:
			case CommonDefine.SkillSystem.PITCHING_EX_08:
			case CommonDefine.SkillSystem.PITCHING_EX_09:
			case CommonDefine.SkillSystem.PITCHING_EX_10:
			case CommonDefine.SkillSystem.PITCHING_EX_11:
			case CommonDefine.SkillSystem.PITCHING_EX_12:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// These are the three types summed into batter indices 7 to 9; they also form the
		/// rank-free middle band of GetBatterSkillEffectText.
		/// </summary>
		public static bool IsBatterOrderAptitude(CommonDefine.SkillSystem type)
		{
			switch(type)
			{
			case CommonDefine.SkillSystem.APTITUDE_DIST_ATT:
			case CommonDefine.SkillSystem.APTITUDE_DIST_DEF:
			case CommonDefine.SkillSystem.APTITUDE_TIMING:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// These are the six types stored in batter indices 10 to 15, which keep a maximum rather
		/// than a sum.
		/// </summary>
		public static bool IsBatterDefenceAptitude(CommonDefine.SkillSystem type)
		{
			switch(type)
			{
			case CommonDefine.SkillSystem.DEFENCE_CATCHING:
			case CommonDefine.SkillSystem.DEFENCE_ARM_POWER:
			case CommonDefine.SkillSystem.DEFENCE_SHORT_FIELD:
			case CommonDefine.SkillSystem.DEFENCE_AGILITY:
			case CommonDefine.SkillSystem.DEFENCE_DISTANCE:
			case CommonDefine.SkillSystem.DEFENCE_DEXTERITY:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// A null sprite does nothing. A level with no icon spec hides the sprite instead of
		/// leaving the previous icon showing.
		/// </summary>
		public static void SetLevelIcon(UISprite sprite, int level)
		{
			if(sprite == null)
			{
				return;
			}
			SkillLevelIconNameSpec spec = Zentenix.ApplicationModel.Instance.GetSkillLevelIconNameSpec(level);
			if(spec != null)
			{
				sprite.spriteName = spec.IconName;
				sprite.enabled = true;
			}
			else
			{
				sprite.enabled = false;
			}
		}

		/// <summary>
		/// Reads the local table instead of master data; levels outside 1 to 6 hide the sprite.
		/// </summary>
		public static void SetMaterialLevelIcon(UISprite sprite, int level)
		{
			if(sprite == null)
			{
				return;
			}
			if (skillMaterialLevelSpriteName.ContainsKey(level))
			{
				sprite.spriteName = skillMaterialLevelSpriteName[level];
				sprite.enabled = true;
			}
			else
			{
				sprite.enabled = false;
			}
		}

		private static Dictionary<int, string> skillMaterialLevelSpriteName = new Dictionary<int, string>()
		{
			{ 1, "UIparts_skill_material_lv_1" },
			{ 2, "UIparts_skill_material_lv_2" },
			{ 3, "UIparts_skill_material_lv_3" },
			{ 4, "UIparts_skill_material_lv_4" },
			{ 5, "UIparts_skill_material_lv_5" },
			{ 6, "UIparts_skill_material_lv_6" }
		};

	}

	public class SkillPlayerDataProperty
	{
		private PlayerSpec spec = null;
		private ProtocolService.Param.PlayerInfo info = null;
	}

	/// <summary>
	/// Display data for one skill, filled by CreateSkillDataProperty with count 0 and read by
	/// SkillListItem. The kind field picks between the batter and pitcher text paths.
	/// </summary>
	public class SkillDataProperty
	{
		public int id;
		public int itemId;
		public Zentenix.Define.Skill.SkillKind kind;
		public List<SkillUpParam> upParameters;

		public string icon;
		public string name;
		public int level;
		public int count;

		public int formulaId;
		public int status;
		public int mainSystem;

		/// <summary>
		/// The list and strings start non-null, so callers can add to upParameters and show name or
		/// icon without null checks.
		/// </summary>
		public SkillDataProperty()
		{
			id = 0;
			itemId = 0;
			kind = Define.Skill.SkillKind.Batter;
			upParameters = new List<SkillUpParam>();
			icon = string.Empty;
			name = string.Empty;
			level = 0;
			count = 0;
			formulaId = 0;
			status = 0;
			mainSystem = 0;
		}

		/// <summary>
		/// The new list holds the same SkillUpParam objects, so changing an element's param through
		/// one copy changes it in both.
		/// </summary>
		public SkillDataProperty(SkillDataProperty p)
		{
			id = p.id;
			itemId = p.itemId;
			kind = p.kind;
			upParameters = new List<SkillUpParam>(p.upParameters);
			icon = p.icon;
			name = p.name;
			level = p.level;
			count = p.count;
			formulaId = p.formulaId;
			status = p.status;
			mainSystem = p.mainSystem;
		}
	}

	/// <summary>
	/// Holds one raised system and its amount; SkillListItem shows only entries whose param is
	/// above 0.
	/// </summary>
	public class SkillUpParam
	{
		public CommonDefine.SkillSystem type;
		public int param;

		public SkillUpParam(CommonDefine.SkillSystem type, int param)
		{
			this.type = type;
			this.param = param;
		}

	}

	public class SynthesisDataProperty
	{
		public SkillDataProperty skillData;
		public List<SynthesisMaterialParam> materials;
		public int costYp;
		public bool isLessCost;
		public bool isLessLevel;

		/// <summary>
		/// Leaves skillData and materials null; copying such an instance throws
		/// ArgumentNullException from the List constructor.
		/// </summary>
		public SynthesisDataProperty()
		{

		}
		public SynthesisDataProperty(SynthesisDataProperty p)
		{
			// skillData is shared with the source, not duplicated; only the materials list is new.
			skillData = p.skillData;
			materials = new List<SynthesisMaterialParam>(p.materials);
			costYp = p.costYp;
			isLessCost = p.isLessCost;
			isLessLevel = p.isLessLevel;
		}


	}

	//合成素材パラメータ
	public class SynthesisMaterialParam
	{
		public int id;
		public string iconName;
		public string name;
		public int level;
		public int num;
		public int count;

		/// <summary>
		/// The lv argument is stored in level.
		/// </summary>
		public SynthesisMaterialParam(int id, string iconName, string name, int lv, int num, int count)
		{
			this.id = id;
			this.iconName = iconName;
			this.name = name;
			this.level = lv;
			this.num = num;
			this.count = count;
		}
	}
	//合成施設情報
	public class SkillFacilityInfo
	{
		public SkillInstitutionSpec spec;
		public List<ProtocolService.Param.PreparationCondition> progress;

		public SkillFacilityInfo()
		{

		}
		/// <summary>
		/// spec is shared with the source and progress becomes a new list of the same elements; a
		/// null progress in the source throws ArgumentNullException.
		/// </summary>
		public SkillFacilityInfo(SkillFacilityInfo p)
		{
			spec = p.spec;
			progress = new List<ProtocolService.Param.PreparationCondition>(p.progress);
		}

	}
}
