/*
 * Edits an original player's profile on a working copy and sends it to the server. SetParameter
 * deep-copies the player into playerInfo and playerInfoBackup, fills the fields and labels, builds
 * the 3D card under BigCardRoot, and only then hooks the input events. The buttons open one of two
 * drumroll dialogs, and OnDrumrollClose writes the chosen value back into playerInfo; text fields
 * are committed by OnSubmit and OnUpdate. Each accepted change sets bUpdate, which decides whether
 * Decide sends SetOriginalPlayerProfile or just closes. Card image changes go to the server at
 * once through their own request, so cancelling resends the backup's cardImageId.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Player;
using Zentenix.Define.Original;
using Zentenix.ProtocolService;
using Zentenix;
namespace Zentenix
{
		// プロフィール編集ウィンドウ
		public class OriginalProfilePanel : UIElement
		{
				public GameObject BigCard;
				public GameObject BigCardRoot;
				public Camera CardCamera;

				[Serializable]
				public class StringInput
				{
						public UIInput input;
						public UILabel label;
				}

				[Serializable]
				public class ProfileButton
				{
						public UIButtonCustom button;
						public UILabel label;
				}

				public StringInput FirstName;		//名前
				public StringInput LastName;		//苗字
				public StringInput FirstNameKana;	//名前(かな)
				public StringInput LastNameKana;	//苗字(かな)
				public StringInput BackName;		//背面の名前

				public ProfileButton BackNumber;	//背番号
				public ProfileButton DominantArm;	//利き腕(取り扱い物)
				public ProfileButton Height;		//身長
				public ProfileButton FromTown;		//出身地
				public ProfileButton Birthday;		//誕生日
				public ProfileButton Form;			//フォーム・打ち方

				public UIButtonCustom CardChangeButton;	//カードイメージを変更する
				public UIButtonCustom DecideButton;		//決定する
				public UIButtonCustom CancelButton;		//キャンセルする
				public GameObject Drumroll1Panel;		//ドラムロール1
				public GameObject Drumroll2Panel;		//ドラムロール2
				public GameObject CardSelectPanel;		//カード選択ダイアログ
				public SpriteStocker ImageStocker;	//スプライト
				public OriginalCautionPanel CautionPanel;

				/// <summary>
				/// Working copy that all edits write into; it is deep-copied in SetParameter, so
				/// the caller's object changes only through the server refresh.
				/// </summary>
				private OriginalPlayerInfo playerInfo;
				/// <summary>
				/// Untouched copy taken at SetParameter; OnCancel compares its cardImageId with
				/// playerInfo's to detect an image change that was already sent.
				/// </summary>
				private OriginalPlayerInfo playerInfoBackup;
				private enum DrumRollType
				{
						BackNumber,
						DominantArm,
						Height,
						FromTown,
						Birthday,
						FormStyle,
				};

				/// <summary>
				/// Set by each drumroll opener so that the shared OnDrumrollClose callback knows
				/// which field the selection belongs to.
				/// </summary>
				private DrumRollType drumrollType;
				/// <summary>
				/// True once any field differs from what SetParameter loaded; it decides between
				/// sending the profile and a plain close, and triggers the cancel warning.
				/// </summary>
				private bool bUpdate;
				/// <summary>
				/// Last UIInput.selection seen by Update; a change means focus moved, which commits
				/// the text fields.
				/// </summary>
				private UIInput prevCurrent;
				/// <summary>
				/// Centering component of the month drum (Pos1st) in Drumroll2Panel; its onFinished
				/// drives the rebuilding of the day list.
				/// </summary>
				private UICenterOnChild centerOnChild;
				/// <summary>
				/// Maximum character counts; OnSubmit cuts longer names to 4 and kana to 7
				/// characters.
				/// </summary>
				private int NAME_LENGTH = 4;
				private int KANA_LENGTH = 7;

				private void Awake()
				{
						base.Awake();
						// Looked up once here because OnBirthday attaches and detaches its
						// onFinished handler each time the birthday dialog opens.
						centerOnChild = Drumroll2Panel.GetComponent<UIDrumrollWindow>().GetDrum(UIDrumrollWindow.Pos1st).GetComponent<UICenterOnChild>();
				}

				private void Start()
				{
						EventDelegate.Add(BackNumber.button.onClick, OnBackNumber);
						EventDelegate.Add(DominantArm.button.onClick, OnDominant);
						EventDelegate.Add(Height.button.onClick, OnHeight);
						EventDelegate.Add(FromTown.button.onClick, OnFromTown);
						EventDelegate.Add(Birthday.button.onClick, OnBirthday);
						EventDelegate.Add(Form.button.onClick, OnForm);
						EventDelegate.Add(CardChangeButton.onClick, OnChange);
						EventDelegate.Add(DecideButton.onClick, OnDecide);
						EventDelegate.Add(CancelButton.onClick, OnCancel);

						//入力OK
						Basic.AllowInput = true;
				}

				private void Update()
				{
						// Tab cycles focus LastName → FirstName → LastNameKana → FirstNameKana →
						// BackName → LastName; the else branch also covers BackName or no field
						// being focused.
						if (Input.GetKeyDown(KeyCode.Tab))
						{
								if (LastName.input.isSelected)
								{
										FirstName.input.isSelected = true;
								}
								else if (FirstName.input.isSelected)
								{
										LastNameKana.input.isSelected = true;
								}
								else if (LastNameKana.input.isSelected)
								{
										FirstNameKana.input.isSelected = true;
								}
								else if (FirstNameKana.input.isSelected)
								{
										BackName.input.isSelected = true;
								}
								else
								{
										LastName.input.isSelected = true;
								}
						}

						// Any focus change, whether from Tab or a click, runs OnSubmit, so leaving
						// a name field commits it without pressing Enter.
						if (prevCurrent != UIInput.selection)
						{
								prevCurrent = UIInput.selection;
                                OnSubmit();
						}

				}

				public override void OnDestroy()
				{
						// Only the card's own object is destroyed here; the panel tears down the
						// rest itself.
						BigCardValues prevCard = BigCardRoot.GetComponentInChildren<BigCardValues>();

						if (prevCard != null)
						{
								//カードオブジェクト破棄
								GameObject.Destroy(prevCard.gameObject);
						}
						base.OnDestroy();
				}

				private IEnumerator PanelClose(GameObject obj)
				{
						// Waits for the button tween to end before hiding the panel.
						yield return StartCoroutine(CoActionTween(obj));
						NGUITools.SetActive(gameObject, false);
						yield return new WaitForEndOfFrame();
				}

				private void OnBackNumber()
				{
						// Builds entries 1 to 99 whose ids equal the number, so the stored
						// uniformNo can be passed straight through as the selected id.
						List<DrumrollElementInfo> elementList = new List<DrumrollElementInfo>();

						for (int value = 1; value <= 99; value++)
						{
								DrumrollElementInfo elementInfo = new DrumrollElementInfo(value, value.ToString());
								elementList.Add(elementInfo);
						}

						Drumroll1Panel.SetActive(true);
						SetDrumRollData(elementList, playerInfo.uniformNo, string.Empty, GetText(TextId.ORIGINAL_PLAYER_UNIFORM_NO));
						drumrollType = DrumRollType.BackNumber;

						// The drum is scrolled to the current value inside the callback given to
						// CoActionTween rather than right after SetDrumRollData.
						StartCoroutine(CoActionTween(BackNumber.button.gameObject, () =>
								{
										Drumroll1Panel.GetComponent<UIDrumrollWindow>().SetTarget(playerInfo.uniformNo, 0);
								}));

						SeHandler.Instance.Play(SystemSeID.Click);
				}

				private void OnDominant()
				{
						int valueCount = 0;
						// Packs both sides into one id, throwing × 3 + batting; for example
						// throwing 1 and batting 2 gives 5.
						int selected = playerInfo.thowingType * 3 + playerInfo.battingType;
						List<DrumrollElementInfo> elementList = new List<DrumrollElementInfo>();

						// Lists the 2 × 3 = 6 throwing/batting combinations in the order the
						// packed ids 0 to 5 expect.
						for (int throwType = 0; throwType < 2; throwType++)
						{
								for (int battingType = 0; battingType < 3; battingType++)
								{
										DrumrollElementInfo elementInfo = new DrumrollElementInfo(
												valueCount,
												PlayerDefines.GetRightAndLeft(
														(RightAndLeft)throwType,
														(RightAndLeft)battingType)
										);
										elementList.Add(elementInfo);

										valueCount++;
								}
						}

						Drumroll1Panel.SetActive(true);
						SetDrumRollData(elementList, selected, string.Empty, GetText(TextId.ORIGINAL_PLAYER_SOCK));
						drumrollType = DrumRollType.DominantArm;

						StartCoroutine(CoActionTween(DominantArm.button.gameObject, () =>
								{
										Drumroll1Panel.GetComponent<UIDrumrollWindow>().SetTarget(selected, 0);
								}));

						SeHandler.Instance.Play(SystemSeID.Click);
				}

				private void OnHeight()
				{
						List<DrumrollElementInfo> elementList = new List<DrumrollElementInfo>();

						// Heights run from 165 to 200 in steps of 5, eight entries whose ids are
						// the centimetre values.
						for (int value = 165; value <= 200; value += 5)
						{
								DrumrollElementInfo elementInfo = new DrumrollElementInfo(value, value.ToString());
								elementList.Add(elementInfo);
						}

						Drumroll1Panel.SetActive(true);
						SetDrumRollData(elementList, playerInfo.height, string.Empty, GetText(TextId.ORIGINAL_PLAYER_HEIGHT));
						drumrollType = DrumRollType.Height;

						StartCoroutine(CoActionTween(Height.button.gameObject, () =>
								{
										Drumroll1Panel.GetComponent<UIDrumrollWindow>().SetTarget(playerInfo.height, 0);
								}));

						SeHandler.Instance.Play(SystemSeID.Click);
				}

				private void OnFromTown()
				{
						List<DrumrollElementInfo> elementList = new List<DrumrollElementInfo>();
						// Each hometown entry's id is its HometownType, matching what
						// playerInfo.hometown stores and what GetHometown in SetParameter reads.
						List<HometownInfoSpec> hometownInfoSpecList = ApplicationModel.Instance.GetHometownInfoSpecList_OriginalPlayer();

						foreach (HometownInfoSpec spec in hometownInfoSpecList)
						{
								DrumrollElementInfo data = new DrumrollElementInfo(spec.HometownType, GetText(spec.NameTextId));
								elementList.Add(data);
						}

						Drumroll1Panel.SetActive(true);
						SetDrumRollData(elementList, playerInfo.hometown, string.Empty, GetText(TextId.ORIGINAL_PLAYER_PLACE_ORIGIN));
						drumrollType = DrumRollType.FromTown;

						StartCoroutine(CoActionTween(FromTown.button.gameObject, () =>
								{
										Drumroll1Panel.GetComponent<UIDrumrollWindow>().SetTarget(playerInfo.hometown, 0);
								}));

						SeHandler.Instance.Play(SystemSeID.Click);
				}

				private void OnBirthday()
				{
						List<DrumrollElementInfo> monthElement = new List<DrumrollElementInfo>();
						List<List<DrumrollElementInfo>> elementList = new List<List<DrumrollElementInfo>>();
						List<int> selectedList = new List<int>();
						List<string> captionList = new List<string>();

						for (int month = 1; month <= 12; month++)
						{
								DrumrollElementInfo monthData = new DrumrollElementInfo(month, month.ToString());
								monthElement.Add(monthData);
						}

						List<DrumrollElementInfo> dayElement = new List<DrumrollElementInfo>();
						// The day drum is first sized from the stored year and month;
						// OnMonthSelect later resizes it when the month changes.
						int dayNum = System.DateTime.DaysInMonth(playerInfo.birthYear, playerInfo.birthMonth);

						for (int day = 1; day <= dayNum; day++)
						{
								DrumrollElementInfo dayData = new DrumrollElementInfo(day, day.ToString());
								dayElement.Add(dayData);
						}


						elementList.Add(monthElement);
						elementList.Add(dayElement);
						selectedList.Add(playerInfo.birthMonth);
						selectedList.Add(playerInfo.birthDay);
						captionList.Add(GetText(TextId.ORIGINAL_MONTH));
						captionList.Add(GetText(TextId.ORIGINAL_DAY));

						Drumroll2Panel.SetActive(true);
						SetDrumRollDataTwo(elementList, selectedList, GetText(TextId.ORIGINAL_PLAYER_BIRTHDAY), captionList);

						// The month-centering handler is detached while the lists load and
						// reattached only after both drums are targeted, so it reacts to the
						// user's scrolling rather than to the initial placement.
						centerOnChild.onFinished = null;
						drumrollType = DrumRollType.Birthday;

						StartCoroutine(CoActionTween(Birthday.button.gameObject, ()=>
								{
										Drumroll2Panel.GetComponent<UIDrumrollWindow>().SetTarget(playerInfo.birthMonth, 0);
										Drumroll2Panel.GetComponent<UIDrumrollWindow>().SetTarget(playerInfo.birthDay, UIDrumrollWindow.Pos2nd);

										centerOnChild.onFinished = OnMonthSelect;
								}));

						SeHandler.Instance.Play(SystemSeID.Click);
				}

				private void OnMonthSelect()
				{
						// Rebuilds the day drum for the month that has just centered, keeping the
						// chosen day within range.
						UIDrumrollWindow window = Drumroll2Panel.GetComponent<UIDrumrollWindow>();
						int month = (int)window.GetSelectedElement(UIDrumrollWindow.Pos1st).id;
						int day = (int)window.GetSelectedElement(UIDrumrollWindow.Pos2nd).id;
						int dayNum = System.DateTime.DaysInMonth(playerInfo.birthYear, month);
						// February always gets 28 days here, whatever DaysInMonth returned for the
						// stored birthYear.
						dayNum = month == 2 ? 28 : dayNum;

						List<DrumrollElementInfo> dayElement = new List<DrumrollElementInfo>();

						for (int value = 1; value <= dayNum; value++)
						{
								DrumrollElementInfo data = new DrumrollElementInfo(value, value.ToString());
								dayElement.Add(data);
						}

						// Clamps the day to the new month's length; for example day 31 with April
						// (30 days) becomes Min(31, 30) = 30.
						window.SetDrumrollList(dayElement, Math.Min(day, dayNum), UIDrumrollWindow.Pos2nd);
				}

				private void OnForm()
				{
						PlayerDefines playerDefines = new PlayerDefines();
						List<DrumrollElementInfo> elementList = new List<DrumrollElementInfo>();
						// The position decides whether the four entries are pitching or batting
						// form names, and which stored form is preselected.
						bool bPit = OriginalDefines.isPitcher((MainPositionType)playerInfo.mainPosition);
						int maxCount = 4;

						// Ids run from 1 to 4 and are stored as the form number directly.
						for (int value = 1; value <= maxCount; value++)
						{
								DrumrollElementInfo data = new DrumrollElementInfo(value, bPit ? playerDefines.GetPitchingFormStance(value) : playerDefines.GetBattingFormStance(value));
								elementList.Add(data);
						}

						Drumroll1Panel.SetActive(true);
						int selected = bPit ? playerInfo.pitchingForm : playerInfo.battingForm;
						SetDrumRollData(elementList, selected, string.Empty, GetText(TextId.ORIGINAL_PLAYER_FORM));
						drumrollType = DrumRollType.FormStyle;

						StartCoroutine(CoActionTween(Form.button.gameObject, ()=>
								{
										Drumroll1Panel.GetComponent<UIDrumrollWindow>().SetTarget(selected, 0);
								}));

						SeHandler.Instance.Play(SystemSeID.Click);
				}

				/// <summary>
				/// Shared close callback of both drumroll dialogs; runs as a coroutine because some
				/// cases wait on a card reload before finishing.
				/// </summary>
				private IEnumerator OnDrumrollClose(object data)
				{

						PanelCommonDialog.CallbackResult result = data as PanelCommonDialog.CallbackResult;
						// The first drum's selection is read before checking success; on failure
						// it is simply unused.
						UIDrumrollElement selectedElement1 = result.target.GetComponent<UIDrumrollWindow>().GetSelectedElement(UIDrumrollWindow.Pos1st);

						if (result.success)
						{
								switch (drumrollType)
								{
										case DrumRollType.BackNumber:
												if (playerInfo.uniformNo != selectedElement1.id)
												{
														playerInfo.uniformNo = (int)selectedElement1.id;
														BackNumber.label.text = selectedElement1.label;
														bUpdate = true;
												}
												break;
										case DrumRollType.DominantArm:
												// Unpacks the id built in OnDominant; for example id
												// 5 gives throwing 5 / 3 = 1 and batting 5 − 3 = 2.
												int throwType = (int)selectedElement1.id / 3;
												int battingType = (int)selectedElement1.id - throwType * 3;

												if (playerInfo.thowingType != throwType || playerInfo.battingType != battingType)
												{
														bool bThrowing = (playerInfo.thowingType != throwType);
														bool bBatting = (playerInfo.battingType != battingType);
														playerInfo.thowingType = throwType;
														playerInfo.battingType = battingType;
														DominantArm.label.text = selectedElement1.label;

														// For a pitcher or mainPosition 4 a change on either
														// side reloads the card; for other positions only a
														// batting change does.
														OriginalPlayerInfoEx playerEx = new OriginalPlayerInfoEx(playerInfo, null);
														bool bChange = false;
														if(playerEx.IsPitcher() || playerInfo.mainPosition == 4)
														{
															bChange = bThrowing || bBatting;
														}
														else
														{
															bChange = bBatting;
														}
													
														if(bChange)
														{
															playerEx.playerImageStocker = ImageStocker;
															// The card is rebuilt before bUpdate is set, so this
															// coroutine ends only after the new card exists.
															yield return StartCoroutine(UpdateCardImage(playerEx));
														}

														bUpdate = true;
												}
												break;
										case DrumRollType.Height:
												if (playerInfo.height != selectedElement1.id)
												{
														playerInfo.height = (int)selectedElement1.id;
														Height.label.text = selectedElement1.label;
														bUpdate = true;
												}
												break;
										case DrumRollType.FromTown:
												if (playerInfo.hometown != selectedElement1.id)
												{
														playerInfo.hometown = (int)selectedElement1.id;
														FromTown.label.text = selectedElement1.label;
														bUpdate = true;
												}
												break;
										case DrumRollType.Birthday:
												UIDrumrollElement selectedElement2 = result.target.GetComponent<UIDrumrollWindow>().GetSelectedElement(UIDrumrollWindow.Pos2nd);

												// Saves and relabels only when month or day actually
												// differs; the label is month, month text, day, day
												// text.
												if (playerInfo.birthMonth != selectedElement1.id || playerInfo.birthDay != selectedElement2.id)
												{
														playerInfo.birthMonth = (int)selectedElement1.id;
														playerInfo.birthDay = (int)selectedElement2.id;
														StringBuilder sb = new StringBuilder();
														sb.Append(playerInfo.birthMonth);
														sb.Append(GetText(TextId.ORIGINAL_MONTH));
														sb.Append(playerInfo.birthDay);
														sb.Append(GetText(TextId.ORIGINAL_DAY));
														Birthday.label.text = sb.ToString();

														bUpdate = true;
												}
												break;
										case DrumRollType.FormStyle:
												if (OriginalDefines.isPitcher((MainPositionType)playerInfo.mainPosition))
												{
														// Changing the pitching form while the current card
														// image has a nonzero Condition switches the card to
														// the first type-2 image whose Condition is 0.
														if (playerInfo.pitchingForm != selectedElement1.id)
														{
																OriginalPlayerImageSpec imageInfo = ApplicationModel.Instance.GetOriginalPlayerImage(playerInfo.cardImageId);

																if (imageInfo != null)
																{
																		if (imageInfo.Condition != 0)
																		{
																				List<OriginalPlayerImageSpec> imageList = ApplicationModel.Instance.GetOriginalPlayerImagesByType(2);

																				foreach (OriginalPlayerImageSpec image in imageList)
																				{
																						if (image.Condition == 0)
																						{
																								playerInfo.cardImageId = image.ImageId;
																								// The image change is sent to the server right away,
																								// not held until Decide, and this request is not
																								// waited on; only the card rebuild is awaited.
																								StartCoroutine(ChangeCardImage(playerInfo));
																								OriginalPlayerInfoEx playerEx = new OriginalPlayerInfoEx(playerInfo, null);
																								playerEx.playerImageStocker = ImageStocker;
																								yield return StartCoroutine(UpdateCardImage(playerEx));
																								// Stops after the first matching image; if none
																								// matches, cardImageId stays as it was.
																								break;
																						}
																				}
																		}
																}

																playerInfo.pitchingForm = (int)selectedElement1.id;
																bUpdate = true;
														}
												}
												else
												{
														if (playerInfo.battingForm != selectedElement1.id)
														{
																playerInfo.battingForm = (int)selectedElement1.id;
																bUpdate = true;
														}
												}
												// The label is refreshed from the selection even
												// when the form id did not change.
												Form.label.text = selectedElement1.label;
												break;
								}

								SeHandler.Play(SystemSeID.Click);
						}
						else
						{
								SeHandler.Play(SystemSeID.Cancel);
						}

						yield return new WaitForEndOfFrame();
				}

				private void OnChange()
				{
						CardSelectPanel.SetActive(true);
						// The dialog gets the working copy itself, so an image chosen there can
						// show up in playerInfo.cardImageId, which OnCancel checks.
						CardSelectPanel.GetComponent<OriginalCardImageChangeDialog>().SetParameter(playerInfo);
                        UIPlayTween tween = CardChangeButton.gameObject.GetComponent<UIPlayTween>();
                        tween.Play(true);
						SeHandler.Instance.Play(SystemSeID.Click);
				}

				private void OnDecide()
				{
						if (bUpdate)
						{
								// With changes pending, the profile is sent and the panel is
								// closed by the response handler; without changes it just closes.
								StartCoroutine(UpdatePlayerProfile());
						}
						else
						{
								StartCoroutine(PanelClose(DecideButton.gameObject));
						}

						SeHandler.Instance.Play(SystemSeID.Click);
				}

				private void OnCancel()
				{
						//未決定でキャンセルしようとしたら警告
						if (bUpdate || playerInfo.cardImageId != playerInfoBackup.cardImageId)
						{
								MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_TwoButton(
									GetText(TextId.COMM_WARNING),
									GetText(TextId.OWNER_CHANGE_CANCEL_CAUTION),
									GetText(TextId.COMM_OK),
									GetText(TextId.COMM_CANCEL),
									(SystemDialogManager.Button button) =>
									{
										// Left is the OK button; on confirm a changed image is
										// first set back to the backup's id before closing, and
										// otherwise the panel closes at once.
										if (button == SystemDialogManager.Button.Left)
										{
											if (playerInfo.cardImageId != playerInfoBackup.cardImageId)
											{
												StartCoroutine(CancelCardImage(playerInfoBackup));
											}
											else
											{
												StartCoroutine(PanelClose(CancelButton.gameObject));
											}
										}
									});
						}
						else
						{
								StartCoroutine(PanelClose(CancelButton.gameObject));
								SeHandler.Instance.Play(SystemSeID.Cancel);
						}
				}

				private IEnumerator CancelCardImage(OriginalPlayerInfo player)
				{
						// Resends the backup's image without waiting for the reply, rebuilds the
						// card from the backup, and only then closes.
						StartCoroutine(ChangeCardImage(player));

						OriginalPlayerInfoEx playerEx = new OriginalPlayerInfoEx(player, null);
						playerEx.playerImageStocker = ImageStocker;
						yield return StartCoroutine(UpdateCardImage(playerEx));

						yield return StartCoroutine(PanelClose(CancelButton.gameObject));
				}

				/// <summary>
				/// Commits the four name fields into playerInfo, trims them to their limits,
				/// updates the card's name, and enables Decide only when all five text fields are
				/// non-empty.
				/// </summary>
				private void OnSubmit()
				{
						bool bBoth = false;

						if (playerInfo.firstName != FirstName.input.value)
						{
								if (FirstName.input.value.Length > NAME_LENGTH)
								{
										// Cuts the name to NAME_LENGTH characters; for example a
										// 6-character entry keeps its first 4.
										FirstName.input.value = FirstName.input.value.Substring(0, NAME_LENGTH);
								}

								// The chained assignment stores the trimmed text into defaultText,
								// the label and playerInfo at the same time.
								playerInfo.firstName =
										FirstName.input.defaultText =
										FirstName.label.text = FirstName.input.value;
								bUpdate = true;
								// Set by any of the four name fields, including the kana ones, so
								// the card's name is rewritten whenever any of them changes.
								bBoth = true;
						}

						if (playerInfo.familyName != LastName.input.value)
						{
								if (LastName.input.value.Length > NAME_LENGTH)
								{
										LastName.input.value = LastName.input.value.Substring(0, NAME_LENGTH);
								}

								playerInfo.familyName =
										LastName.input.defaultText =
										LastName.label.text = LastName.input.value;
								bUpdate = true;
								bBoth = true;
						}

						// ひらがなのみ保存
						if (playerInfo.firstNameKana != FirstNameKana.input.value)
						{
								string kana = string.Empty;

								// Drops every character that OnValidateInputKana rejects, such as
								// katakana, kanji, Latin letters and the long-vowel mark, before
								// cutting to KANA_LENGTH.
								foreach (char letter in FirstNameKana.input.value.ToCharArray())
								{
										if (OnValidateInputKana(string.Empty, 0, letter) != '\0')
										{
												kana += letter;
										}
								}

								FirstNameKana.input.value = kana;

								if (FirstNameKana.input.value.Length > KANA_LENGTH)
								{
										FirstNameKana.input.value = FirstNameKana.input.value.Substring(0, KANA_LENGTH);
								}

								playerInfo.firstNameKana =
										FirstNameKana.input.defaultText =
										FirstNameKana.label.text = FirstNameKana.input.value;
								bUpdate = true;
								bBoth = true;
						}

						if (playerInfo.familyNameKana != LastNameKana.input.value)
						{
								string kana = string.Empty;

								foreach (char letter in LastNameKana.input.value.ToCharArray())
								{
										if (OnValidateInputKana(string.Empty, 0, letter) != '\0')
										{
												kana += letter;
										}
								}

								LastNameKana.input.value = kana;

								if (LastNameKana.input.value.Length > KANA_LENGTH)
								{
										LastNameKana.input.value = LastNameKana.input.value.Substring(0, KANA_LENGTH);
								}

								playerInfo.familyNameKana =
										LastNameKana.input.defaultText =
										LastNameKana.label.text = LastNameKana.input.value;
								bUpdate = true;
								bBoth = true;
						}

						BigCardValues card = BigCardRoot.GetComponentInChildren<BigCardValues>();

						if (card != null && bBoth)
						{
								// The card shows family name, a space, then first name.
								card.frontData.name.text = playerInfo.familyName + " " + playerInfo.firstName;
						}

						// Decide is re-enabled only when all five strings, including uniformName,
						// are non-empty.
						DecideButton.isEnabled = (playerInfo.firstName.Length > 0 && playerInfo.familyName.Length > 0 && playerInfo.firstNameKana.Length > 0 && playerInfo.familyNameKana.Length > 0 && playerInfo.uniformName.Length > 0);
				}

				/// <summary>
				/// onChange handler of the back-name field: upper-cases the text and mirrors it
				/// into playerInfo, the label, defaultText and the input.
				/// </summary>
				void OnUpdate()
				{
						bool bBoth = false;

						// After the upper-cased text is written back, a repeated call finds
						// playerInfo.uniformName equal to the value and changes nothing.
						if (playerInfo.uniformName != BackName.input.value)
						{
								string backName = BackName.input.value.ToUpper();
								playerInfo.uniformName =
										BackName.label.text =
										BackName.input.defaultText =
										BackName.input.value = backName;
								bUpdate = true;
								bBoth = true;
						}

						BigCardValues card = BigCardRoot.GetComponentInChildren<BigCardValues>();

						if (card != null && bBoth)
						{
								card.frontData.name.text = playerInfo.familyName + " " + playerInfo.firstName;
						}

						DecideButton.isEnabled = (playerInfo.firstName.Length > 0 && playerInfo.familyName.Length > 0 && playerInfo.firstNameKana.Length > 0 && playerInfo.familyNameKana.Length > 0 && playerInfo.uniformName.Length > 0);
				}

				/// <summary>
				/// Must finish before the panel is used: it resets the working copies and bUpdate,
				/// rebuilds the card and only at the end registers the input events.
				/// </summary>
				public IEnumerator SetParameter(OriginalPlayerInfo player)
				{
						// Two independent deep copies: one for editing and one kept for the cancel
						// comparison.
						playerInfo = (OriginalPlayerInfo)DeepCopyUtils.DeepCopy(player);
						playerInfoBackup = (OriginalPlayerInfo)DeepCopyUtils.DeepCopy(player);
						bUpdate = false;

						// Handlers are removed first so that the value assignments below do not
						// fire OnUpdate or OnSubmit against the new copy, and so that repeated
						// calls do not register them twice.
						EventDelegate.Remove(BackName.input.onChange, OnUpdate);
						EventDelegate.Remove(FirstName.input.onSubmit, OnSubmit);
						EventDelegate.Remove(LastName.input.onSubmit, OnSubmit);
						EventDelegate.Remove(FirstNameKana.input.onSubmit, OnSubmit);
						EventDelegate.Remove(LastNameKana.input.onSubmit, OnSubmit);

						// Removes every card left over from a previous call before a new one is
						// built.
						BigCardValues[] bigCards = BigCardRoot.GetComponentsInChildren<BigCardValues>();

						foreach (BigCardValues card in bigCards)
						{
								GameObject.Destroy(card.gameObject);
						}

						OriginalPlayerInfoEx playerEx = new OriginalPlayerInfoEx(playerInfo, null);
						PlayerDefines defines = new PlayerDefines();

						//名前
						FirstName.input.value =
								FirstName.input.defaultText =
								FirstName.label.text = playerInfo.firstName;
						// Name and kana fields only reject spaces while typing; the hiragana-only
						// filtering of kana happens later in OnSubmit.
						FirstName.input.onValidate =
								new UIInput.OnValidate(OnValidateInputName);

						//苗字
						LastName.input.value =
								LastName.input.defaultText =
								LastName.label.text = playerInfo.familyName;
						LastName.input.onValidate =
								new UIInput.OnValidate(OnValidateInputName);

						FirstNameKana.input.value =
								FirstNameKana.input.defaultText =
								FirstNameKana.label.text = playerInfo.firstNameKana;
						FirstNameKana.input.onValidate =
								new UIInput.OnValidate(OnValidateInputName);

						LastNameKana.input.value =
								LastNameKana.input.defaultText =
								LastNameKana.label.text = playerInfo.familyNameKana;
						LastNameKana.input.onValidate =
								new UIInput.OnValidate(OnValidateInputName);

						//背面の名前
						BackName.input.value =
								BackName.input.defaultText =
								BackName.label.text = playerInfo.uniformName;
						// The back name accepts only ASCII letters, '.', '-' and the apostrophe.
						BackName.input.onValidate =
								new UIInput.OnValidate(OnValidateInput);

						//背番号
						BackNumber.label.text = playerInfo.uniformNo.ToString();

						//利き腕
						DominantArm.label.text = PlayerDefines.GetRightAndLeft(
								(RightAndLeft)playerInfo.thowingType,
								(RightAndLeft)playerInfo.battingType);

						//身長
						Height.label.text = playerInfo.height.ToString();

						//出身地
						FromTown.label.text = PlayerDefines.GetHometown((Define.CommonDefine.HometownType)playerInfo.hometown);

						//フォーム
						if (OriginalDefines.isPitcher((MainPositionType)playerInfo.mainPosition))
						{
								Form.label.text = defines.GetPitchingFormStance(playerInfo.pitchingForm);
						}
						else
						{
								Form.label.text = defines.GetBattingFormStance(playerInfo.battingForm);
						}

						//誕生日
						StringBuilder sb = new StringBuilder();
						sb.Append(playerInfo.birthMonth);
						sb.Append(GetText(TextId.ORIGINAL_MONTH));
						sb.Append(playerInfo.birthDay);
						sb.Append(GetText(TextId.ORIGINAL_DAY));
						Birthday.label.text = sb.ToString();

						//3Dカード生成
						BigCardLoader loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, playerEx);
						// Waits for the card assets before CreateBigCard places the card under
						// BigCardRoot.
						yield return loader.LoadAsset();

						GameObject cardParent = loader.CreateBigCard(BigCardRoot, CardCamera);

						// Moves the card onto BigCardRoot's layer so that it shows in the same
						// view as its parent.
						NGUITools.SetLayer(cardParent, BigCardRoot.layer);

						BigCardValues bigCardValues = cardParent.GetComponent<BigCardValues>();
						bigCardValues.SetAssets(loader);
						bigCardValues.SetViewData(playerEx, playerEx.playerSpec, Define.BigCard.BigCardDispType.Base, false);
						bigCardValues.RemainingLabelHide();

						// イベントを再登録する
						EventDelegate.Add(BackName.input.onChange, OnUpdate);
						EventDelegate.Add(FirstName.input.onSubmit, OnSubmit);
						EventDelegate.Add(LastName.input.onSubmit, OnSubmit);
						EventDelegate.Add(FirstNameKana.input.onSubmit, OnSubmit);
						EventDelegate.Add(LastNameKana.input.onSubmit, OnSubmit);
                        // Decide is enabled unconditionally here; the non-empty check is applied
                        // only once OnSubmit or OnUpdate runs.
                        DecideButton.isEnabled = true;
				}

				/// <summary>
				/// Returning '\0' rejects the typed character; everything outside A–Z, a–z, '.',
				/// '-' and the apostrophe is rejected.
				/// </summary>
				private char OnValidateInput(string text, int charIndex, char addedChar)
				{
						if (addedChar >= 'A' && addedChar <= 'Z')
						{
								return addedChar;
						}
						else if (addedChar >= 'a' && addedChar <= 'z')
						{
								return addedChar;
						}
						else if (addedChar == '.' || addedChar == '-' || addedChar == '\'')
						{
								return addedChar;
						}
						else
						{
								return '\0';
						}
				}

				private char OnValidateInputName(string text, int charIndex, char addedChar)
				{
						//半角・全角スペースは禁止
						if (addedChar == ' ' || addedChar == '　')
						{
								return '\0';
						}

						return addedChar;
				}

				private char OnValidateInputKana(string text, int charIndex, char addedChar)
				{
						// Keeps only the hiragana range from small 'ぁ' up to 'ん'; OnSubmit also
						// reuses this check to filter pasted kana.
						if (addedChar >= 'ぁ' && addedChar <= 'ん')
						{
								return addedChar;
						}
						else
						{
								return '\0';
						}
				}

				/// <summary>
				/// Waits frame by frame until the profile response arrives; the flag is set on
				/// success and on error, so the wait always ends once a reply comes.
				/// </summary>
				private IEnumerator UpdatePlayerProfile()
				{
						//データ更新
						bool isLoaded = false;
						RequestSetOriginalPlayerProfile(response =>
								{
										isLoaded = true;
								});

						while (!isLoaded)
						{
								yield return null;
						}
				}

				private void RequestSetOriginalPlayerProfile(Action<SetOriginalPlayerProfile.Response> onAction)
				{
						SetOriginalPlayerProfile request = new SetOriginalPlayerProfile();
						// All edited profile fields are sent, but not cardImageId, which goes
						// through SetOriginalPlayerImage instead.
						request.request.originalPlayerId = playerInfo.originalPlayerId;
						request.request.firstName = playerInfo.firstName;
						request.request.familyName = playerInfo.familyName;
						request.request.firstNameKana = playerInfo.firstNameKana;
						request.request.familyNameKana = playerInfo.familyNameKana;
						request.request.uniformName = playerInfo.uniformName;
						request.request.uniformNo = playerInfo.uniformNo;
						request.request.birthMonth = playerInfo.birthMonth;
						request.request.birthDay = playerInfo.birthDay;
						request.request.height = playerInfo.height;
						request.request.hometown = playerInfo.hometown;
						request.request.pitchingForm = playerInfo.pitchingForm;
						request.request.thowingType = playerInfo.thowingType;
						request.request.battingForm = playerInfo.battingForm;
						request.request.battingType = playerInfo.battingType;

						ProtocolManager.Request(request);

						request.onReceiveResponse += (s) =>
						{
								SetOriginalPlayerProfile.Response res = s.responseObject as SetOriginalPlayerProfile.Response;

								if (res.status == (int)ProtocolStatusCode.STATUS_OK)
								{
										// On success the panel closes only after the scene worker
										// has refreshed the player data; if no worker is found it
										// stays open.
										OriginalSceneWorker workar = SceneManager.FindWorker<OriginalSceneWorker>();

										if (workar != null)
										{
												StartCoroutine(workar.RefleshOriginalPlayerDevelopmentInfo((int refleshStatus) =>
														{
																StartCoroutine(PanelClose(DecideButton.gameObject));
														}));
										}
								}
								else
								{
										MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)res.status);
								}

								if (onAction != null)
								{
										onAction(res);
								}
						};
				}

				/// <summary>
				/// Loads the single-drum dialog and points its close callback at OnDrumrollClose;
				/// every caller passes an empty title and a caption.
				/// </summary>
				private void SetDrumRollData(List<DrumrollElementInfo> list, int selected, string title, string caption)
				{

						UIDrumrollWindow window = Drumroll1Panel.GetComponent<UIDrumrollWindow>();

						window.SetTitle(title);
						window.SetDrumrollList(list, selected, UIDrumrollWindow.Pos1st);
						window.SetCaption(caption, UIDrumrollWindow.Pos1st);
						Drumroll1Panel.GetComponent<PanelCommonDialog>().SetCallback(PanelCommonDialog.CALLBACK_TYPE_CLOSE, OnDrumrollClose);

				}

				/// <summary>
				/// Two-drum version used by the birthday dialog: index 0 fills the month drum
				/// (Pos1st) and index 1 the day drum (Pos2nd).
				/// </summary>
				private void SetDrumRollDataTwo(List<List<DrumrollElementInfo>> list, List<int> selected, string title, List<string> caption)
				{
						UIDrumrollWindow window = Drumroll2Panel.GetComponent<UIDrumrollWindow>();

						window.SetTitle(title);
						window.SetDrumrollList(list[0], selected[0], UIDrumrollWindow.Pos1st);
						window.SetCaption(caption[0], UIDrumrollWindow.Pos1st);
						window.SetDrumrollList(list[1], selected[1], UIDrumrollWindow.Pos2nd);
						window.SetCaption(caption[1], UIDrumrollWindow.Pos2nd);
						Drumroll2Panel.GetComponent<PanelCommonDialog>().SetCallback(PanelCommonDialog.CALLBACK_TYPE_CLOSE, OnDrumrollClose);
				}

				//カードイメージを変更
				private IEnumerator ChangeCardImage(OriginalPlayerInfo player)
				{
						//データ更新
						bool isLoaded = false;
						RequestSetOriginalPlayerImage(player, response =>
								{
										isLoaded = true;
								});

						// Same per-frame wait as UpdatePlayerProfile; an error status shows a
						// dialog but still ends the wait.
						while (!isLoaded)
						{
								yield return null;
						}
				}

				private void RequestSetOriginalPlayerImage(OriginalPlayerInfo player, Action<SetOriginalPlayerImage.Response> onAction)
				{
						SetOriginalPlayerImage request = new SetOriginalPlayerImage();
						request.request.originalPlayerId = player.originalPlayerId;
						request.request.cardImageId = player.cardImageId;

						ProtocolManager.Request(request);

						request.onReceiveResponse += (s) =>
						{
								SetOriginalPlayerImage.Response res = s.responseObject as SetOriginalPlayerImage.Response;

								if (res.status != (int)ProtocolStatusCode.STATUS_OK)
								{
										MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)res.status);
								}

								if (onAction != null)
								{
										onAction(res);
								}
						};
				}

				//カードイメージを更新
				private IEnumerator UpdateCardImage(OriginalPlayerInfoEx playerEx)
				{
						BigCardValues bigCard = BigCardRoot.GetComponentInChildren<BigCardValues>();
						// The existing card is destroyed before the new assets load, so no card is
						// shown while loading.
						GameObject.Destroy(bigCard.gameObject);

						BigCardLoader loader = BigCardLoader.Create(BigCardLoader.Mode.CardOnly, playerEx);
						yield return loader.LoadAsset();

						GameObject cardParent = loader.CreateBigCard(BigCardRoot, CardCamera);

						NGUITools.SetLayer(cardParent, BigCardRoot.layer);

						BigCardValues bigCardValues = cardParent.GetComponent<BigCardValues>();
						bigCardValues.SetAssets(loader);
						bigCardValues.SetViewData(playerEx, playerEx.playerSpec, Define.BigCard.BigCardDispType.Base, false);
						bigCardValues.RemainingLabelHide();

						OriginalSceneWorker sceneWorker = SceneManager.FindWorker<OriginalSceneWorker>();

					if(sceneWorker != null)
					{
						yield return StartCoroutine(sceneWorker.RefleshOriginalPlayerDevelopmentInfo(null));
					}
				}
		}
}
