/*
 * Shows the bonus time panel after an excite match event game, then plays one achievement event
 * per entry in the start response's achieveInfos. Open takes the start response, the chance bonus
 * box response and a shortcut flag. It posts a cue updating the bonus time team button and fills
 * the panel from whichever response reports bonus time; otherwise it goes straight to the
 * achievement events or closes. Each event's close callback disposes the current player and opens
 * the next one. When the list runs out, the window closes with the stored flag.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;

namespace Zentenix
{
  public class GekitoJapanBonusTimeWindow : AppUIWindow
  {
	  private AppUIButton m_nextButton;

	  private ProtocolService.StartExciteMatchEventGame.Response m_startExciteMatchEventGameResponse;
	  private ProtocolService.OpenExciteMatchEventChanceBonusBox.Response m_openExciteMatchEventChanceBonusBoxResponse;
	  /// <summary>
	  /// Read from the third Open argument and passed to every later Close.
	  /// </summary>
	  private bool m_shortCut = false;
	  readonly int EventId = 23002;
	  readonly string EventAssetName = "EV_EVENT_ACHIEVEMENT_REWARD";

	  private AppUIEventPlayer m_eventPlayer;
	  private int m_eventIndex;

    public GekitoJapanBonusTimeWindow(AppUIControl parent,GameObject go):base(parent,go,AppUIWindow.Type.None,true,true)
    {
      InitializeUI();
    }

    public override void Dispose()
    {
      if(m_eventPlayer != null)
      {
        m_eventPlayer.Dispose();
        m_eventPlayer = null;
      }
    }

    public void InitializeUI()
    {
      if(null != (this.m_nextButton = GetButton("Panel_Bonus_Time/Button_Cancel")))
      {
          this.m_nextButton.onClick += this.OnClickNextButton;
      }
    }

    public override void Open(object args)
    {
      // args must be an object[] of exactly three entries: start response, chance box response,
      // boxed bool. A null or wrong-length array closes with false, since the flag has not been
      // read yet. A non-array args or a non-bool third entry throws on the cast.
      object[] argArray = (object[])args;
      if(argArray == null || argArray.Length != 3)
      {
        Close(false);
        return;
      }
      m_startExciteMatchEventGameResponse = argArray[0] as ProtocolService.StartExciteMatchEventGame.Response;
      m_openExciteMatchEventChanceBonusBoxResponse = argArray[1] as ProtocolService.OpenExciteMatchEventChanceBonusBox.Response;
      m_shortCut = (bool)argArray[2];

      // Without a start response there is nothing to show, so the team button gets
      // BonusTime_Invisible and the window closes.
      if(m_startExciteMatchEventGameResponse == null)
      {
        MonoBehaviourSingleton<CueManager>.Instance.Post(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.UpdateTeamButton).With((int)ExciteMatchCue.UpdateTeamButtonId.BonusTime_Invisible));
        Close(m_shortCut);
	return;
      }
      if(m_startExciteMatchEventGameResponse.isBonusTime == ApplicationDefine.True)
      {
	MonoBehaviourSingleton<CueManager>.Instance.Post(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.UpdateTeamButton).With((int)ExciteMatchCue.UpdateTeamButtonId.BonusTime_Visible));
      }
      else
      {
        MonoBehaviourSingleton<CueManager>.Instance.Post(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.UpdateTeamButton).With((int)ExciteMatchCue.UpdateTeamButtonId.BonusTime_Invisible));
      }
      // The start response takes precedence over the chance box response. The chance box response
      // is consulted only when the start response reports no bonus time.
      if(m_startExciteMatchEventGameResponse.isBonusTime == ApplicationDefine.True)
      {
        UILabel label;
        if(null != (label = GetNGUILabel("Panel_Bonus_Time/Label_Effect_1")))
        {
          // bonusTimeSec becomes whole minutes by integer division; for example, 150 seconds gives
          // "2". The rate is shown as is, and the key count on the next label is fixed at 1.
          Dictionary<TextWildCard,string> param = new Dictionary<TextWildCard,string>{{TextWildCard.NUMBER_ARG1,(m_startExciteMatchEventGameResponse.bonusTimeSec / 60).ToString()},{TextWildCard.NUMBER_ARG2,m_startExciteMatchEventGameResponse.bonusTimeRate.ToString()}};
          label.text = GetText(TextId.EVENT_FIGHTING_BONUS_TIME_ABOUT_POINT,param);
          label.NoLocalize();
        }
        if(null != (label = GetNGUILabel("Panel_Bonus_Time/Label_Effect_3")))
        {
          Dictionary<TextWildCard,string> param = new Dictionary<TextWildCard,string>{{TextWildCard.NUMBER,(1).ToString()}};
          label.text = GetText(TextId.EVENT_FIGHTING_BONUS_TIME_ABOUT_GET_KEY,param);
          label.NoLocalize();
        }
	SeHandler.Play((int)SoundDefine.SE27.SE27_3);
        // Achievement events are not played here; they start from OnClickNextButton once the
        // player leaves the bonus panel.
        Open();
        return;
      }
      if(m_openExciteMatchEventChanceBonusBoxResponse != null && m_openExciteMatchEventChanceBonusBoxResponse.isBonusTime == ApplicationDefine.True)
      {
        UILabel label;
        if(null != (label = GetNGUILabel("Panel_Bonus_Time/Label_Effect_1")))
        {
          Dictionary<TextWildCard,string> param = new Dictionary<TextWildCard,string>{{TextWildCard.NUMBER_ARG1,(m_openExciteMatchEventChanceBonusBoxResponse.bonusTimeSec / 60).ToString()},{TextWildCard.NUMBER_ARG2,m_openExciteMatchEventChanceBonusBoxResponse.bonusTimeRate.ToString()}};
          label.text = GetText(TextId.EVENT_FIGHTING_BONUS_TIME_ABOUT_POINT,param);
          label.NoLocalize();
        }
        if(null != (label = GetNGUILabel("Panel_Bonus_Time/Label_Effect_3")))
        {
          Dictionary<TextWildCard,string> param = new Dictionary<TextWildCard,string>{{TextWildCard.NUMBER,(1).ToString()}};
          label.text = GetText(TextId.EVENT_FIGHTING_BONUS_TIME_ABOUT_GET_KEY,param);
          label.NoLocalize();
        }
	SeHandler.Play((int)SoundDefine.SE27.SE27_3);
        Open();
        return;
      }
      if(m_startExciteMatchEventGameResponse.achieveInfos != null && m_startExciteMatchEventGameResponse.achieveInfos.Count > 0)
      {
	m_eventIndex = 0;
        OpenEventPLayer();
	return;
      }

      Close(m_shortCut);
    }

    private void OpenEventPLayer()
    {
      // The chain through OnCloseEvent ends here. With two entries, indexes 0 and 1 each open a
      // player, and index 2 closes the window.
      if(m_startExciteMatchEventGameResponse.achieveInfos != null && m_eventIndex < m_startExciteMatchEventGameResponse.achieveInfos.Count)
      {
        m_eventPlayer = new AppUIEventPlayer(this,MonoBehaviourSingleton<ApplicationModel>.Instance.prefabSimpleEventPlayer);
        // Parameters are passed by position: event id, null, asset name and the entry's title.
        object[] param = new object[4]{EventId,null,EventAssetName,m_startExciteMatchEventGameResponse.achieveInfos[m_eventIndex].title};
        m_eventPlayer.onCloseStart += this.OnCloseEvent;
        m_eventPlayer.Open(param);
      }
      else
      {
        Close(m_shortCut);
      }
    }
    
    private void OnCloseEvent(object sender, object args)
    {
      if(m_eventPlayer != null)
      {
        m_eventPlayer.Dispose();
        m_eventPlayer = null;
      }
      m_eventIndex++;
      OpenEventPLayer();
    }

    /// <summary>
    /// Closes the panel, then plays the stored start response's achievement events from the first
    /// one. The panel is opened only in branches where that response is non-null.
    /// </summary>
    private void OnClickNextButton(object sender, object args)
    {
      Close(m_shortCut);
      if(m_startExciteMatchEventGameResponse.achieveInfos != null && m_startExciteMatchEventGameResponse.achieveInfos.Count > 0)
      {
	m_eventIndex = 0;
        OpenEventPLayer();
	return;
      }
      
    }
  }
}
