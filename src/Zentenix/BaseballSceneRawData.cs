/*
 * Defines the container that the serializer's Deserialize fills, and a ScriptableObject that wraps
 * one instance of it as a Unity object. BaseballSceneRawData keeps header fields, per-side player,
 * ability and batting-order arrays, potential entries, and the at-bat list in arrival order.
 * Arrays that no chunk set stay null, while the at-bat list starts empty rather than null.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Zentenix
{
    //--------------------------------------------------
    /**
     * Unloadで消えないように
     * ScriptableObjectにする
     * 遺物が残るかもしれないので、大事に使おう。
     */
    //--------------------------------------------------
    public class BaseballSceneScriptableObject : ScriptableObject
    {
        public BaseballSceneRawData data;
    }

    [System.Serializable]
    public class BaseballSceneRawData
    {
        public int version;
        public int matchType;
        public int matchTeamType;
        public int cycleNo;
        public int seasonId;
        public long gameId;

        public BaseballScenePlayerData[] visitorPlayerData;
        public BaseballScenePlayerData[] homePlayerData;
        public BaseballScenePlayerAbilityData[] visitorPlayerAbilityData;
        public BaseballScenePlayerAbilityData[] homePlayerAbilityData;

        public int[] visitorBattingOrderList = null;
        public int[] homeBattingOrderList = null;
        public BaseballScenePotentialActuatedData[] potentialActuatedData = null;   //!< ポテンシャル発動情報

        public List<BaseballSceneAtBatRawData> atBatData = new List<BaseballSceneAtBatRawData>();
    }
}
