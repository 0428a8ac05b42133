namespace Zentenix
{
	/// <summary>
	/// Common, member-less base of every ICueReceiver&lt;T&gt;: lets CueManager keep receivers of
	/// different cue types in one table per stream and cast them back when a cue is posted.
	/// </summary>
	public interface ICueReceiverBase
	{
	}
}
