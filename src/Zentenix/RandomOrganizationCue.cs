/*
 * Defines cue ids for the random-order stream; each Id is sent to the base Cue as an int and named
 * by casting back.
 */
namespace Zentenix
{
    public class RandomOrganizationCue : Cue
    {
        protected override string idName { get { return ((Id)id).ToString(); } }
        public enum Id
        {
            // アップデート完了
            FirstUpdate,
            // ランダムオーダーを修正した
            FixRandomOrganization
        }
        public RandomOrganizationCue(Category category, Id id)
            : base(Stream.RandomOrganization, category, (int)id)
        {
        }
    }
}
