namespace Zentenix.Define
{
    /// <summary>
    /// Owner (official) values shared by the owner level-up screens.
    /// </summary>
    public class Owner
    {
        /// <summary>
        /// Index into the owner level-up info list: the state before and after the grade up.
        /// </summary>
        public enum GradeLevelUpParam {
            Before = 0,
            After = 1
        }
    }
}
