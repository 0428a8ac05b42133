/*
 * Animation steps numbered 1 to 5, so the default value 0 names no member.
 */
namespace Zentenix.Pennant
{
    public enum PennantSceneAnimationType
    {
        FadeIn = 1,
        FadeOut,
        OpenRecord,
        FadeOutSchedulePennant,
        ScoreBoardOpen,
    }
}
