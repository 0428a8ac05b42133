namespace Zentenix.Define.Player
{
    /// <summary>
    /// 球種情報
    /// </summary>
    [System.Serializable]
    public class TypeOfPitchInfo
    {
        /// <summary> 球種の値 </summary>
        public int value;

        /// <summary> イベント限定の球種での値の表示OnOffの切り替え用判断値 </summary>
        public int eventPower;

        /// <summary> 球種ID </summary>
        public PitchesVarietyType typeId;

        /// <summary>
        /// eventPower is not set here and stays 0.
        /// </summary>
        public TypeOfPitchInfo(int value, PitchesVarietyType typeId)
        {
            this.value = value;
            this.typeId = typeId;
        }
    }
}
