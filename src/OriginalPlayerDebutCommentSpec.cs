/*
 * Each row pairs one parameter value with twelve comment strings; a ScriptableObject list stores
 * the rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class OriginalPlayerDebutCommentSpec {
	/// <summary>
	/// Unity matches stored asset data to this exact field name, so renaming it would drop existing
	/// values unless the old name is kept with FormerlySerializedAs.
	/// </summary>
	public int ParamterValue;
	public string NiceHit;
	public string LongHit;
	public string Running;
	public string Bunt;
	public string Defense;
	public string EmotionalFielder;
	public string BallSpeed;
	public string BallPower;
	public string BallControl;
	public string BreakingBall;
	public string Physical;
	public string EmotionalPitcher;
}

public class OriginalPlayerDebutCommentSpecList : ScriptableObject {
	public List<OriginalPlayerDebutCommentSpec> list= new List<OriginalPlayerDebutCommentSpec>();
}
