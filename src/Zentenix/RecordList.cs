/*
 * Declares twelve PropertyReference slots, param1 to param12, on a MonoBehaviourExtends component.
 * It has no methods, so it only holds whatever references are assigned to those fields.
 */
namespace Zentenix
{
    /// <summary>
    /// なんでもリストコントローラー
    /// </summary>
    public class RecordList : MonoBehaviourExtends
    {
        public PropertyReference param1;
        public PropertyReference param2;
        public PropertyReference param3;
        public PropertyReference param4;
        public PropertyReference param5;
        public PropertyReference param6;
        public PropertyReference param7;
        public PropertyReference param8;
        public PropertyReference param9;
        public PropertyReference param10;
        public PropertyReference param11;
        public PropertyReference param12;
        
    }
}
