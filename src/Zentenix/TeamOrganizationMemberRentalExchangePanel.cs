/*
 * A guild-rental confirmation dialog and its list rows: the panel waits for a team-organization
 * cue carrying a TeamOrganizationInfo, then opens and builds one row per guild rental player
 * entry. Each row shows a rental team's logo and name, plus one fielder card and one pitcher card
 * with parameter readouts. CreateRentalPlayerListItem calls the row in a set order: first the
 * mini-card prefab, then the team, then each player. The panel stacks rows vertically at a fixed
 * height and clears them once closing finishes. Double-clicking a card is forwarded as a
 * MiniCardDoubleClick cue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Zentenix.Define;
using Zentenix.ProtocolService.Param;


namespace Zentenix
{
    /// <summary>
    /// チーム編成　ギルドレンタル確認リストアイテム
    /// </summary>
    public class PlayerOrderGvgRentalComfirmListItem : MonoBehaviourExtends
    {
        /// <summary>
        /// Kept so cards built later by replaceMiniCard get the handler;
        /// SetActionDoubleClickMiniCard also pushes it onto cards that already exist.
        /// </summary>
        private System.Action<GameObject>            onDoubleClickAction;

        private int Id;
        private PlayerListItemProperty Property; 

        protected PlayerListItemProperty.ParameterCollection Param;

        /// <summary>
        /// Set only at the end of Awake, so OnValidate skips refreshing until both parameter
        /// drawers exist.
        /// </summary>
        protected bool isStarted = false;

        /// <summary>
        /// Cached by SetTeamProperty and read by replaceMiniCard for the rental label, so
        /// SetTeamProperty must run before SetPlayerProperty.
        /// </summary>
        string teamName;

        #region Prefabs
        private class PrefabGroup
        {
            public GameObject MiniCard;
        }
        private PrefabGroup prefabs = new PrefabGroup();
        #endregion Prefabs

        #region Widget Group
        class PlayerAreaGroup
        {
            public PlayerParameterDrawer Parameter;
            public MiniCardDrawer MiniCard;
            public GameObject CardPlace;
            public GameObject NotFound;
            public GameObject ParameterRoot;

            /// <summary>
            /// NotFound always takes the opposite state to the other widgets. MiniCard is checked
            /// for null because it stays null until a card is built, and replaceMiniCard returns
            /// null for a null PlayerInfo.
            /// </summary>
            public void SetVisible(bool enable)
            {
                if (MiniCard != null) this.MiniCard.gameObject.SetActive(enable);
                if (CardPlace != null) this.CardPlace.SetActive(enable);
                if (NotFound != null) this.NotFound.SetActive(!enable);
                if (ParameterRoot != null) this.ParameterRoot.SetActive(enable);
            }
        }

        private class WidgetGroup
        {
            public UITexture LogoPlace;
            public UITeamName TeamName;
            public PlayerAreaGroup FielderArea = new PlayerAreaGroup();
            public PlayerAreaGroup PitcherArea = new PlayerAreaGroup();

        }
        private WidgetGroup widgets = new WidgetGroup();
        #endregion Widget Group

        #region Initialize
        /// <summary>
        /// Awake of MonoBehaviour.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            // The logo texture is cleared here, so no logo shows until SetTeamProperty assigns
            // one.
            widgets.LogoPlace = gameObject.Find<UITexture>("Texture");
            widgets.LogoPlace.mainTexture = null;
            var teamNameLabel = gameObject.Find<UILabel>("Label_Team_Name");
            teamNameLabel.NoLocalize();
            widgets.TeamName = teamNameLabel.gameObject.AddComponent<UITeamName>();

            // Both areas add a PlayerParameterDrawer to this same GameObject. Each drawer gets its
            // own icon and label lists from attachParameterArea.
            widgets.FielderArea.Parameter = gameObject.AddComponent<PlayerParameterDrawer>();
            attachParameterArea(widgets.FielderArea.Parameter, "Fielder/Parameter_Batter");
            widgets.FielderArea.CardPlace = gameObject.FindGo("Fielder/MiniCard_Dummy");
            widgets.FielderArea.NotFound = gameObject.FindGo("Fielder/Set_Player_NotFound");
            widgets.FielderArea.ParameterRoot = gameObject.FindGo("Fielder/Parameter_Batter");

            widgets.PitcherArea.Parameter = gameObject.AddComponent<PlayerParameterDrawer>();
            attachParameterArea(widgets.PitcherArea.Parameter, "Pitcher/Parameter_Pitcher");
            widgets.PitcherArea.CardPlace = gameObject.FindGo("Pitcher/MiniCard_Dummy");
            widgets.PitcherArea.NotFound = gameObject.FindGo("Pitcher/Set_Player_NotFound");
            widgets.PitcherArea.ParameterRoot = gameObject.FindGo("Pitcher/Parameter_Pitcher");


            gameObject.GetComponent<BoxCollider>().enabled = true;
            this.isStarted = true;
        }

        /// <summary>
        /// Start of MonoBehaviour.
        /// </summary>
        private void Start()
        {

        }

        /// <summary>
        /// Unity calls this when inspector values change in the editor. Both drawers are redrawn
        /// from their current properties.
        /// </summary>
        protected virtual void OnValidate()
        {
            if (isStarted)
            {
                this.widgets.FielderArea.Parameter.UpdateParameter();
                this.widgets.PitcherArea.Parameter.UpdateParameter();
            }
        }

        private void OnDestroy()
        {
            prefabs.MiniCard = null;
        }

        /// <summary>
        /// Walks the children Parameter_1 to Parameter_6 and appends the icon, then the label, for
        /// each. Index i-1 in IconSprites and ValueLabels therefore refers to the same slot. The
        /// lists are only appended to, so a second call for the same drawer would double them.
        /// </summary>
        private void attachParameterArea(PlayerParameterDrawer parameterDrawer, string parameterAreaPath)
        {
            var parameterArea = gameObject.FindGo(parameterAreaPath);
            for (int i = 1; i <= 6; i++)
            {
                var paramter = parameterArea.FindGo("Parameter_" + i);
                parameterDrawer.IconSprites.Add(paramter.Find<UISprite>("Icon"));
                parameterDrawer.ValueLabels.Add(paramter.Find<UILabel>("Label_Parameter"));
            }
        }

        #endregion Initialize


        public void SetTeamProperty(int teamLogo, string teamName, long teamId)
        {
            this.teamName = teamName;
            MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(widgets.LogoPlace, teamLogo);
            
            widgets.TeamName.Set(teamName, teamId);
        }


        /// <summary>
        /// Property and Param are overwritten on every call, so after both a batter and a pitcher
        /// are set they hold the last one. A kind other than Batter or Pitcher only updates these
        /// two fields.
        /// </summary>
        public void SetPlayerProperty(CommonDefine.PlayerKind FielderOrPitcher, PlayerListItemProperty prop, bool isRented)
        {
            Property = prop;
            Param    = Property.Param;

            if (FielderOrPitcher == CommonDefine.PlayerKind.Batter) {
                this.widgets.FielderArea.Parameter.SetProperty(prop);
                // If prop.Info is null, the old card is still destroyed and MiniCard becomes null,
                // yet SetVisible(true) below still shows the card place and parameters and hides
                // NotFound.
                widgets.FielderArea.MiniCard = replaceMiniCard(widgets.FielderArea.CardPlace, prop.Info, isRented);
                widgets.FielderArea.SetVisible(true);
            }
            else if (FielderOrPitcher == CommonDefine.PlayerKind.Pitcher) {
                this.widgets.PitcherArea.Parameter.SetProperty(prop);
                widgets.PitcherArea.MiniCard = replaceMiniCard(widgets.PitcherArea.CardPlace, prop.Info, isRented);
                widgets.PitcherArea.SetVisible(true);
            }
        }

        //プレイヤー情報を消したいユースケースがあったので、その時のために設定
        public void ResetPlayerProperty(CommonDefine.PlayerKind FielderOrPitcher)
        {
            // Only toggles visibility; any card and drawer data already set for that area stay in
            // place.
            if (FielderOrPitcher == CommonDefine.PlayerKind.Batter) {
                widgets.FielderArea.SetVisible(false);
            }
            else if (FielderOrPitcher == CommonDefine.PlayerKind.Pitcher) {
                widgets.PitcherArea.SetVisible(false);
            }
        }
        
        
        
        /// <summary>
        /// Must be called before SetPlayerProperty, because replaceMiniCard instantiates this
        /// prefab.
        /// </summary>
        public void SetMiniCardPrefab(GameObject prefab)
        {
            prefabs.MiniCard = prefab;
        }
        
        /// <summary>
        /// 選手画像のカードを、選手情報から構成した新たなものに置き換えます.
        /// </summary>
        /// <param name="info">基になる選手情報.</param>
        MiniCardDrawer replaceMiniCard(GameObject cardPlace, PlayerInfo info, bool isRented)
        {
			// 既存のカードを削除する.
			cardPlace.DestroyChildren();

            // Returning after DestroyChildren leaves the slot empty rather than showing the
            // previous player.
            if (info == null) return null;

            GameObject miniCard = NGUITools.AddChild(cardPlace, prefabs.MiniCard);
            var miniCardDrawer = miniCard.GetComponent<MiniCardDrawer>();

            //選手レアカード判定
            miniCardDrawer.TeamOrganizationPlayerMode(TeamOrganizationInfo.IsSpecialEffectPlayer(CommonDefine.GameEventType.SHOP, info));

            miniCardDrawer.SetVisibleRental(teamName);

            // The rental flag is written into the drawer's status before SetPlayerInfo is applied.
            miniCardDrawer.Param.Status.Rented = isRented;


            miniCardDrawer.SetPlayerInfo(info);
            miniCardDrawer.OnDoubleClickAction = onDoubleClickAction;
            // For example, "MiniCard(Clone)" with cardId 123 and the name "Sato" becomes "MiniCard
            // : [123]Sato", which makes instances tell apart in the hierarchy.
            miniCard.name = miniCard.name.Replace("(Clone)", string.Format(" : [{0}]{1}", info.cardId, miniCardDrawer.Param.Name));

            return miniCardDrawer;
        }
        
        /// <summary>
        /// The checks use Unity's object truthiness, so an area with no card, or a destroyed one,
        /// is skipped.
        /// </summary>
        public void SetActionDoubleClickMiniCard(System.Action<GameObject> action)
        {
            onDoubleClickAction = action;
            if (widgets.PitcherArea.MiniCard) widgets.PitcherArea.MiniCard.OnDoubleClickAction = onDoubleClickAction;
            if (widgets.FielderArea.MiniCard) widgets.FielderArea.MiniCard.OnDoubleClickAction = onDoubleClickAction;
        }

    }

    /// <summary>
    /// チーム編成　ギルドレンタル選手一覧画面

    /// </summary>
    public class PlayerOrderGvgRentalComfirmPanel : UIElement, ICueReceiver<TeamOrganizationCue>
    {

        private const int 
            FirstVisibleListItemCount = 5;
        private const float 
            ListAnimationDeley = 0.1f;

        /// <summary>
        /// Used both as the UIScrollContent item size and as the row spacing in SetupListAnimation,
        /// so these two always agree.
        /// </summary>
        private const int 
            ListItemHeight = 138;
        /// <summary>
        /// Built lazily on the first cue and reused after that.
        /// </summary>
        private Cue.CallBackTable<TeamOrganizationCue> callBackTable;
        /// <summary>
        /// Set by the open cue before Open is called; CoOpen and CreateRentalPlayerListItem read
        /// it.
        /// </summary>
        private TeamOrganizationInfo team;

        #region Prefabs
        private class PrefabGroup
        {
            public GameObject MiniCard;
            public GameObject PlayerOrderGvgRentalPlayerItem;
        }
        private PrefabGroup prefabs = new PrefabGroup();
        #endregion Prefabs
        #region Widget Groups
        private class WidgetsGroup
        {
            public UIScrollView ScrollView;
        }
        private WidgetsGroup widgets = new WidgetsGroup();

        private class ButtonGroup
        {
            public UIButton Close;
        }
        private ButtonGroup buttons = new ButtonGroup();
        #endregion Widget Groups

        List<PlayerOrderGvgRentalComfirmListItem> listItems = new List<PlayerOrderGvgRentalComfirmListItem>();

        #region Initialize

        // Use this for initialization
        void Start()
        {
            // Needs a PlayerOrderMainPanel to exist, because the mini-card prefab is borrowed from
            // it. The row template is then taken from the scene hierarchy with TreatAsPrefab.
            AddCueReceiver(Cue.Stream.TeamOrganization, this);

            PlayerOrderMainPanel mainPanel = UIElement.FindElement<PlayerOrderMainPanel>();
            prefabs.MiniCard = mainPanel.Prefabs.MiniCard;

            DisableControlButton();

            // 共通ヘッダー、共通フッター、共通バックボタンの制御
            AddLayeredWindow();
            this.prefabs.PlayerOrderGvgRentalPlayerItem = TreatAsPrefab("Panel_Rental_Confirmation/Scroll View/RentalPlayerList");
            InitializeWidgets();

            UIButtonDelegater.DelegateAddAll(OnClick, 
                buttons.Close);
        }

        void InitializeWidgets()
        {
            buttons.Close = gameObject.Find<UIButton>("Panel_Rental_Confirmation/Button_Close");
            widgets.ScrollView = InitializeScrollView("Panel_Rental_Confirmation/Scroll View", "Panel_Rental_Confirmation/Scroll Bar", ListItemHeight);
        }

        UIScrollView InitializeScrollView(string viewPath, string barPath, int listItemHeight)
        {
            var scrollView = gameObject.Find<UIScrollView>(viewPath);

            // The UIGrid is removed so that UIScrollContent, sized by listItemHeight, alone
            // decides child placement.
            Destroy(scrollView.GetComponent<UIGrid>());

            var scrollContent = scrollView.gameObject.AddComponent<UIScrollContent>();
            scrollContent.itemSize = listItemHeight;
            scrollView.movement = UIScrollView.Movement.Vertical;
            scrollView.scrollWheelFactor = 1f;
            scrollView.disableDragIfFits = true;
            scrollView.restrictWithinPanel = true;

            scrollView.verticalScrollBar = gameObject.Find<UIScrollBar>(barPath);

            return scrollView;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Unregistering stops cues from reaching a destroyed panel. The borrowed prefab
            // reference is then dropped.
            RemoveCueReceiver(this);

            // インスペクタ上で指定していないので、読み込んだら必ず破棄する.
            prefabs.MiniCard = null;
        }

		#endregion Initialize

		/// <summary>
		/// Only OpenGvgRentalComfirm is in the table; other cue ids get whatever
		/// CallBackTable.Execute does with unlisted entries.
		/// </summary>
		public void OnReceivedCue(TeamOrganizationCue cue)
		{
			if (callBackTable == null) {
				callBackTable = new Cue.CallBackTable<TeamOrganizationCue> {
					{ TeamOrganizationCue.Id.OpenGvgRentalComfirm, OnReceivedCue_OpenGvgRentalComfirm },
				};
			}
			callBackTable.Execute(cue);
		}

		void OnReceivedCue_OpenGvgRentalComfirm(TeamOrganizationCue cue)
		{
            // The cue parameter must be a TeamOrganizationInfo, or the cast throws before the
            // panel opens.
            this.team = (TeamOrganizationInfo)cue.parameter;
			Open();
		}

		protected override IEnumerator CoOpen(object o)
		{
            SeHandler.Play(SystemSeID.DialogOpen);

            var panel = gameObject.Find<UIPanel>("Panel_Rental_Confirmation");
            panel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // Only the C# list is reset here; row GameObjects are removed through ClearItems after
            // a close.
            this.listItems.Clear();
			// チームオブジェクト再生成処理
            int count = 0;
			// count starts the ids at 1, so the first rental entry gets id 1.
			foreach (var rental in this.team.Gvg.guildRentalPlayers)
			{
                count++;
                var item = CreateRentalPlayerListItem(count, rental);
                this.listItems.Add(item);
			}

            // Rows are first placed at fixed offsets, then sorted by UIScrollContent, and only
            // then is the base open animation run.
            var itemList = this.listItems.Select(item => item.gameObject).ToList();
            SetupListAnimation(widgets.ScrollView, itemList, ListItemHeight, FirstVisibleListItemCount, 0.0f, ListAnimationDeley);

            widgets.ScrollView.GetComponent<UIScrollContent>().SortSimple();

            yield return StartCoroutine(base.CoOpen(o));
		}

        /// <summary>
        /// Rows are cleared after the base close coroutine finishes, so the list stays visible
        /// while the dialog animates out.
        /// </summary>
        protected override IEnumerator CoClose(object o)
        {
            yield return StartCoroutine(base.CoClose(o));
            ClearItems();
        }

        // ギルドレンタルチーム
        void OnClick()
        {
            if (UIButton.current == buttons.Close)
            {
                SeHandler.Play(SystemSeID.Cancel);
                Close();
            }
        }

        /// <summary>
        /// The order matters: the prefab is set first, then the team, so the cached teamName exists
        /// when cards are built. Only the first fielder and first pitcher of each entry are shown.
        /// A null or empty list hides that area. A player counts as rented when team.IsFirstTeam
        /// returns non-null for it.
        /// </summary>
        PlayerOrderGvgRentalComfirmListItem CreateRentalPlayerListItem(int id, RentablePlayerInfo rental)
        {
            var obj = NGUITools.AddChild(widgets.ScrollView.gameObject, prefabs.PlayerOrderGvgRentalPlayerItem);
            var item = obj.AddComponent<PlayerOrderGvgRentalComfirmListItem>();

            // レイヤーが違う場合はNGUITools.SetLayerで設定する
            if (widgets.ScrollView.panel.gameObject.layer != prefabs.PlayerOrderGvgRentalPlayerItem.layer)
            {
                // Rows are reassigned to the scroll panel's layer when the template's layer
                // differs.
                NGUITools.SetLayer(obj, widgets.ScrollView.panel.gameObject.layer);
            }

            item.SetMiniCardPrefab(prefabs.MiniCard);

            string teamName = team.RentalTeamName(rental.teamId);

            item.SetTeamProperty(rental.teamLogo, teamName, rental.teamId);
            if (!rental.fielders.IsNullOrEmpty())
            {
                var info = MiniCardInfo.ToPlayerInfo(rental.fielders[0]);
                item.SetPlayerProperty(CommonDefine.PlayerKind.Batter, new PlayerListItemProperty(info), team.IsFirstTeam(info) != null);
            }
            else
            {
                item.ResetPlayerProperty(CommonDefine.PlayerKind.Batter);
            }
            if (!rental.pitchers.IsNullOrEmpty())
            {
                var info = MiniCardInfo.ToPlayerInfo(rental.pitchers[0]);
                item.SetPlayerProperty(CommonDefine.PlayerKind.Pitcher, new PlayerListItemProperty(info), team.IsFirstTeam(info) != null);
            }
            else
            {
                item.ResetPlayerProperty(CommonDefine.PlayerKind.Pitcher);
            }
            item.SetActionDoubleClickMiniCard(OnMiniCardDoubleClickAction);
            // The "(Clone)" suffix is replaced by the team id and name; for example, teamId 42 and
            // "Tigers" give " : [42]Tigers".
            obj.name = obj.name.Replace("(Clone)", string.Format(" : [{0}]{1}", rental.teamId, teamName));

            return item;
        }

        /// <summary>
        /// The target must carry a MiniCardDrawer, and its Info is posted to the TeamOrganization
        /// stream as a MiniCardDoubleClick cue.
        /// </summary>
        void OnMiniCardDoubleClickAction(GameObject target)
        {
            MiniCardDrawer drawer = target.GetComponent<MiniCardDrawer>();
            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.MiniCardDoubleClick).With(drawer.Info));
        }

        /// <summary>
        /// リストの各アイテムを縦に並べて配置する.
        /// </summary>
        /// <param name="itemList">Item list.</param>
        void SetupListAnimation(UIScrollView scrollView, List<GameObject> itemList, int itemHeight, int itemCountInPage, float startDelay, float incrementalDelay)
        {
            // Each row is placed at y = -itemHeight * i with a height of 138: row 0 at 0, row 1 at
            // -138, row 2 at -276.
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject item = itemList[i].gameObject;

                // 座標(yのみ変動)を設定
                item.transform.localPosition = new Vector3(0.0f, itemHeight * -i, 0.0f);
            }

            // Resets the scroll position after all rows are placed, so the view starts at the top
            // of the new content.
            scrollView.ResetPosition();
        }

        /// <summary>
        /// Removal goes through UIScrollContent.ClearAll; listItems keeps its stale entries until
        /// the next CoOpen clears it.
        /// </summary>
        public void ClearItems()
        {
            var itemList = widgets.ScrollView.GetComponent<UIScrollContent>();
            itemList.ClearAll();
        }
    }
}
