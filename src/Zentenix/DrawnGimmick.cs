using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
    /// <summary>
    /// ギミックオブジェクトコンポーネント.
    /// </summary>
    public class DrawnGimmick : DrawnDepthObject
    {
        /// <summary>
        /// The gimmick pattern.
        /// </summary>
        public GimmickPattern GimmickPattern;

        /// <summary>
        /// The object list.
        /// </summary>
        public List<GameObject> ObjectList;

        /// <summary>
        /// Awake this instance.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            // Overrides the type set in the base Awake; base.Awake must run first or the value
            // would be overwritten.
            this.type = 0;
            this.ObjectList = new List<GameObject>();
        }
    }
}
