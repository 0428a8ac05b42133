/*
 * Builds and runs a team-colour picker. On an OpenSelectPanel cue it splits the first 25 players
 * into fielders (indexes 0–13) and pitchers (14–24), sorts the offered colours by teamColorNo,
 * creates one list row per colour, and slides the first rows in from the panel bottom. Switching a
 * row on shows which fielders and pitchers that colour affects and stores it in selectingProperty.
 * The decide button writes that choice into selectedProperty and posts it back, and cancel posts a
 * not-selected cue. Colours that other frames already use are shown checked, tinted and locked.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Zentenix
{
	public class TeamColorSelectPanel : MonoBehaviourExtends
	, ICueReceiver<TeamColorCue>
	{
		#region variables

		/// <summary> 配色 | 選択の推奨サイズ </summary>
		const int teamColorListHeight = 112;

		/// <summary> ズバババ間隔 </summary>
		const float teamColorListAnimationDelay = 0.2f;

		/// <summary> ズバババレーン最大数 </summary>
		const int teamColorListMaxCount = 4;

		/// <see cref="Common/Scripts/99_extends/UIPlayTween/UIPlayTween.cs"/>
		const int OpenTeamColorSelectPanelAnimation = 15;

		/// <summary>
		/// SetData reads exactly this many entries from firstPlayers. The first fielderPlayerCount
		/// entries become fielders and the remaining 11 become pitchers.
		/// </summary>
		const int firstPlayerCount = 25;
		const int fielderPlayerCount = 14;


		#region SerializeField

		/// <summary>
		/// Scene references assigned in the inspector.
		/// </summary>
		[Serializable]
		public class WidgetGroup
		{
			/// <summary> 配色 | 選択の配色リスト </summary>
			public GameObject selectTeamColorView;

			/// <summary> 配色 | 適用リスト </summary>
			public EffectedTeamColorObject FielderListObject;
			public EffectedTeamColorObject PitcherListObject;
		}
		public WidgetGroup widgets;


		[Serializable]
		public class ButtonGroup
		{
			public UIButton decideButton;
			public UIButton cancelButton;
		}
		public ButtonGroup Buttons;

		#endregion SerializeField

		/// <summary> 配色 | 配色一覧リストのオブジェクト </summary>
		public GameObject selectTeamColorListPrefab;

		#region Cache

		/// <summary>
		/// Built lazily on the first cue. It maps cue ids to their handlers.
		/// </summary>
		private Cue.CallBackTable<TeamColorCue> callBackTable;
		private UIPlayTween playTween;
		/// <summary>
		/// Tint applied to the check mark of colours that are locked because another frame uses
		/// them.
		/// </summary>
		private readonly Color32 selectedColor = new Color32( 110, 110, 110, 255 );

		private List<SelectTeamColorListItem> selectTeamColorListObjects;
		private List<Zentenix.ProtocolService.Param.PlayerInfo> fielderPlayers;
		private List<Zentenix.ProtocolService.Param.PlayerInfo> pitcherPlayers;

		/// <summary>
		/// The frame being edited, taken from the cue. On decide, selectingProperty is written into
		/// its Info before it is posted back.
		/// </summary>
		TeamColorListItemProperty selectedProperty;
		/// <summary>
		/// Colour of the row that is currently switched on. It is set only by
		/// ShowEffectedPlayerList, which is also what enables decide.
		/// </summary>
		Zentenix.ProtocolService.Param.TeamColorInfo selectingProperty;

		#endregion Cache

		#endregion variables


		#region MonoBehaviour
		/// <summary>
		/// Registers for TeamColor cues, creates the tween player and sends both buttons to
		/// OnClick. selectTeamColorListObjects must exist before SetData clears it.
		/// </summary>
		void Start()
		{
			AddCueReceiver( Cue.Stream.TeamColor, this );

			playTween = this.gameObject.AddComponent<UIPlayTween>();
			playTween.includeChildren = true;

			selectTeamColorListObjects = new List<SelectTeamColorListItem>();
			var uiButtons = new UIButton[]{
				Buttons.decideButton,
				Buttons.cancelButton,
			};

			UIButtonDelegater.DelegateAddAll( OnClick, uiButtons );
		}

		void Update() { }

		void OnDestroy()
		{
			RemoveCueReceiver( this );
		}
		#endregion MonoBehaviour

		#region ボタン
		/// <summary>
		/// One handler serves both buttons, which are told apart by UIButton.current. Decide can
		/// only be pressed after a colour is shown, because SetData disables it when nothing is
		/// selected and ShowEffectedPlayerList enables it again.
		/// </summary>
		void OnClick()
		{
			if( UIButton.current == Buttons.decideButton ){
				SeHandler.Instance.Play((int)SE.kettei);
				selectedProperty.Info = selectingProperty;
				PostCue( new TeamColorCue( Cue.Category.UI,
					TeamColorCue.Id.GotoMainSelectedColor )
						.With( selectedProperty ));
			}
			else if( UIButton.current == Buttons.cancelButton ){
				SeHandler.Instance.Play((int)SE.modoru);
				PostCue( new TeamColorCue( Cue.Category.UI,
					TeamColorCue.Id.GotoMainNotSelectedColor ));
			}
		}
		#endregion ボタン

		#region CueHandling

		/// <summary>
		/// OpenSelectPanel is the only cue id with a handler, and its parameter is cast with `as`
		/// to SelectTeamColorInfo.
		/// </summary>
		public void OnReceivedCue( TeamColorCue cue )
		{
			if( callBackTable == null ){
				callBackTable = new Cue.CallBackTable<TeamColorCue>{
					{ TeamColorCue.Id.OpenSelectPanel,
						c => OnReceivedCue_OpenSelectPanel( c, c.parameter as TeamColorCue.SelectTeamColorInfo )},
				};
			}

			callBackTable.Execute( cue );
		}

		void OnReceivedCue_OpenSelectPanel( TeamColorCue cue, TeamColorCue.SelectTeamColorInfo info )
		{
			SetData( info );
		}

		#endregion CueHandling
		#region Sorting

		/// <summary>
		/// Rebuilds the whole list each time the panel opens: it clears the old rows, redistributes
		/// the players, sorts and creates the colour rows, then applies the current frame's
		/// selection and the other frames' selections. info.firstPlayers must hold at least 25
		/// entries.
		/// </summary>
		void SetData( TeamColorCue.SelectTeamColorInfo info )
		{
			widgets.selectTeamColorView.GetComponent<UIScrollContent>().ClearAll();

			selectTeamColorListObjects.Clear();

			var gameObjectList = new List<GameObject>();

			fielderPlayers = new List<Zentenix.ProtocolService.Param.PlayerInfo>();
			pitcherPlayers = new List<Zentenix.ProtocolService.Param.PlayerInfo>();

			for( int i = 0; i < firstPlayerCount; i ++ )
			{
				if( i < fielderPlayerCount ) {
					fielderPlayers.Add( info.firstPlayers[ i ]);
					continue;
				}
				pitcherPlayers.Add( info.firstPlayers[ i ]);
			}

			selectedProperty = info.selectedProperty;

			// List.Sort works in place, so the caller's info.colors order changes too.
			info.colors.Sort( CompareByTeamColorId );

			foreach( var color in info.colors )
			{
				var property = new TeamColorListItemProperty( color );
				var listObject = NGUITools.AddChild( widgets.selectTeamColorView, selectTeamColorListPrefab );
				gameObjectList.Add( listObject );

				var item = listObject.GetComponent<SelectTeamColorListItem>();
				item.SetData( property );

				// Each row's toggle reports changes to OnChangeTeamColorListToggle.
				EventDelegate.Add(item.GetComponent<UIToggle>().onChange, OnChangeTeamColorListToggle);
				selectTeamColorListObjects.Add( item );
			}

			widgets.selectTeamColorView.GetComponent<UIScrollContent>().SortSimple();

			SetupListAnimation(
				widgets.selectTeamColorView.GetComponent<UIScrollView>(), gameObjectList, 
				teamColorListHeight, teamColorListMaxCount,
				0f, teamColorListAnimationDelay );


			// If the frame already has a colour, that row is switched on and its affected players
			// are shown. Otherwise decide is disabled and both player lists stay hidden until a
			// row is toggled.
			if( selectedProperty.Info != null )
			{
				var item = selectTeamColorListObjects.Find(
					a => a.Property.Info.teamColorNo == selectedProperty.Info.teamColorNo );
				item.widgets.selectToggle.value = true;

				ShowEffectedPlayerList( item );
			}
			else
			{
				Buttons.decideButton.isEnabled = false;
				NGUITools.SetActive( widgets.FielderListObject.gameObject, false );
				NGUITools.SetActive( widgets.PitcherListObject.gameObject, false );
			}

			// Colours used by other frames are marked checked and tinted, and their UIToggle
			// component is disabled. The frame being edited (matched by frameId) and frames with
			// no colour are skipped.
			foreach( var others in info.otherProperty )
			{
				if( others.FrameInfo.param.frameId == selectedProperty.FrameInfo.param.frameId ){ continue; }
				if( others.Info == null ){ continue; }

				var item = selectTeamColorListObjects.Find(a => a.Property.Info.teamColorNo == others.Info.teamColorNo );
				item.widgets.selectToggle.value = true;
				item.widgets.checkMark.color = selectedColor;

				item.widgets.selectToggle.enabled = false;
			}

			// The open sound and the panel animation run later, in a coroutine.
			StartCoroutine( CoSeWindow());

		}


		/// <summary>
		/// Waits 0.3 s, plays the window sound, then plays the open animation on this panel.
		/// </summary>
		IEnumerator CoSeWindow()
		{
			yield return new WaitForSeconds( 0.3f );
			SeHandler.Instance.Play((int)SE.window);
			StartCoroutine( playTween.CoAnimationPlay( gameObject, OpenTeamColorSelectPanelAnimation ));

		}

		/// <summary>ズバババ</summary>
		void SetupListAnimation(
			UIScrollView scrollView, List<GameObject> itemList, int itemHeight, int itemCountInPage,
			float startDelay, float incrementalDelay)
		{
			// Every row first gets its resting y = -itemHeight * i, so ResetPosition sees the full
			// list length.
			for( int i = 0; i < itemList.Count; i ++ )
			{
				var item = itemList[ i ];
				item.transform.localPosition = new Vector3( 0, -itemHeight * i );
			}
			scrollView.ResetPosition();

			// For example, with 6 rows and a maximum of 4, rows 0–3 animate and rows 4–5 lose
			// their tween. bottomY, the negative panel height, is where animated rows start.
			var targetCount = Math.Min( itemList.Count, itemCountInPage );
			var bottomY = -scrollView.panel.height;

			for( int i = 0; i < targetCount; i ++ )
			{
				var item = itemList[ i ];

				var tween = item.GetComponent<TweenPosition>();
				tween.from = new Vector3( 0, bottomY );
				tween.to   = new Vector3( 0, -itemHeight * i ); // NOTE:元の位置
				tween.delay = startDelay + incrementalDelay * i;

				// Animated rows are parked at bottomY until their delayed tween moves them to the
				// resting position.
				item.transform.localPosition = new Vector3( 0, bottomY );
			}

			for( int i = targetCount; i < itemList.Count; i ++ )
			{
				var item = itemList[ i ];
				// Removing the tween keeps these rows, which lie below the first page, at their
				// resting position.
				UnityEngine.Object.Destroy( item.GetComponent<TweenPosition>());

				item.transform.localPosition = new Vector3( 0, -itemHeight * i ); // NOTE:元の位置
			}
		}

		void OnChangeTeamColorListToggle()
		{
			// Only reacts when a toggle turns on, so the off event from the previously selected
			// row is ignored.
			if( UIToggle.current.value )
			{
				// The selection sound is skipped while the decide sound is playing, so the two do
				// not overlap.
				if( !SeHandler.Instance.IsPlaying((int)SE.kettei) ){
					SeHandler.Instance.Play((int)SE.se_10_06_02_一覧_一次指名カウント);
				}
				ShowEffectedPlayerList( UIToggle.current.gameObject.GetComponent<SelectTeamColorListItem>());
			}
		}

		/// <summary>
		/// Enables decide, shows both player lists, remembers the colour as selectingProperty, and
		/// gives each list its players together with the colour's playerIds.
		/// </summary>
		void ShowEffectedPlayerList( SelectTeamColorListItem item )
		{
			Buttons.decideButton.isEnabled = true;

			NGUITools.SetActive( widgets.FielderListObject.gameObject, true );
			NGUITools.SetActive( widgets.PitcherListObject.gameObject, true );

			selectingProperty = item.Property.Info;

			List<long> idList = new List<long>();
			idList = item.Property.Info.playerIds;
			widgets.PitcherListObject.SetData( pitcherPlayers, idList );
			widgets.FielderListObject.SetData( fielderPlayers, idList );
		}

		/// <summary>
		/// Orders colours by ascending teamColorNo. For example, 3 vs 7 returns -4, so 3 sorts
		/// first.
		/// </summary>
		private static int CompareByTeamColorId( Zentenix.ProtocolService.Param.TeamColorInfo a, Zentenix.ProtocolService.Param.TeamColorInfo b )
		{
			return (a.teamColorNo - b.teamColorNo);
		}

		#endregion Sorting
	}
}
