/*
 * Holds a player's game data: personal info, stats, abilities and team side. Stats and abilities
 * are reached through this wrapper. The two constructors fill the ids in different ways.
 * `dumpToString` flattens the id, name and stats into one text line.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
//////////////////////////////
// 選手情報
//////////////////////////////
[System.Serializable]
public class BaseballScenePlayerData
{
    // 実態として使っている部分は全てPersonalInfo以下の関数を利用するように変更
    public BaseballSceneStatsData		m_statsData		= new BaseballSceneStatsData();
    public BaseballScenePlayerAbilityData m_abilityData		= new BaseballScenePlayerAbilityData();

	[SerializeField]
	private BaseballPersonalInfo		m_personalInfo		= new BaseballPersonalInfo();
	[SerializeField]
	private ConstBaseballCommon.TeamSide	m_teamSide			= ConstBaseballCommon.TeamSide.None;

	public BaseballScenePlayerData( int cardId, ConstBaseballCommon.TeamSide teamSide )
	{
		// With this constructor the card id also serves as the player id, and originalId is set to
		// 0.
		m_personalInfo.m_playerId	= cardId ;
		m_personalInfo.m_cardId		= cardId;
		m_personalInfo.m_originalId		= 0 ;
		m_teamSide				= teamSide;
	}
	public BaseballScenePlayerData( int cardId, long playerId, long originalId, ConstBaseballCommon.TeamSide teamSide, long teamId )
	{
     // This constructor keeps player id, card id, original id and team id separate.
     m_personalInfo.m_playerId   = playerId;
     m_personalInfo.m_cardId     = cardId;
     m_personalInfo.m_originalId = originalId;
	    m_personalInfo.m_teamId = teamId;
     m_teamSide = teamSide;
	}

    public BaseballSceneStatsData StatsData { get { return m_statsData; } }
    public BaseballScenePlayerAbilityData AbilityData { get { return m_abilityData; } }
	public BaseballPersonalInfo PersonalInfo { get { return m_personalInfo; } }

    // for Debug
    public ConstBaseballCommon.PosId PosId { get; set; }

	public ConstBaseballCommon.TeamSide TeamSide { get { return m_teamSide; } }
	public long PlayerId { get { return m_personalInfo.getPlayerId() ; } }
	public int CardId { get { return m_personalInfo.getCardId() ; } }
	public int getStats( BaseballSceneStatsData.StatsId statsId ) { return m_statsData.getStats( statsId ); }
    public void setStats( BaseballSceneStatsData.StatsId statsId, int stats ) { m_statsData.setStats( statsId, stats ); }

	/// <summary>
	/// プレイヤーIDの取得
	/// </summary>
	public long getPlayerId()
	{
		// Returns 0 if the personal info is missing. PlayerId calls `getPlayerId` on
		// m_personalInfo without this check.
		return ( m_personalInfo != null ) ? m_personalInfo.getPlayerId() : 0;
	}

	/// <summary>
	/// プレイヤーIDの設定
	/// </summary>
	public void setPlayerId( long playerId )
    {
        // If there is no personal info, the call is silently ignored.
        if( m_personalInfo != null )
        {
        	m_personalInfo.m_playerId = playerId ;
        }
    }

	public void setCardId( int cardId )
	{
	    m_personalInfo.m_cardId = cardId ;
	}

    public string getLastName()
    {
        return m_personalInfo.getLastName();
    }

    public string getName()
    {
        // An empty string is returned when there is no personal info.
        string name = string.Empty;
		if( m_personalInfo != null ){
            name = m_personalInfo.getFullName();
		}
        return name;
    }

    public string getShortName()
    {
        string shortName = string.Empty;
		if( m_personalInfo != null )
		{
            shortName = m_personalInfo.getShortName();
		}
        return shortName;
    }

    public int getAbility( BaseballScenePlayerAbilityData.AbilityId abilityId )
    {
        return m_abilityData.GetAbiliy( abilityId );
    }

    public int getFieldingReacion( ConstBaseballCommon.PosId posId )
    {
        return m_abilityData.GetFieldingReaction( posId );
    }

    /// <summary>
    /// 文字列化
    /// </summary>
    public string dumpToString()
    {
        List<string> stringList = new List<string>();

		var p = m_personalInfo;
		// `getPlayerId` and `getFullName` are called on m_personalInfo here without the null check
		// that `getPlayerId` and `getName` use.
		stringList.Add( "id:" + p.getPlayerId() ) ;
        stringList.Add( "name:" + p.getFullName() ) ;

        // Writes stats ids 0 through 25 in id order after "id:" and "name:". All values are joined
        // with single spaces.
        for( int i=0; i<26; i++ )
        {
            stringList.Add( this.getStats((BaseballSceneStatsData.StatsId)i).ToString() );
        }
        
        return string.Join( " ", stringList.ToArray() ) ;
    }
}
}
