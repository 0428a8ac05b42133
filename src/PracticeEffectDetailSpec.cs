/// <summary>
/// Serializable row for one practice effect, carrying both a PracticeEffectId and a PracticeId
/// along with its name, explanation, level, target, type, correction and contents. It also holds
/// eighteen numbered fielder parameters and sixteen numbered pitcher parameters. Each parameter is
/// a separate int field rather than an array element, so Unity serializes every slot on its own.
/// PracticeEffectDetailSpecList assets collect these rows.
/// </summary>
[System.Serializable]
public class PracticeEffectDetailSpec
{
	public int PracticeEffectId;

	public int PracticeId;

	public string Name;

	public string Explanation;

	public int Level;

	public int Target;

	public int Type;

	public int Correction;

	public string Contents;

	public int FielderParam1;

	public int FielderParam2;

	public int FielderParam3;

	public int FielderParam4;

	public int FielderParam5;

	public int FielderParam6;

	public int FielderParam7;

	public int FielderParam8;

	public int FielderParam9;

	public int FielderParam10;

	public int FielderParam11;

	public int FielderParam12;

	public int FielderParam13;

	public int FielderParam14;

	public int FielderParam15;

	public int FielderParam16;

	public int FielderParam17;

	public int FielderParam18;

	public int PitcherParam1;

	public int PitcherParam2;

	public int PitcherParam3;

	public int PitcherParam4;

	public int PitcherParam5;

	public int PitcherParam6;

	public int PitcherParam7;

	public int PitcherParam8;

	public int PitcherParam9;

	public int PitcherParam10;

	public int PitcherParam11;

	public int PitcherParam12;

	public int PitcherParam13;

	public int PitcherParam14;

	public int PitcherParam15;

	public int PitcherParam16;
}
