using UnityEngine;
using Zentenix.HomeTown;

namespace Zentenix
{
    /// <summary>
    /// ジムデータクラス.
    /// </summary>
	public class DrawnBuilding : DrawnDepthObject
    {
        /// <summary>
        /// The kind.
        /// </summary>
        public FacilityKind kind;

        /// <summary>
        /// The item identifier.
        /// 施設のID
        /// </summary>
        public long itemId;

        /// <summary>
        /// 建築中かどうか
        /// </summary>
        public BuildStatus status;

        /// <summary>
        /// The icon object.
        /// </summary>
        public GameObject iconObject;

        /// <summary>
        /// 施設の向き
        /// </summary>
        public int direction;

        /// <summary>
        /// Awake this instance.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// Pastes the parameter.
        /// パラメーターを複製します
        /// </summary>
        /// <param name="origin">Origin.</param>
		public void PastParam(DrawnBuilding origin)
        {
            // Copies position, size, direction and item ID only; kind, status and icon stay as
            // they were.
            this.itemId = origin.itemId;
            // Assigns position directly, while the base version copies x and y field by field.
            this.position = origin.position;
            this.width = origin.width;
            this.height = origin.height;
            this.direction = origin.direction;
        }
    }
}
