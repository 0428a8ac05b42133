/*
 * A confirmation window for starting a special training room. Open takes a SpecialTrainingRoomInfo
 * and compares its execCost with the player's vm points, then shows either panel "1" (OK and
 * Cancel) when the player can afford it or panel "2" (buy and Cancel) when short. Each panel's
 * caption shows the cost and its count label shows current vm. OK closes with Use. Cancel, and a
 * successful purchase, close with None. The constructor calls InitializeUI, which binds the button
 * handlers once.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;
using System;

namespace Zentenix
{
    public class SpecialTrainingConfirmWindow : AppUIWindow
    {

        /// <summary>
        /// The status passed to Close. Only the OK button uses Use.
        /// </summary>
        public enum CloseStatus
        {
            None,		//!< ボタン判定なし
            Use,		//!< 利用する
        }

        //----- field -----
        GameObject	m_baseUseObject;
        GameObject		m_baseShortageObject;

        AppUIButton		m_startButton;
        AppUIButton		m_cancelButton;
        AppUIButton		m_shortageBuyButton;
        AppUIButton		m_shortageCancelButton;

        AppUILabel		m_captionLabel;
        AppUILabel		m_countLabel;

        AppUILabel		m_shortageCaptionLabel;
        AppUILabel		m_shortageCountLabel;

        /// <summary>
        /// Replaced on every Open.
        /// </summary>
        SpecialTrainingRoomInfo m_roomInfo;
        
        //----- method -----

        public SpecialTrainingConfirmWindow( AppUIControl parent, UnityEngine.GameObject go ) : base( parent, go, Type.None, true, true )
        {
            InitializeUI();
        }

        override public void Dispose()
        {
            base.Dispose();
        }

        public void InitializeUI()
        {
            // The paths under "1" belong to the affordable panel and the paths under "2" to the
            // shortage panel. Buttons are null-checked before their handlers are added, but labels
            // and panels are not.
            m_baseUseObject					= GetGameObjectFromPath("Panel_Common_Special_Training/1");
            m_baseShortageObject			= GetGameObjectFromPath("Panel_Common_Special_Training/2");
            m_startButton					= GetButton( "Panel_Common_Special_Training/1/Button_OK" );
            if(m_startButton != null) 		m_startButton.onClick += OnClickStart;
            m_shortageBuyButton				= GetButton( "Panel_Common_Special_Training/2/Button_Tsukutama" );
            if(m_shortageBuyButton != null) m_shortageBuyButton.onClick += OnClickBuy;

            m_cancelButton					= GetButton( "Panel_Common_Special_Training/1/Button_Cancel" );
            if(m_cancelButton != null) 		m_cancelButton.onClick += OnClickCancel;
            m_shortageCancelButton			= GetButton( "Panel_Common_Special_Training/2/Button_Cancel" );
            // Both cancel buttons share OnClickCancel.
            if(m_shortageCancelButton != null) m_shortageCancelButton.onClick += OnClickCancel;

            m_captionLabel					= GetLabel( "Panel_Common_Special_Training/1/Label_Caption_1" );
            m_countLabel					= GetLabel( "Panel_Common_Special_Training/1/Label_Count" );

            m_shortageCaptionLabel			= GetLabel( "Panel_Common_Special_Training/2/Label_Caption_1" );
            m_shortageCountLabel			= GetLabel( "Panel_Common_Special_Training/2/Label_Count" );
        }

        public override void Open( object args )
        {
            // args must be a SpecialTrainingRoomInfo. An explicit cast from object throws
            // InvalidCastException for any other type.
            m_roomInfo = (SpecialTrainingRoomInfo)args;

            // Both panels are hidden first so that exactly one is visible after the branch.
            m_baseUseObject.SetActive(false);
            m_baseShortageObject.SetActive(false);

            // The comparison is inclusive. A cost of 100 with 100 vm shows the use panel, while 99
            // vm shows the shortage panel.
            if (m_roomInfo.execCost <= ApplicationModel.Instance.pointInfo.vm )
            {
                m_baseUseObject.SetActive(true);
                Dictionary<TextWildCard, string> args2 = new Dictionary<TextWildCard, string>(){
                    { TextWildCard.TRAINING_SPECIAL_ROOM_NEED_POINT , m_roomInfo.execCost.ToString() },
                };
                m_captionLabel.Text = GetText(TextId.TRAINING_SPECIAL_PRACTICE_CAPTION, args2);
                Dictionary<TextWildCard, string> args3 = new Dictionary<TextWildCard, string>(){
                    { TextWildCard.VM_NUM , ApplicationModel.Instance.pointInfo.vm.ToString() },
                };
                m_countLabel.Text = GetText(TextId.TRAINING_SPECIAL_PRACTICE_CAPTION_BALL_NUM, args3);
            }
            else
            {
                m_baseShortageObject.SetActive(true);
                Dictionary<TextWildCard, string> args4 = new Dictionary<TextWildCard, string>(){
                    { TextWildCard.TRAINING_SPECIAL_ROOM_NEED_POINT , m_roomInfo.execCost.ToString() },
                };
                // Uses the same text ids and wildcards as the use panel, written into the shortage
                // panel's labels.
                m_shortageCaptionLabel.Text = GetText(TextId.TRAINING_SPECIAL_PRACTICE_CAPTION, args4);
                Dictionary<TextWildCard, string> args5 = new Dictionary<TextWildCard, string>(){
                    { TextWildCard.VM_NUM , ApplicationModel.Instance.pointInfo.vm.ToString() },
                };
                m_shortageCountLabel.Text = GetText(TextId.TRAINING_SPECIAL_PRACTICE_CAPTION_BALL_NUM, args5);
            }

            // Runs after the panel and labels are set, so the window opens already filled.
            base.Open();
        }


        void OnClickStart( object sender, object args )
        {
            Close(CloseStatus.Use);
        }

        void OnClickBuy( object sender, object args )
        {
            // If the shop helper reports failure, the window stays open with the shortage panel.
            MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open(delegate (bool resultOk)
            {
                // 使用確認閉じる
                if (resultOk)
                {
                    // Closes with None, not Use, so a purchase alone does not report the start
                    // choice.
                    Close(CloseStatus.None);                    
                }
            });

        }

        void OnClickCancel( object sender, object args )
        {
            Close(CloseStatus.None);
        }

    }
}
