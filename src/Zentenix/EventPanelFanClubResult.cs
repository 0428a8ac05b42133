/*
 * Copies the sprite name carried in a Receiver onto every plan icon sprite, and does nothing when
 * obj is null.
 */
namespace Zentenix
{
	public class EventPanelFanClubResult : EventPanel
	{
		public UISprite[] planIconSprite;

		public class Receiver {
			public string spriteName;
		}

		public override void Action(object obj)
		{
			base.Action (obj);
			// This cast throws InvalidCastException when obj is something other than a Receiver;
			// only null passes through as null.
			var receiver = (Receiver)obj;
			if(receiver == null) {
				return;
			}
			foreach(var sprite in planIconSprite) {
				sprite.spriteName = receiver.spriteName;
			}
		}
	}
}
