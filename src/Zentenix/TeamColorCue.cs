/*
 * Defines team-color cues tagged with Stream.TeamColor, passing each Id to the Cue base as an int
 * and recovering its name in idName. The nested classes bundle protocol responses with player
 * lists; for example, EffectPlayerInfo pairs one player with a list of ints. ReOpenType offers
 * Both, Ticket and Color, and Default is another name for Both.
 */
using System.Collections.Generic;

namespace Zentenix
{
using Param = ProtocolService.Param;
using Response = ProtocolService.GetColorEffectedPlayerInfo.Response;

public partial class TeamColorCue : Cue
{
    public TeamColorCue(Category category, Id id)
        : base(Stream.TeamColor, category, (int)id)
    {
    }

    protected override string idName
    {
        get { return ((Id)id).ToString(); }
    }

    public enum Id
    {
        OpenTeamColor,
        ReOpenTeamColor,
        CloseTeamColor,
        GoToMain,
        GotoMainSelectedColor,
        GotoMainNotSelectedColor,
        MainProtocol,
        ColorEffectedPlayerInfo,
        OpenSelectPanel,
        ReturnMainPanel,
        OpenEffectPanel,
        OpenManagerEffectPanel,
        OpenTicketConfirm,
        OpenUseBallConfirm,
        CloseTicketConfirm,
        DecideButtonClick,
        DictionaryPanelSet,
        DictionaryPanelOpen,
    }

    public enum ReOpenType
    {
        Both,
        Ticket,
        Color,
        /// <summary>
        /// Default shares Both's value 0, so a value compared against Default also matches Both,
        /// and a caller passing Default cannot be told apart from one passing Both.
        /// </summary>
        Default = Both,
    }

    public class PlayersAndTeamColorInfo
    {
        public ProtocolService.GetTeamColorInfo.Response response;
        public List<Param.PlayerInfo> players;
    }

    public class EffectPlayersAndTeamInfo
    {
        public Response response;
        /// <summary>
        /// Unlike the other list fields in these classes, this one starts as an empty list, so
        /// entries can be added without a null check.
        /// </summary>
        public List<EffectPlayerInfo> players = new List<EffectPlayerInfo>();
    }

    public class EffectPlayerInfo
    {
        public Param.PlayerInfo playerInfo;
        public List<int> param;
        /// <summary>
        /// Stores both references as given, with no copy or null check, so later changes to the
        /// caller's list show through this object.
        /// </summary>
        public EffectPlayerInfo(Param.PlayerInfo info , List<int> param)
        {
            this.playerInfo = info;
            this.param = param;
        }

    }

    public class DictionaryInfo
    {
        public List<Param.TeamColorInfo> colorsInfo;
        public List<int> dictionaryList;
    }

    public class EffectPanelPlayerInfo
    {
        public Response effectedPlayerInfo;
        public List<Param.PlayerInfo> fielderPlayers;
        public List<Param.PlayerInfo> pitcherPlayers;
    }

    public class ManagerEffectPanelPlayerInfo
    {
        public int totalFielderPower;
        public int totalPitcherPower;
        public int totalManagerPower;
        public int totalCoachPower;
        
        public List<Param.ColorEffectedPlayerInfo> effectPlayers;
        public List<Param.PlayerInfo> fielderPlayers;
        public List<Param.PlayerInfo> pitcherPlayers;
        
    }

}
}
