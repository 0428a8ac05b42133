/*
 * Defines uniform and logo editing cues on Stream.UniformLogoEdit, passing Id to the Cue base as
 * an int and recovering its name through idName.
 */
namespace Zentenix
{
public class UniformLogoEditCue : Cue
{
    public UniformLogoEditCue(Category category, Id id)
        : base(Stream.UniformLogoEdit, category, (int)id)
    {
    }

    protected override string idName
    {
        get { return ((Id)id).ToString(); }
    }

    public enum Id
    {
        Close,
        UniformSetup,
        TeamLogoSetup,
    }
}
}
