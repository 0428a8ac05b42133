/*
 * Shows the notice that bonus time has started. On Open it reads the bonus time info from the
 * scene's top window, fills two labels from text templates and plays sound 178 before opening. The
 * args passed to Open are not used, and the Next button closes the window.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix
{
    /// <summary>
    /// ボーナスタイム開始通知ウィンドウ
    /// </summary>
    public class EventAllStarsBonusTimeWindow : AppUIWindow {

    	AppUILabel m_bonus1Label;
    	AppUILabel m_bonus2Label;
    	AppUIButton m_nextButton;

    	public EventAllStarsBonusTimeWindow(AppUIControl parent, GameObject go) : base(parent, go, Type.None, true, true) {
    		InitializeUI();
    	}

    	public void InitializeUI()
    	{
    		m_nextButton = GetButton("Panel_Bonus_Time/Button_Next");
    		if (m_nextButton != null) m_nextButton.onClick += OnClickNext;
    		m_bonus1Label = GetLabel("Panel_Bonus_Time/Label_Effect_1");
    		m_bonus2Label = GetLabel("Panel_Bonus_Time/Label_Effect_2");
    	}

    	public override void Open(object args = null)
    	{
    		var scene = ParentScene as EventAllStarsSceneManager;
    		// Expects the parent scene to be EventAllStarsSceneManager and its Top window to be
    		// EventAllStarsTopWindow; otherwise scene or topWindow is null and the next call
    		// throws.
    		var topWindow = scene.GetWindow(EventAllStarsSceneManager.WindowType.Top) as EventAllStarsTopWindow;
    		var bonusTimeInfo = topWindow.GetBonusTimeInfo();

    		// sec / 60 gives minutes; if sec is an integer type the remainder is dropped, so 150
    		// gives "2".
    		var bonus1wildCardTable = new Dictionary<TextWildCard, string>()
    		{
    			{ TextWildCard.Number, (bonusTimeInfo.sec /60).ToString() },
    		};
    		m_bonus1Label.Text = GetText(TextId.EVENT_GVG_BONUS_TIME_ABOUT_BP5, bonus1wildCardTable);

    		var item = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(bonusTimeInfo.itemId);
    		// Stays empty when the item spec is not found, so the template is still filled.
    		string itemName = "";
    		if (item != null)
    		{
    			itemName = item.Name;
    		}

    		var bonus2wildCardTable = new Dictionary<TextWildCard, string>()
    		{
    			{ TextWildCard.ItemNum,   bonusTimeInfo.count.ToString() },
    			{ TextWildCard.ScoringItemName,  itemName }
    		};
    		m_bonus2Label.Text = GetText(TextId.EVENT_GVG_BONUS_TIME_ABOUT_GP_RECOVERY, bonus2wildCardTable);

    		SeHandler.Play(178);

    		base.Open();
    	}

    	public void OnClickNext(object sender, object args)
    	{
    		Close();
    	}
    }
}
