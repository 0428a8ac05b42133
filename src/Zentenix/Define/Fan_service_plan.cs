/*
 * Declares Category for fan service plans: goods at 0 and events at 1.
 */
namespace Zentenix.Define
{
    public class Fan_service_plan
    {
        public Fan_service_plan()
        {
        }

        public enum Category {
            /** グッズ・販売 */
            Goods = 0,
            /** イベント */
            Event = 1
        }
    }
}
