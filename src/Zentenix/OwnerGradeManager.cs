/*
 * Converts between a raw owner level and its grade, star count and displayed level, and shows the
 * stars as child sprites. Each MaxOwnerLevel levels beyond the first MaxOwnerLevel add one star.
 * After MaxOwnerGradeLevel stars the grade advances and the stars restart at 1, so a displayed
 * level is at most MaxOwnerLevel. InitializeObject collects the star sprites once, and
 * SetOwnerGrade shows the first gradeLevel of them with the grade's sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix {
	public class OwnerGradeManager : UIElement {
		public enum OwnerGrade {
			None,
			Bronze,
			Silver,
			Gold,
		}

		private const int MaxOwnerGradeLevel = 5;

		/// <summary>
		/// Public and writable, and every conversion here reads it, so changing it shifts all grade
		/// boundaries.
		/// </summary>
		public static int MaxOwnerLevel = 300;

		private List<UISprite> StarObjectList;

		/// <summary>
		/// With center set, star slot n uses the child named Icon_Star_ plus starOrder[n-1], so two
		/// stars show children 3 and 4.
		/// </summary>
		private List<int> starOrder = new List<int> {
			3,4,2,5,1
		};
		public static readonly Dictionary<OwnerGrade,string> GradeStarSpriteName = new Dictionary<OwnerGrade, string> {
			{OwnerGrade.None,   string.Empty},
			{OwnerGrade.Bronze, "UIParts_icon_grade_bronze"},
			{OwnerGrade.Silver, "UIParts_icon_grade_silver"},
			{OwnerGrade.Gold,   "UIParts_icon_grade_gold"},
		};

		public int CurrentGrade;
		public int CurrentGradeLevel;


		public override void Awake() {
			Basic = new BasicField();
			base.Awake();
		}

		void Start () {
			InitializeObject(true, "Icon_Star_");
		}

		void Update () {
	  
		}

		/// <summary>
		/// Grade 0 returns the no-grade text. Otherwise the grade's name is followed by the star
		/// text and gradeLevel when gradeLevel is positive. A grade outside Bronze to Gold adds no
		/// name.
		/// </summary>
		public static string GetOwnerGradeName(int grade, int gradeLevel) {
			string ret = string.Empty;
			
			if(grade == 0) {
				return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.HOMETOWN_NOW_OWNER_GRADE_NONE);
			}

			switch((OwnerGrade)grade) {
			case OwnerGrade.Gold: ret += MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OWNER_GRADE_GOLD); break;
			case OwnerGrade.Silver: ret += MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OWNER_GRADE_SILVER); break;
			case OwnerGrade.Bronze: ret += MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OWNER_GRADE_BRONZE); break;
			}
			
			if(gradeLevel > 0) {
				ret += MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OWNER_GRADE_STAR) + gradeLevel;
			}
			return ret;
		}
		/// <summary>
		/// Each full MaxOwnerLevel step above the level adds a star. Example with 300: level 950
		/// passes 950, 650 and 350, giving Bronze star 3. Level 1801 passes six steps, and the
		/// sixth rolls over to Silver star 1. Levels up to 300 return an empty string.
		/// </summary>
		public static string GetOwnerGradeNameFromLevel(int level) {
			string ret = string.Empty;
			if(level <= MaxOwnerLevel) {
				return ret;
			}
			var grade = 1;
			var gradeLevel = 0;
			for(int i = level; i - MaxOwnerLevel > 0; i-= MaxOwnerLevel) {
				gradeLevel++;
				if(gradeLevel > MaxOwnerGradeLevel) {
					gradeLevel = 1;
					grade++;
				}
			}

			switch((OwnerGrade)grade) {
			case OwnerGrade.Gold: ret += MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OWNER_GRADE_GOLD); break;
			case OwnerGrade.Silver: ret += MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OWNER_GRADE_SILVER); break;
			case OwnerGrade.Bronze: ret += MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OWNER_GRADE_BRONZE); break;
			}

			if(gradeLevel > 0) {
				ret += MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OWNER_GRADE_STAR) + gradeLevel;
			}
			return ret;
		}

		/// <summary>
		/// Uses the same walk as above and also hands out the grade and star count. Both stay 0
		/// when level is at most MaxOwnerLevel.
		/// </summary>
		public static string GetOwnerGradeNameFromLevel(int level, out int grade, out int gradeLevel) {
			string ret = string.Empty;

			grade = 0;
			gradeLevel = 0;

			if(level <= MaxOwnerLevel) {
				return ret;
			}
			grade = 1;
			for(int i = level; i - MaxOwnerLevel > 0; i-= MaxOwnerLevel) {
				gradeLevel++;
				if(gradeLevel > MaxOwnerGradeLevel) {
					gradeLevel = 1;
					grade++;
				}
			}
			
			switch((OwnerGrade)grade) {
			case OwnerGrade.Gold: ret += MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OWNER_GRADE_GOLD); break;
			case OwnerGrade.Silver: ret += MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OWNER_GRADE_SILVER); break;
			case OwnerGrade.Bronze: ret += MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OWNER_GRADE_BRONZE); break;
			}
			
			if(gradeLevel > 0) {
				ret += MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OWNER_GRADE_STAR) + gradeLevel;
			}
			return ret;
		}

		/// <summary>
		/// Reverses the walk above by adding MaxOwnerLevel once per star while counting the grades
		/// down. A level of 0 is replaced with the user's ownerLevel. A grade of 0 or less, or a
		/// level already above MaxOwnerLevel, is returned unchanged. Example: grade 1, gradeLevel 3
		/// and level 50 pass 350 and 650 and end at 950.
		/// </summary>
		public static int GetOwnerLevelFromGrade(int grade, int gradeLevel, int level = 0) {
			if(level == 0) {
				level = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel;
			}

			if(grade <= 0 || level > MaxOwnerLevel) {
				return level;
			}

			int tmpGrade = grade;
			int tmpGradeLevel = gradeLevel;

			while(tmpGrade > 0) {
				tmpGradeLevel--;
				if(tmpGradeLevel <= 0) {
					tmpGrade--;
					tmpGradeLevel = MaxOwnerGradeLevel;
				}
				level += MaxOwnerLevel;
			}
			return level;
		}

		public static int GetOwnerLevelFromGrade(ProtocolService.Param.OwnerLevelUpInfo info) {
			return GetOwnerLevelFromGrade(info.grade, info.grade_level, info.level);
		}

		public static int GetOwnerLevelFromGrade(ProtocolService.Param.PointInfo info) {
			return GetOwnerLevelFromGrade(info.grade, info.grade_level, info.currentLevel);
		}

		/// <summary>
		/// Strips whole MaxOwnerLevel steps until the rest is at most MaxOwnerLevel. Example: 950
		/// gives 50, and 600 gives 300 rather than 0.
		/// </summary>
		public static int GetDisplayLevelFromLevel(int level) {
			if(level <= MaxOwnerLevel) {
				return level;
			}

			for(int tmpLevel = level;; tmpLevel-= MaxOwnerLevel) {
				if(tmpLevel <= MaxOwnerLevel) {
					level = tmpLevel;
					break;
				}
			}

			return level;
		}

		/// <summary>
		/// Uses the same walk and also counts grade and stars as GetOwnerGradeNameFromLevel does.
		/// So 600 gives display level 300 with Bronze star 1.
		/// </summary>
		public static int GetDisplayLevelFromLevel(int level, out int grade, out int grade_level) {
			grade = 0;
			grade_level = 0;

			if(level <= MaxOwnerLevel) {
				return level;
			}

			grade = 1;

			for(int tmpLevel = level;; ) {
				if(tmpLevel <= MaxOwnerLevel) {
					level = tmpLevel;
					break;
				} else {
					grade_level++;
					if(grade_level > MaxOwnerGradeLevel) {
						grade++;
						grade_level = 1;
					}
					tmpLevel -= MaxOwnerLevel;
					
				}
			}

			return level;
		}

		/// <summary>
		/// When info already has a positive grade and grade_level, those are kept. Otherwise both
		/// are computed from info.level and written into info.
		/// </summary>
		public static int GetDisplayLevelFromLevel(ProtocolService.Param.OwnerLevelUpInfo info) {
			if(info.grade > 0 && info.grade_level > 0) {
				return GetDisplayLevelFromLevel(info.level);
			} else {
				return GetDisplayLevelFromLevel(info.level, out info.grade, out info.grade_level);
			}
		}
		
		/// <summary>
		/// Returns at once if the stars are already collected. Missing children, and children
		/// without a UISprite, are skipped, so the list can hold fewer than MaxOwnerGradeLevel
		/// entries. The stars that are found start hidden.
		/// </summary>
		public void InitializeObject (bool center = true, string spriteName = "Icon_Star_") {
			if (!StarObjectList.IsNullOrEmpty()) return;
			
			StarObjectList = new List<UISprite>();
			
			for (int Index = 1; Index <= MaxOwnerGradeLevel; Index++) {
				string Path = center ? spriteName + starOrder[Index - 1] : spriteName + Index;
				Transform transform = this.transform.FindChild (Path);
				
				if (transform == null) continue;
				
				UISprite sprite = transform.GetComponent<UISprite> ();
				
				if (sprite != null) {
					NGUITools.SetActive (sprite.gameObject, false);
					StarObjectList.Add (sprite);
				}
			}
		}

		public void SetOwnerGrade(int grade, int gradeLevel = 0) {
			if(StarObjectList.IsNullOrEmpty()) {
				InitializeObject();
			}
			// A grade outside None to Gold has no entry here and throws KeyNotFoundException.
			var spriteName = GradeStarSpriteName[(OwnerGrade)grade];

			CurrentGrade = grade;
			CurrentGradeLevel = gradeLevel;

			for ( int Index = 1; Index <= MaxOwnerGradeLevel; Index++) {
				// Stops when the list has fewer stars than slots, so slots without a child are
				// never touched.
				if(StarObjectList.IsNullOrEmpty() || StarObjectList.Count <= Index - 1) {
					break;
				}
				// Slots up to gradeLevel are shown with the grade's sprite and the rest are
				// hidden. Grade 0 hides all of them.
				if(Index <= gradeLevel && grade != 0) {
					NGUITools.SetActive (StarObjectList[Index -1].gameObject, true);
					StarObjectList[Index - 1].spriteName = spriteName;
				} else {
					NGUITools.SetActive (StarObjectList[Index - 1].gameObject, false);	
				}
			}

		}
	}
}
