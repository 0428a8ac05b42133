/*
 * Holds one building row as plain public fields that Unity can serialize inside a list asset. The
 * eight condition slots are strings, the five event slots are ints, and each slot is its own
 * numbered field.
 */
using UnityEngine;

[System.Serializable]
public class BallClubBuildingSpec
{
	public int Id;

	public int Type;

	public string Name;

	public int Level;

	public string Image;

	public int SizeX;

	public int SizeY;

	public int BuildTime;

	public int ConditionOwnerLevel;

	public int Model_level;

	public int PaymentType;

	public string ConditionId1;

	public string ConditionId2;

	public string ConditionId3;

	public string ConditionId4;

	public string ConditionId5;

	public string ConditionId6;

	public string ConditionId7;

	public string ConditionId8;

	public int EventId1;

	public int EventId2;

	public int EventId3;

	public int EventId4;

	public int EventId5;

	public string Explanation;
}
