using com.dorbetor.Service;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Facts about the running app build. AccountType is the kind of account this build signs in
	/// with: the platform's own on iOS and Android, the debug account anywhere else (editor, PC).
	/// </summary>
	public static class AppInfo
	{
		public static AccountTypes AccountType
		{
			get
			{
				switch (Application.platform)
				{
					case RuntimePlatform.IPhonePlayer:
						return AccountTypes.IOs;
					case RuntimePlatform.Android:
						return AccountTypes.Android;
				}
				return AccountTypes.Debug;
			}
		}
	}
}
