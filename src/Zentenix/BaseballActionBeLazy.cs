/*
 * Action state with empty enter, update and leave, so the fielder keeps whatever animation and
 * position it already had.
 */
namespace Zentenix
{
    /// <summary>
    /// <para>◆何もしないステート.</para>
    /// </summary>
    public class BaseballActionBeLazy : BaseballActionState
    {
        #region BaseballActionState member

        public override void OnEnter()
        {

        }

        public override void OnUpdate(float deltaTime)
        {

        }

        public override void OnLeave()
        {
        }
        #endregion
    }
}
