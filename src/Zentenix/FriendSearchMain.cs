using UnityEngine;

namespace Zentenix
{
	public class FriendSearchMain : UIElement
	{
		#region MonoBehaviour methods.
		private void Start()
		{

		}

#if DEBUG
		[ContextMenu("Open")]
		private void _Open()
		{
			Open( gameObject );
		}
#endif
		#endregion
	}
}
