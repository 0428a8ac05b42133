/*
 * One manager card row: identity and names, effect settings, birth and body data, team and jersey,
 * season results, five helm integers, team colors, appearance and card asset strings. Unity
 * serializes these public fields into the ScriptableObject list asset. FullName is a computed
 * property, so Unity does not store it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.Player;
using Zentenix.Define.Manager;

[Serializable]
public class ManagerSpec {
	public int CardId;
	public int Supply;
	public int ManagerType;
	public string LastName;
	public string FirstName;
	public string LastNameKana;
	public string FirstNameKana;
	public string LastNameRoman;
	public string FirstNameRoman;
	public string Remarks;
	/// <summary>
	/// The Effect1 team and cost bounds sit on the manager row, beside the EffectId that
	/// ManagerParameterEffectSpec rows also carry.
	/// </summary>
	public int Effect1TargetTeam;
	public int Effect1CostMin;
	public int Effect1CostMax;
	public int EffectId;
	public int BirthYear;
	public int BirthMonth;
	public int BirthDay;
	public int BirthFiscalYear;
	public int Hometown;
	public BloodType BloodType;
	public int BodyHeight;
	public int BodyWeight;
	public TeamNo TeamNumber;
	public string JerseyNumber;
	public string BackName;
	public int ResultsFiscalYear;
	public int Games;
	public int Victory;
	public int Defeat;
	public int Draw;
	public int Rank;
	public CharacterType Character;
	public VersionInfo VersionInfo;
	public int VersionYearInfo;
	public int BattingHelm;
	public int StolenBaseHelm;
	public int BuntHelm;
	public int PinchHitterHelm;
	public int StartingPitcherHelm;
	public int Team_color_no1;
	public int Team_color_no2;
	public FaceType Face;
	public HairModel HairModel;
	public HairTexture HairTexture;
	public BeardModel BeardModel;
	/// <summary>
	/// Glass and Skin use the types Glasstype and Handskincolortype, not PlayerSpec's GlassType and
	/// SkinType.
	/// </summary>
	public Glasstype Glass;
	public Handskincolortype Skin;
	public string BigCard;
	public string MiniCard;
	public string Profile;
	/// <summary>
	/// Always inserts one space: LastName "Last" with an empty FirstName gives "Last ", unlike
	/// PlayerSpec.FullName. Null parts concatenate as empty strings, so this never throws.
	/// </summary>
	public string FullName {
		get {
			return LastName + " " + FirstName;
		}
	}
}

public class ManagerSpecList : ScriptableObject {
	public List<ManagerSpec> list= new List<ManagerSpec>();
}
