/*
 * On start, clears the shared SystemSetting's dummy flag and sets its domain to the Domain value
 * read from Domain.json in the application data folder.
 */
namespace Zentenix
{
	public class DummyClient : SceneWorker
	{
		private void Start()
		{
			MonoBehaviourSingleton<SystemSetting>.Instance.isDummy = false;
			MonoBehaviourSingleton<SystemSetting>.Instance.domain = read();
		}

		private string read()
		{
			System.IO.FileInfo fi = new System.IO.FileInfo(UnityEngine.Application.dataPath + "/Domain.json");
			System.IO.StreamReader sr = new System.IO.StreamReader(fi.OpenRead());
			return JsonUtility.GetKeyValue(sr, "Domain");
		}
	}
}
