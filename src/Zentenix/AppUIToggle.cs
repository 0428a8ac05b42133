/*
 * Wraps a GameObject's UIToggle, and its UIButton if it has one, in one control. The constructor
 * hooks the toggle's change callback, which forwards each change to the onChange event only while
 * the parent and the button are enabled, and plays a tab-switch sound when the toggle turns on.
 * Finalize unhooks that callback, and Destroy runs Finalize before destroying the GameObject, so
 * the destroyed control gets no more change callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    public class AppUIToggle : AppUIControl
    {
        protected GameObject	m_gameObject	= null;
		protected UIToggle		m_uiToggle		= null;
		protected UIButton		m_uiButton		= null;
		/// <summary>
		/// Stays false until OnChangeToggle has run once, so the first callback after construction
		/// never plays the sound, though it can still raise onChange.
		/// </summary>
		private bool			m_isEndStartSet	= false;

        public AppUIToggle(
			GameObject go ) : base( go ) {
            this.m_gameObject	= go;
            this.m_uiToggle		= go.GetComponent( typeof( UIToggle ) ) as UIToggle;
            if( m_uiToggle != null ) {
                EventDelegate.Add( m_uiToggle.onChange, new EventDelegate.Callback( OnChangeToggle ) );
            }
			
			// ボタンを取得(OnChange時にisEnabledで有効無効を判定するため)
			this.m_uiButton		= go.GetComponent( typeof( UIButton ) ) as UIButton;
			
			this.m_isEndStartSet = false;
		}

        public event AppUIEventHandler onChange;

        public static void Destroy(AppUIToggle toggle)
        {
            // The callback is removed before the object goes away.
            toggle.Finalize();
            if( toggle.gameObject != null ) {
                UnityEngine.Object.Destroy( toggle.gameObject );
                toggle.gameObject	= null;
            }
        }

        public void Finalize()
        {
            EventDelegate.Remove( m_uiToggle.onChange, new EventDelegate.Callback( OnChangeToggle ) );
        }

        public bool Enabled {
            get { return m_uiButton.isEnabled; }
            set {
                if( m_uiButton != null ) {
                    m_uiButton.isEnabled = value;
                }
            }
        }

        public int Group
        {
            set {
                if( m_uiToggle != null ) {
                    m_uiToggle.group = value;
                }
            }
            get {
                return ( m_uiToggle.group );
            }
        }

        // m_uiToggleの取得
        public UIToggle Toggle
        {
            get{ return m_uiToggle; }
        }

        public void SetToggleState(bool state, bool playSe = true ) {
            if( m_uiToggle != null ) {
                m_uiToggle.Set( state );
            }
        }

        public bool GetToggleState() {
            if( m_uiToggle != null ) {
                return m_uiToggle.value;
            }
            return false;
        }

        private void OnChangeToggle()
        {
            // Both the sound and onChange run only when the parent is absent or enabled and the
            // button is absent or enabled; the start flag below is set either way.
            if ( Parent == null || Parent.Enabled ) {
                if( m_uiButton == null || m_uiButton.isEnabled ) {
                    if(m_uiToggle.value == true && m_isEndStartSet == true)
                    {
		                PlaySE( SystemSeID.TabSwitch );
					}

					if (onChange != null) {
                        onChange(this, m_uiToggle.value);
					}
				}
			}
			// This is set on every call, even a suppressed one, so only the first callback skips
			// the sound.
			m_isEndStartSet = true;
		}
	}
}
