/*
 * Shows an opposing guild's name and team logos in a window that opens only after every logo
 * texture has finished loading. Open takes a GetGvgOpponentGuildInfo.Response, creates a temporary
 * 3D camera under the window and starts CoOpen on the ApplicationCore singleton. CoOpen fills the
 * widgets through SetupUI, where each LoadLogo call adds its widget to loadWaitList and the
 * TeamLogoManager callback removes it, then polls that list once per frame until it is empty
 * before calling base.Open. Window clicks are turned on 0.2 seconds after opening; a click stops
 * sound 215 and calls SkipOpen, while OnOpened turns clicks off and shows the close button. Close
 * destroys the camera made in Open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class EventAllStarsAppearanceGuildEvent : AppUIWindow
    {
      	private class ButtonGroup
        {
            public AppUIButton Close;
        }

        private class WidgetGroup
        {
            public UILabel GuildName;
    		public LogoSet GuildLogoSets;
    		/// <summary>
    		/// Holds twelve slots, added in InitializeUI as six from Team_Logo_1 and then six from
    		/// Team_Logo_2; SetupUI fills them in this order, leader first.
    		/// </summary>
    		public List<LogoSet> TeamLogoSets = new List<LogoSet>();
        }

    	private class LogoSet
    	{
    		public UITexture Logo;
    		public GameObject Root;
    	}

        private readonly ButtonGroup buttons = new ButtonGroup();
        private readonly WidgetGroup widgets = new WidgetGroup();
        
        private GetGvgOpponentGuildInfo.Response opponentGuildInfo;
        private Camera windowCamera;
    	/// <summary>
    	/// Logo widgets whose texture request has not yet called back; CoOpen keeps waiting as long
    	/// as any entry remains here.
    	/// </summary>
    	private List<UIWidget> loadWaitList = new List<UIWidget>();

        public EventAllStarsAppearanceGuildEvent(AppUIControl parent, GameObject go) : base(parent, go, Type.None, true, true)
        {
            InitializeUI();
        }

        public void InitializeUI()
        {
            buttons.Close = GetButton("Panel_Event_Appearance_Guild/Button_Close");
            buttons.Close.onClick += OnClick;
    		widgets.GuildName = UnityExtention.Find<UILabel>(gameObject, "Panel_Event_Appearance_Guild/Guild_Name/Label");

    		// The guild logo root uses a child named Guild_Logo, while the team slots use the
    		// default Team_Logo child.
    		widgets.GuildLogoSets = AttachLogoSet("Panel_Event_Appearance_Guild/Guild_Logo_Root", "Guild_Logo");

    		widgets.TeamLogoSets.Add(AttachLogoSet("Panel_Event_Appearance_Guild/Team_Logo_1/1"));
    		widgets.TeamLogoSets.Add(AttachLogoSet("Panel_Event_Appearance_Guild/Team_Logo_1/2"));
    		widgets.TeamLogoSets.Add(AttachLogoSet("Panel_Event_Appearance_Guild/Team_Logo_1/3"));
    		widgets.TeamLogoSets.Add(AttachLogoSet("Panel_Event_Appearance_Guild/Team_Logo_1/4"));
    		widgets.TeamLogoSets.Add(AttachLogoSet("Panel_Event_Appearance_Guild/Team_Logo_1/5"));
    		widgets.TeamLogoSets.Add(AttachLogoSet("Panel_Event_Appearance_Guild/Team_Logo_1/6"));
    		widgets.TeamLogoSets.Add(AttachLogoSet("Panel_Event_Appearance_Guild/Team_Logo_2/1"));
    		widgets.TeamLogoSets.Add(AttachLogoSet("Panel_Event_Appearance_Guild/Team_Logo_2/2"));
    		widgets.TeamLogoSets.Add(AttachLogoSet("Panel_Event_Appearance_Guild/Team_Logo_2/3"));
    		widgets.TeamLogoSets.Add(AttachLogoSet("Panel_Event_Appearance_Guild/Team_Logo_2/4"));
    		widgets.TeamLogoSets.Add(AttachLogoSet("Panel_Event_Appearance_Guild/Team_Logo_2/5"));
    		widgets.TeamLogoSets.Add(AttachLogoSet("Panel_Event_Appearance_Guild/Team_Logo_2/6"));
    		
            onOpen    += OnOpened;
            onClickWindow += OnClickWindow;
        }

    	/// <summary>
    	/// Looks up the root by path under the window, then the texture by logoPath relative to
    	/// that root. The root is kept so that SetupUI can hide unused slots as a whole.
    	/// </summary>
    	private LogoSet AttachLogoSet(string path, string logoPath = "Team_Logo")
    	{
    		var root = UnityExtention.FindGo(gameObject, path);
    		var logo = UnityExtention.Find<UITexture>(root, logoPath);

    		return new LogoSet
            {
    		    Root = root,
    			Logo = logo,
    		};
    	}

        public override void Open(object args = null)
        {
            // args must be a GetGvgOpponentGuildInfo.Response; any other type throws
            // InvalidCastException at this cast.
            opponentGuildInfo = (GetGvgOpponentGuildInfo.Response)args;
            windowCamera  = Create3DCamera(gameObject);
            MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoOpen());
        }

        private IEnumerator CoOpen()
        {
            SetupUI();
            // Stays hidden during loading and the open; OnOpened shows it again.
            buttons.Close.Visible = false;

    		// Checked once per frame, so the open waits for the slowest logo callback.
    		while (loadWaitList.Count > 0) {
    			yield return null;
    		}

            SeHandler.Play(215);

            base.Open();

    		// Clicks on the window, which stop sound 215 and call SkipOpen, are possible only
    		// after this 0.2-second wait.
    		yield return new WaitForSeconds(0.2f);

    		m_enableWindowClick = true;
        }

        private void OnClick(object sender, object args)
        {
            Close();
        }

        public override void Close()
        {
            base.Close();
            // Destroys the camera that Open created as a child of the window; a new one is made on
            // each Open.
            Object.Destroy(windowCamera.gameObject);
        }

        private void OnOpened(object sender, object args)
        {
            // Once the open has finished, window clicks are turned off again, so OnClickWindow no
            // longer skips anything.
            m_enableWindowClick = false;
            buttons.Close.Visible = true;
        }

        private void OnClickWindow(object sender, object args)
        {
            SeHandler.Stop(215);
            SkipOpen();
        }

        /// <summary>
        /// Builds a child camera at local z = -554 on layer 10 that renders only that layer (mask 1
        /// &lt;&lt; 10 = 1024). It clears only depth, so it draws over the image that is already
        /// there. The NGUI camera components are added and UICameraUnion priority is set to 10.
        /// </summary>
        public static Camera Create3DCamera(GameObject parent)
        {
            var go = new GameObject("Temp3DCamera");
            // Stays inactive while components are added and is activated just before it is
            // returned.
            NGUITools.SetActive(go, false);
            go.transform.parent        = parent.transform;
            go.transform.localPosition = new Vector3(0.0f, 0.0f, -554);
            go.transform.localScale    = Vector3.one;
            go.layer                   = 10;
            var camera3D           = go.AddComponent<Camera>();

            camera3D.cullingMask      = 1 << 10;
            camera3D.clearFlags       = CameraClearFlags.Depth;
            camera3D.fieldOfView      = 60.0f;
            camera3D.nearClipPlane    = 0.01f;
            camera3D.farClipPlane     = 60.0f;

            camera3D.gameObject.AddComponent<FixedAspectRate>();
            camera3D.gameObject.AddComponent<UICamera>();
            var cameraUnion = camera3D.gameObject.AddComponent<UICameraUnion>();
            cameraUnion.Priority = 10;

            NGUITools.SetActive(go, true);
            return camera3D;
        }

        private void SetupUI()
        {
    		// Copies the member list, so reordering it leaves the response unchanged.
    		var members = new List<OpponentGuildMemberInfo>(opponentGuildInfo.opponentGuildMembers);
    		// Moves the first member whose isLeaderTeam is 1 to index 0. If there is no such
    		// member, Find returns null, null is inserted at index 0, and leader.member then
    		// throws NullReferenceException.
    		var leader = members.Find(i => { return i.member.isLeaderTeam == 1; });
    		members.Remove(leader);
    		members.Insert(0, leader);

    		// The guild logo shows the leader team's logo.
    		LoadLogo(widgets.GuildLogoSets.Logo, leader.member.teamLogo);

    		int logoSetCount = widgets.TeamLogoSets.Count;
    		// With 8 members, slots 0–7 are shown and loaded and slots 8–11 are hidden. With 15
    		// members, only the first 12 are shown.
    		int count = System.Math.Min(members.Count, logoSetCount);
    		for (int i = 0; i < count; i++) {
    			NGUITools.SetActive(widgets.TeamLogoSets[i].Root, true);

    			// Clears the previous texture so an old logo does not show while the new one
    			// loads.
    			widgets.TeamLogoSets[i].Logo.mainTexture = null;
    			LoadLogo(widgets.TeamLogoSets[i].Logo, members[i].member.teamLogo);
    		}
    		for (int i = count; i < logoSetCount; i++) {
    			NGUITools.SetActive(widgets.TeamLogoSets[i].Root, false);

    			widgets.TeamLogoSets[i].Logo.mainTexture = null;
    		}

    		widgets.GuildName.text = opponentGuildInfo.guildName;
        }

    	private void LoadLogo(UIWidget widget, int logoId)
    	{
    		// Added before SetTeamLogo is called, so a callback that runs at once still finds and
    		// removes the widget.
    		loadWaitList.Add(widget);

    		MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogo(widget.gameObject, logoId, false, (() => {
    			loadWaitList.Remove(widget);
    		}));
    	}
    }
}
