/*
 * Looks states have explicit values 0 to 4, and None is zero, so it is the default.
 */
namespace Zentenix.Define.Player
{
	/// <summary>
	/// 見た目<para />
	/// [*_*]PlayerModelのdefine(PersonDesignManager.cs)<para />
	/// [*_*]見た目は現在は上記の値のみだが、別の見た目が増える可能性はある。
	/// </summary>
	public enum LooksType
	{
		None = 0,
		Nowprinting = 1,
		Dummy = 2,
		UnCertifiedImage = 3,
		DummyImage = 4,
	}
}
