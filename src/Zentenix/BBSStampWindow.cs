#region Header
//
//  BBSスタンプウィンドウ.
//
#endregion Header
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zentenix
{
    /// <summary>
    /// Builds a scrollable grid of chat stamps from the application model's stamp spec list and
    /// returns the user's choice through Close. The constructor looks up the buttons, preview
    /// sprite and scroll view once, and each Open calls Setup, which rebuilds the grid and only
    /// then opens the window. Only stamps whose enable/disable window contains the current server
    /// time are shown, six to a row. A single click previews a stamp and enables Send, and a double
    /// click on the same stamp sends it at once. Send closes with the selected stamp id, and the
    /// close button closes with 0.
    /// </summary>
    public class BBSStampWindow : AppUIWindow
    {
        /// <summary>
        /// Each row prefab holds this many child slots, so the nth visible stamp goes to row n / 6,
        /// slot n % 6; for example, stampNum 7 is slot 1 of the second row.
        /// </summary>
        public const int LINE_DISP_STAMP_NUM = 6;
        AppUIButton		m_closeButton = null;
        AppUIButton		m_sendButton = null;
        AppUIScrollViewController	m_scrollView = null;
        UISprite	m_spriteSelectStamp = null;
        float DoubleTapThreshold = 20.0f;
        int selectStampId = 0;  //選んでるID
        private Vector2 m_startPos;
        private Vector2 m_lastStartPos;
        int m_lastClickStampId;
        /// <summary>
        /// Press history: each onPress moves the current id into m_lastClickStampId and stores the
        /// pressed id here, so after two presses on the same stamp both fields hold that id.
        /// </summary>
        int m_clickStampId;


        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="parent">Parent.</param>
        /// <param name="go">Go.</param>
        public BBSStampWindow( AppUIControl parent, GameObject go ) : base( parent, go, Type.None, true, true )
        {
            InitializeUI();
        }
        
        /// <summary>
        /// 破棄.
        /// </summary>
        public override void Dispose()
        {
            // The scroll view is disposed before the base window is torn down.
            if( m_scrollView != null ){
                m_scrollView.Dispose();
                m_scrollView = null;
            }
            base.Dispose();
        }
        
        /// <summary>
        /// UIの初期化.
        /// </summary>
        public void InitializeUI()
        {
            m_closeButton = GetButton( "Panel_Stamp_Select/Button_Close" );
            if( m_closeButton != null ){
                m_closeButton.onClick += OnClickClose;
            }
            m_sendButton = GetButton( "Panel_Stamp_Select/Button_Transmission" );
            if( m_sendButton != null ){
                m_sendButton.onClick += OnClickSend;
            }
            GameObject selectedStampObject = GetGameObjectFromPath( "Panel_Stamp_Select/Stamp_Selected" );
            if( selectedStampObject != null ){
                m_spriteSelectStamp = selectedStampObject.GetComponent<UISprite>();
            }
            GameObject goScrollView = GetGameObjectFromPath( "Panel_Stamp_Select/Scroll View" );
            GameObject goScrollBar = GetGameObjectFromPath( "Panel_Stamp_Select/Scroll Bar" );
            m_scrollView = new AppUIScrollViewController( goScrollView, goScrollBar, false );
        }
        
        /// <summary>
        /// 更新.
        /// </summary>
        /// <param name="elapsedTime">前回のUpdateからの経過時間(秒)</param>
        public override void Update( float elapsedTime )
        {
            base.Update( elapsedTime );
        }
        
        /// <summary>
        /// このUIWindowが開かれた時に呼ばれる.
        ///	Closeの完了まで行いたい場合は、コレを使う.
        ///	開く前の下準備で行いたい場合は、Setup()内で完結すること.
        /// </summary>
        public override void Open( object args ){
            // The args are ignored; Setup calls base.Open itself once the list is built.
            Setup();
        }
        
#region Control Method
        /// <summary>
        /// セットアップ.
        /// </summary>
        private void Setup(){
            // Send stays disabled and the preview stays hidden until a stamp is clicked in this
            // session.
            m_sendButton.Enabled = false;
            m_spriteSelectStamp.enabled = false;
            BBSSceneManager manager = ((BBSSceneManager)ParentScene);
            GameObject templatePrefab = manager.GetPrefabFromName( "stamplist" );
            
            // Setup runs on every Open, so rows from the previous open are cleared first.
            m_scrollView.RemoveAll();//初期化
            int stampNum = 0;
            // The press history is reset so that a press from an earlier open can't pair with a
            // new press and trigger a double-click send.
            m_clickStampId = 0;
            m_lastClickStampId = 0;
            List<GuildChatStampSpec> stampSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetGuildChatStmpSpecList();
            GameObject scrollItem = null;
            foreach( GuildChatStampSpec spec in stampSpec )
            {
                //もし、発売前、終了後のスタンプだったら、表示しない
                DateTime enabledTime = System.DateTime.ParseExact( spec.EnableAt, "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture );
                // ParseExact needs this exact format under the invariant culture, and a spec
                // string that doesn't match it throws and stops Setup.
                DateTime disableTime = System.DateTime.ParseExact( spec.DisableAt, "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture );
                DateTime nowTime = RealServerTime.GetCurrentRealTime();
                // The window is inclusive, so a stamp is shown when EnableAt <= now <= DisableAt.
                // Skipped stamps don't advance stampNum, so they leave no gaps in the grid.
                if( nowTime.Ticks < enabledTime.Ticks || disableTime.Ticks < nowTime.Ticks ){
                    continue;
                } 
                // A new row starts at each multiple of six, and all of its slots are hidden first.
                // With 8 visible stamps, the second row shows only slots 0 and 1.
                if( stampNum % LINE_DISP_STAMP_NUM == 0 ){
                    scrollItem = m_scrollView.AddItem( templatePrefab , false );
                    for(int i=0;i<scrollItem.transform.childCount;++i)
                    {
                        Transform child = scrollItem.transform.GetChild( i );
                        if( child != null )
                        {
                            child.gameObject.SetActive( false );
                        }
                    }
                }
                
                // The prefab needs at least LINE_DISP_STAMP_NUM children, or GetChild fails here.
                Transform template = scrollItem.transform.GetChild(stampNum % LINE_DISP_STAMP_NUM);
                template.gameObject.SetActive(true);
                GameObject spriteName = UnityExtention.FindChild( template.gameObject, "Stamp", true );
                if( spriteName != null ){
                    UISprite spriteStamp = spriteName.GetComponent<UISprite>();
                    if( spriteStamp != null ){
                        spriteStamp.spriteName = spec.AssetName;
                    }
                }
                
                // The slot's own UIButton is turned off, and input goes through the UIEventTrigger
                // added next.
                UIButton butt = template.gameObject.GetComponent<UIButton>();
                butt.enabled = false;
                
                UIEventTrigger tri = template.gameObject.AddComponent<UIEventTrigger>();

                // The id is copied into a local so that each of the three handlers keeps this
                // stamp's id.
                int stmpId = spec.StampId;
                EventDelegate.Add(tri.onClick, new EventDelegate.Callback(()=>{
                    m_sendButton.Enabled = true;
                    GuildChatStampSpec selectStampSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetGuildChatStmpSpec(stmpId);
                    selectStampId = selectStampSpec.StampId;
                    m_spriteSelectStamp.enabled = true;
                    m_spriteSelectStamp.spriteName = selectStampSpec.AssetName;
                }));
                
                EventDelegate.Add(tri.onDoubleClick, new EventDelegate.Callback(()=>{
                    // The double click acts only when the two most recent presses were both on
                    // this stamp.
                    if(m_lastClickStampId == stmpId){
                        GuildChatStampSpec selectStampSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetGuildChatStmpSpec(stmpId);                   
                        m_sendButton.Enabled = true;
                        selectStampId = selectStampSpec.StampId;
                        m_spriteSelectStamp.enabled = true;
                        m_spriteSelectStamp.spriteName = selectStampSpec.AssetName;
                        // Sends straight away with the id just selected, as if Send had been
                        // pressed.
                        OnClickSend(null,null);
                    }
                }));
                
                EventDelegate.Add(tri.onPress, new EventDelegate.Callback(()=>{
                    m_lastClickStampId = m_clickStampId;
                    m_clickStampId = stmpId;
                }));
                ++stampNum;
            }
            // The scroll view is opened only after every row has been added.
            m_scrollView.Open( true );
            base.Open();
        }
#endregion Control Method
        
#region UI Event
        /// <summary>
        /// Closeボタンを押した時.
        /// </summary>
        void OnClickClose(object sender,object args)
        {
            // 0 is passed as the result when the window closes without sending.
            Close( 0 );
        }
        /// <summary>
        /// Sendボタンを押した時.
        /// </summary>
        void OnClickSend(object sender,object args)
        {
            // Passes the most recently selected stamp id as the result.
            Close( selectStampId );
        }
#endregion UI Event
    }
}
