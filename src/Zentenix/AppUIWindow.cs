/*
 * Wraps a window prefab: it finds the animation buttons under "Control", adds a layered-window
 * component and a click collider to the "Panel_" child, and walks the whole child tree to register
 * buttons, toggles and labels under slash-joined paths. Open and Close play the "Button_Open" and
 * "Button_Close" tweens. The start and finish callbacks of those tweens raise the public events,
 * switch input on, hide the panel and move m_windowState through CloseToOpen, Opened, OpenToClose
 * and Closed. Update ticks the animation buttons and any inputs. Inputs exist only after
 * UseAppUIInput is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// Window built from a prefab: "Button_Open"/"Button_Close" children under "Control" drive the
    /// open and close animations, and named children become controls found by path.
    /// </summary>
    public class AppUIWindow : AppUIControl
    {
        #region constant
        static readonly string	OBJECT_NAME_CONTROL_BUTTON_ROOT	= "Control";
        // ウィンドウ開閉時に再生するアニメーションコントロール名
        static readonly string	CONTROL_BUTTON_NAME_OPEN		= "Button_Open";
        static readonly string	CONTROL_BUTTON_NAME_CLOSE		= "Button_Close";

        /// <summary>
        /// Each of these prefixes is tested with IndexOf(...) == 0 during the tree walks, so a
        /// child counts only when its name starts with the prefix.
        /// </summary>
        static readonly string	CONTROL_NAME_PREFIX_BUTTON		= "Button";
        static readonly string	CONTROL_NAME_PREFIX_TOGGLE		= "Toggle";
		static readonly string  CONTROL_NAME_PREFIX_LABEL		= "Label";
        static readonly string	CONTROL_NAME_PREFIX_INPUT		= "Input";
        #endregion
        /// <summary>
        /// Chooses the sound in PlayOpenSE and PlayCloseSE, and None plays nothing; m_type starts
        /// at None and changes only through WindowType.
        /// </summary>
        public enum Type {
            None,		// いずれにも属さない
            PopUp,		// ポップアップメニュー
            SlideIn,	// スライドインメニュー
        }
        
        #region event
        /// <summary>
        /// The start events come straight from _Open/_Close when there is no matching animation
        /// button, otherwise from the tween start callback. onOpen and onClose come only from the
        /// tween finish callbacks, and every one of them passes the args given to Open/Close.
        /// </summary>
        public event AppUIEventHandler	onOpenStart;
        public event AppUIEventHandler	onOpen;
        public event AppUIEventHandler	onCloseStart;
        public event AppUIEventHandler	onClose;
        /// <summary>
        /// Relayed only from the "Button_Open" control, since setEventHandler hooks onPlayTweenEnd
        /// on that button alone.
        /// </summary>
        public event AppUIEventHandler	onPlayTweenEnd;
		// ウィンドウコリジョンボタンタッチ
		public event AppUIEventHandler	onClickWindow;
		#endregion
        #region private field
        /// <summary>
        /// Stays null when no "Control" child exists; every lookup into it checks for null first,
        /// so a window without animation buttons still opens and closes.
        /// </summary>
        private Dictionary<string, AppUIButton>     m_controlButtonTbl			= null;
        /// <summary>
        /// Holds buttons, labels and inputs under the same path keys, so one path maps to one
        /// control whatever its kind; toggles made on request are kept apart in the next table.
        /// </summary>
        private Dictionary<string, AppUIControl>    m_nameToUIControlList		= new Dictionary<string, AppUIControl>();
        private Dictionary<string, AppUIToggle>     m_nameToUITogglelList		= new Dictionary<string, AppUIToggle>();
        /// <summary>
        /// Raw NGUI labels under the same path key as their AppUILabel in m_nameToUIControlList.
        /// </summary>
        private Dictionary<string, UILabel>         m_nameToNGUILabelTbl		= new Dictionary<string, UILabel>();
        private List<AppUIInput>                    m_inputList					= new List<AppUIInput>();
        private GameObject                          m_controlRoot				= null;
        private GameObject                          m_panelRoot					= null;
        private UIElement                           m_uiElement					= null;
        /// <summary>
        /// Created only when a "Panel_" child is found; it stays disabled from construction onward
        /// unless m_enableWindowClick is set.
        /// </summary>
        private BoxCollider							m_windowBoxCollider			= null;
        private Type                                m_type						= Type.None;
        /// <summary>
        /// Open/Close args are kept here because onOpen and onClose fire later, from animation
        /// callbacks that do not receive them.
        /// </summary>
        private object                              m_openArgs					= null;
        private object                              m_closeArgs					= null;
        
        private bool								m_closeSeEnabled			= true;
        private bool								m_autoVisibleEnabled		= true;
        /// <summary>
        /// Read only by SkipOpen and SkipClose; the constructor leaves it at Closed.
        /// </summary>
        private WindowState							m_windowState				= WindowState.None;
        #endregion
        /// <summary>
        /// CloseToOpen is set by _Open, Opened by the open finish callback, OpenToClose by _Close,
        /// and Closed by the constructor and the close finish callback.
        /// </summary>
        private enum WindowState
        {
            None,			// いずれにも属さない
            CloseToOpen,	// 閉から開へ遷移中
            Opened,			// 開
            OpenToClose,	// 開から閉へ遷移中
            Closed,			// 閉
        }
        
        #region Public Property
        /// <summary>
        /// Needs the panel collider, which exists only when a "Panel_" child was found; otherwise
        /// this throws.
        /// </summary>
        public bool m_enableWindowClick {
            get {
                return m_windowBoxCollider.enabled;
            }
            set {
                m_windowBoxCollider.enabled = value;
            }
        }
        /// <summary>
        /// When false, opening, closing and the close finish never touch Visible, so the caller
        /// shows and hides the panel itself.
        /// </summary>
        public bool AutoVisibleControlEnabled {
            get { return m_autoVisibleEnabled; }
            set { m_autoVisibleEnabled = value; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// attachLayerWindow matters only when a "Panel_" child exists; the type argument is not
        /// stored, so WindowType stays None until it is set.
        /// </summary>
        public AppUIWindow(
            AppUIControl    parent,
            GameObject      go,
            Type            type                = Type.None,
            bool            autoVisibleControl	= true,
			bool            attachLayerWindow	= true
            ) : base(go) {
            
            if( parent != null ) {
                // The window registers with its parent before its own children are set up, so the
                // parent holds it even if a later step throws.
                parent.AddChild( this );
            }
            
            // ボタンリストの作成
            if( gameObject != null ) {
                // Matches by name prefix, so the first child starting with "Control" is used.
                m_controlRoot	= gameObject.FindChildForwardMatch( "Control" );
                if( m_controlRoot != null ) {
                    // The table must be assigned before setEventHandler runs, since handlers are
                    // looked up through it.
                    m_controlButtonTbl	= createControlButtonTbl( m_controlRoot );
                }
                
                // The lookups inside createControlButtonTbl ran before the table was assigned and
                // found nothing, so these are the handlers actually attached.
                setEventHandler();
            }
            
            if( gameObject != null ) {
                m_panelRoot = gameObject.FindChildForwardMatch( "Panel_" );
				
				// ウィンドウの開閉を画面キャプチャ側と共掲すべくNGUI側のレイヤー(ウィンドウの大きさ)に依存せず
				// ウィンドウ開閉(フェードイン、インアウト含む)を行うための
				// コンポーネントアタッチ
				if( attachLayerWindow ) {
					if( m_panelRoot != null ) {
						// TrackingAlphaScale is set right after the component is added, before the
						// window first opens.
						UILayeredWindow layeredWindow = m_panelRoot.AddComponent<UILayeredWindow>();
						layeredWindow.Mode = UILayeredWindow.TrackingMode.TrackingAlphaScale;
					}
				}
			}
			
			// ウィンドウコリジョンON
			// (ウィンドウ開閉時にOpen/CloseアニメーションタッチかSkipタッチされてコールバックが呼ばれるとき誤反応するのを防ぐためにフラグ制御)
			if( m_panelRoot != null ) {
				m_windowBoxCollider = m_panelRoot.AddComponent<BoxCollider>();
				
				if( m_windowBoxCollider != null ) {
					// Sizes the click area to the widgets under the panel, in the panel's own
					// space.
					Bounds boxSize	= NGUIMath.CalculateRelativeWidgetBounds( m_panelRoot.transform, m_panelRoot.transform );
					
					// Example: widgets spanning x -100..100 and y -50..50 in panel space give
					// center (0,0) and size 200 by 100, so the collider covers exactly the drawn
					// area.
					m_windowBoxCollider.center	= boxSize.center;
					m_windowBoxCollider.size	= boxSize.size;
					
					// ウィンドウ開閉時はタッチを無効に
					m_enableWindowClick		= false;
				
					// A click on the panel area raises onClickWindow, but only while the collider
					// is enabled.
					UIEventTrigger trigger = m_panelRoot.AddComponent<UIEventTrigger>();
					// The trigger sits on the same object as the collider, so disabling the
					// collider through m_enableWindowClick also blocks this click.
					EventDelegate.Add( trigger.onClick, new EventDelegate.Callback( _OnClickWindow ) );
				}
			}
			
			// Runs after the collider exists, so buttons found by name are registered regardless
			// of panel lookup.
			setupUIControl();
            
            // ウィンドウ開閉時ウィンドウには触れずウィンドウ内の個別部品のみ制御したい場合に利用
            AutoVisibleControlEnabled = autoVisibleControl;
            
            // スクリプトコントロールされるUIなのでデフォルトで見えない状態にしておく
            if( AutoVisibleControlEnabled ) {
                // This goes through the Visible property, so the panel object is deactivated, not
                // only flagged.
                Visible = false;
            }
            
            // Stays disabled until the open animation finishes and enables it.
            Enabled	= false;
            
            m_windowState = WindowState.Closed;
        }
        #endregion
        
        public override void Dispose()
        {
            base.Dispose();
        }
        
        #region override property
        /// <summary>
        /// Ticks every animation control button's tweens, then every input from UseAppUIInput, then
        /// hands the frame to the base class.
        /// </summary>
        public override void Update(float elapsedTime)
        {
            if( m_controlButtonTbl != null ) {
                foreach( KeyValuePair<string, AppUIButton> pair in m_controlButtonTbl ) {
                    pair.Value.TweenUpdate( elapsedTime );
                }
            }
            
            if( m_inputList != null ) {
                // Calling UseAppUIInput from inside an input's Update would clear this list
                // mid-loop, which List enumeration rejects with an exception.
                foreach( var item in m_inputList ) {
                    item.Update( elapsedTime );
                }
            }
            
            base.Update(elapsedTime);
        }
        
        /// <summary>
        /// Only the panel object is switched on or off; m_visible is still updated when there is no
        /// panel, so the getter reflects the last value set.
        /// </summary>
        public bool Visible
        {
            set {
                if ( m_panelRoot != null ) {
                    m_panelRoot.SetActive( value );
                }
                m_visible = value;
            }
            get {
                return ( m_visible );
            }
        }
        #endregion
        
        /// <summary>
        /// The parent is whatever control was passed to the constructor and may be null, in which
        /// case this returns null.
        /// </summary>
        public AppUIScene ParentScene
        {
            // Throws an invalid cast if the parent is not an AppUIScene.
            get { return (AppUIScene)m_parent; }
        }
        
        #region Property
        public Type WindowType {
            set{ m_type = value; }
            get{ return m_type; }
        }
        
        public bool CloseSeEnabled {
            set{ m_closeSeEnabled = value; }
            get{ return m_closeSeEnabled; }
        }

        public GameObject PanelRoot {
            get { return m_panelRoot; }
        }

        public GameObject ControlRoot {
            get { return m_controlRoot; }
        }
        #endregion
        
        #region PublicMethod
        /// <summary>
        /// CreateAppUIToggle resolves its name through this, so toggles are addressed by a path
        /// string like the other controls.
        /// </summary>
        public GameObject GetGameObjectFromPath( string path ) {
            GameObject go = gameObject.FindChildPath( path );
            return ( go );
        }
        
        public virtual void Open( object args ) {
            _Open( args );
        }
        
        public virtual void Open() {
            _Open( null );
        }
        
        /// <summary>
        /// onOpenStart fires here only when there is no open animation control; otherwise it fires
        /// when the open animation starts.
        /// </summary>
        private void _Open( object args ) {
            m_openArgs = args;
            
            if( AutoVisibleControlEnabled ) {
                // Made visible before the tween starts, so the opening animation plays on an
                // active panel.
                Visible = true;
            }
            
            if( onOpenStart != null && GetAnimationControlButton( CONTROL_BUTTON_NAME_OPEN ) == null ) {
                onOpenStart( this, args );
            }

            PlayControlButtonAnimation( CONTROL_BUTTON_NAME_OPEN );
            // The sound plays at once, whether or not an open animation exists.
            PlayOpenSE( m_type );

            // Without an "Button_Open" control no finish event comes, so the window stays disabled
            // in CloseToOpen.
            m_windowState = WindowState.CloseToOpen;
        }
        
        public virtual void SkipOpen() {
            // Skipping only applies mid-transition; in any other state it does nothing.
            if( m_windowState == WindowState.CloseToOpen ) {
                // Leaves the state at CloseToOpen; the finish callback, if the skip raises it,
                // moves the state to Opened.
                SkipControlButtonAnimation( CONTROL_BUTTON_NAME_OPEN );
            }
        }
        
        public virtual void Close() {
            _Close( null );
        }
        
        public virtual void Close( object args ) {
            _Close( args );
        }
        
        public virtual void SkipClose() {
            if( m_windowState == WindowState.OpenToClose ) {
                SkipControlButtonAnimation( CONTROL_BUTTON_NAME_CLOSE );
            }
        }
        
        /// <summary>
        /// Neither _Close nor _Open checks m_windowState, so every call runs
        /// PlayControlButtonAnimation again and overwrites both the state and the stored args.
        /// </summary>
        private void _Close( object args ) {
            // Input is cut at once so nothing is clicked while the close animation plays.
            Enabled		= false;
            
            m_closeArgs = args;
            
            if( onCloseStart != null && GetAnimationControlButton( CONTROL_BUTTON_NAME_CLOSE ) == null ) {
                onCloseStart( this, args );
            }
            
            PlayControlButtonAnimation( CONTROL_BUTTON_NAME_CLOSE );
            // Silent when CloseSeEnabled is false; the open sound has no such switch.
            PlayCloseSE( m_type );
			
			m_windowState = WindowState.OpenToClose;
        }
        
        /// <summary>
        /// Returns null both when there is no "Control" child and when the name is missing, so
        /// callers need only one check.
        /// </summary>
        public AppUIButton GetAnimationControlButton( string name ) {
            if( m_controlButtonTbl != null && m_controlButtonTbl.ContainsKey( name ) ) {
                return m_controlButtonTbl[name];
            }
            return null;
        }
        
        /// <summary>
        /// A name missing from the table is silently ignored, so Open and Close on a window without
        /// animation buttons only change visibility, sound and state.
        /// </summary>
        public void PlayControlButtonAnimation( string name ) {
            if( m_controlButtonTbl != null && m_controlButtonTbl.ContainsKey( name ) ) {
                m_controlButtonTbl[name].PlayAnimation(AnimationOrTween.Trigger.OnClick);
            }
        }
        
        public void SkipControlButtonAnimation( string name ) {
            if( m_controlButtonTbl != null && m_controlButtonTbl.ContainsKey( name ) ) {
                m_controlButtonTbl[name].SkipAnimation( AnimationOrTween.Trigger.OnClick );
            }
        }
        
        /// <summary>
        /// Keys are slash-joined paths from the window root, e.g. "Panel_A/Button_OK"; a control of
        /// another type under that path throws an invalid cast.
        /// </summary>
        public AppUIButton GetButton( string name ) {
            if( m_nameToUIControlList.ContainsKey( name ) ) {
                return (AppUIButton)m_nameToUIControlList[name];
            }
            return null;
        }
        
		/// <summary>
		/// Shares the table with buttons and inputs, so asking for a button's path here throws an
		/// invalid cast instead of returning null.
		/// </summary>
		public AppUILabel GetLabel( string name ) {
			if( m_nameToUIControlList.ContainsKey( name ) ) {
				return (AppUILabel)m_nameToUIControlList[name];
			}
			return null;
		}
		
		public AppUIInput GetInput( string name ) {
			if( m_nameToUIControlList.ContainsKey( name ) ) {
				return (AppUIInput)m_nameToUIControlList[name];
			}
			return null;
		}
		
		/// <summary>
		/// Returns the NGUI component registered next to the AppUILabel of the same path, or null
		/// for an unknown path.
		/// </summary>
		public UILabel GetNGUILabel( string name ) {
			if( m_nameToNGUILabelTbl.ContainsKey( name ) ) {
				return m_nameToNGUILabelTbl[name];
			}
			return null;
		}
        
        // AppUIデリゲート生成API
        public AppUIToggle CreateAppUIToggle( string name ) {
            // Repeated calls with the same path return the same toggle instead of wrapping the
            // object twice.
            if( m_nameToUITogglelList.ContainsKey( name ) ) {
                return m_nameToUITogglelList[name];
            }
            
            GameObject go = GetGameObjectFromPath(name);
            if( go != null ) {
                // The AppUIToggle constructor hooks NGUI's onChange at once, and AddChild makes
                // this window its Parent, so its enabled check follows the window.
                AppUIToggle toggle = new AppUIToggle( go );
                if( toggle != null ) {
                    AddChild( toggle );
                    m_nameToUITogglelList[name] = toggle;
                    return toggle;
                }
            }
            return null;
        }
        
        public AppUIScrollViewController CreateAppUIScrollViewController( GameObject scrollView,
            													          GameObject ScrollBar ) {
            AppUIScrollViewController scrollViewController = new AppUIScrollViewController( scrollView, ScrollBar, false );
            
            if( scrollViewController != null ) {
                // No table keeps the controller, so the caller must hold the returned reference to
                // reach it again.
                AddChild( scrollViewController );
            }
            return scrollViewController;
        }
        
        /// <summary>
        /// Inputs are set up only on request; this clears the list, yet old entries in the name
        /// table are overwritten rather than removed.
        /// </summary>
        public void UseAppUIInput() {
            if( m_inputList != null ) {
                m_inputList.Clear();
                if( gameObject != null ) {
                    List<string> treeNameList = new List<string>();
                    // A fresh path list starts at the window root, so input keys match the button
                    // and label keys from the constructor.
                    setupAppUIInputRecursive( gameObject, treeNameList );
                }
            }
        }
        #endregion
        
        #region PrivateMethod
        private void PlayOpenSE( Type type ) {
			switch( type ) {
				case Type.PopUp:
                    SeHandler.Play( SystemSeID.DialogOpen );
					break;
	
                case Type.SlideIn:
                    SeHandler.Play( SystemSeID.WindowSlideIn );
					break;
					
                default:
                    break;
			}
        }
        
        /// <summary>
        /// CloseSeEnabled is read on every close, so it can be switched off just before a Close
        /// call made from another window.
        /// </summary>
        private void PlayCloseSE( Type type ) {
			// 他windowから連鎖的にcloseされる場合などは
			// animationControlButton などでSE抑制
			if( !CloseSeEnabled ) {
				return;
			}
			
			switch( type ) {
				case Type.PopUp:
                    SeHandler.Play( SystemSeID.DialogOpen );
					break;
	
                case Type.SlideIn:
                    SeHandler.Play( SystemSeID.WindowSlideIn );
					break;
					
                default:
                    break;
			}
        }
        
        /// <summary>
        /// Only direct children of the control root are read, and only those with a UIButton; two
        /// children with the same name leave the later one in the table.
        /// </summary>
        private Dictionary<string, AppUIButton> createControlButtonTbl( GameObject ctrlRootObj ) {
            Dictionary<string, AppUIButton> tbl = new Dictionary<string, AppUIButton>();
            
            if( ctrlRootObj != null ) {
                foreach( Transform go in ctrlRootObj.transform ) {
                    if( go != null ) {
                        GameObject ctrlObj = go.gameObject;
                        if( ctrlObj != null && ctrlObj.GetComponent( typeof( UIButton ) ) != null ) {
                            AppUIButton button = new AppUIButton( ctrlObj );

                            // Animation control buttons are hidden; they only carry the tweens.
                            button.Visible = false;
                            tbl[ctrlObj.name] = button;
                        }
                    }
                }
            }
            
            AppUIButton ctrlButton = null;
            if( (ctrlButton = GetAnimationControlButton( CONTROL_BUTTON_NAME_OPEN )) != null ) {
                ctrlButton.onPlayAnimatonStart   += _OnOpenAnimationStart;
                ctrlButton.onPlayAnimationFinished += _OnOpenAnimationFinised;
            }
            
            if( (ctrlButton = GetAnimationControlButton( CONTROL_BUTTON_NAME_CLOSE )) != null ) {
                ctrlButton.onPlayAnimatonStart    += _OnCloseAnimationStart;
                ctrlButton.onPlayAnimationFinished  += _OnCloseAnimationFinished;
            }
            return tbl;
        }
        
        /// <summary>
        /// Open gets three handlers here, close gets two; the open finish enables input, while
        /// close relies on _Close having disabled it already.
        /// </summary>
        private void setEventHandler() {
            AppUIButton ctrlButton = null;
            if( (ctrlButton = GetAnimationControlButton( CONTROL_BUTTON_NAME_OPEN )) != null ) {
                ctrlButton.onPlayAnimatonStart   += _OnOpenAnimationStart;
                ctrlButton.onPlayAnimationFinished += _OnOpenAnimationFinised;
                ctrlButton.onPlayTweenEnd += _OnPlayTweenEnd;
            }
            
            if( (ctrlButton = GetAnimationControlButton( CONTROL_BUTTON_NAME_CLOSE )) != null ) {
                ctrlButton.onPlayAnimatonStart    += _OnCloseAnimationStart;
                ctrlButton.onPlayAnimationFinished  += _OnCloseAnimationFinished;
            }
        }
        
        /// <summary>
        /// Passes m_openArgs, not the sender's args, so listeners get what Open received.
        /// </summary>
        private void _OnOpenAnimationStart( object sender, object args ) {
            if( onOpenStart != null ) {
                onOpenStart( this, m_openArgs );
            }
        }
        
        /// <summary>
        /// Input is enabled before onOpen, so a listener can use controls at once; the state turns
        /// Opened only after the listeners return.
        /// </summary>
        private void _OnOpenAnimationFinised( object sender, object args ) {
            Enabled = true;
            
            if( onOpen != null ) {
                onOpen( this, m_openArgs );
            }
            
            m_windowState = WindowState.Opened;
        }
        
        private void _OnCloseAnimationStart( object sender, object args ) {
            if( onCloseStart != null ) {
                onCloseStart( this, m_closeArgs );
            }
        }
        
        /// <summary>
        /// Listeners run while the panel is still visible; the state is Closed before the panel is
        /// hidden, and Enabled stays false from _Close.
        /// </summary>
        private void _OnCloseAnimationFinished( object sender, object args ) {
            if( onClose != null ) {
                onClose( this, m_closeArgs );
            }
            
            m_windowState = WindowState.Closed;
            if( AutoVisibleControlEnabled ) {
                Visible = false;
            }
        }
        
        private void _OnPlayTweenEnd( object sender, object args ) {
            if( onPlayTweenEnd != null ) {
                onPlayTweenEnd( this, args );
            }
        }
		
		/// <summary>
		/// Reached only through the UIEventTrigger added in the constructor, which fires only while
		/// the panel collider is enabled.
		/// </summary>
		private void _OnClickWindow() {
            if( onClickWindow != null ) {
                onClickWindow( this, null );
            }
        }
        
        private void setupUIControl() {
            if( gameObject != null ) {
                List<string> treeNameList = new List<string>();
                // The path list is shared across the whole walk and is pushed and popped as the
                // recursion enters and leaves each child.
                setupUIControlRecursive( gameObject, treeNameList );
            }
        }
        
        private void setupUIControlRecursive( GameObject go, List<string> treeNameList ) {
            foreach( Transform goTransform in go.transform ) {
                treeNameList.Add( goTransform.name );
                
                // A prefix test, so "Buttons" and "Toggle_Tab" both match; the type is then read
                // from the full name.
                if( goTransform.name.IndexOf( CONTROL_NAME_PREFIX_BUTTON ) == 0 ||
                    goTransform.name.IndexOf( CONTROL_NAME_PREFIX_TOGGLE ) == 0 ) {
                    // A "Toggle" child without a UIButton is not registered here;
                    // CreateAppUIToggle can still wrap it by path.
                    UIButton button = goTransform.gameObject.GetComponent(typeof(UIButton)) as UIButton;
                    if( button != null ) {
                        AppUIButton ui = new AppUIButton( goTransform.gameObject );
                        // The type comes from the full name, e.g. "Toggle_Tab" gives TabSwitch and
                        // "Button_OK" gives Positive.
                        AppUIButton.Type AppUIType = getButtonTypeFromButtonName(goTransform.name);
                        ui.SetType( AppUIType );
                        
                        // Buttons are added as children of this window so it owns them; labels
                        // pass the window to their constructor instead.
                        AddChild( ui );
                        // Path of the current node, e.g. ["Panel_Main","Button_OK"] gives
                        // "Panel_Main/Button_OK"; a duplicate path keeps the last one found.
                        string path = string.Join( "/", treeNameList.ToArray() );
                        m_nameToUIControlList[path] = ui;
                    }
				} else if( goTransform.name.IndexOf( CONTROL_NAME_PREFIX_LABEL ) == 0 ) {
					// This branch is reached only when the name matches neither button prefix, so
					// a "Button" child is never treated as a label.
					UILabel label = goTransform.gameObject.GetComponent( typeof( UILabel ) ) as UILabel;
					if( label != null ) {
						AppUILabel ui = new AppUILabel( this, goTransform.gameObject );
						string path = string.Join( "/", treeNameList.ToArray() );
						m_nameToUIControlList[path] = ui;
						m_nameToNGUILabelTbl[path]	= label;
					}

					// シーン遷移後Labelデータが消えてしまうため、
					// Labelの文言切り替えに伴うローカライズキーの切り替えの為使われています
					// これにより、シーンをまたいだ多言語対応が可能となります
					var localize = goTransform.gameObject.GetComponent(typeof(UILocalizeCustom)) as UILocalizeCustom;
					// This runs even when the object has no UILabel and nothing was registered
					// above, so the label is looked up again before text is set.
					if (localize != null) {
						UILabel uilabel = goTransform.gameObject.GetComponent(typeof(UILabel)) as UILabel;
						if( uilabel != null ) {
							string key = localize.key;
							if (key != null && key != string.Empty) {
								// Text is set once from the key and the localize component is
								// turned off, so later language changes do not update this label.
								uilabel.text = GetText(key);
							}
						}
						// Disabled whenever present, including when the key is empty or the label
						// is missing, so the text already on the label stays.
						localize.enabled = false;
					}
				}
                
                // Children of a matched control are walked as well, so a label inside a button is
                // registered under its own deeper path.
                setupUIControlRecursive( goTransform.gameObject, treeNameList );
                // Pops this node's name after its subtree, keeping the list equal to the current
                // path.
                if( treeNameList.Count > 0 ) {
                    treeNameList.RemoveAt( treeNameList.Count - 1 );
                }
            }
        }
		
		/// <summary>
		/// The same path walk as setupUIControlRecursive, registering only "Input" children that
		/// have a UIInput and ignoring all else.
		/// </summary>
		private void setupAppUIInputRecursive( GameObject go, List<string> treeNameList ) {
			foreach( Transform goTransform in go.transform ) {
				treeNameList.Add( goTransform.name );
				if( goTransform.name.IndexOf( CONTROL_NAME_PREFIX_INPUT ) == 0 ) {
					UIInput input = goTransform.gameObject.GetComponent( typeof( UIInput ) ) as UIInput;
					if( input != null ) {
						AppUIInput ui = new AppUIInput( goTransform.gameObject, UIInput.KeyboardType.Default );
						AddChild( ui );
						string path = string.Join( "/", treeNameList.ToArray() );
						// An earlier entry at the same path, from this walk or the constructor's,
						// is replaced.
						m_nameToUIControlList[path] = ui;
					}
				}
				
				setupAppUIInputRecursive( goTransform.gameObject, treeNameList );
				if( treeNameList.Count > 0 ) {
					treeNameList.RemoveAt( treeNameList.Count - 1 );
				}
			}
		}
        
        private AppUIButton.Type getButtonTypeFromButtonName( string name ) {
			// Prefix tests, so "Button_CloseAll" becomes Close and "Buttons" falls through to
			// Positive, since it starts with none of the listed names.
			AppUIButton.Type type = AppUIButton.Type.None;
			// Checked in this order because every "Button_" name that is not close, cancel or main
			// becomes Positive.
			if ( name.IndexOf( "Button_Close" ) == 0 ) {
				type = AppUIButton.Type.Close;
			}
			else if ( name.IndexOf( "Button_Cancel" ) == 0 ) {
				type = AppUIButton.Type.Cancel;
			}
			else if ( name.IndexOf( "Button_Main" ) == 0 ) {
				type = AppUIButton.Type.Main;
			}
			else if( name.IndexOf("Toggle" ) == 0 ) {
            	type = AppUIButton.Type.TabSwitch;
			}
			else {
				type = AppUIButton.Type.Positive;
			}
			return ( type );
		}
		#endregion
    }
}
