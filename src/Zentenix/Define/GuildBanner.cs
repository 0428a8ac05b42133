/*
 * Declares Type, the guild banner image kind: intro at 0 and board at 1.
 */
namespace Zentenix.Define
{
    public class GuildBanner
    {
        public GuildBanner()
        {
        }

        public enum Type {
            /** イントロ画像 */
            Intro = 0,
            /** ギルド掲示板画像 */
            Info = 1
        }
    }
}
