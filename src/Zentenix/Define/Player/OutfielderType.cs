namespace Zentenix.Define.Player
{
	public enum OutfielderType
	{
		/// <summary>
		/// Implicit values 0 to 5 are grouped as set 1 first, then set 2.
		/// </summary>
		LeftFielder1,		//軟式の左翼手1
		CenterFielder1,		//軟式の中堅手1
		RightFielder1,		//軟式の右翼手1
		LeftFielder2,		//軟式の左翼手2
		CenterFielder2,		//軟式の中堅手2
		RightFielder2,		//軟式の右翼手2
	}
}
