/*
 * Lists the expressions a secretary character image can take, numbered 0 to 7 in declaration
 * order.
 */
namespace Zentenix.Define
{
    public class Event_serif
    {
        public enum SecretaryImage
        {
            Normal,
            Happy,
            Sad,
            Cheer,
            Point,
            Dither,
            Thank,
            Present,
        }
    }
}
