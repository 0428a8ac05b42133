/*
 * Records which placed object occupies each cell of a grid. Each object covers a width-by-height
 * block of cells starting at its x,y corner. PutBuilding writes the object into every cell of that
 * block, ClearBuilding sets those cells back to null, and IsExist tests a block for any occupant.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 地図を正方マスに分割して、対応する位置に入る座標を当てはめて管理するクラス
	/// </summary>
	[System.Serializable]
	public class BuildingGridMap : SpreadGrid<DrawnObject>
	{
		/// <summary>
		/// マップにオブジェクトを配置する場合
		/// </summary>
		/// <param name="drawn">Drawn.</param>
		public void PutBuilding(DrawnObject drawn)
		{
            // Unity's object test is also false for a reference to a destroyed object, so nothing
            // is written for one.
            if (!drawn)
            {
                return;
            }

            var size = new Vector2(drawn.width, drawn.height);
            // For width 2 and height 3 at (4,5), cells x 4..5 by y 5..7 are filled, six in all. A
            // width or height of zero writes nothing.
            for (var i = 0; i < size.y; i++)
            {
                for (var j = 0; j < size.x; j++)
                {
                    this[drawn.x + j, drawn.y + i] = drawn;
                }
            }
        }

		/// <summary>
		/// マップからオブジェクトを消去する場合
		/// </summary>
		/// <param name="drawn">Drawn.</param>
		public void ClearBuilding(DrawnObject drawn)
		{
            if (!drawn)
            {
                return;
            }

            var size = new Vector2(drawn.width, drawn.height);
            for (var i = 0; i < size.y; i++)
            {
                for (var j = 0; j < size.x; j++)
                {
                    this[drawn.x + j, drawn.y + i] = null;
                }
            }
        }

		/// <summary>
		/// Checks the exist.
		/// 座標に建物があるかどうかを返す
		/// </summary>
		/// <returns><c>true</c>, 何か建物がある, <c>false</c> 建物がない.</returns>
		/// <param name="pos">座標.</param>
		/// <param name="size">チェックしたい建物の大きさ</param>
		public bool IsExist(GridPoint pos, GridPoint size)
		{
            for (var i = 0; i < size.x; i++)
            {
                for (var j = 0; j < size.y; j++)
                {
                    // A cell counts as occupied when its object passes Unity's truth test. The
                    // first hit ends the search, and a zero size returns false.
                    if (this[pos.x + i, pos.y + j])
                    {
                        return true;
                    }
                }
            }
            return false;
        }
	}
}
