/// <summary>
/// Serializable per-level row of room count, normal and VIP time values, and biorhythm length.
/// </summary>
[System.Serializable]
public class SupportCenterSpec
{
	public int Level;

	public int RoomUsableNum;

	public int NormalRoomEffectTime;

	public int NormalRoomCleaningTime;

	public int VipRoomEffectTime;

	public int BiorhythmLength;
}
