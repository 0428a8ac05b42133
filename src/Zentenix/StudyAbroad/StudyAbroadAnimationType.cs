/*
 * Animation steps with explicit values; after FadeIn at 1, the value 2 is skipped.
 */
namespace Zentenix.StudyAbroad
{
    public enum StudyAbroadAnimationType
    {
        FadeIn = 1,
        WindowPanelOpen = 3,
        WindowPanelClose = 4,
        SelectPanelOpen = 5,
        SelectPanelClose = 6,
    }
}
