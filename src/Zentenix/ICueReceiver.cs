/*
 * Declares a contravariant receiver for cues of type T, a Cue subtype.
 */
namespace Zentenix
{
	public interface ICueReceiver<in T> : ICueReceiverBase where T : Cue
	{
		void OnReceivedCue(T cue);
	}
}
