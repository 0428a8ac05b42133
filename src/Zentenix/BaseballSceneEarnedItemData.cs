/*
 * Holds an earned-item count and an item list behind read-only properties; the count is stored on
 * its own and is not derived from the list.
 */
using System;
using System.Collections.Generic;

namespace Zentenix
{
    [System.Serializable]
    public class BaseballSceneEarnedItemData
    {
        public int m_earnedNum;
        public List<BaseballSceneItemData> m_earnedItemList;

        public int ItemNum {
            get{ return m_earnedNum; }
        }
        public List<BaseballSceneItemData> ItemList {
            get{ return m_earnedItemList; }
        }
    }
}
