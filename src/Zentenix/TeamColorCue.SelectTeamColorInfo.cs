using System.Collections.Generic;

namespace Zentenix
{
using Param = ProtocolService.Param;

public partial class TeamColorCue
{
    /// <summary>
    /// Payload of OpenSelectPanel: the slot being chosen for, the other slots (a colour already
    /// set in another slot is shown there), the first-team players (fielders first, then
    /// pitchers) and every colour the team owns. The main panel keeps one instance and refills
    /// it before each open.
    /// </summary>
    public class SelectTeamColorInfo
    {
        public TeamColorListItemProperty selectedProperty;
        public List<TeamColorListItemProperty> otherProperty;
        public List<Param.PlayerInfo> firstPlayers;
        public List<Param.TeamColorInfo> colors;
    }
}
}
