/*
 * Holds the app's client settings in a singleton component that survives scene loads: version
 * numbers, server hosts, the asset-bundle location, feature flags and debug switches. Awake reads
 * key/value rows from a config file through LoadCSV, which fills HostList and overrides fields.
 * SelectServiceHosts(0) then applies the first host to domain, ConnectEnvironment and
 * DebugServiceServerUrl. When an environment is set, CoInitializeConnection can later ask a config
 * endpoint for the API domain, asset URL and timeouts. The static Is... properties mostly read
 * flags from the shared instance, and the revision and branch helpers derive strings from
 * AssetBundleDomain and a bundled text asset.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;

namespace Zentenix
{
	public class SystemSetting : MonoBehaviourSingleton<SystemSetting>
	{
		/// <summary>
		/// Which of Url, ServiceUrl and Environment is filled decides how SelectServiceHosts
		/// applies an entry; LoadCSV never sets AssetUrl, so it only comes from entries in the
		/// serialized list.
		/// </summary>
		[Serializable]
		public class Host
		{
			public string Name;
			public string Environment;
			public string Url;
			public string ServiceUrl;
            public string AssetUrl;
		}
        /// <summary>
        /// Filled from the JSON body returned by the config endpoint in CoInitializeConnection;
        /// only api, asset_url and the three timeouts are read there.
        /// </summary>
        public class ConfigUrlResponse
        {
            public int result;
            public string api;
            public string api_match;
            public string asset_domain;
            public string asset_url;
            public float timeout_api;
            public float timeout_asset;
            public float timeout_http;
        };

        /// <summary>
        /// Parsed from an asset_loadmode config row with Enum.Parse, so either the member name or
        /// its number is accepted.
        /// </summary>
        public enum LoadAssetModeType : int
        {
            ServerAssetBundle = 0,
            LocalAssetBundle = 1,
            Resources = 2,
        }

		/// <summary>
		/// クライアントメジャーバージョン
		/// </summary>
        public static readonly int ClientMajorVersion = 3;

		/// <summary>
		/// クライアントマイナーバージョン
		/// </summary>
        public static readonly int ClientMinorVersion = 3;
        public static readonly int ClientPatchBase = 0;

		public static readonly int PlatformVersion = 2;
		/// <summary>
		/// With the values shown this is 2 + 0 * 10 = 2, which gives _ClientVersion "3.3.2" and
		/// _ClientVersionInt 3 * 1000000 + 3 * 1000 + 2 = 3003002.
		/// </summary>
		public static readonly int ClientPatchVersion = PlatformVersion +(ClientPatchBase * 10);

		/// <summary>
		/// クライアントバージョン
		/// </summary>
        private static string _ClientVersion = ClientMajorVersion + "." + ClientMinorVersion + "." + ClientPatchVersion;

		/// <summary>
		/// クライアントバージョン(数値)
		/// </summary>
        private static int _ClientVersionInt = ClientMajorVersion * 1000000 + ClientMinorVersion * 1000 + ClientPatchVersion;
	    /// <summary>
	    /// Built from the constants alone, so a config version row does not change it. It
	    /// concatenates the patch base and the platform number, giving "3.3.02" for the current
	    /// values rather than the "3.3.2" held in _ClientVersion.
	    /// </summary>
	    public static string ClientVersion
	    {
	        get { return string.Format("{0}.{1}.{2}{3}", ClientMajorVersion, ClientMinorVersion,ClientPatchBase,PlatformVersion); }
	    }
        /// <summary>
        /// Starts at 3003002 and is replaced when a config version row parses; for example, "1.2.3"
        /// gives 1002003.
        /// </summary>
        public static int ClientVersionInt { get { return _ClientVersionInt; } }
        /// <summary>
        /// Leaves out the platform digit, giving "3.3.0" for the current values.
        /// </summary>
        public static string DisplayClientVersion { get { return string.Format("{0}.{1}.{2}", ClientMajorVersion, ClientMinorVersion, ClientPatchBase); } }
		
		private const LoadAssetModeType LoadAssetModeTypeDefault = LoadAssetModeType.ServerAssetBundle;

        public const string SingleManifestNameDefault = "SingleManifest";
        public const string SingleManifestNameEncryption = "EncryptionManifest";

		/// <summary>
		/// Appended to Application.dataPath, so the file is looked for in the folder above the data
		/// folder.
		/// </summary>
		private const string ConfigFilePath = "/../config.txt";
		private const string ConfigResourcePath = "Config/config";

		public int ScreenWidth = 1136;
		public int ScreenHeight = 640;

		public bool AcceptGZip;
		public bool Crypto;

		public bool isDummy;

		[SerializeField]
		private bool isCbtVersion;
		[SerializeField]
		public bool isAppleVersion;
        [SerializeField]
        public bool isWebCooperation;
		[SerializeField]
        public bool isSupportActive;
		[SerializeField]
		public bool isChiebukuroActive;
		[SerializeField]
		public bool isBulletinBoardActive;

	    [SerializeField]
	    private string _domain = string.Empty;
        [SerializeField]
        private string _DummyServerDomain = string.Empty;
        /// <summary>
        /// Set by a lang config row; while it is false, the language property returns "japanese"
        /// whatever _language holds.
        /// </summary>
        public bool isDummyLanguage;
        [SerializeField]
        private string _language = string.Empty;

		[SerializeField]
        public bool isLocalNotificationActive = true;
		[SerializeField]
		public bool isEventSkipActive = true;

		[SerializeField]
		public int ServiceMode = 0;

		[SerializeField]
		public bool isPreviewMatchActive = true;
		[SerializeField]		
		public bool isPurchaseActive = true;

        /// <summary>
        /// Entries from the serialized component come first, then LoadCSV appends one entry per
        /// host_url, env or service_url row in file order.
        /// </summary>
        public List<Host> HostList = new List<Host>();
		public string ConfigUrl;

        /// <summary>
        /// Set by SelectServiceHosts for env and service_url hosts and cleared for host_url hosts;
        /// CoInitializeConnection sends it as the env query parameter.
        /// </summary>
        [NonSerialized]
        public string ConnectEnvironment;

		/// <summary>
		/// When this is null or empty, ServiceServerUrl falls back to its built-in address.
		/// </summary>
		[NonSerialized]
		public string DebugServiceServerUrl = string.Empty;

		public bool isBaseballStub = false;

		LoadAssetModeType UserLoadAssetMode;

		public bool isAssetLogOutput = false;

		/// <summary>
		/// アセットバンドルのDownloadDir.
		/// </summary>
		private string _AssetBundleDomain = "http://203.0.113.10/asset/"+ClientVersionInt+"/";

		/// <summary>
		/// AssetBundleのドメインが静的に固定されているかどうか.
		/// </summary>
		bool AssetBundleDomainFixed = false;
		bool assetBundleModeFromConfig = false;
        bool debugAssetBundleLocalDir = false;

        /// <summary>
        /// The order matters. Config rows must be loaded before SelectServiceHosts(0) can see
        /// HostList, and the local bundle folder default comes last, so a two-field asset_loadmode
        /// row that cleared it still ends up with the StreamingAssets folder.
        /// </summary>
        public override void Awake()
		{
			base.Awake();

			GameObject.DontDestroyOnLoad(gameObject);

            VersionFree = false;
            ConfigAssetUrl = string.Empty;

            // A config.txt beside the data folder is read if present, else the one shipped in
            // Resources. The first host is the one selected, as the host list preselects it.
            string configPath = Application.dataPath + ConfigFilePath;
            if (File.Exists(configPath))
            {
                // A file on disk has its UTF-8 byte order mark stripped first, so the first key's
                // bytes start at the key itself; the Resources text asset goes straight to
                // ByteReader.
                LoadCSV(new ByteReader(TrimBOM(LoadFile(configPath))));
            }
            else
            {
                TextAsset configAsset = Resources.Load(ConfigResourcePath) as TextAsset;
                if (configAsset != null)
                {
                    LoadCSV(new ByteReader(configAsset));
                }
            }
            // With an empty HostList this index is out of range and nothing is changed.
            SelectServiceHosts(0);

			Application.targetFrameRate = 60;
			GraphicsSettingsWindow.ChangeTargetFrameRate(true);

			if (string.IsNullOrEmpty(AssetBundleLocalDir))
			{
				AssetBundleLocalDir = Application.streamingAssetsPath +"/AssetBundles/";
			}
		}

        /// <summary>
        /// Reads the whole file into memory: the length comes from seeking to the end, then the
        /// stream is rewound and read from the start.
        /// </summary>
        public static byte[] LoadFile(string path)
        {
            FileStream fs = File.OpenRead(path);
            if (fs != null)
            {
                fs.Seek(0, SeekOrigin.End);

                byte[] binary = new byte[fs.Position];
                fs.Seek(0, SeekOrigin.Begin);
                fs.Read(binary, 0, binary.Length);

                fs.Close();
                return binary;
            }
            else {
                return null;
            }
        }
        /// <summary>
        /// Removes a leading UTF-8 byte order mark (EF BB BF) and returns the same array when there
        /// is none. A 10-byte buffer starting with the mark becomes a new 7-byte copy of bytes 3 to
        /// 9, and a buffer shorter than 3 bytes is returned as is.
        /// </summary>
        public static byte[] TrimBOM(byte[] buffer)
        {
            byte[] bom = new byte[3] { 0xef, 0xbb, 0xbf};

            if (buffer.Length < bom.Length)
            {
                return buffer;
            }

            for (int i = 0; i < bom.Length; i++)
            {
                if (buffer[i] != bom[i])
                {
                    return buffer;
                }
            }

            byte[] trimmed = new byte[buffer.Length-bom.Length];
            Array.ConstrainedCopy(buffer, bom.Length, trimmed, 0, trimmed.Length);
            return trimmed;
        }

        /// <summary>
        /// Each CSV row holds a key in its first field, followed by its values, and unknown keys
        /// are skipped. Most keys go through validateCsvCount, so a short row or one with an empty
        /// checked field leaves the earlier setting unchanged. For scalar settings, a later row
        /// overrides an earlier one.
        /// </summary>
        private void LoadCSV(ByteReader reader)
		{
            BetterList<string> line = reader.ReadCSV();

			bool rebuildDomain = false;

			while (line != null)
			{
				switch(line[0])
				{
					// Fields are key, display name and server URL; when such a host is selected,
					// it sets domain directly.
					case "host_url":
					if(validateCsvCount(line, 3))
					{
						Host host = new Host();
						host.Name = line[1];
						host.Url = line[2];
						host.Environment = null;
						HostList.Add(host);
					}
					break;
                    // Unlike the other keys, this one is read without a count check, and the
                    // second field is taken as is.
                    case "config_url":
                        ConfigUrl = line[1];
                        break;
					// Here the environment comes in the second field and the display name in the
					// third, the reverse of host_url.
					case "env":
					if(validateCsvCount(line, 3))
					{
						Host host = new Host();
						host.Name = line[2];
						host.Environment = line[1];
						host.Url = null;
						HostList.Add(host);
					}
					break;
					// The second field serves as both name and environment, and the third is the
					// service URL.
					case "service_url":
					if(validateCsvCount(line, 3))
					{
						Host host = new Host();
						host.Name = line[1];
						host.Environment = line[1];
						host.ServiceUrl = line[2];
						HostList.Add(host);
					}
					break;
				// Requires three dot-separated integers. For example, "1.2.3" gives
				// _ClientVersionInt 1 * 1000000 + 2 * 1000 + 3 = 1002003; any other text leaves
				// the version unchanged.
				case "version":
					if(validateCsvCount(line, 2) && Regex.IsMatch(line[1], "^[0-9]+\\.[0-9]+\\.[0-9]+$"))
					{
						_ClientVersion = line[1];
						string[] t = line[1].Split('.');
						_ClientVersionInt = int.Parse(t[0]) * 1000000 + int.Parse(t[1]) * 1000 + int.Parse(t[2]);
						if(rebuildDomain)
						{
                            AssetBundleDomain = line[1] + "/" + ClientVersionInt + "/";
						}
					}
					break;
				// Any non-empty value turns on isDummyLanguage, which makes the language property
				// return this value.
				case "lang":
					if(validateCsvCount(line, 2))
					{
						isDummyLanguage = true;
						_language = line[1];
					}
					break;
				// Only the exact values "on" and "off" change the setting; anything else leaves it
				// as it was, and asset_log below follows the same rule.
				case "kb_shortcut":
					if (validateCsvCount(line, 2))
					{
						if (line[1].Equals("on"))
						{
							KeyboardShortcut.isEnable = true;
						}
						else if (line[1].Equals("off"))
						{
							KeyboardShortcut.isEnable = false;
						}
					}
					break;
				// Accepted, but the row has no effect.
				case "db_baseball":
					break;
				case "asset_log":
					if (validateCsvCount(line, 2))
					{
						if (line[1].Equals("on"))
						{
							isAssetLogOutput = true;
						}
						else if (line[1].Equals("off"))
						{
							isAssetLogOutput = false;
						}
					}
					break;
				// Sets the bundle download location and keeps a copy in ConfigAssetUrl. A later
				// asset_loadmode row, a selected host's AssetUrl or CoInitializeConnection can
				// still replace AssetBundleDomain.
				case "asset_url":
					if (validateCsvCount(line, 2))
					{
                        AssetBundleDomain = line[1];
                        ConfigAssetUrl = line[1];
                    }
					break;
                // Only the key itself is needed, so the row's presence is enough to turn
                // VersionFree on.
                case "asset_ver_free":
                    if (validateCsvCount(line, 1))
                    {
                        VersionFree = true;
                    }
                    break;
				// The three-field form fixes both AssetBundleDomain and AssetBundleLocalDir to the
				// given path; the two-field form clears both and unfixes the domain. A mode text
				// that names no member makes Enum.Parse throw.
				case "asset_loadmode":
					if (validateCsvCount(line, 3))
					{
						UserLoadAssetMode = (LoadAssetModeType)Enum.Parse(typeof(LoadAssetModeType), line[1]);
						string localPath = line[2];
						// Only a local-bundle path is made absolute: with dataPath "/proj/Assets",
						// "bundles" becomes "/proj/bundles".
						if ((UserLoadAssetMode == LoadAssetModeType.LocalAssetBundle) && !Path.IsPathRooted(localPath))
						{
							localPath = Path.Combine(Application.dataPath.Replace( "Assets", string.Empty ), localPath);
						}

                        AssetBundleDomain = localPath;
                        AssetBundleLocalDir = localPath;
                        AssetBundleDomainFixed = true;
					}
					else if (validateCsvCount(line, 2))
					{
						UserLoadAssetMode = (LoadAssetModeType)Enum.Parse(typeof(LoadAssetModeType), line[1]);
                        AssetBundleDomain = string.Empty;
                        AssetBundleLocalDir = string.Empty;
                        AssetBundleDomainFixed = false;
					}
					// Set for any asset_loadmode row, even one that failed both count checks.
					assetBundleModeFromConfig = true;
					break;
				// The second field is on or off, and the third is a delay in seconds read with
				// float.Parse, which throws on text that is not a number.
				case "api_response_delayed":
					if (validateCsvCount(line, 3))
					{
						DebugSetting.Instance.isApiResponseDelayed = line[1].Equals("on");
						DebugSetting.Instance.apiResponseDelayedSecond = float.Parse(line[2]);
					}
					break;
				case "output_log":
					if (validateCsvCount(line, 2))
					{
						DebugSetting.Instance.DebugLogEnable = line[1].Equals("on");
                        Log.SetFilterAll(DebugSetting.Instance.DebugLogEnable);
					}
					break;
				// Turns every log filter off and then enables only the named one; placed after an
				// output_log row, it replaces that row's filter setting.
				case "output_log_filter":
					if (validateCsvCount(line, 2))
					{
                        Log.SetFilterAll(false);
                        Log.SetFilter(true, line[1]);
					}
					break;
				}
				line = reader.ReadCSV();
			}
		}

		/// <summary>
		/// Checks that the row has at least count fields and that each of the first count fields is
		/// non-empty; fields beyond count are not checked.
		/// </summary>
		private bool validateCsvCount(BetterList<string> target, int count)
		{
			if(target.size < count){ return false; }
			for(int i=0; i<count; i++)
			{
				if(string.IsNullOrEmpty(target[i])){ return false; }
			}
			return true;
		}

		/// <summary>
		/// 通信接続先アドレスを初期化.
		/// </summary>
		public IEnumerator CoInitializeConnection()
        {
            // This only runs when no service URL is set and an environment has been chosen;
            // ServiceServerUrl is never empty (config's service_url or the constant), so as
            // written this block never runs.
            if (string.IsNullOrEmpty(ServiceServerUrl) && ConnectEnvironment != null)
            {
                // The request is ConfigUrl plus env and platform parameters; an environment "dev"
                // gives ConfigUrl + "?env=dev&platform=2".
                string url = MonoBehaviourSingleton<SystemSetting>.Instance.ConfigUrl;
                url += "?env=" + MonoBehaviourSingleton<SystemSetting>.Instance.ConnectEnvironment;
                url += "&platform=2";

                WWWExtend www = new WWWExtend(url);
                // Polls once per frame until the request finishes or WWWExtend reports its
                // timeout.
                while(!www.isDone && !www.IsTimeout())
                {
                    yield return null;
                }
                if(www.IsTimeout())
                {
                    // The coroutine stays suspended until the player dismisses the error dialog,
                    // whose action resets to the login scene; it then ends without applying any
                    // settings.
                    bool isWait = true;
					SystemErrorDialog errorDialog = SystemDialogManager.Instance.ShowCriticalError(GetText(TextId.ERROR_PROTOCOL_TIMEOUT));
                    errorDialog.SetClickAction((type) =>{
                        SceneManager.ResetScene(ScenePattern.Login);
                        isWait = false;
                    });

                    while(isWait)
                    {
                        yield return null;
                    }
                    yield break;
                }
                if(www.error == null)
                {
                    ConfigUrlResponse configUrlRes = JsonUtility.ToObject<ConfigUrlResponse>(www.text);
                    Debug.Log(www.text);
                    // Setting domain also rebuilds bannerUrl from the returned API host.
                    domain = configUrlRes.api;
                    // LoadAssetMode returns ServerAssetBundle, so here the returned asset_url is
                    // always taken.
                    if (LoadAssetMode != LoadAssetModeType.LocalAssetBundle)
                    {
                        AssetBundleDomain = configUrlRes.asset_url;
                    }

                    // All three timeouts are reset to 60 seconds first, so a missing or
                    // non-positive value in the response falls back to 60 rather than keeping an
                    // earlier value.
                    AssetBundleManager.TimeoutSecondDefault = 60.0f;
                    WWWExtend.TimeoutSecondDefault = 60.0f;
                    ProtocolManager.TimeoutSecondDefault = 60.0f;

                    if (configUrlRes.timeout_api > 0.0f)
                    {
                        ProtocolManager.TimeoutSecondDefault = configUrlRes.timeout_api;
                    }

                    if (configUrlRes.timeout_http > 0.0f)
                    {
                        WWWExtend.TimeoutSecondDefault = configUrlRes.timeout_http;
                    }

                    if (configUrlRes.timeout_asset > 0.0f)
                    {
                        AssetBundleManager.TimeoutSecondDefault = configUrlRes.timeout_asset;
                    }
                }
                else
                {
                    Debug.Log(www.text);
                    bool isWait = true;
					SystemErrorDialog errorDialog = SystemDialogManager.Instance.ShowCriticalError(GetText(TextId.ERROR_PROTOCOL_GENERAL));
                    errorDialog.SetClickAction((type) =>{
                        SceneManager.ResetScene(ScenePattern.Login);
                        isWait = false;
                    });

                    while(isWait)
                    {
                        yield return null;
                    }
                    yield break;
                }
            }
		}

        /// <summary>
        /// Returns the dummy server domain while isDummy is set, otherwise the last value assigned.
        /// </summary>
        public string domain
        {
            get
            {
                return isDummy ? _DummyServerDomain : _domain;
            }
            set
            {
                _domain = value;
                // The value must be an absolute URI or the Uri constructor throws. Only its host
                // is kept for bannerUrl, so a port, path or https scheme in the value is not
                // carried over.
                Uri uri = new Uri(_domain);
                bannerUrl = "http://" + uri.Host + "/debtool/image/";
            }
        }
        public string DummyServerDomain
        {
            get { return _DummyServerDomain; }
        }
		public string language
		{
            get { return isDummyLanguage ? _language : "japanese"; }
		}
		public string bannerUrl { get; private set; }

	    public string ServiceServerUrl
	    {
	        // A service_url host selected from config comes first; the constant is the default.
	        get {  return string.IsNullOrEmpty(DebugServiceServerUrl) ? "http://game-login.example/service/" : DebugServiceServerUrl; }
	    }
		/// <summary>
		/// True for any mode other than DEFAULT, so a suspended service counts as well.
		/// </summary>
		public bool isRefundingTerm
		{
			get{ return ServiceMode != (int)Zentenix.Define.ServiceMode.DEFAULT; }
		}
		public bool isServiceSuspended
		{
			get{ return ServiceMode == (int)Zentenix.Define.ServiceMode.SUSPENDED; }
		}

		/// <summary>
		/// Returns ServerAssetBundle whatever mode a config asset_loadmode row parsed.
		/// </summary>
		public LoadAssetModeType LoadAssetMode
		{
			get
            {
                return LoadAssetModeType.ServerAssetBundle;
            }
		}
		/// <summary>
		/// Awake sets this to the StreamingAssets AssetBundles folder when the config leaves it
		/// null or empty.
		/// </summary>
		public string AssetBundleLocalDir { get; private set; }

		public string AssetBundleDomain
		{
			get{ return _AssetBundleDomain; }
			set
			{
				_AssetBundleDomain = value;
			}
		}

        public string SingleManifestName
        {
            get
            {
                return SingleManifestNameDefault;
            }
        }

        public bool VersionFree { get; private set; }

        public string ConfigAssetUrl { get; private set; }

        public string BranchName { get; private set; }

        /// <summary>
        /// Cache for PreloadFacilityAtlasEnable: -1 means not yet evaluated, 0 means off and 1
        /// means on.
        /// </summary>
        static int preloadFacilityAtlasEnable = -1;

        public static bool IsCBTVersion
        {
            get { return false; }
        }

        public static bool IsAppleVersion
        {
            get { return MonoBehaviourSingleton<SystemSetting>.Instance.isAppleVersion; }
        }

        public static bool IsWebCooperation
        {
            get { return MonoBehaviourSingleton<SystemSetting>.Instance.isWebCooperation; }
        }

        public static bool IsSupportActive
        {
            get { return MonoBehaviourSingleton<SystemSetting>.Instance.isSupportActive; }
        }

        public static bool IsChiebukuroActive
        {
            get { return MonoBehaviourSingleton<SystemSetting>.Instance.isChiebukuroActive; }
        }

		public static bool IsBulletinBoardActive
		{
			get { return MonoBehaviourSingleton<SystemSetting>.Instance.isBulletinBoardActive; }
		}

        public static string DeviceName
        {
            get { return SystemInfo.deviceModel; }
        }

        /// <summary>
        /// Evaluated once and then cached. MODEL enables it only when this device's model is in the
        /// application model's list, ON enables it, and OFF or any other type disables it.
        /// </summary>
        public static bool PreloadFacilityAtlasEnable
        {
            get
            {
                if (preloadFacilityAtlasEnable == -1)
                {
                    Define.AtlasLoadedSetting.Settingtype type = ApplicationModel.Instance.GetAtlasLoadedSettingType();
                    if (type == Define.AtlasLoadedSetting.Settingtype.MODEL)
                    {
                        if (ApplicationModel.Instance.ContainsInAtlasLoadedModels(SystemSetting.DeviceName))
                        {
                            preloadFacilityAtlasEnable = 1;
                        }
                        else {
                            preloadFacilityAtlasEnable = 0;
                        }
                    }
                    else if (type == Define.AtlasLoadedSetting.Settingtype.ON)
                    {
                        preloadFacilityAtlasEnable = 1;
                    }
                    else if (type == Define.AtlasLoadedSetting.Settingtype.OFF)
                    {
                        preloadFacilityAtlasEnable = 0;
                    }
                    else { 
                        preloadFacilityAtlasEnable = 0;
                    }
                }

                return preloadFacilityAtlasEnable == 1;
            }
        }
        /// <summary>
        /// Clears the cache and reads the property, so the value is recomputed at once from the
        /// current application model.
        /// </summary>
        public static void SetupPreloadFacilityAtlas()
        {
            preloadFacilityAtlasEnable = -1;//強制的に再設定にする
            if (PreloadFacilityAtlasEnable)
            {
            }
        }


		/// <summary>
		/// Applies one HostList entry. A Url sets domain, and with it bannerUrl, and clears the
		/// environment and service override. Otherwise a ServiceUrl sets both the environment and
		/// the override, and otherwise an Environment sets the environment and clears the override.
		/// An AssetUrl then replaces the asset domain in any of these cases. An out-of-range index
		/// changes nothing, including isDummy.
		/// </summary>
		public static void SelectServiceHosts(int index)
		{
			SystemSetting systemSetting = SystemSetting.Instance;
			if (index >= 0 && index < systemSetting.HostList.Count)
			{
				systemSetting.isDummy = false;
				if (!string.IsNullOrEmpty(systemSetting.HostList[index].Url))
				{
					systemSetting.domain = systemSetting.HostList[index].Url;
					systemSetting.ConnectEnvironment = null;
					systemSetting.DebugServiceServerUrl = null;
				}
				else if (!string.IsNullOrEmpty(systemSetting.HostList[index].ServiceUrl))
				{
                    systemSetting.ConnectEnvironment = systemSetting.HostList[index].Environment;
					systemSetting.DebugServiceServerUrl = systemSetting.HostList[index].ServiceUrl;
				}
				else if (!string.IsNullOrEmpty(systemSetting.HostList[index].Environment))
				{
                    systemSetting.ConnectEnvironment = systemSetting.HostList[index].Environment;
					systemSetting.DebugServiceServerUrl = null;
				}
                if (!string.IsNullOrEmpty(systemSetting.HostList[index].AssetUrl))
                {
                    systemSetting.AssetBundleDomain = systemSetting.HostList[index].AssetUrl;
                }
			}
		}

        void FindLocalAssetBundle()
        {
        }

        /// <summary>
        /// Runs the load on this component, so the caller can yield on the returned Coroutine
        /// before reading BranchName.
        /// </summary>
        public Coroutine LoadBranchName()
        {
            return base.StartCoroutine(CoLoadBranchName());
        }

        private IEnumerator CoLoadBranchName()
        {
            AssetLoader loader = AssetLoader.Create();
            // If the text asset is missing or the loader is not done, BranchName keeps its
            // previous value; the loader is unloaded either way.
            yield return loader.LoadAsync<TextAsset>(AssetLoader.Type.Develop, "svninfo");
            if (loader.isDone)
            {
                TextAsset textasset = loader.GetAsset<TextAsset>();
                if (textasset != null)
                {
                    this.ParseSubversionText(textasset.text);
                }
            }
            loader.UnLoadAll();
            yield break;
        }

        private void ParseSubversionText(string str)
        {
            string[] lines = str.Split(new char[] { '\n' });
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].StartsWith("URL"))
                {
                    // Matches "Ver" followed by three dot-separated numbers and an optional
                    // underscore plus eight digits, such as "Ver.3.3.0_12345678" inside a URL
                    // line; when several URL lines match, the last one wins.
                    string pattern = @"Ver(\.\d*\.\d*\.\d*_\d{8}|\.\d*\.\d*.\d*)";
                    Regex regex = new Regex(pattern);
                    Match match = regex.Match(lines[i]);
                    if (match.Success)
                    {
                        this.BranchName = match.Value;
                    }
                }
            }
        }

		/// <summary>
		/// Takes the digits after "asset/" in AssetBundleDomain and writes them with an "r" prefix,
		/// so a domain ending in asset/3003002/ writes "r3003002". The file is overwritten, and
		/// nothing is written when there is no "asset/" or no digits follow it.
		/// </summary>
		public void SaveAssetBundleRevisionFile(string path)
		{
			string revision = string.Empty;
			Regex regex = new Regex(@"asset/[0-9]*");
			Match match = regex.Match(AssetBundleDomain);
			if (match.Success)
			{
				revision = match.Value.Replace("asset/",string.Empty);
			}
			if (!string.IsNullOrEmpty(revision))
			{
				using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8))
				{
					writer.WriteLine("r" + revision);
					writer.Flush();
				}
			}
		}
	}
}
