/*
 * Serializable pair of defensive shift settings, one for the infield and one for the outfield.
 */
using UnityEngine;

namespace Zentenix
{
    [System.Serializable]
    public class BaseballSceneFielderShift
    {
        /// <summary> 内野の守備シフト </summary>
        public ConstBaseballCommon.FielderShift InFielderShift;

        /// <summary> 外野の守備シフト </summary>
        public ConstBaseballCommon.FielderShift OutFielderShift;
    }
}
