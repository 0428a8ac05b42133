/*
 * Turns quest data into display text and sends the player to the screen a quest link points at.
 * Three static lookup tables map pennant categories to a sprite name and a label, and facility
 * types to a display name. The present-text helpers build one string per reward, then join them
 * with spaces. For navigation, GotoQuestLinkScene needs the top scene to be running. If it is not,
 * a coroutine first adds the top scene and waits for it to finish initialising. Only then does it
 * post the main-menu cue or add the scene that the link selects.
 */
namespace Zentenix.Quest
{
	public class QuestDefines
	{
		/// <summary>
		/// Maps each pennant category to the sprite name used for its mark. The indexer in
		/// GetPennantCategoryMark throws KeyNotFoundException for a category that is not one of
		/// these three.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<PennantQuestCategory, string> getPennantCategorySprite = new System.Collections.Generic.Dictionary<PennantQuestCategory, string>(){
			{
				PennantQuestCategory.VictoryNum,
				"UIParts_icon_pennant_1"
			},
			{
				PennantQuestCategory.Ranking,
				"UIParts_icon_pennant_2"
			},
			{
				PennantQuestCategory.Record,
				"UIParts_icon_pennant_3"
			}
		};

		/// <summary>
		/// The labels are fetched from TextManager when this class's static fields are initialised,
		/// not on each call. The strings therefore hold whatever text was loaded at that moment,
		/// and TextManager must already exist when the class is first touched.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<PennantQuestCategory, string> getPennantCategoryLabel = new System.Collections.Generic.Dictionary<PennantQuestCategory, string>(){
			{
				PennantQuestCategory.VictoryNum,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.QUEST_VICTORY_NUM)
			},
			{
				PennantQuestCategory.Ranking,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.QUEST_RANKING)
			},
			{
				PennantQuestCategory.Record,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.QUEST_PERFORMANCE)
			}
		};

		/// <summary>
		/// Public and read by QuestListValueSet to name a shortcut's destination. Like the label
		/// table, its strings are resolved once during static initialisation.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<FacilityType, string> getFacilityName = new System.Collections.Generic.Dictionary<FacilityType, string>(){
			{
				FacilityType.Another,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ANOTHER)
			},
			{
				FacilityType.Scout,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SCOUT)
			},
			{
				FacilityType.Orderchange,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ORGANIZATION)
			},
			{
				FacilityType.Pennant,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_PENNANT)
			},
			{
				FacilityType.Hometown,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_HOMETOWN)
			},
			{
				FacilityType.Excitematch,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_EXCITEMATCH)
			},
			{
				FacilityType.Skill,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SKILL)
			},
			{
				FacilityType.Support,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SUPPORT)
			},
			{
				FacilityType.Studyabroad,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ABROAD)
			},
			{
				FacilityType.Original,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ORIGINALPLAYER)
			},
			{
				FacilityType.Fanclub,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_FANCLUB)
			},
			{
				FacilityType.Traning,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_TRAINING)
			},
			{
				FacilityType.OwnerInfo,
				MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.MAIN_TEAM_INFO)
			}
		};

		/// <summary>
		/// A direct dictionary lookup, so an unmapped category throws rather than returning null.
		/// </summary>
		public static string GetPennantCategoryMark(PennantQuestCategory cate)
		{
			return getPennantCategorySprite[cate];
		}

		public static string GetPennantCategoryText(PennantQuestCategory cate)
		{
			return getPennantCategoryLabel[cate];
		}

		/// <summary>
		/// Joins the text of every present with one space between entries and none at the end. Here
		/// i is the 1-based position of the current entry. With three presents, a space follows
		/// entries 1 and 2 (3 &gt; 1, 3 &gt; 2) but not entry 3 (3 &gt; 3 is false). An empty list
		/// gives an empty string.
		/// </summary>
		public static string GetQuestPresentText(System.Collections.Generic.List<Zentenix.ProtocolService.Param.QuestPresentInfo> presents)
		{
			string text = string.Empty;
			int i = 1;
			foreach (Zentenix.ProtocolService.Param.QuestPresentInfo info in presents)
			{
				text += GetQuestPresentTextName(info);
				if (presents.Count > i)
				{
					text += " ";
				}
				i++;
			}
			return text;
		}

		/// <summary>
		/// Builds the text for a single reward from its presentType, using the comma-formatted
		/// count. Types not handled by the switch come back as an empty string.
		/// </summary>
		public static string GetQuestPresentTextName(Zentenix.ProtocolService.Param.QuestPresentInfo item)
		{
			string result = string.Empty;
			string countText = StringConversion.CommaStyle(item.presentCount);
			switch ((Zentenix.Define.CommonDefine.PresentType)item.presentType)
			{
				case Zentenix.Define.CommonDefine.PresentType.YellPoint:
					{
						// The wildcard is stored on the shared TextManager before the template is
						// read, so the count is in place when the text is fetched. Ten_Ball passes
						// its wildcard with the call instead.
						MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.ALPHMIX_00008, countText);
						result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_GET_YP_WC);
						break;
					}
				case Zentenix.Define.CommonDefine.PresentType.Stamina:
					{
						result = countText + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_PARAMETER_SP);
						break;
					}
				case Zentenix.Define.CommonDefine.PresentType.Ten_Ball:
					{
						result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_TUKUBALL_COUNT,new WildCardValue{{TextWildCard.ALPH_382, countText}});
						break;
					}
				case Zentenix.Define.CommonDefine.PresentType.Item:
					{
						// The item's name goes into a wildcard for the label template, and the
						// count is appended after the label.
						ItemSpec itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(item.presentId);
						MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.ALPHMIX_00016, itemSpec.Name);
						string itemLabel = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_NAME_TYPE_2);
						result = itemLabel + countText;
						break;
					}
				case Zentenix.Define.CommonDefine.PresentType.Player:
					{
						PlayerSpec playerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(item.presentId);
						// When no player spec is found, result stays empty and the reward
						// contributes no text.
						if (playerSpec != null)
						{
							MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.ALPHMIX_00016, playerSpec.FullName);
							string playerLabel = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_PLAYER_CARD) + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_NAME_TYPE_1);
							result = playerLabel + countText;
						}
						break;
					}
				case Zentenix.Define.CommonDefine.PresentType.Medal:
					{
						// For medals the count, not presentId, is what selects the name.
						result = MonoBehaviourSingleton<TextManager>.Instance.GetRewardPennantMedalName(item.presentCount);
						break;
					}
			}
			return result;
		}

		/// <summary>
		/// Nothing happens unless the CueManager singleton exists. If the top scene worker is
		/// already present, the link is handled at once. Otherwise the work is deferred to a
		/// coroutine run on ApplicationCore, because this class is static and cannot start
		/// coroutines itself.
		/// </summary>
		public static void GotoQuestLinkScene(Zentenix.Define.CommonDefine.QuestLink questLink)
		{
			if (!MonoBehaviourSingleton<CueManager>.IsExist)
			{
				return;
			}
			TopSceneWorker topSceneWorker = SceneManager.FindWorker<TopSceneWorker>();
			if (topSceneWorker == null)
			{
				MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoGotoQuestLinkScene(questLink));
			}
			else
			{
				GotoQuestLinkSceneInternal(questLink);
			}
		}

		/// <summary>
		/// Adds the top scene, then polls once per frame until its worker can be found, and again
		/// until it reports its initialisation complete. Neither loop has a limit. Posting the link
		/// cue only after both loops end means the menu is ready to receive it.
		/// </summary>
		private static System.Collections.IEnumerator CoGotoQuestLinkScene(Zentenix.Define.CommonDefine.QuestLink questLink)
		{
			SceneManager.AddScene(ScenePattern.Top, new object[] { false });
			TopSceneWorker top = null;
			while (top == null)
			{
				yield return null;
				top = SceneManager.FindWorker<TopSceneWorker>();
			}
			while (!top.GetInitComplete())
			{
				yield return null;
			}
			GotoQuestLinkSceneInternal(questLink);
		}

		/// <summary>
		/// Most links post a FuncButton cue naming a main-menu button. Training, ConvertShop and
		/// PromocodeSet instead post LeaveTopScreen and then add a scene directly. A link value not
		/// listed here does nothing.
		/// </summary>
		private static void GotoQuestLinkSceneInternal(Zentenix.Define.CommonDefine.QuestLink questLink)
		{
			switch (questLink)
			{
				case Zentenix.Define.CommonDefine.QuestLink.Scout:
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Scout));
					break;
				case Zentenix.Define.CommonDefine.QuestLink.Form:
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.OrderChange));
					break;
				case Zentenix.Define.CommonDefine.QuestLink.Training:
					{
						// Leaving the top screen comes before the team organisation scene is
						// added. That scene receives GameBattleType.Team and true as its
						// arguments.
						MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
						object[] array = new object[2]
						{
							Zentenix.Define.CommonDefine.GameBattleType.Team,
							true
						};
						SceneManager.AddScene(ScenePattern.TeamOrganization, array);
						break;
					}
				case Zentenix.Define.CommonDefine.QuestLink.Pennant:
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Pennant));
					break;
				case Zentenix.Define.CommonDefine.QuestLink.Hometown:
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.HomeTown));
					break;
				case Zentenix.Define.CommonDefine.QuestLink.Excitematch:
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.ExciteMatch));
					break;
				case Zentenix.Define.CommonDefine.QuestLink.Skill:
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Skill));
					break;
				case Zentenix.Define.CommonDefine.QuestLink.Support:
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Support));
					break;
				case Zentenix.Define.CommonDefine.QuestLink.Abroad:
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.StudyAbroad));
					break;
				case Zentenix.Define.CommonDefine.QuestLink.Original:
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Original));
					break;
				case Zentenix.Define.CommonDefine.QuestLink.FanClub:
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.FanClub));
					break;
				case Zentenix.Define.CommonDefine.QuestLink.Exercise:
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Traning));
					break;
				case Zentenix.Define.CommonDefine.QuestLink.CompanyInfomation:
					// This case adds the owner information scene with no arguments and posts no
					// cue.
					SceneManager.AddScene(ScenePattern.OwnerInformation, new object[0]);
					break;
				case Zentenix.Define.CommonDefine.QuestLink.Contract:
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Contract));
					break;
				case Zentenix.Define.CommonDefine.QuestLink.Shop:
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.Shop));
					break;
				case Zentenix.Define.CommonDefine.QuestLink.ConvertShop:
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
					// ConvertShop and PromocodeSet both open the Shop scene. They differ only in
					// the Transition value passed as its single argument.
					SceneManager.AddScene(ScenePattern.Shop, new object[1] { Zentenix.Define.CommonDefine.Transition.SHOP_YP_CONVERT });
					break;
				case Zentenix.Define.CommonDefine.QuestLink.TenballShop:
					// The TenballShop link opens through the OwnerGuild menu button.
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.FuncButton).With(MainMenuCue.FuncButtonId.OwnerGuild));
					break;

				case Zentenix.Define.CommonDefine.QuestLink.PromocodeSet:
					MonoBehaviourSingleton<CueManager>.Instance.Post(new MainMenuCue(Cue.Category.UI, MainMenuCue.Id.LeaveTopScreen));
					SceneManager.AddScene(ScenePattern.Shop, new object[1] { Zentenix.Define.CommonDefine.Transition.SHOP_ONETIME_CARD });
					break;
			}
		}
	}
}
