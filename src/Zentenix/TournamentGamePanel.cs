/*
 * Sets up the header panel for one tournament, choosing which action buttons and which caption to
 * show from the tournament status and the player's entry status. SetTournamentData stores the info
 * and the outline panel, hides Entry, ReEntry, Browse and NoEntry, then turns on the ones that fit
 * the current status; the TournamentInfo button is always shown. Start wires all four buttons to
 * OnClickButton, which tells them apart through UIButton.current. Only TournamentInfo opens a
 * panel, and it passes the stored info, so SetTournamentData must run before that click.
 */
using System;
using UnityEngine;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;

namespace Zentenix
{
    public class TournamentGamePanel : MonoBehaviourExtends
    {
        [Serializable]
        public class ButtonGroup
        {
            public UIButton TournamentInfo;

            public UIButton Entry;

            public UIButton ReEntry;

            /// <summary>
            /// エントリー終了時の非エントリー参加者用
            /// </summary>
            public GameObject NoEntry;

            public UIButton Browse;
        }

        [Serializable]
        public class PanelGroup
        {
            /// <summary>
            /// 大会情報
            /// </summary>
            public UIElement Outline;

            /// <summary>
            /// 再エントリー説明
            /// </summary>
            public UIElement ReEntry;

            /// <summary>
            /// 参加者一覧ログ
            /// </summary>
            public UIElement Log;

            public UIElement Caution;

        }

        public ButtonGroup Buttons;

        public PanelGroup Panels;

        /// <summary>
        /// 大会情報
        /// </summary>
        TournamentInfo tournamentInfo; 

        // Use this for initialization
        void Start () 
        {
            // All four buttons share one handler, which tells them apart by UIButton.current.
            EventDelegate.Add(Buttons.TournamentInfo.onClick, OnClickButton);
            EventDelegate.Add(Buttons.Entry.onClick, OnClickButton);
            EventDelegate.Add(Buttons.ReEntry.onClick, OnClickButton);
            EventDelegate.Add(Buttons.Browse.onClick, OnClickButton);
        }

        // Update is called once per frame
        void Update () 
        {
        }

        public void OnClickButton()
        {
            // UIButton.current is the button whose click is being handled, so only one of these
            // branches matches.
            if (UIButton.current == Buttons.TournamentInfo)
            {
                SeHandler.Instance.Play((int)CommonDefine.SE.URL_CONNECT);
                Panels.Outline.gameObject.SetActive(true);
                // Opens the outline passed to SetTournamentData, filled with the stored info.
                Panels.Outline.Open(tournamentInfo);
            }
            if (UIButton.current == Buttons.Entry)
            {
                SeHandler.Instance.Play((int)CommonDefine.SE.URL_CONNECT);
            }
            if (UIButton.current == Buttons.ReEntry)
            {
                SeHandler.Instance.Play((int)CommonDefine.SE.URL_CONNECT);
            }
            if (UIButton.current == Buttons.Browse)
            {
                SeHandler.Instance.Play((int)CommonDefine.SE.URL_CONNECT);
            }
        }

        public void SetTournamentData(TournamentInfo info, UIElement outline)
        {
            tournamentInfo = info;
            // Replaces whatever Outline the inspector assigned.
            Panels.Outline = outline;

            Buttons.Entry.gameObject.SetActive(false);
            Buttons.ReEntry.gameObject.SetActive(false);
            Buttons.Browse.gameObject.SetActive(false);
            // Re-enabled on every call because the TournametEnd branch may have disabled Browse on
            // an earlier call.
            Buttons.Browse.isEnabled = true;

            //デフォルトは非エントリー
            Buttons.NoEntry.SetActive(false);

            // Stays empty for a status that no case handles, so the caption label is cleared.
            string labelCaption = string.Empty;

            switch ((CommonDefine.TournamentStatus)info.tournamentStatus)
            {
                case CommonDefine.TournamentStatus.Before:
                    //エントリー予定(ボタンは非活性)
                    Buttons.Entry.gameObject.SetActive(true);
                    // Before the entry period, Entry is visible but cannot be pressed.
                    Buttons.Entry.isEnabled = false;
                    labelCaption = GetText(TextId.TOURNAMENT_SCHEDULED);
                    break;
                case CommonDefine.TournamentStatus.Entry:
                    //エントリ受付中
                    if (info.entryStatus == (int)CommonDefine.EntryStatus.Entryed)
                    {
                        //エントリ済みなら、再エントリー
                        Buttons.ReEntry.gameObject.SetActive(true);
                    }
                    else
                    {
                        //エントリ未完了なら、エントリー
                        Buttons.Entry.gameObject.SetActive(true);
                        Buttons.Entry.isEnabled = true;
                    }
                    
                    // The caption says entry is done for an entered team and entry is open otherwise.
                    labelCaption = GetText((info.entryStatus == (int)CommonDefine.EntryStatus.Entryed) ? TextId.TOURNAMENT_ENTRY_ENDED : TextId.TOURNAMENT_ENTRY_NOW);
                    break;
                // After entry closes, an entered player gets no button and a player who did not
                // enter sees the NoEntry object.
                case CommonDefine.TournamentStatus.EntryEnd:
                    //エントリ締切
                    if (info.entryStatus == (int)CommonDefine.EntryStatus.Entryed)
                    {
                        //エントリ済みなら観戦できるため、ボタン無し
                    }
                    else
                    {
                        //エントリ未完了なら参加できないため、表示ボタン無し
                        Buttons.NoEntry.SetActive(true);
                    }
                    
                    labelCaption = GetText(TextId.TOURNAMENT_ENTRY_END);
                    break;
                case CommonDefine.TournamentStatus.TournametEnd:
                    //大会終了
                    Buttons.Browse.gameObject.SetActive(true);
                    // At tournament end, Browse is shown but disabled for a player who never
                    // entered.
                    if (info.entryStatus == (int)CommonDefine.EntryStatus.NotEntry)
                    {
                        Buttons.Browse.isEnabled = false;
                }
                    labelCaption = GetText(TextId.TOURNAMENT_FINALGAME_NOW);
                    break;
                // Result and ResultDecided show Browse enabled, since it was re-enabled near the
                // top of this method.
                case CommonDefine.TournamentStatus.Result:
                    //敗者復活確定済み
                    Buttons.Browse.gameObject.SetActive(true);
                    labelCaption = GetText(TextId.TOURNAMENT_RESULT_NOW);
                    break;
                case CommonDefine.TournamentStatus.ResultDecided:
                    //大会結果確認
                    Buttons.Browse.gameObject.SetActive(true);
                    labelCaption = GetText(TextId.TOURNAMENT_RESULT_CONFIRM);
                    break;
                // An unknown status shows only the TournamentInfo button and an empty caption.
                default:
                    break;
            }

            //大会情報ボタンは常に表示
            Buttons.TournamentInfo.gameObject.SetActive(true);


            // If the Label_Caption child is missing or has no UILabel, the caption is not written
            // and no error follows.
            GameObject target = UnityExtention.FindChild(gameObject, "Label_Caption", true);
            if(target != null)
            {
                UILabel label = target.GetComponent<UILabel>();
                if (label != null)
                {
                    label.text = labelCaption;
                }
            }

            // Shows the panel once every button and the caption are set.
            gameObject.SetActive(true);
        }
    }
}
