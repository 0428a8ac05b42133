/*
 * Shows the notice that boost time has started. Open takes the boost duration in seconds, and
 * Setup reads the boost rate and drop count from the scene's top window, fills two labels, turns
 * on window clicks, plays sound 178 and opens. A click during the open calls SkipOpen. OnOpened
 * then turns clicks off, and Next closes the window.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// ブーストタイム開始通知ウィンドウ
    /// </summary>
    public class EventAllStarsBoostTimeWindow : AppUIWindow {

    	AppUILabel m_message1Label;
    	AppUILabel m_message2Label;
    	AppUIButton m_nextButton;

    	GetGvgBoostTimeInfo.Response m_getGvgBoostTimeInfoResponse;

    	public EventAllStarsBoostTimeWindow(AppUIControl parent, GameObject go) : base(parent, go, Type.None, true, true) {
    		InitializeUI();
    	}

    	public void InitializeUI()
    	{
    		m_nextButton = GetButton("Panel_Boost_Time/Button_Next");
    		if (m_nextButton != null) m_nextButton.onClick += OnClickNext;
    		m_message1Label = GetLabel("Panel_Boost_Time/Label_Effect_1");
    		m_message2Label = GetLabel("Panel_Boost_Time/Label_Effect_2");
    		onOpen += OnOpened;
    		onClickWindow += OnClickWindow;
    	}

    	public override void Open(object args = null)
    	{
    		// args must be a boxed int; null or any other type throws at this unboxing.
    		int boostSec = (int)args;
    		Setup(boostSec);
    	}


    	private void OnOpened(object sender, object args)
    	{
    		m_enableWindowClick = false;
    	}

    	private void OnClickWindow(object sender, object args)
    	{
    		SkipOpen();
    	}

    	private void Setup(int boostSec)
    	{
    		var scene = ParentScene as EventAllStarsSceneManager;
    		// When the parent scene is not EventAllStarsSceneManager, Setup returns and the window
    		// is never opened.
    		if (scene == null)
    		{
    			return;
    		}
    		var topWindow = scene.GetWindow(EventAllStarsSceneManager.WindowType.Top) as EventAllStarsTopWindow;
    		var boostTimeInfo = topWindow.GetBoostTimeInfo();

    		var wildCardTable1 = new Dictionary<TextWildCard, string>()
    		{
    			{ TextWildCard.GvgGuildBonusTimeBoostSecond,   boostSec.ToString() },
    			{ TextWildCard.BoostRate,  boostTimeInfo.rate.ToString() }
    		};
    		// Both labels use the same boostSec value in their templates.
    		m_message1Label.Text = GetText(TextId.EVENT_GVG_GUILD_BONUS_TIME_ABOUT_YP, wildCardTable1);

    		var wildCardTable2 = new Dictionary<TextWildCard, string>()
    		{
    			{ TextWildCard.GvgGuildBonusTimeBoostSecond,   boostSec.ToString() },
    			{ TextWildCard.DropNum,  boostTimeInfo.skillMaterialDropCount.ToString() }
    		};
    		m_message2Label.Text = GetText(TextId.EVENT_GVG_GUILD_BONUS_TIME_ABOUT_GP5, wildCardTable2);

    		// Turned on before base.Open so that a click during the open reaches OnClickWindow;
    		// OnOpened turns it off again.
    		m_enableWindowClick = true;

    		SeHandler.Play(178);

    		base.Open();
    	}

    	/// <summary>
    	/// ボーナスタイム：次へボタンを押したときのコールバック
    	/// </summary>
    	/// <param name="sender"></param>
    	/// <param name="args"></param>
    	private void OnClickNext(object sender, object args)
    	{
    		Close();
    	}
    }
}
