using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// ExciteMatchNpcTeam.Specクラス 
/// </summary>
[System.Serializable]
public class ExciteMatchNpcTeamSpec 
{
	/// <summary>
	/// NPCチームID
	/// </summary>
	public int  NpcTeamId ;
	/// <summary>
	/// チーム名
	/// </summary>
	public string  TeamName ;
	/// <summary>
	/// チーム略称
	/// </summary>
	public string  ShortTeamName ;
	/// <summary>
	/// プロ本チームID
	/// </summary>
	public int  NpbTeamId ;
	/// <summary>
	/// オーナー名
	/// </summary>
	public string  OwnerName ;
	/// <summary>
	/// プレートマークID
	/// </summary>
	public string  PetmarkId ;
	/// <summary>
	/// １着ユニフォームID
	/// </summary>
	public string  FirstUniformId ;
	/// <summary>
	/// ２着ユニフォームID
	/// </summary>
	public string  SecondUniformId ;
	/// <summary>
	/// スタッフ名鑑カードID
	/// </summary>
	public int  ManagerCardId ;
	/// <summary>
	/// スタッフの選手名鑑のレア度
	/// </summary>
	public int  ManagerRarity ;
	/// <summary>
	/// チームカラーNO1
	/// </summary>
	public int  TeamColorNo1 ;
	/// <summary>
	/// チームカラーNO2
	/// </summary>
	public int  TeamColorNo2 ;
	/// <summary>
	/// チームカラーNO3
	/// </summary>
	public int  TeamColorNo3 ;
	/// <summary>
	/// チームカラーNO4
	/// </summary>
	public int  TeamColorNo4 ;
	/// <summary>
	/// 備考
	/// </summary>
	public string  Remarks ;
}

/// <summary>
/// ExciteMatchNpcTeam.Specながーいリスト 
/// </summary>
public class ExciteMatchNpcTeamSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the NPC team rows, keyed by NPC team ID.
	/// </summary>
	public List<ExciteMatchNpcTeamSpec> list = new List<ExciteMatchNpcTeamSpec>();
}
