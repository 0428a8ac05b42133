using UnityEngine;
using Zentenix;

/// <summary>
/// ちゅーとりある ふぁんてぃむ ぼたん
/// </summary>
public class TutorialFunTeamButton : MonoBehaviourExtends
{
	/// <summary>ぼたん</summary>
	public UIButton Button;

	/// <summary>ちーむろごすぷらいと</summary>
	public UISprite TeamLogo;
}
