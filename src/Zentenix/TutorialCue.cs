/*
 * Defines tutorial cues on Stream.Tutorial. The constructor stores the Id as an int in the Cue
 * base, idName recovers its name, and DecideProfileParam carries an owner name, a team name and a
 * team logo id.
 */
namespace Zentenix
{
public class TutorialCue : Cue
{
    public TutorialCue(Category category, Id id)
        : base(Stream.Tutorial, category, (int)id)
    {
    }

    protected override string idName
    {
        get { return ((Id)id).ToString(); }
    }

    public enum Id
    {
        DecideFunTeam,
        DebugSkipStart,
        SwitchFirstTeamPitcher,
        DecideProfile,
        MiniCardDoubleClick,
        ErrorProfile,
    }

    /// <summary>
    /// プロフィール決定確定時
    /// </summary>
    public class DecideProfileParam
    {
        public string OwnerName;
        public string TeamName;
        public int TeamLogoId;
    }
}
}
