/*
 * Passes secretary line-set lookups by id straight to the ApplicationModel singleton.
 */
namespace Zentenix
{
	public static class TextSecretaryTable
	{
		public static SecretarySerifSet[] GetSerifSet(int id)
		{
			return MonoBehaviourSingleton<ApplicationModel>.Instance.GetSecretarySerifSet(id);
		}
	}
}
