using UnityEngine;
using Zentenix;

namespace Zentenix
{
	/// <summary>
	/// Holds references to the three result sub-panels and has no logic of its own.
	/// </summary>
	public class UnknownGamePanel : UIElement
	{
		/// <summary>
		/// Gameの順位表一覧
		/// </summary>
		 public UnknownGamePennantRank GamePennantRank;
		 
		 /// <summary>
		 /// GameのD-リーグ
		 /// </summary>
		 public UnknownGameDLeague GamePennantDLeague;
		 
		 /// <summary>
		 /// Gameのクライマックスリーグ
		 /// </summary>
		 public UnknownGameClimaxTornament GamePennantClimax;

		void Start ()
		{
		}
	
		void Update ()
		{
		}
	}
}
