/*
 * Drives the encouragement-training panel: it shows the chosen team's fielders or pitchers as mini
 * cards, lets the user pick one player who has not yet been encouraged, and sends cues that start
 * a normal or special encouragement. When the choice list arrives it shows the choices, sends the
 * picked one, then plays the result animation and shows the player's new condition on the card.
 * The cue handlers and button callbacks share state through fields: Training, type, windowType,
 * playerType, the selected player, enable, card and currentCondition. OpenTrainingSetting must
 * arrive before any open cue, because PanelSet and FillMiniCard read Training. CoTrainingStart
 * must run before a result cue, because the result reads card and currentCondition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Zentenix.ProtocolService.Param;
using Zentenix.Training;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class TrainingEncouragementPanel : UIElement, ICueReceiver<TrainingCue>
	{

		/// <summary>
		/// Holds what an open or reopen cue passes in. The window type is Special only for
		/// SPECIAL_ENCOURAGE; every other training type gives Normal.
		/// </summary>
		public class SendParam{
			public GameType gameType;
			public WindowType windowType;
			public SendParam(GameType gt, TrainingType tt){
				gameType = gt;
				windowType = WindowType.Normal;
				if(tt == TrainingType.SPECIAL_ENCOURAGE)
					windowType = WindowType.Special;
			}
		}

		public enum WindowType{
			Normal,
			Special,
		}

		/// <summary>
		/// In Start, SpecialStart, SpecialStartDisable and StartSpecialLabel are replaced by
		/// objects found through the child paths, when those paths exist.
		/// </summary>
		[System.Serializable]
		public class ButtonGroup{
			public UIButton Close;
			public UIButton Start;
			public UIButton SpecialStart;
			public UIButton History;
			public GameObject SpecialStartDisable;
			public UILabel StartLabel;
			public UILabel StartSpecialLabel;
		}

		[System.Serializable]
		public class GameWidget{
			public UISprite BeforeSprite;
			public UISprite ResultSprite;
			public UIButton NiceButton;
			public UIButton GreatButton;
			public UIButton ReturnButton;
			public UIButton[] ChoiceButton;
			public UILabel[] ChoiceLabel;
			public GameObject CardPlaces;
		}

		[System.Serializable]
		public class GameTypeButton{
			public UIButton PeButton;
			public UIButton ExButton;
			public UIToggle PennantToggle;
		}

		[System.Serializable]
		public class PlayerTypeButton{
			public UIButton FielderButton;
			public UIButton PitcherButton;
			public UIToggle FielderToggle;
		}

		/// <summary>
		/// Lists are indexed by lineup slot. Fielder slots 0 to 13 are used, pitcher slots 0 to 10,
		/// and Positions is read only for fielder slots 0 to 8.
		/// </summary>
		[System.Serializable]
		public class PlayerWidget{
			public GameObject CardsObj;
			public List<GameObject> CardPlaces;
			public List<GameObject> AlreadyIcons;
			public List<UISprite> Positions;
		}

		[System.Serializable]
		public class PrefabGroup{
			public GameObject MiniCard;
			public GameObject EmptyCard;
		}

		public ButtonGroup Buttons;
		public GameWidget Game;
		public GameTypeButton TypeButton;
		public PlayerTypeButton playerTypeButton;
		public PlayerWidget FielderPlayer;
		public PlayerWidget PitcherPlayer;
		public PrefabGroup Prefabs;

		/// <summary>
		/// Built on the first cue received and reused after that.
		/// </summary>
		private Cue.CallBackTable<TrainingCue> callBackTable;

		/// <summary>
		/// Set only by the first OpenTrainingSetting cue while it is null; any later setting cue is
		/// ignored.
		/// </summary>
		private TrainingInfo Training;
		private GameType type;
		/// <summary>
		/// Picks which start button is visible and which TrainingType the outgoing cues carry.
		/// </summary>
		private WindowType windowType;//確認窓のタイプ
		/// <summary>
		/// Zero means no player is selected; GameInit and FillMiniCard reset it to zero.
		/// </summary>
		private long selectPlayerId;
		private PlayerInfo selectPlayerInfo;
		/// <summary>
		/// Computed by PanelSet and applied to the visible start button when a mini card is
		/// clicked.
		/// </summary>
		private bool enable;

		/// <summary>
		/// Filled from the Start button's tweens the first time CoTrainingStart runs, then reused.
		/// </summary>
		private UIPlayTween[] StartTweens;

		/// <summary>
		/// Set on an open cue and cleared once FillMiniCard builds the cards, so the open sound and
		/// Open() happen once per open; a reopen leaves it unchanged.
		/// </summary>
		private bool firstOpen;//初回起動
		/// <summary>
		/// Chooses the fielder or pitcher view; Close puts it back to FIELDER.
		/// </summary>
		int playerType = TrainingPlayerType.FIELDER;
		/// <summary>
		/// The player's condition before training, saved in CoTrainingStart and added to the result
		/// value when the result arrives.
		/// </summary>
		int currentCondition;

		private List<MiniCardDrawer> miniFielderCards = new List<MiniCardDrawer>();
		private List<MiniCardDrawer> miniPitcherCards = new List<MiniCardDrawer>();
		/// <summary>
		/// Entry i belongs to ChoiceButton[i] and ChoiceLabel[i].
		/// </summary>
		private List<int> choiceIds = new List<int>();

		/// <summary>
		/// Copied from TrainingSceneWorker when the panel opens. When true, the start and choice
		/// buttons post local cues in place of the normal request flow.
		/// </summary>
		private bool freePlay;
		private const string DHSpriteName = "UIParts_position_icon_DH";
		/// <summary>
		/// A result equal to this plays the Great tweens and RESULT_GOOD; any other result uses
		/// Nice and RESULT_BETTER.
		/// </summary>
		private const int GreatNum = 2;
		private const float se_Waiting_Time = 2.5f;
		private TrainingTopPanel mainPanel;//戻る先
		
		/// <summary>
		/// Used for fielder batting slots 0 to 8; DH has its own sprite name, and a position
		/// missing from the table gets an empty sprite.
		/// </summary>
		private readonly Dictionary<MainPositionType, string> positionSpriteNameTable = new Dictionary<MainPositionType, string>
		{
			{MainPositionType.FIRST, "UIParts_position_icon_1B"},
			{MainPositionType.SECOND, "UIParts_position_icon_2B"},
			{MainPositionType.THIRD, "UIParts_position_icon_3B"},
			{MainPositionType.SHORT_STOP, "UIParts_position_icon_SS"},
			{MainPositionType.CATCHER, "UIParts_position_icon_C"},
			{MainPositionType.OUT_FIELDER, "UIParts_position_icon_OF"},
			{MainPositionType.STARTER, "UIParts_position_icon_SP"},
			{MainPositionType.MIDDLE_SHORT, "UIParts_position_icon_MR"},
			{MainPositionType.SET_UP, "UIParts_position_icon_SU"},
			{MainPositionType.CLOSER, "UIParts_position_icon_CL"}
		};

		/// <summary>
		/// The mini card in the game area; CoTrainingStart creates it and PlayResultSE updates it
		/// with the new condition.
		/// </summary>
		private MiniCardDrawer card;

		/// <summary>
		/// Paths looked up under this object in Start; the label is matched by name among the
		/// button's direct children only.
		/// </summary>
		readonly string SpecialEncouragementButtonPath = "Starting_Member/Button_Start_Special";
		readonly string SpecialEncouragementButtonDisablePath = "Starting_Member/Button_Special_Disable";
		readonly string SpecialEncouragementLabelPath = "Label_Count";

		/// <summary>
		/// Registers for training cues, finds the optional special-start objects, and wires every
		/// click handler. The objects found by path replace any references assigned in the
		/// inspector.
		/// </summary>
		void Start (){
			AddCueReceiver (Cue.Stream.Training, this);

			mainPanel = FindElement<TrainingTopPanel>();

			var SpButtonTs = gameObject.transform.FindChild( SpecialEncouragementButtonPath );
			if( SpButtonTs != null ){
				Buttons.SpecialStart = SpButtonTs.GetComponent<UIButton>();
				NGUITools.SetActive(Buttons.SpecialStart.gameObject, true);
				foreach(Transform t in SpButtonTs.transform){
					if( t.name == SpecialEncouragementLabelPath ){
						Buttons.StartSpecialLabel = t.GetComponent<UILabel>();
						break;
					}
				}
			}
			SpButtonTs = gameObject.transform.FindChild( SpecialEncouragementButtonDisablePath );
			if( SpButtonTs != null ){
				Buttons.SpecialStartDisable = SpButtonTs.gameObject;
			}

			var uiButtons = new []{
				Buttons.Close, Buttons.Start,Buttons.History, Buttons.SpecialStart
			};
			UIButtonDelegater.DelegateAddAll( OnClickButton, uiButtons );

			EventDelegate.Add( TypeButton.PeButton.onClick, OnClickTypeButtons );
			EventDelegate.Add( TypeButton.ExButton.onClick, OnClickTypeButtons );

			EventDelegate.Add( playerTypeButton.FielderButton.onClick, OnClickPlayerTypeButtons );
			EventDelegate.Add( playerTypeButton.PitcherButton.onClick, OnClickPlayerTypeButtons );

			EventDelegate.Add( Game.ReturnButton.onClick, OnClickGameClose );
			foreach(var b in Game.ChoiceButton){
				EventDelegate.Add( b.onClick, ClickChoiceButton );
			}
		}

		/// <summary>
		/// Unregisters first so no cue reaches this panel after it is destroyed.
		/// </summary>
		public override void OnDestroy ()
		{
			RemoveCueReceiver (this);
			Prefabs.EmptyCard = null;
			Prefabs.MiniCard = null;
			base.OnDestroy ();
		}

		/// <summary>
		/// Routes each cue id to its handler. The choice request runs as a coroutine because it
		/// must first wait for a server reply.
		/// </summary>
		public void OnReceivedCue (TrainingCue cue){
			if(callBackTable == null){
				callBackTable = new Cue.CallBackTable<TrainingCue>{
					{	TrainingCue.Id.OpenTrainingSetting,	OnReceivedCue_OpenTrainingSetting } ,
					{	TrainingCue.Id.EncourageTrainingPanelOpen,	OnReceivedCue_PanelOpen } ,
					{	TrainingCue.Id.EncourageTrainingPanelReOpen,	OnReceivedCue_PanelReOpen } ,
					{	TrainingCue.Id.EncourageTrainingPanelStart,	OnReceivedCue_TrainingStart } ,
					{	TrainingCue.Id.EncourageTrainingPanelResult,	OnReceivedCue_TrainingResult } ,
					{	TrainingCue.Id.StartEncourageTrainingChoice,	x => StartCoroutine(StartEncourageTrainingChoice((TrainingCue.EncouragementChoicesParam)x.parameter)) },
				};
			}
			callBackTable.Execute(cue);
		}

		private void OnReceivedCue_OpenTrainingSetting(TrainingCue cue){
			if(Training == null)
				Training = (TrainingInfo)cue.parameter;
		}

		/// <summary>
		/// Unlike a first open, this keeps the old freePlay, firstOpen and help page, so
		/// FillMiniCard plays no open sound and does not call Open() again.
		/// </summary>
		private void OnReceivedCue_PanelReOpen(TrainingCue cue){
			var p = (SendParam)cue.parameter;
			this.type = p.gameType;
			this.windowType = p.windowType;

			PanelOpen();
		}
		private void OnReceivedCue_PanelOpen(TrainingCue cue){
			this.freePlay = TrainingSceneWorker.FreePlay;
			this.firstOpen = true;
			var p = (SendParam)cue.parameter;
			this.type = p.gameType;
			this.windowType = p.windowType;

			PanelOpen();

			if (mainPanel.topBarWorker != null)
			{
				mainPanel.topBarWorker.HelpButton.SetSceneId(Zentenix.Define.UnifiedUrl.Id.TRAINING_ENCOURAGE);
			}
		}

		/// <summary>
		/// The order matters. GameInit clears the selection and enable, PanelSet then computes
		/// enable again, and FillMiniCard builds the cards. Only Pennant sets a toggle; the Excite
		/// toggle is left as it is.
		/// </summary>
		private void PanelOpen(){
			if(this.type == GameType.Pennant)
				TypeButton.PennantToggle.value = true;

			GameInit();
			PanelSet();
			FillMiniCard();
		}

		/// <summary>
		/// Rebuilds the panel, then shows the result. The new condition is the old one plus the
		/// result, capped at 4: for example 3 + 2 = 5, which becomes 4, and icon 4 is shown.
		/// </summary>
		private void OnReceivedCue_TrainingResult(TrainingCue cue){
			
			PanelOpen();
			int result = (int)cue.parameter;
			int resultCondition = result + currentCondition;
			resultCondition = resultCondition > 4 ? 4 : resultCondition;
			Game.ResultSprite.spriteName = TrainingDefines.ConditionIconName[resultCondition];

			UIPlayTween[] pl;
			// A result of 2 (Great) plays the Great button's tweens; results 1 and 0 play Nice.
			if(result == GreatNum) {
				pl = Game.GreatButton.GetComponents<UIPlayTween>();
			}else{
				pl = Game.NiceButton.GetComponents<UIPlayTween>();
			}

			StartCoroutine(PlayResultSE( resultCondition, result ));

			// Each tween is reset before it plays, so the animation runs again from the start on
			// every result.
			foreach(var p in pl){
				p.ResetToBeginning(p.tweenTarget, p.tweenGroup);
				p.Play(true);
			}
		}

		/// <summary>
		/// Undoes the input block set in ClickChoiceButton and enables the return button. It
		/// disables the choice buttons so a second choice cannot be sent for the same round.
		/// </summary>
		void TrainingResultFinishEvent(){
			AllowInput = true;
			Game.ReturnButton.isEnabled = true;
			foreach(var b in Game.ChoiceButton){
				b.isEnabled = false;
			}
		}

		/// <summary>
		/// Waits 2.5 s, plays the result sound, waits 0.8 s more, then puts the new condition on
		/// the game card. Input therefore stays blocked for about 3.3 s after the result arrives.
		/// </summary>
		IEnumerator PlayResultSE(int resultCondition, int result){


			yield return new WaitForSeconds(se_Waiting_Time);
		
			if( result == GreatNum){
				SeHandler.Instance.Play(Se.RESULT_GOOD);
			}else{
				SeHandler.Instance.Play(Se.RESULT_BETTER);
			}


			yield return new WaitForSeconds(0.8f);
			card.SetPlayerInfo(selectPlayerInfo);
			card.Param.Condition = resultCondition;
			card.updateParameter();
			// Replaces the double-click set by replaceMiniCard, so from now on the big card is
			// requested through a cue with selectPlayerInfo.
			card.OnDoubleClickAction = target =>
			{
				
				PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.PlayerBigCardInfo).With(selectPlayerInfo));

			};
			TrainingResultFinishEvent();
		}

		/// <summary>
		/// The cue parameter is the list of choice ids. ChoiceLabel needs at least as many entries,
		/// because each id fills the label with the same index. Return stays disabled until
		/// TrainingResultFinishEvent.
		/// </summary>
		private void OnReceivedCue_TrainingStart(TrainingCue cue){
			choiceIds = (List<int>)cue.parameter;
			Game.ReturnButton.isEnabled = false;
			for(int i = 0; i< choiceIds.Count; i++){
				var s = MonoBehaviourSingleton<ApplicationModel>.Instance.GetEncouragementChoiceSpec(choiceIds[i]);
				Game.ChoiceLabel[i].text = GetText(s.Text);
			}

			foreach(var b in Game.ChoiceButton){
				b.isEnabled = true;
			}
			StartCoroutine(CoTrainingStart());
		}

		/// <summary>
		/// Saves the condition before training and builds the game card with useArgumentPlayerInfo
		/// set, so a double-click opens the big card scene directly until the result replaces that
		/// action.
		/// </summary>
		IEnumerator CoTrainingStart(){
			currentCondition = selectPlayerInfo.currentConditions[0];
			card = replaceMiniCard(Game.CardPlaces, selectPlayerInfo, false, true);

			Game.BeforeSprite.spriteName = TrainingDefines.ConditionIconName[selectPlayerInfo.currentConditions[0]];

			if(StartTweens == null)
				StartTweens = Buttons.Start.GetComponents<UIPlayTween>();
			foreach(var tw in StartTweens){
				tw.ResetToBeginning(tw.tweenTarget, tw.tweenGroup);
				tw.Play(true);
			}

			yield return StartCoroutine(PlayOpenWindowSE());
		}

		/// <summary>
		/// Plays the open sound after 0.3 s. Only the Normal window shows the first-time
		/// description, and only when the helper's check passes.
		/// </summary>
		IEnumerator PlayOpenWindowSE(){
			yield return new WaitForSeconds(0.3f);
			SeHandler.Instance.Play(Se.WINDOW_OPEN);

			if(windowType != WindowType.Special && FirstDescriptionHelper.FirstDescriptionCheck(Zentenix.Define.CommonDefine.SecretaryDescription.TRAINING_ENCOURAGEMENT))
				FirstDescriptionHelper.FirstDescriptionStart(Zentenix.Define.CommonDefine.SecretaryDescription.TRAINING_ENCOURAGEMENT, ()=>{});
		}

		/// <summary>
		/// In free play, Random.Range(1,3) on ints excludes 3, so the result is 1 or 2 and is
		/// posted at once as the result. Otherwise the index of the clicked button chooses the
		/// choice id, and input is blocked until the result finishes.
		/// </summary>
		private void ClickChoiceButton(){
			SeHandler.Instance.Play(Se.REFINEMENT_DECIDE );
			//スキップ
			if(freePlay){
				int rnd = Random.Range(1,3);
				PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.EncourageTrainingPanelResult).With(rnd));
			}else{
				int i = 0;
				foreach(var b in Game.ChoiceButton){
					if(UIButton.current == b){
					
						PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.EncourageTrainingChoiceDecide).With(new TrainingCue.EncourageDecideParam(){
							choiceId = choiceIds[i],
							playerId = selectPlayerId,
							type = (this.windowType == WindowType.Normal) ? TrainingType.ENCOURAGE:TrainingType.SPECIAL_ENCOURAGE,
						}));
						AllowInput = false;
						break;
					}
					i++;
				}
			}
		}

		/// <summary>
		/// For Normal, the remaining count is total minus used: 5 allowed and 2 used shows 3. Both
		/// wildcards are set before the label text is fetched so the text can include them. enable
		/// is only ever set true here; GameInit has already cleared it.
		/// </summary>
		void PanelSet(){
			Buttons.History.isEnabled = true;

			if(Buttons.SpecialStart != null)
				NGUITools.SetActive(Buttons.SpecialStart.gameObject, windowType == WindowType.Special);
			if(Buttons.SpecialStartDisable != null)
				NGUITools.SetActive(Buttons.SpecialStartDisable,false);
			if(Buttons.Start != null)
				NGUITools.SetActive(Buttons.Start.gameObject, windowType == WindowType.Normal);

			if(this.windowType == WindowType.Normal){
				TrainingFieldSpec level = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTrainingFieldSpec(Training.roomInfo.level);
				const int availableTextNum = (int)TextWildCard.author;
				int n = level.IndoorAvailableNum - Training.roomInfo.indoor.useNum;
				SetWildCard((TextWildCard)availableTextNum  , n.ToString());
				SetWildCard( (TextWildCard)171  , level.IndoorAvailableNum.ToString() );
				Buttons.StartLabel.text = GetText( TextId.TRAINING_CHEER_START_WC);//応援・練習の決定ボタン
				if( Training.roomInfo.indoor.useNum < level.IndoorAvailableNum || freePlay)
					this.enable = true;
			}else if(windowType == WindowType.Special){
				int SENum = Training.roomInfo.specialEncourageExecNum;
				int SEMax = Training.roomInfo.specialEncourageMax;
				int SECost = Training.roomInfo.specialEncourageCost;

				if( SEMax > SENum && SECost >= 0) {
					if(Buttons.StartSpecialLabel != null){
						Buttons.StartSpecialLabel.text = GetText( TextId.TRAINING_SPECIAL_CHEER_WC_NEED_BALL_NUM,
							new Dictionary<TextWildCard, string>(){ { TextWildCard.ball_num, SECost.ToString() } } );
					}
					enable = true;
				}else{
					if(Buttons.SpecialStart != null)
						NGUITools.SetActive(Buttons.SpecialStart.gameObject, false);
					if(Buttons.SpecialStartDisable != null)
						NGUITools.SetActive(Buttons.SpecialStartDisable,true);
					enable = false;
				}
			}
		}

		void GameInit(){
			this.selectPlayerId = 0;
			enable = false;
		}
			
		/// <summary>
		/// Plays the return button's tweens forward without resetting them, then the cancel sound.
		/// </summary>
		void OnClickGameClose(){

			var pl = Game.ReturnButton.GetComponents<UIPlayTween>();

			foreach(var p in pl){
				p.Play(true);
			}

			SeHandler.Instance.Play(Se.CANCEL);
		}

		/// <summary>
		/// Picks the player list for the current game type. If that list is null, it asks for the
		/// team and returns early, so the cards, the open sound and Open() wait for a later fill.
		/// </summary>
		void FillMiniCard(){
			List<PlayerInfo> selectList = ((type == GameType.Pennant))? Training.fieldPlayersPennant : Training.fieldPlayersExcite;
			if(selectList == null){
				PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.GetFirstTeamMember).With(new TrainingCue.GetFirstTeamParam(){
					gameType = type,
					trainingType = (this.windowType==WindowType.Normal)?TrainingType.ENCOURAGE:TrainingType.SPECIAL_ENCOURAGE
				}));
				return;
			}

			// Clears any selection and disables both start buttons until a new card is clicked.
			selectPlayerId = 0;
			Buttons.Start.isEnabled = false;
			Buttons.SpecialStart.isEnabled = false;

			if(playerType == TrainingPlayerType.FIELDER){
				FielderMiniCardSet();
			}else{
				PitcherMiniCardSet();
			}
			//初回オープン時音を鳴らす
			if(firstOpen){
				firstOpen = false;
				StartCoroutine(PlayOpenWindowSE());
				Open();
			}
		}

		/// <summary>
		/// Pitcher slot i reads team entry 14 + i for 11 slots. An empty id puts an EmptyCard in
		/// the slot. miniPitcherCards holds only the filled slots, so its indices can differ from
		/// CardPlaces.
		/// </summary>
		void PitcherMiniCardSet(){

			FielderPlayer.CardsObj.SetActive(false);
			PitcherPlayer.CardsObj.SetActive(true);

			miniPitcherCards.Clear();

			TeamOrganizationInfo myTeam = this.Training.GetTypeTeamInfo(type);
			for( int i = 0; i < 11; i++)
			{
				var idset = myTeam.Player[14 + i];
				PitcherPlayer.AlreadyIcons[i].SetActive(false);
				if(idset.playerId != 0)
				{
					var p = myTeam.GetPlayerInfoTable(idset);
					// A player counts as done if either the normal or the special encouragement
					// history has them; done cards get no click action.
					bool already = this.Training.CheckEncourageHisotry(idset.playerId); // true であれば応援実行済み
					if( !already )
						already = this.Training.CheckSpecialEncourageHisotry(idset.playerId);
					MiniCardDrawer miniCard = replaceMiniCard( PitcherPlayer.CardPlaces[i], p, already);
					miniPitcherCards.Add(miniCard);
					if(already)
					{
						PitcherPlayer.AlreadyIcons[i].SetActive(true);
					}else{
						PitcherPlayer.AlreadyIcons[i].SetActive(false);
					}
				}else{
					foreach(Transform t in PitcherPlayer.CardPlaces[i].transform){
						Destroy(t.gameObject);
					}
					GameObject place = NGUITools.AddChild(PitcherPlayer.CardPlaces[i], Prefabs.EmptyCard);
					place.SetActive(true);
				}

			}
		}

		/// <summary>
		/// Fielder slots 0 to 13 read team entries 0 to 13. Only slots 0 to 8 get a position icon;
		/// the sprites of slots 9 to 13 are left unchanged.
		/// </summary>
		void FielderMiniCardSet(){

			FielderPlayer.CardsObj.SetActive(true);
			PitcherPlayer.CardsObj.SetActive(false);

			miniFielderCards.Clear();

			TeamOrganizationInfo myTeam = this.Training.GetTypeTeamInfo(type);
			for( int i = 0; i <= 13; i++)
			{
				var idset = myTeam.Player[i];
				FielderPlayer.AlreadyIcons[i].SetActive(false);
				if(idset.playerId != 0)
				{
					var p = myTeam.GetPlayerInfoTable(idset);
					bool already = this.Training.CheckEncourageHisotry(idset.playerId); // true であれば応援実行済み
					if( !already )
						already = this.Training.CheckSpecialEncourageHisotry(idset.playerId);
					MiniCardDrawer miniCard = replaceMiniCard( FielderPlayer.CardPlaces[i], p ,already);
					miniFielderCards.Add(miniCard);
					if(0 <= i && i <= 8)
					{
						FielderPositionPattern f = (FielderPositionPattern)idset.PositionId;
						if(f == FielderPositionPattern.DH)
						{
							FielderPlayer.Positions[i].spriteName = DHSpriteName;
						}else{
							MainPositionType t;
							if(CardDefines.TryGetMainPosition(out t, f))
							{
								FielderPlayer.Positions[i].spriteName = positionSpriteNameTable[t];
							}else{
								FielderPlayer.Positions[i].spriteName = string.Empty;
							}
						}
					}
					if(already)
					{
						FielderPlayer.AlreadyIcons[i].SetActive(true);
					}else{
						FielderPlayer.AlreadyIcons[i].SetActive(false);
					}
					
				}else{
					foreach(Transform t in FielderPlayer.CardPlaces[i].transform){
						Destroy(t.gameObject);
					}
					GameObject place = NGUITools.AddChild(FielderPlayer.CardPlaces[i], Prefabs.EmptyCard);
					place.SetActive(true);
				}
			}
		}

		/// <summary>
		/// Removes the slot's current children, adds a MiniCard, and renames the clone with the
		/// card id. Unity's Destroy runs at the end of the frame, so for that frame the old and new
		/// children both exist.
		/// </summary>
		MiniCardDrawer replaceMiniCard(GameObject cardPlace, PlayerInfo info, bool already, bool useArgumentPlayerInfo = false){

			foreach(Transform t in cardPlace.transform){
				Destroy(t.gameObject);
			}

			GameObject go = NGUITools.AddChild(cardPlace, Prefabs.MiniCard);
			MiniCardDrawer card = go.GetComponent<MiniCardDrawer>();
			go.name = go.name.Replace("(Clone)",string.Format(" : [{0}]{1}", info.cardId, card.Param.Name));
			card.SetPlayerInfo(info);
			card.OnDoubleClickAction = target =>
			{
				// When useArgumentPlayerInfo is set, a double-click opens the BigCard scene
				// directly; otherwise it posts a cue.
				if (useArgumentPlayerInfo)
				{
					SceneManager.AddScene(ScenePattern.BigCard, info, Zentenix.Define.BigCard.BigCardDispType.Full, 0, null);
				}
				else
				{
					PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.PlayerBigCardInfo).With(info));
				}
			};

			// Cards already encouraged get no click action, so they can't be selected.
			if(!already)
				card.OnClickAction = (target) => OnClickMiniCard(go, info);
			return card;
		}

		/// <summary>
		/// Highlights the card whose playerId matches in the current view and clears all the
		/// others. It then sets the button for the current window type to the value PanelSet
		/// computed.
		/// </summary>
		public void OnClickMiniCard(GameObject card, PlayerInfo info){

			SeHandler.Instance.Play(Se.COMMON_SELECT_OK);
			if(playerType == TrainingPlayerType.FIELDER){
				foreach(var s in miniFielderCards){
					if(s.Info.playerId == info.playerId)
					{
						s.SwitchSelected(true);
					}
					else
					{
						s.SwitchSelected(false);
					}
				}
			}else{
				foreach(var s in miniPitcherCards){
					if(s.Info.playerId == info.playerId)
					{
						s.SwitchSelected(true);
					}
					else
					{
						s.SwitchSelected(false);
					}
				}
			}

			selectPlayerInfo = info;
			selectPlayerId = info.playerId;
			var b = Buttons.Start;
			if(windowType == WindowType.Special)
				b = Buttons.SpecialStart;

			if(b != null)
				b.isEnabled = this.enable;
		}

		/// <summary>
		/// Refills only when the type really changes. PanelSet is not run again, so the start
		/// labels and enable keep their earlier values.
		/// </summary>
		void OnClickTypeButtons(){

			SeHandler.Instance.Play(Se.TIME_SKIP_CANCEL);
			var newType = GameType.Pennant;
			if(UIButton.current == TypeButton.ExButton)
				newType = GameType.Excite;

			if(newType == this.type)
				return;

			this.type = newType;
			FillMiniCard();
		}

		/// <summary>
		/// Switches between the fielder and pitcher views and refills the cards; clicking the type
		/// already shown does nothing.
		/// </summary>
		void OnClickPlayerTypeButtons(){

			SeHandler.Instance.Play(Se.COMMON_SELECT_OK);
			int newType = TrainingPlayerType.FIELDER;
			if(UIButton.current == playerTypeButton.PitcherButton)
				newType = TrainingPlayerType.PITCHER;

			if(newType == this.playerType)
				return;

			this.playerType = newType;
			FillMiniCard();
		}

		/// <summary>
		/// Close resets the view to fielders and sets the help page back to the training top; it
		/// posts no cue itself. Start checks the condition in order: 4 or more shows only a dialog,
		/// -1 opens the caution panel, and any other value, such as 2, requests the choices.
		/// </summary>
		void OnClickButton(){
			if(UIButton.current != Buttons.Close)
				SeHandler.Instance.Play(Se.COMMON_SELECT_OK);
			else
				SeHandler.Instance.Play(Se.CANCEL);

			if( UIButton.current == Buttons.Close ){
				playerType = TrainingPlayerType.FIELDER;
				firstOpen = false;
				playerTypeButton.FielderToggle.value = true;

				if (mainPanel.topBarWorker != null)
				{
					mainPanel.topBarWorker.HelpButton.SetSceneId(Zentenix.Define.UnifiedUrl.Id.TRAINING_TOP);
				}
			}else if( UIButton.current == Buttons.Start ){

				if(freePlay){
					List<int> conditions = new List<int>(){1,9,34};//評価値のダミーデータ
					PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.EncourageTrainingPanelStart).With(conditions));
				}else if( selectPlayerInfo.currentConditions[0] >= 4 ){	//最高・・・ okのみ
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton( GetText(TextId.COMM_CONFIRM), GetText(TextId.TRAINING_SPECIAL_CHEER_ALERT_MAX),  GetText(TextId.COMM_OK), (button) => {} );
					return;
				}else if( selectPlayerInfo.currentConditions[0] == -1 ){//調子絶不調
					PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingCautionPanelOpen).With(new TrainingCue.ErrorPanel(){
						trainingType = TrainingType.ENCOURAGE,
						errorType = TrainingCue.ErrorType.ConditionsSlump,
						selectPlayerId = selectPlayerId
					}));
				}else{
					PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.StartEncourageTrainingChoice).With(new TrainingCue.EncouragementChoicesParam(){
						playerId = selectPlayerId,
						type = TrainingType.ENCOURAGE
					}));
				}

			}else if( UIButton.current == Buttons.History ){
				PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.HistoryPanelOpen));
			}else if( UIButton.current == Buttons.SpecialStart ){
				// The value 3 is checked before the others, so it always gets the
				// remaining-condition warning with the cost. After that come the same max and
				// slump checks; otherwise a confirmation carrying the cost is posted.
				if( windowType == WindowType.Special && selectPlayerInfo.currentConditions[0] == 3 ){ //絶好調 消費気にせず。（絶好調なら今後３固定）
					PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingCautionPanelOpen).With(new TrainingCue.ErrorPanel(){
						trainingType = TrainingType.SPECIAL_ENCOURAGE,
						errorType = TrainingCue.ErrorType.ConditionsRemaining,
						selectPlayerId = selectPlayerId,
						specialEncourageCost = Training.roomInfo.specialEncourageCost,
					}));
				}else if( selectPlayerInfo.currentConditions[0] >= 4 ){	//最高・・・
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton( GetText(TextId.COMM_CONFIRM), GetText(TextId.TRAINING_SPECIAL_CHEER_ALERT_MAX),  GetText(TextId.COMM_OK), (button) => {} );
					return;
				}else if( selectPlayerInfo.currentConditions[0] == -1 ){//調子絶不調
					PostCue(new TrainingCue(Cue.Category.UI, TrainingCue.Id.TrainingCautionPanelOpen).With(new TrainingCue.ErrorPanel(){
						trainingType = TrainingType.SPECIAL_ENCOURAGE,
						errorType = TrainingCue.ErrorType.ConditionsSlumpSpecial,
						specialEncourageCost = Training.roomInfo.specialEncourageCost,
						selectPlayerId = selectPlayerId
					}));
				}else{
					PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.TrainingCautionPanelOpen).With(new TrainingCue.ErrorPanel(){
						trainingType = TrainingType.SPECIAL_ENCOURAGE,
						errorType = TrainingCue.ErrorType.SpecialEncouragementExec,
						selectPlayerId = selectPlayerId,
						specialEncourageCost = Training.roomInfo.specialEncourageCost,
					}));
				}
			}
		}

		/// <summary>
		/// Asks for selectPlayerInfo's id, not the playerId argument, then yields each frame until
		/// the callback arrives. The callback passes the first player in the response to action.
		/// </summary>
		IEnumerator UpdateSelectPlayerInfo( long playerId, System.Action<PlayerInfo> action = null)
		{
			var isFinish = false;
			ProtocolCommon.GetPlayersList(new List<long>(){selectPlayerInfo.playerId}, (response)=>
			{
				isFinish = true;
				if (action != null)
					action(response.players[0]);
			});
			while(!isFinish){
				yield return null;
			}
		}
		/// <summary>
		/// Refreshes selectPlayerInfo before asking for choices, so CoTrainingStart later reads the
		/// current conditions.
		/// </summary>
		IEnumerator StartEncourageTrainingChoice(TrainingCue.EncouragementChoicesParam param){
			yield return StartCoroutine( UpdateSelectPlayerInfo(param.playerId, player=>{ selectPlayerInfo = player; }) );
			PostCue(new TrainingCue(Cue.Category.Data, TrainingCue.Id.EncourageTrainingChoiceRequest).With(param));
		}
	}
}
