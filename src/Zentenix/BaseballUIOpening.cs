/*
 * Fills in the pre-game opening screen when an Opening message arrives. It sets the team names,
 * logos and window colours for the visitor and home sides, a logo and caption sprite chosen by the
 * current game type, and the game number caption. The handler is added in OnStart, so it only
 * exists after the base class has waited for data and registered with the message manager.
 */
using UnityEngine;
using Zentenix;

namespace Zentenix
{
public class BaseballUIOpening : BaseballUIMonoBehavior
{
	[System.Serializable]
	public class teamObjects
	{
		[SerializeField]
		public UILabel teamName = null;
		[SerializeField]
		public UITexture teamLogo = null;
		[SerializeField]
		public UISprite[] windowColor = null;
	}
	
	[SerializeField]
	private teamObjects[] objects = null;
    [SerializeField]
    private UILabel gameNumber = null;
	[SerializeField]
	private UISprite pennantLogo = null;
	[SerializeField]
	private UISprite pennantLabel = null;
	 

	protected override void OnStart()
	 {
        messageResponse.Add(BaseballEventMessage.MessageType.Opening, ResponseOpeningBegin);
	}

    private void ResponseOpeningBegin(BaseballEventMessage message)
	{
        // The message data is expected to be the scene data; any other type makes sceneData null.
        BaseballSceneData sceneData = message.data as BaseballSceneData;

        BaseballSceneTeamData visitorData = sceneData.GetTeamData(ConstBaseballCommon.TeamSide.Visitor);
        BaseballSceneTeamData homeData = sceneData.GetTeamData(ConstBaseballCommon.TeamSide.Home);
        SetTeamData(visitorData, 0, BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData);
        SetTeamData(homeData, 1, BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData);

		// Each listed game type picks a matching logo and caption sprite; any other type falls
		// back to the pennant sprites.
		switch( BaseballSettingsProxy.GameType )
		{
			case UIBaseballHelper.GameType.Pennant:
				pennantLogo.spriteName = "UIparts_logo_pennant";
				pennantLabel.spriteName = "UIparts_text_pennant";
				break;
			case UIBaseballHelper.GameType.ExciteMatch:
				pennantLogo.spriteName = "UIparts_logo_excite_match";
				pennantLabel.spriteName = "UIparts_text_excite_match";
				break;
			case UIBaseballHelper.GameType.ChampionSeries:
				pennantLogo.spriteName = "UIparts_logo_champion";
				pennantLabel.spriteName = "UIparts_text_champion";
				break;
			case UIBaseballHelper.GameType.ClimaxTournament:
				pennantLogo.spriteName = "UIparts_logo_climax";
				pennantLabel.spriteName = "UIparts_text_climax";
				break;
			case UIBaseballHelper.GameType.Interleague:
				pennantLogo.spriteName = "UIparts_logo_interleague";
				pennantLabel.spriteName = "UIparts_text_interleague";
				break;
			case UIBaseballHelper.GameType.Strengthening:
				pennantLogo.spriteName = "UIparts_logo_warmup";
				pennantLabel.spriteName = "UIparts_text_warmup";
				break;
			default:
				pennantLogo.spriteName = "UIparts_logo_pennant";
				pennantLabel.spriteName = "UIparts_text_pennant";
				break;
		}
        SetGameNumber( BaseballSettingsProxy.GameType );
	}

    /// <summary>
    /// The exhibition match shows a fixed caption. Every other type fills wildcard N before
    /// fetching the caption, so SetWildCard must come first. Example: a gameCount of 12 sets N to
    /// "12", and with no sceneInfo N is "1".
    /// </summary>
    private void SetGameNumber( UIBaseballHelper.GameType type )
    {
        switch( type )
        {
            case UIBaseballHelper.GameType.ExciteMatch:
                gameNumber.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EXCITE_EXIBITION_MATCH, false);
                break;
            default:
                if (UIBaseballHelper.sceneInfo != null)
                {
                    MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.N, UIBaseballHelper.sceneInfo.param.gameCount.ToString());
                    gameNumber.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_GAME_NUMBER_WC, false);
                }
                else
                {
                    MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.N, 1.ToString());
                    gameNumber.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_GAME_NUMBER_WC, false);
                }
                break;
        }
    }

	/// <summary>
	/// Copies the name, logo material and UI team colour into one team's widgets; each window
	/// sprite takes only the colour's RGB and keeps its own alpha.
	/// </summary>
	private void SetTeamData(BaseballSceneTeamData data, int index, BaseballTeamAppearanceData appearanceData)
	{
 		objects[index].teamName.text = data.TeamName;
		objects[index].teamLogo.material = appearanceData.TeamLogoMaterial;
		Color color = appearanceData.UITeamColor;
		foreach(UISprite sprite in objects[index].windowColor)
		{
			sprite.color = new Color(color.r, color.g, color.b, sprite.color.a);
		}
	}
}
}
