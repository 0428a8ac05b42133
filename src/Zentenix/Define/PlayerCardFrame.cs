/*
 * Declares Category of card frame: none 0, player 1 and manager 2.
 */
namespace Zentenix.Define
{
    public class PlayerCardFrame
    {
        public PlayerCardFrame()
        {
        }

        public enum Category {
            /** 未指定 */
            None = 0,
            /** 選手 */
            Player = 1,
            /** 監督 */
            Manager = 2
        }
    }
}
