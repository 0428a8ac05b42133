/*
 * Pairs an image id with a text id, both set by the constructor.
 */
namespace Zentenix
{
	public class SecretarySerifSet
	{
		public int ImageId;
		public string TextId;
		
		public SecretarySerifSet( int imageId, string textId )
		{
			this.ImageId = imageId;
			this.TextId = textId;
		}
	}
}
