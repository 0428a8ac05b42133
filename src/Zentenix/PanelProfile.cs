/*
 * Edits an original player's profile. SetData clones the stored player info into a working copy,
 * fills the inputs, labels and card from it, and later edits go to that copy. Field buttons open a
 * one-drum or two-drum picker, and currentDrumRoll tells the shared close callbacks which property
 * and label to update. Decide sends the copy as a profile-save request, waits for the reply, and
 * either shows a banned-word caution or closes the panel; only an accepted save copies it back
 * into the shared data. Card image changes are saved at once by their own request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Zentenix.Define.OriginalPlayer;

namespace Zentenix
{
	public class PanelProfile : CommonPanelBase, OriginalPlayerSceneWorker.IDataRecievable
	{
		/// <summary>
		/// Identifies which picker is open: each click handler stores it in currentDrumRoll, and
		/// handleDrumRollResult reads it when the picker closes to decide which property and label
		/// the selection goes to.
		/// </summary>
		private enum DrumRoll_ID 
		{
			DominantArm,
			Height,
			Home,
			Birthdate,
			Form,
			BackNumber
		};

		/// <summary>
		/// Widgets assigned in the inspector; Start and OnDestroy add and remove handlers on the
		/// buttons and the two name inputs, so each of those must be set.
		/// </summary>
		[System.Serializable]
		public class UIElements
		{
			public UIButton				buttonDecide;
			public UIButton 			buttonChange;
			public UIInput				inputLastName;
			public UIInput				inputFirstName;
			public UIInput				inputLastNameKana;
			public UIInput				inputFirstNameKana;
			public UIInput				inputBackName;
			public UIButton 			buttonBackNumber;
			public UIButton 			buttonDominantArm;
			public UIButton 			buttonHeight;
			public UIButton 			buttonHome;
			public UIButton 			buttonBirthdate;
			public UIButton 			buttonForm;
			public UILabel				labelBackNumber;
			public UILabel				labelDominantArm;
			public UILabel				labelHeight;
			public UILabel				labelHome;
			public UILabel				labelBirthdate;
			public UILabel				labelForm;
			public OriginalPlayerProfileCard card;
		}

		public UIElements ui;
		public OriginalPlayerItemHolder itemHolder;

		/// <summary>
		/// Data handed to SetData; its opdevInfo.playerInfo is only overwritten after the server
		/// answers a profile save without a logic error.
		/// </summary>
		private ProfileData _data;
		private PanelActivationHelper _windowHelper;
		private UILabel currentSelectedLabel;
		private DrumRoll_ID currentDrumRoll;
		/// <summary>
		/// Working copy edited by the pickers, the name fields and the image choice; its values are
		/// what the save and image requests send.
		/// </summary>
		private Zentenix.ProtocolService.Param.OriginalPlayerInfo _inputOpInfo;
		/// <summary>
		/// Reply of the latest profile save, set by the response handler and polled by
		/// SetOriginalPlayerProfileRequest to know the server has answered.
		/// </summary>
		private Zentenix.ProtocolService.SetOriginalPlayerProfile.Response setProfileResponse;

		public override void Awake()
		{
			base.Awake ();
		}

		public override void Start()
		{
			// Tracks the panels this profile panel has activated, so a picker that finishes
			// opening can hide the others.
			_windowHelper = new PanelActivationHelper();
			EventDelegate.Add(ui.buttonDecide.onClick, onDecideClick);
			EventDelegate.Add(ui.buttonChange.onClick, onChangeClick);
			EventDelegate.Add(ui.buttonDominantArm.onClick, onDominantArmClick);
			EventDelegate.Add(ui.buttonHeight.onClick, onHeightClick);
			EventDelegate.Add(ui.buttonHome.onClick, onHomeClick);
			EventDelegate.Add(ui.buttonBirthdate.onClick, onBirthdateClick);
			EventDelegate.Add(ui.buttonForm.onClick, onFormClick);
			EventDelegate.Add(ui.buttonBackNumber.onClick, onBackNumberClick);
			// Only the family and first name inputs update the card as the user types; kana and
			// back name are read when the save request is built.
			EventDelegate.Add(ui.inputFirstName.onChange, onNameChange);
			EventDelegate.Add(ui.inputLastName.onChange, onNameChange);

			base.Start ();
		}

		public override void OnDestroy()
		{
			EventDelegate.Remove(ui.buttonDecide.onClick, onDecideClick);
			EventDelegate.Remove(ui.buttonChange.onClick, onChangeClick);
			EventDelegate.Remove(ui.buttonDominantArm.onClick, onDominantArmClick);
			EventDelegate.Remove(ui.buttonHeight.onClick, onHeightClick);
			EventDelegate.Remove(ui.buttonHome.onClick, onHomeClick);
			EventDelegate.Remove(ui.buttonBirthdate.onClick, onBirthdateClick);
			EventDelegate.Remove(ui.buttonForm.onClick, onFormClick);
			EventDelegate.Remove(ui.buttonBackNumber.onClick, onBackNumberClick);
			EventDelegate.Remove(ui.inputFirstName.onChange, onNameChange);
			EventDelegate.Remove(ui.inputLastName.onChange, onNameChange);
			
			base.OnDestroy ();
		}

		private void onNameChange()
		{
			ui.card.SetPlayerName(ui.inputLastName.value + " " + ui.inputFirstName.value);
		}

		private void onDecideClick()
		{
			// Run as a coroutine because the save waits across frames for the server reply.
			StartCoroutine(SetOriginalPlayerProfileRequest ());
		}

		private void onChangeClick()
		{
			// Opens the image panel with its open animation, hands it the working copy so it can
			// offer images for this player's type and arms and preselect the current one, and
			// registers the handler that applies the choice when it closes.
			GameObject panel = itemHolder.panelSelectPlayerImage;
			GameObject triger = itemHolder.animationSelectPalyerImage;
			StartCoroutine(_coWindowOpen(panel, triger));

			PanelSelectPlayerImage.InitData param = new PanelSelectPlayerImage.InitData();
			param.opInfo = _inputOpInfo;
			StartCoroutine(panel.GetComponent<PanelSelectPlayerImage>().SetData(param));
			panel.GetComponent<PanelSelectPlayerImage>().SetCallback(
				PanelSelectPlayerImage.CALLBACK_TYPE_CLOSE,
				OnPanelPlayerSelectImageClose);
		}

		public IEnumerator OnPanelPlayerSelectImageClose(object data)
		{
			// Shows the chosen sprite on the card, stores its id in the working copy and sends the
			// image request right away, independent of the decide button.
			PanelSelectPlayerImage.SelectionResult result = data as PanelSelectPlayerImage.SelectionResult;
			ui.card.ChangeCardImage(result.spriteData);
			_inputOpInfo.cardImageId = result.selectedId;
			//ここでデータ更新のリクエスト送信を行う
			yield return StartCoroutine(SetOriginalPlayerImageRequest ());
		}

		private void onDominantArmClick()
		{
			// Throwing and batting sides are picked as one combined entry, so the stored pair is
			// mapped to that entry's id to preselect it.
			List<DrumrollElementInfo> list = OriginalPlayerDefines.GetDominantArmList();
			StartCoroutine(_coShowDrumRoll1(list, OriginalPlayerDefines.GetDominantArmSetById(_inputOpInfo.thowingType, _inputOpInfo.battingType), string.Empty, "投打"));
			currentDrumRoll = DrumRoll_ID.DominantArm;
		}

		private void onHeightClick()
		{
			List<DrumrollElementInfo> list = OriginalPlayerDefines.GetHeightList ();
			StartCoroutine(_coShowDrumRoll1(list, _inputOpInfo.height, string.Empty, "身長"));
			currentDrumRoll = DrumRoll_ID.Height;
		}

		private void onBackNumberClick()
		{
			List<DrumrollElementInfo> list = OriginalPlayerDefines.GetBackNumberList ();
			StartCoroutine(_coShowDrumRoll1(list, _inputOpInfo.uniformNo, string.Empty, "背番号"));
			currentDrumRoll = DrumRoll_ID.BackNumber;
		}

		private void onHomeClick()
		{
			// Hometown entries come from the HometownType enum, with display text from
			// GetHometown.
			List<DrumrollElementInfo> list = OriginalPlayerDefines.GetDrumRollListFromEnum<Define.CommonDefine.HometownType>(x => { 
				return Define.Player.PlayerDefines.GetHometown(x); 
			});

		 	StartCoroutine(_coShowDrumRoll1(list, _inputOpInfo.hometown, string.Empty, "出身地"));
			currentDrumRoll = DrumRoll_ID.Home;
		}

		private void onFormClick()
		{
			// The offered forms depend on whether the main position gives a pitcher or batter
			// type.
			List<DrumrollElementInfo> list = OriginalPlayerDefines.GetPitchingBattingFormList(PlayerType.GetTypeByPosition(_inputOpInfo.mainPosition));
			StartCoroutine(_coShowDrumRoll1(list, _inputOpInfo.pitchingForm, string.Empty, "フォーム"));
			currentDrumRoll = DrumRoll_ID.Form;
		}

		private void onBirthdateClick()
		{
			// Birthdate uses the two-drum window: months, and the days of the stored month in
			// birthYear; the year itself is not editable here.
			StartCoroutine(_coShowDrumRoll2(OriginalPlayerDefines.GetMonthList(), 
				OriginalPlayerDefines.GetDaysInMonthList(_inputOpInfo.birthYear, _inputOpInfo.birthMonth), 
				_inputOpInfo.birthMonth, 
				_inputOpInfo.birthDay, 
				"誕生日", "月", "日"
			));
			// Makes the day drum follow the month drum; drumroll2CloseCallback removes this
			// handler, so each open adds one and each close removes one.
			itemHolder.panelDrumrollWindows[1].GetComponent<UIDrumrollWindow>().GetDrum(UIDrumrollWindow.Pos1st).GetComponent<UIScrollView>().onStoppedMoving += onMonthSelected;
			currentDrumRoll = DrumRoll_ID.Birthdate;
		}

		/// <summary>
		/// Activates the one-drum window, waits a frame, fills the first drum with the list and
		/// preselected id, registers the close callback, plays the open animation and only then
		/// hides the other active panels. Callers pass an empty title and put the field name in the
		/// caption.
		/// </summary>
		private IEnumerator _coShowDrumRoll1(List<DrumrollElementInfo> list, int selected, string title, string caption)
		{
			GameObject activePanel = itemHolder.panelDrumrollWindows[0];
			GameObject animation = itemHolder.animationDrumroll1;
			_windowHelper.addActivePanel(activePanel, true);
			yield return new WaitForEndOfFrame();
			
			UIDrumrollWindow drumroll = activePanel.GetComponent<UIDrumrollWindow>();
			itemHolder.panelDrumrollWindows[0].GetComponent<PanelCommonDialog>().SetCallback(PanelCommonDialog.CALLBACK_TYPE_CLOSE, drumrollCloseCallback);
			drumroll.SetDrumrollList(list, selected, UIDrumrollWindow.Pos1st);
			drumroll.SetTitle(title);
			drumroll.SetCaption(caption, UIDrumrollWindow.Pos1st);
			
			yield return StartCoroutine(playAnimaion(animation, true));
			_windowHelper.hideActivePanelsExcept(activePanel);
		}

		/// <summary>
		/// Two-drum counterpart of _coShowDrumRoll1; both columns share one title and each gets its
		/// own list, preselection and caption.
		/// </summary>
		private IEnumerator _coShowDrumRoll2(List<DrumrollElementInfo> list1, List<DrumrollElementInfo> list2, int selected1, int selected2, string title, string caption1, string caption2)
		{
			GameObject activePanel = itemHolder.panelDrumrollWindows[1];
			GameObject animation = itemHolder.animationDrumroll2;
			_windowHelper.addActivePanel(activePanel, true);
			yield return new WaitForEndOfFrame();

			UIDrumrollWindow drumroll = activePanel.GetComponent<UIDrumrollWindow>();


			drumroll.SetDrumrollList(list1, selected1, UIDrumrollWindow.Pos1st);
			drumroll.SetTitle(title);
			drumroll.SetCaption(caption1, UIDrumrollWindow.Pos1st);

			drumroll.SetDrumrollList(list2, selected2, UIDrumrollWindow.Pos2nd);
			drumroll.SetTitle(title);
			drumroll.SetCaption(caption2, UIDrumrollWindow.Pos2nd);

			itemHolder.panelDrumrollWindows[1].GetComponent<PanelCommonDialog>().SetCallback(PanelCommonDialog.CALLBACK_TYPE_CLOSE, drumroll2CloseCallback);
			
			yield return StartCoroutine(playAnimaion(animation, true));
			_windowHelper.hideActivePanelsExcept(activePanel);
		}

		/// <summary>
		/// Rebuilds the day drum when the month drum stops, using the stored year and the month now
		/// shown, and keeps the current day id as the selection; e.g. month id 2 and day id 31
		/// rebuild the list with GetDaysInMonthList(birthYear, 2) and pass 31 as selected.
		/// </summary>
		private void onMonthSelected()
		{
			int yearSelected = _inputOpInfo.birthYear;

			UIDrumrollWindow drumroll = itemHolder.panelDrumrollWindows[1].GetComponent<UIDrumrollWindow>();
			int monthSelected = (int)drumroll.GetSelectedElement(UIDrumrollWindow.Pos1st).id;
			int daySelected = (int)drumroll.GetSelectedElement(UIDrumrollWindow.Pos2nd).id;

			drumroll.SetDrumrollList(
				OriginalPlayerDefines.GetDaysInMonthList(yearSelected, monthSelected),
				daySelected, UIDrumrollWindow.Pos2nd);
		}

		/// <summary>
		/// Only a successful close applies the selected element; any other close leaves the working
		/// copy and labels as they were.
		/// </summary>
		private IEnumerator drumrollCloseCallback(object data)
		{
			PanelCommonDialog.CallbackResult result = data as PanelCommonDialog.CallbackResult;
			if (result.success) {
				UIDrumrollElement element = result.target.GetComponent<UIDrumrollWindow>().GetSelectedElement(UIDrumrollWindow.Pos1st);
				handleDrumRollResult(currentDrumRoll, element);
			}
			yield return new WaitForEndOfFrame ();
		}

		/// <summary>
		/// Same as drumrollCloseCallback with both drums read; the month handler is removed whether
		/// or not the close was successful.
		/// </summary>
		private IEnumerator drumroll2CloseCallback(object data)
		{
			PanelCommonDialog.CallbackResult result = data as PanelCommonDialog.CallbackResult;
			if (result.success) {
				UIDrumrollElement element1 = result.target.GetComponent<UIDrumrollWindow>().GetSelectedElement(UIDrumrollWindow.Pos1st);
				UIDrumrollElement element2 = result.target.GetComponent<UIDrumrollWindow>().GetSelectedElement(UIDrumrollWindow.Pos2nd);
				handleDrumRollResult(currentDrumRoll, element1, element2);
			}

			
			result.target.GetComponent<UIDrumrollWindow>().GetDrum(UIDrumrollWindow.Pos1st).GetComponent<UIScrollView>().onStoppedMoving -= onMonthSelected;
			
			yield return new WaitForEndOfFrame ();
		}


		/// <summary>
		/// Writes a picker choice into the working copy and the matching label; selectedElement2 is
		/// read only for Birthdate, which only drumroll2CloseCallback supplies.
		/// </summary>
		private void handleDrumRollResult(DrumRoll_ID id, UIDrumrollElement selectedElement1, UIDrumrollElement selectedElement2 = null)
		{
			switch (id)
			{
			case DrumRoll_ID.DominantArm:
				// One combined entry id is resolved twice, once for the batter side and once for
				// the pitcher side.
				_inputOpInfo.battingType = OriginalPlayerDefines.GetDominantArmByType((int)selectedElement1.id, PlayerType.BATTER);
				_inputOpInfo.thowingType = OriginalPlayerDefines.GetDominantArmByType((int)selectedElement1.id, PlayerType.PITCHER);
				ui.labelDominantArm.text = selectedElement1.label;
				break;
			case DrumRoll_ID.Home:
				_inputOpInfo.hometown = (int)selectedElement1.id;
				ui.labelHome.text = selectedElement1.label;
				break;
			case DrumRoll_ID.Height:
				_inputOpInfo.height = (int)selectedElement1.id;
				ui.labelHeight.text = selectedElement1.label;
				break;
			case DrumRoll_ID.Form:
				// The same id goes into both forms; the save request later sends only the one
				// matching the main position.
				_inputOpInfo.pitchingForm = (int)selectedElement1.id;
				_inputOpInfo.battingForm = (int)selectedElement1.id;
				ui.labelForm.text = selectedElement1.label;
				break;
			case DrumRoll_ID.Birthdate:
				_inputOpInfo.birthMonth = (int)selectedElement1.id;
				_inputOpInfo.birthDay = (int)selectedElement2.id;
				// The label is built from the element labels parsed as numbers, so month and day
				// labels must be plain integers or int.Parse throws.
				ui.labelBirthdate.text = ProfileData.GetBirthDateString(int.Parse(selectedElement1.label), int.Parse(selectedElement2.label));
				break;
			case DrumRoll_ID.BackNumber:
				_inputOpInfo.uniformNo = (int)selectedElement1.id;
				ui.labelBackNumber.text = selectedElement1.label;
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Must run before any picker, image change or save, since all of them read _inputOpInfo.
		/// </summary>
		public IEnumerator SetData(object data)
		{
			_data = data as ProfileData;
			// Cloning keeps edits out of _data until a save is accepted, so leaving without saving
			// changes nothing stored.
			_inputOpInfo = OriginalPlayerInfoConverter.Clone(_data.opdevInfo.playerInfo);
			
			ui.inputLastName.value = _inputOpInfo.familyName;
			ui.inputFirstName.value = _inputOpInfo.firstName;
			ui.inputFirstNameKana.value = _inputOpInfo.firstNameKana;
			ui.inputLastNameKana.value = _inputOpInfo.familyNameKana;
			ui.inputBackName.value = _inputOpInfo.uniformName;
			ui.labelDominantArm.text = OriginalPlayerDefines.GetDominantArmStringById(OriginalPlayerDefines.GetDominantArmSetById(_inputOpInfo.thowingType, _inputOpInfo.battingType));
			// Pitchers show their pitching form, all other positions their batting form.
			if (PlayerType.isPitcher(_inputOpInfo.mainPosition)) {
				ui.labelForm.text = OriginalPlayerDefines.GetPitchingBattingFormStringById(PlayerType.PITCHER, _inputOpInfo.pitchingForm);
			}
			else {
				ui.labelForm.text = OriginalPlayerDefines.GetPitchingBattingFormStringById(PlayerType.BATTER, _inputOpInfo.battingForm);
			}
			// Looks up the stored hometown id in the same list the picker shows, so that id has to
			// be present for .label to be read.
			ui.labelHome.text = OriginalPlayerDefines.GetDrumRollListFromEnum<Define.CommonDefine.HometownType>(x => { 
				return Define.Player.PlayerDefines.GetHometown(x); 
			}).Find(x => x.id == _inputOpInfo.hometown).label;
			ui.labelBirthdate.text = ProfileData.GetBirthDateString(_inputOpInfo.birthMonth, _inputOpInfo.birthDay);
			ui.labelHeight.text = _inputOpInfo.height.ToString();
			ui.labelBackNumber.text = _inputOpInfo.uniformNo.ToString();
			ui.card.SetPlayerName (ui.inputLastName.value + " " + ui.inputFirstName.value);

			// The card's own loading is awaited before this coroutine finishes.
			yield return StartCoroutine(ui.card.SetData(_data));
			yield return new WaitForEndOfFrame ();
		}

		//オリジナル選手のプロフィール変更
		private IEnumerator SetOriginalPlayerProfileRequestDummy()
		{
			Zentenix.ProtocolService.SetOriginalPlayerProfile service = new Zentenix.ProtocolService.SetOriginalPlayerProfile ();

			//==============
			//リクエスト値
			//==============
			service.request.originalPlayerId = _inputOpInfo.originalPlayerId;
			service.request.firstName         = _inputOpInfo.firstName         = ui.inputFirstName.value;
			service.request.familyName        = _inputOpInfo.familyName        = ui.inputLastName.value;
			service.request.firstNameKana     = _inputOpInfo.firstNameKana     = ui.inputFirstNameKana.value;
			service.request.familyNameKana    = _inputOpInfo.familyNameKana    = ui.inputLastNameKana.value;
			service.request.uniformName       = _inputOpInfo.uniformName       = ui.inputBackName.value; 
			service.request.uniformNo         = _inputOpInfo.uniformNo;
			service.request.birthMonth        = _inputOpInfo.birthMonth;
			service.request.birthDay          = _inputOpInfo.birthDay;
			service.request.height            = _inputOpInfo.height;
			service.request.hometown          = _inputOpInfo.hometown;
			service.request.thowingType       = _inputOpInfo.thowingType;
			service.request.battingType       = _inputOpInfo.battingType;
			if (!PlayerType.isPitcher(_inputOpInfo.mainPosition)) { service.request.battingForm = _inputOpInfo.battingForm; }
			else { service.request.pitchingForm = _inputOpInfo.pitchingForm; }

			string debug = JsonUtility.ToJson(service.request);
			debug = JsonUtility.DecodeEncodedNonAsciiCharacters(debug);

			if (ui.inputBackName.value == "abc") {
				PanelCaution.InitData param = new PanelCaution.InitData();
				param.type = PanelCaution.InitData.PANEL_TYPE.WORD_ERROR;
				PostCue(new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.ShowCaution)
				        .With(param));
				yield break;
			}
			yield return new WaitForEndOfFrame ();
			PostCue(new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.OnProfileClose));
		}
		
		//オリジナル選手のプロフィール変更
		private IEnumerator SetOriginalPlayerProfileRequest()
		{
			// Cleared first so the wait loop below ends on this request's reply and not on one
			// left from an earlier attempt.
			setProfileResponse = null;

			Zentenix.ProtocolService.SetOriginalPlayerProfile service = new Zentenix.ProtocolService.SetOriginalPlayerProfile ();

			//==============
			//リクエスト値
			//==============
			service.request.originalPlayerId = _inputOpInfo.originalPlayerId;
			// Each chained assignment writes the input text into both the request and the working
			// copy, so typed text stays in the copy if the save is rejected.
			service.request.firstName         = _inputOpInfo.firstName         = ui.inputFirstName.value;
			service.request.familyName        = _inputOpInfo.familyName        = ui.inputLastName.value;
			service.request.firstNameKana     = _inputOpInfo.firstNameKana     = ui.inputFirstNameKana.value;
			service.request.familyNameKana    = _inputOpInfo.familyNameKana    = ui.inputLastNameKana.value;
			service.request.uniformName       = _inputOpInfo.uniformName       = ui.inputBackName.value; 
			service.request.uniformNo         = _inputOpInfo.uniformNo;
			service.request.birthMonth        = _inputOpInfo.birthMonth;
			service.request.birthDay          = _inputOpInfo.birthDay;
			service.request.height            = _inputOpInfo.height;
			service.request.hometown          = _inputOpInfo.hometown;
			service.request.thowingType       = _inputOpInfo.thowingType;
			service.request.battingType       = _inputOpInfo.battingType;
			// Only the form for the player's type is copied from the working copy.
			if (!PlayerType.isPitcher(_inputOpInfo.mainPosition)) { service.request.battingForm = _inputOpInfo.battingForm; }
			else { service.request.pitchingForm = _inputOpInfo.pitchingForm; }

			// A form still at 0 is sent as 1; e.g. for a pitcher battingForm is not set above, so
			// if it is 0 it goes out as 1.
			if (service.request.battingForm == 0) { service.request.battingForm = 1; }
			if (service.request.pitchingForm == 0) { service.request.pitchingForm = 1; }

			// Subscribed before the request is sent so the reply is caught; the handler
			// unsubscribes itself.
			service.onReceiveResponse += onReceiveSetOriginalPlayerProfileResponse;
			yield return ProtocolManager.Request(service);


			// Waits one fixed update at a time until the response handler has stored the reply.
			while (setProfileResponse == null) {
				yield return new WaitForFixedUpdate();
			}
			// A logic error is shown as a banned-word caution; the placeholder is replaced with
			// the field that matches the error status, and other statuses keep the template
			// unchanged.
			if (setProfileResponse.result == (int)Zentenix.Define.CommonDefine.ProtocolResult.LOGIC_ERROR) {
				string message = "「[[*]]」に、禁止語が含まれている為、登録できません。";
				if (setProfileResponse.status == Zentenix.Define.CommonDefine.ErrorId.FAILURE_WORD_CHECK_IN_FIRST_NAME) {
					message = message.Replace("[[*]]", "名前");
				}
				else if (setProfileResponse.status == Zentenix.Define.CommonDefine.ErrorId.FAILURE_WORD_CHECK_IN_LAST_NAME) {
					message = message.Replace("[[*]]", "ふりがな");
				}
				else if (setProfileResponse.status == Zentenix.Define.CommonDefine.ErrorId.FAILURE_WORD_CHECK_IN_USER_NAME) {
					message = message.Replace("[[*]]", "背ネーム");
				}

				PanelCaution.InitData param = new PanelCaution.InitData();
				param.type = PanelCaution.InitData.PANEL_TYPE.WORD_ERROR;
				param.message = message;
				PostCue(new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.ShowCaution)
				        .With(param));
				// The panel stays open after the caution so the user can edit and press decide
				// again.
				yield break;
			}

			yield return new WaitForEndOfFrame ();
			// On success the panel is closed through the OnProfileClose cue rather than directly.
			PostCue(new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.OnProfileClose));
		}

		private void onReceiveSetOriginalPlayerProfileResponse(Zentenix.ProtocolService.ProtocolServiceBase service)
		{
			service.onReceiveResponse -= onReceiveSetOriginalPlayerProfileResponse;

			Zentenix.ProtocolService.SetOriginalPlayerProfile.Response response = (Zentenix.ProtocolService.SetOriginalPlayerProfile.Response)service.responseObject;
			setProfileResponse = response;

			// Copies the working values into the shared data and tells the scene to update. This
			// is skipped when the save is rejected, so the working copy stays for another try.
			if (response.result != (int)Zentenix.Define.CommonDefine.ProtocolResult.LOGIC_ERROR) {
				_data.opdevInfo.playerInfo = OriginalPlayerInfoConverter.Clone(_inputOpInfo);
				PostCue(new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.UpdateDevelopInfo).With(_data.opdevInfo));
				_inputOpInfo = null;
			}
		}

		/// <summary>
		/// Sends only the player id and the chosen image id, and does not wait for the reply here.
		/// </summary>
		private IEnumerator SetOriginalPlayerImageRequest()
		{
			Zentenix.ProtocolService.SetOriginalPlayerImage service = new Zentenix.ProtocolService.SetOriginalPlayerImage ();

			//==============
			//リクエスト値
			//==============
			service.request.originalPlayerId = _inputOpInfo.originalPlayerId;
			service.request.cardImageId = _inputOpInfo.cardImageId;

			service.onReceiveResponse += onReceiveSetOriginalPlayerImageResponse;
			yield return ProtocolManager.Request(service);
		}

		private void onReceiveSetOriginalPlayerImageResponse(Zentenix.ProtocolService.ProtocolServiceBase service)
		{
			service.onReceiveResponse -= onReceiveSetOriginalPlayerImageResponse;

			// On reply, the image id goes into the shared data and the scene is told to refresh.
			_data.opdevInfo.playerInfo.cardImageId = _inputOpInfo.cardImageId;
			PostCue(new OriginalPlayerCue(Cue.Category.UI, OriginalPlayerCue.Id.UpdateDevelopInfo).With(_data.opdevInfo));
		}
	}
}
