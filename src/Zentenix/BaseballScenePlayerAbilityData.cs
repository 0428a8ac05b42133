/*
 * Stores a player's ability values in two int arrays that Unity can serialize. One array is
 * indexed by AbilityId and the other, with seven slots, by fielding position. `Copy` transfers
 * every slot from one instance to another.
 */
using UnityEngine;

namespace Zentenix
{
[System.Serializable]
public class BaseballScenePlayerAbilityData
{
    public enum AbilityId
    {
        Mental,         // 精神力
        BallSpeed,      // 球速(PITCHING)
        BallPower,      // 球威(PITCHING)
        BallControl,    // 制球(PITCHING)
        TechR,          // テクニック（右投手）(無視してもいい)
        TechL,          // テクニック（左投手）(無視してもいい)
        Power,          // パワー
        Run,            // 脚力(走力)
        Shoulder,       // 肩(スロー速度)
        Bunt,           // バントヒット
        Dash,           // キャッチャーＭＡＸ球速
        CatcherLead,    // 走者進塁
        Eye,            // コースの見え方
        Catching,       // キャッチャー捕球
        Throwing,       // キャッチャー送球
        Num,
        /// <summary>
        /// Alias for Num, so both names give the array length.
        /// </summary>
        TYPE_NUM = Num
    }

    [SerializeField]
    private int[] m_abilityList = new int[(int)AbilityId.Num];
    [SerializeField]
    private int[] m_fieldingReacionList = new int[7];

    public BaseballScenePlayerAbilityData()
    {
    }
    public void SetAbility( AbilityId abiliytyId, int ability ) { m_abilityList[(int)abiliytyId] = ability; }
    public int GetAbiliy( AbilityId abilityId ) { return m_abilityList[(int)abilityId]; }

    public void SetFiedlingReaction( ConstBaseballCommon.PosId posId, int reaction ) { m_fieldingReacionList[(int)posId] = reaction; }
    public int GetFieldingReaction( ConstBaseballCommon.PosId posId ) { return m_fieldingReacionList[(int)posId]; }

    /// <summary>
    /// Copies values into the destination's existing arrays, so the two instances share no array.
    /// </summary>
    public static void Copy( BaseballScenePlayerAbilityData dstData, BaseballScenePlayerAbilityData srcData )
    {
        for( int i = 0; i < (int)AbilityId.Num; i++ )
        {
            int abilityVal = srcData.GetAbiliy( (AbilityId)i );
            dstData.SetAbility( (AbilityId)i, abilityVal );
        }

        // Uses the same fixed count of 7 as the reaction array's length.
        for( int i = 0; i < 7; i++ )
        {
            int reactionVal = srcData.GetFieldingReaction( (ConstBaseballCommon.PosId)i );
            dstData.SetFiedlingReaction( (ConstBaseballCommon.PosId)i, reactionVal );
        }
    }
}
}
