/*
 * Fills one row of the NGUI present list from a PresentBoxInfo. Setup is used for presents still
 * in the box: it sets the expiry label, name, description, contracted-days label and image, and
 * hooks the check button. SetupReceivedPresentImage is used for received presents and shows either
 * the caution label or the get icon. Both build the name and sprite through TryGetPresentName and
 * the description through GetPresentCommentText, then draw the image in SetupPresentImage.
 * SetupPresentImage spawns a minicard for player and manager cards and sets a sprite for
 * everything else. checkBox and presentId hold the row's selection for whoever reads them.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;

namespace Zentenix
{
	public class PresentItemDetailValues : MonoBehaviourExtends
	{
		/// <summary>
		/// Storage dates at or after this moment are shown as indefinite instead of as a date.
		/// </summary>
		private const string CheckTimeText = "2030/01/01 00:00";

		/// <summary>
		/// Widgets for one row, assigned in the inspector. Every method below assumes they are set.
		/// </summary>
		[System.Serializable]
		public class PresentItems
		{
			public UISprite itemIcon;
			public UILabel name;
			public UILabel explanation;
			public UILabel date;
			public UIButton checkButton;
			public UIToggle checkToggle;
			public UISprite getIcon;
			public UILabel caution;
			public GameObject useItem;
		}

		public PresentItems presentItem;

		public bool checkBox;
		public long presentId;

		/// <summary>
		/// Scale applied to spawned minicards so they fit the icon slot.
		/// </summary>
		private Vector3 minicardScaling = Vector3.one * 0.85f;

		/// <summary>
		/// プレゼント獲得履歴
		/// </summary>
		/// <param name="present"></param>
		public void Setup(PresentBoxInfo present, GameObject minicard)
		{
			// Each Setup starts the row unchecked and records which present it shows.
			this.checkBox = false;
			this.presentId = present.presentId;

			// 有効期限チェック用
			var checkTime = System.DateTime.Parse(PresentItemDetailValues.CheckTimeText);

			// 有効期限設定
			presentItem.date.text = string.Empty;
			// Only an empty string skips the label, which then stays blank.
			if (present.storageDate != string.Empty)
			{
				// 取得した保存期限が2030/01/01 00:00以上の場合は無期限とする。
				var showDate = System.DateTime.Parse(present.storageDate);
				if (checkTime <= showDate)
				{
					// The wildcard must be set before GetText, so that the PRESENT_DATE text picks
					// up the colon and the indefinite wording.
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.PRESENT_DATE
																			 , MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_COLON)
																			 + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_INDEFINITE_PERIOD));
					presentItem.date.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_DATE);
				}
				else
				{
					// Otherwise the server's date string is inserted unchanged.
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.PRESENT_DATE, present.storageDate);
					presentItem.date.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_DATE);
				}
			}

			// チェックボタンを押下
			EventDelegate.Add(presentItem.checkButton.onClick, OnClickCheckBox);

			string name;
			string spriteName;
			// The result is ignored, so the name and sprite may be empty, for example for YD
			// presents, which set no sprite.
			this.TryGetPresentName(present, out name, out spriteName);

			presentItem.name.text = name;
			// Must run after the name is set, because the branch without a comment id copies
			// presentItem.name.text into a wildcard.
			presentItem.explanation.text = this.GetPresentCommentText(present);

			// 契約日数表示ラベル
			UILabel useitemLabel = presentItem.useItem.GetComponentInChildren<UILabel>();
			if (useitemLabel != null)
			{
				Dictionary<TextWildCard, string> placeholderValues = new Dictionary<TextWildCard, string> ()
				{
					{ TextWildCard.PRESENT_CONTRACTED_DAYS, present.contractedDays.ToString() }
				};
				useitemLabel.text = GetText(TextId.PRESENT_CONTRACTED_DAYS, placeholderValues);
			}

			// 画像をセット
			this.SetupPresentImage(present, minicard, spriteName);
		}

		private string GetPresentCommentText(PresentBoxInfo present)
		{
			string explanation = string.Empty;

			// Without a comment id, presentComment itself is used as the text key, with the item
			// name as its wildcard. With one, the comma-separated presentReplaceValue fills the
			// parameter wildcards.
			if(present.presentCommentId == null)
			{
				this.SetWildCard(TextWildCard.ITEM_GET_COMQUEST_NAME, presentItem.name.text);
				explanation = MonoBehaviourSingleton<TextManager>.Instance.GetText(present.presentComment);
			}
			else
			{
				TextWildCard[] wildcards = { TextWildCard.WILDCARD_COMM_PARAMETER_0
				                           , TextWildCard.WILDCARD_COMM_PARAMETER_1
				                           , TextWildCard.WILDCARD_COMM_PARAMETER_2
				                           , TextWildCard.WILDCARD_COMM_PARAMETER_3
				                           };
				// For example, "a,b,c,d,e" splits into five pieces. The first four fill parameters
				// 0 to 3, and the fifth is dropped by the bound check.
				string[] paramList = present.presentReplaceValue.Split(',');

				for(int i=0; i < paramList.Length; i++)
				{
					if (i < wildcards.Length)
					{
						// Each piece is passed through GetText before it is set.
						this.SetWildCard(wildcards[i], GetText(paramList[i]));
					}
				}
				explanation = MonoBehaviourSingleton<TextManager>.Instance.GetText(present.presentCommentId);
			}
			return explanation;
		}

		/// <summary>
		/// 取得した画像をセット
		/// </summary>
		/// <param name="present"></param>
		/// <param name="get"></param>
		/// <param name="minicard"></param>
		public void SetupReceivedPresentImage(PresentBoxInfo present, int get, GameObject minicard)
		{
			string name;
			string spriteName;
			this.TryGetPresentName(present, out name, out spriteName);
			
			this.presentId = present.presentId;
			presentItem.name.text = name;
			presentItem.explanation.text = this.GetPresentCommentText(present);

			// A value of 1 shows the caution label, and any other value shows the get icon.
			// Neither is hidden here.
			if(get == 1)
			{
				presentItem.caution.gameObject.SetActive(true);
			}
			else
			{
				presentItem.getIcon.gameObject.SetActive(true);
			}

			this.SetupPresentImage(present, minicard, spriteName);
		}

		public void SetOwnerMark()
		{
			presentItem.useItem.SetActive(true);
		}
		#region 共通メソッド
		/// <summary>
		/// プレゼント名取得
		/// </summary>
		private bool TryGetPresentName(PresentBoxInfo presentInfo, out string presentName, out string presentImageName)
		{
			int itemId = presentInfo.itemId;
			int cardId = presentInfo.playerCardId;
			int presentType = presentInfo.presentType;
			int presentCount = presentInfo.presentCount;

			presentName = string.Empty;
			presentImageName = string.Empty;
			string presentCountStr = StringConversion.CommaStyle(presentCount);

			//※機種依存しないのでApplicationDefine.ios,androidで分けない
			switch ((CommonDefine.PresentType)presentType)
			{
				case CommonDefine.PresentType.YP:
				{
					// NUMBER must be set before GetText so the text shows the count.
					var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.YP);
					presentImageName = spec.PresentImageFileName;
				
					this.SetWildCard(TextWildCard.NUMBER, presentCountStr);
					presentName = this.GetText(TextId.COMM_GET_YP_WC);
					break;
				}
				
				case CommonDefine.PresentType.YD:
				{
					// No image name is set here, so the method returns false and SetupPresentImage
					// gets an empty sprite name.
					presentName = presentCountStr + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_PARAMETER_SP);
					break;
				}
				
				case CommonDefine.PresentType.BALL:
				{
					var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.BALL);
					presentImageName = spec.PresentImageFileName;
					presentName = GetText(TextId.COMM_TUKUBALL_COUNT
										  , new WildCardValue()
					                      { { TextWildCard.COUNT_TIME, presentCountStr } });
					break;
				}

				case CommonDefine.PresentType.ITEM:
				{
					// If the item spec is missing, the fallback name shows the raw itemId and
					// count.
					var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(itemId);
					if (spec != null)
					{
						this.SetWildCard(TextWildCard.PRESENT_NAME, spec.Name);
						presentImageName = spec.PresentImageFileName;

						string typeName = string.Empty;
						// A missing type leaves typeName null, which IsNullOrEmpty treats like an
						// empty name.
						Present.PresentDefines.PresentTypeDic.TryGetValue((Define.ItemInfo.Type)spec.Type, out typeName);

						if(!string.IsNullOrEmpty(typeName))
						{
							presentName = typeName + GetText(TextId.PRESENT_NAME_TYPE_1) + presentCountStr;
						}
						else
						{
							presentName = GetText(TextId.PRESENT_NAME_TYPE_2) + presentCountStr;
						}
					}
					else
					{
						presentName = "アイテムID:" + itemId + " x" + presentCountStr;
					}

					break;
				}

				// The image name chosen in this case is not drawn, because SetupPresentImage shows
				// a minicard for this type. It still counts towards the return value.
				case CommonDefine.PresentType.YK_CARD:
				{
					var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.YK_CARD);
					presentImageName = spec.PresentImageFileName;
				
					// With no player spec, the name stays empty while the image name is set, so
					// the method returns false.
					var pSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(cardId);
					if (pSpec != null){
						MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.PRESENT_NAME, pSpec.FullName);
						var fullCardName = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_PLAYER_CARD)
							+ MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_NAME_TYPE_1);
						presentName = fullCardName + presentCountStr;
						// 伝説カード用
						if (pSpec.IsLegend())
						{
							if (pSpec.IsPitcher())
							{
								// Legend and special cards replace the default image with a
								// pitcher or batter variant. A normal card changes only for
								// pitchers, so a normal batter keeps the default image.
								var pitcherSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.YK_CARD, 	// 4
								                                                                                           (int)CommonDefine.PresentItemType.YP_PLAYER_LEGEND_PITCHER); 		// 4
								presentImageName = pitcherSpec.PresentImageFileName;
							}
							else
							{
								var batterSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.YK_CARD, 	// 4
								                                                                                          (int)CommonDefine.PresentItemType.YP_PLAYER_LEGEND_BATTER); 		// 3
								presentImageName = batterSpec.PresentImageFileName;
							}
						}
						else if (pSpec.IsSpecial())
						{
							// スペシャルカード用
							if (pSpec.IsPitcher())
							{
								var pitcherSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.YK_CARD, 	                // 4
								                                                                                           (int)CommonDefine.PresentItemType.YP_PLAYER_SPECIAL_PITCHER);   // 8
								presentImageName = pitcherSpec.PresentImageFileName;
							}
							else
							{
								var batterSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.YK_CARD, 	// 4
								                                                                                          (int)CommonDefine.PresentItemType.YP_PLAYER_SPECIAL_BATTER);  // 7
								presentImageName = batterSpec.PresentImageFileName;
							}
						}
						else
						{
							// ノーマルカード用
							if (pSpec.IsPitcher())
							{
								var pitcherSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.YK_CARD, 	// 4
								                                                                                           (int)CommonDefine.PresentItemType.YP_PLAYER_PITCHER);          	// 2
								presentImageName = pitcherSpec.PresentImageFileName;
							}
						}
					}
					break;
				}
				
				case CommonDefine.PresentType.YK_MANAGER_CARD:
				{
					// Like player cards, manager cards are drawn as minicards, so this image name
					// only affects the return value.
					var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.YK_MANAGER_CARD,     // 5
					                                                                                   (int)CommonDefine.PresentItemType.YP_MANAGER_NORMAL); // 5
					presentImageName = spec.PresentImageFileName;
				
					var mSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(cardId);
					if (mSpec != null){
						MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.PRESENT_NAME, mSpec.FullName);
						var fullCardName = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_MANAGER_CARD)
							+ MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_NAME_TYPE_1);
						presentName = fullCardName + presentCountStr;
						// 伝説カード用
						if (mSpec.ManagerType == 3)
						{
							// spec is reassigned, replacing the image chosen at the start of this
							// case.
							spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.YK_MANAGER_CARD, 	// 5
							                                                                                (int)CommonDefine.PresentItemType.YP_MANAGER_LEGEND);   // 6
							presentImageName = spec.PresentImageFileName;
						}
					}
					break;
				}
				
				case CommonDefine.PresentType.SOUL:
				{
					var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.SOUL);
					presentImageName = spec.PresentImageFileName;
					// The localized soul label becomes the PRESENT_NAME wildcard, and the name is
					// that template followed by the count. SP_SOUL below repeats this with its own
					// label.
					string soulText = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_PARAMETER_SOUL);
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.PRESENT_NAME, soulText);
					presentName = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_NAME_TYPE_2) + presentCountStr;
					break;
				}

				case CommonDefine.PresentType.SP_SOUL:
				{
					var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)CommonDefine.PresentType.SP_SOUL);
					presentImageName = spec.PresentImageFileName;
					string soulText = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_PARAMETER_SP_SOUL);
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.PRESENT_NAME, soulText);
					presentName = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_NAME_TYPE_2) + presentCountStr;
					break;
				}
				
				//花道ノート
				case CommonDefine.PresentType.HANADO_NOTE:
				{
					// Follows the same template-plus-count pattern, with the spec name passed as
					// an inline wildcard.
					GetPresentContentString(CommonDefine.PresentType.HANADO_NOTE, presentCountStr, out presentImageName, out presentName);
					break;
				}

				//スペシャルアイテム
				case CommonDefine.PresentType.SUCCESSMEDAL:
				{
					// The lookup uses both itemId and the present type. If it fails, a spec looked
					// up by item type is tried next, and if both fail the name and image stay
					// empty.
					var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec(itemId, presentType);
					if(spec != null)
					{
						presentImageName = spec.PresentImageFileName;

						SetWildCard(TextWildCard.PRESENT_NAME, spec.Name);
						presentName = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PRESENT_NAME_TYPE_2) + presentCountStr;
					}
					else
					{
						var spec2 = ApplicationModel.Instance.GetItemInfoSpecFromType((int)CommonDefine.PresentItemType.PENNANT_MEDAL_RECEIPT); // 23番
						if(spec2 != null)
						{
							presentImageName = spec2.PresentImageFileName;
							this.SetWildCard(TextWildCard.PRESENT_NAME, spec2.Name);
							
							// The fallback name comes from a medal-count text rather than from the
							// template plus count.
							presentName = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_PENNANTMEDAL_GET_COUNT_WC
							                          , new WildCardValue() { { TextWildCard.MEDAL_COUNT, presentCountStr } });
						}
					}
					break;
				}
			}
			
			return !string.IsNullOrEmpty(presentName) && !string.IsNullOrEmpty(presentImageName);
		}

		#endregion
		public void OnClickCheckBox()
		{
			// Flips the flag and mirrors it to the toggle, so the widget and checkBox stay equal.
			this.checkBox = !this.checkBox;
			presentItem.checkToggle.value = checkBox;
		}

		/// <summary>
		/// Sets both the flag and the toggle without flipping, for callers that select or clear
		/// rows in bulk.
		/// </summary>
		public void SetToggle(bool set)
		{
			this.checkBox = set;
			presentItem.checkToggle.value = set;
		}

		#region 画像をセットするメソッド
		/// <summary>
		/// 画像のセット
		/// </summary>
		/// <param name="present">Present.</param>
		/// <param name="minicard">Minicard.</param>
		/// <param name="presentImageName">Sprite name.</param>
		private void SetupPresentImage(PresentBoxInfo present, GameObject minicard, string presentImageName)
		{
			// Card presents are drawn by instantiating the minicard prefab as a child at the
			// icon's position and scale, then hiding the sprite icon. Each call adds another
			// child.
			if (present.presentType == (int)CommonDefine.PresentType.YK_CARD)
			{
				var obj = NGUITools.AddChild(base.gameObject, minicard);
				obj.transform.localPosition = presentItem.itemIcon.transform.localPosition;
				obj.transform.localScale = minicardScaling;
				var mini = obj.GetComponent<MiniCardDrawer>();
				// The last argument is false for player cards and true for manager cards.
				mini.SetSimplePlayerInfo(present.playerCardId, present.parameters, false);
				presentItem.itemIcon.gameObject.SetActive(false);
			}
			else if (present.presentType == (int)CommonDefine.PresentType.YK_MANAGER_CARD)
			{
				var obj = NGUITools.AddChild(base.gameObject, minicard);
				obj.transform.localPosition = presentItem.itemIcon.transform.localPosition;
				obj.transform.localScale = minicardScaling;
				var mini = obj.GetComponent<MiniCardDrawer>();
				mini.SetSimplePlayerInfo(present.playerCardId, present.parameters, true);
				presentItem.itemIcon.gameObject.SetActive(false);
			}
			else
			{
				// All other types show the sprite named by TryGetPresentName.
				ItemImageUtility.SetSprite(presentItem.itemIcon, presentImageName, true);
				presentItem.itemIcon.gameObject.SetActive(true);
			}
		}

		private void GetPresentContentString(CommonDefine.PresentType presentType, string count, out string spriteName, out string presentContent)
		{
			// Builds the sprite name and the "name template plus count" text for a present type
			// whose data comes only from its special item spec.
			var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemInfoSpec((int)presentType);
			spriteName = spec.PresentImageFileName;
			
			presentContent = GetText(TextId.PRESENT_NAME_TYPE_2, new WildCardValue(){{ TextWildCard.PRESENT_NAME, spec.Name }}) + count;
		}
		#endregion
	}
}
