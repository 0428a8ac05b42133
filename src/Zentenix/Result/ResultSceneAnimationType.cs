/*
 * Animations 1 to 5 count up; the two MovePosition values sit apart at 20 and 30.
 */
namespace Zentenix.Result
{
	public enum ResultSceneAnimationType
	{
        FadeIn                  = 1,
        FadeOut,
        OpenRecord,
        FadeOutSchedulePennant,
        Open,

        MovePositionLoop        = 20,
        MovePositionOnce        = 30,

	}
}
