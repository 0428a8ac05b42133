/*
 * Component built on MonoBehaviourSingleton that stays across scene loads, loads resource files
 * and sets up asset bundles. Awake builds a CryptoTool whose repeating-key XOR both encrypts and
 * decrypts, so the public Encrypt and Decrypt wrappers perform the same operation.
 * InitializeAssetBundleManager gets a base URL from GetRelativePath, waits for Unity's cache, then
 * has AssetBundleManager load the manifest, looping through a retry dialog whenever the download
 * reports an error. Separate helpers read unencrypted files straight from the application data
 * folder.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;

namespace Zentenix
{
    // Assetファイルの読み込み実装
    public class AssetManager : MonoBehaviourSingleton<AssetManager>
    {
        /// <summary>
        /// Reads its key from a TextAsset in Resources once, in the constructor, and XORs every
        /// input against those key bytes.
        /// </summary>
        public class CryptoTool
        {
            private TextAsset key;

            public CryptoTool()
            {
                LoadKey();
            }

            /// <summary>
            /// Resources path, relative to a Resources folder and written without the file
            /// extension.
            /// </summary>
            static string keyPath = "Common/key";
            void LoadKey()
            {
                key = Resources.Load<TextAsset>(keyPath);
            }

            /// <summary>
            /// Encrypt and Decrypt are identical because XOR with the same key undoes itself.
            /// </summary>
            public byte[] Encrypt(byte[] sourceBytes)
            {
                return CryptoAlgorithm(sourceBytes);
            }
            public byte[] Decrypt(byte[] sourceBytes)
            {
                return CryptoAlgorithm(sourceBytes);
            }

            public byte[] Encrypt(TextAsset baseData)
            {
                return CryptoAlgorithm(baseData.bytes);
            }

            public byte[] Decrypt(TextAsset baseData)
            {
                return CryptoAlgorithm(baseData.bytes);
            }

            /// <summary>
            /// Requires the key asset to have loaded, because key.bytes is read on every call.
            /// </summary>
            public byte[] CryptoAlgorithm(byte[] sourceBytes)
            {
                return CryptoAlgorithm(sourceBytes, key.bytes);
            }

            /// <summary>
            /// Byte i is XORed with key byte i modulo the key length, so the key repeats; with a
            /// 4-byte key, source byte 5 uses key byte 1. The output has the same length as the
            /// input, and a zero-length key makes the modulo throw.
            /// </summary>
            public static byte[] CryptoAlgorithm(byte[] sourceBytes, byte[] keyByte)
            {
                var sourceLen = sourceBytes.Length;
                var encrypteBytes = new byte[sourceLen];

                for (var i = 0; i < sourceBytes.Length; ++i)
                {
                    encrypteBytes[i] = (byte)(sourceBytes[i] ^ keyByte[i % keyByte.Length]);
                }

                return encrypteBytes;
            }

        }

        CryptoTool cryptoTool;

        /// <summary>
        /// Points at the Android subfolder of StreamingAssets on every platform.
        /// </summary>
        public static string cacheDataPath
        {
            get
            {
                return Path.Combine(Application.streamingAssetsPath, "Android");
            }
        }

        /// <summary>
        /// The crypto tool is created here, so the Encrypt and Decrypt wrappers work only after
        /// Awake has run.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            DontDestroyOnLoad(gameObject);
            cryptoTool = new CryptoTool();
        }

        private IEnumerator Start()
        {
            // マップ表示からゲームに戻った時の再読み込み
            yield return StartCoroutine(AssetLoader.CoClearLoadingEncryptAssetBundle());
        }

        /// <summary>
        /// Clears asset bundles held in memory when this object goes away.
        /// </summary>
        void OnDestroy()
        {
            AssetLoader.ClearMemoryAssetBundle();
        }

        // ファイルを読み込んで解読
        public byte[] LoadAndDecrypt(string path)
        {
            // Returns null when no TextAsset exists at the Resources path, otherwise the decrypted
            // bytes.
            var asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;

            if (asset != null)
            {
                return Decrypt(asset);
            }
            return null;
        }

        // ファイルを読み込む(unity staging data用。暗号化されていない)
        public byte[] LoadFromApplicationData(string path)
        {
            // The path is joined to Application.dataPath with "/" and read as plain bytes without
            // decryption.
            return LoadBin(Application.dataPath + "/" + path);
        }

        private byte[] LoadBin(string path)
        {
            // FileMode.Open throws if the file is missing, and the int cast on the length limits
            // reads to files under 2 GB.
            var fs = new FileStream(path, FileMode.Open);
            var br = new BinaryReader(fs);
            Byte[] bytes = br.ReadBytes((int)br.BaseStream.Length);
            br.Close();
            return bytes;
        }

        // パス配下のファイルリストを取得(unity staging data用。暗号化されていない)
        public List<String> GetFileListFromApplicationData(string path)
        {
            List<string> names = new List<string>();

            // Returns bare file names from the top level only; GetFiles throws if the folder does
            // not exist.
            DirectoryInfo dir = new DirectoryInfo(Application.dataPath + "/" + path);
            foreach (FileInfo f in dir.GetFiles())
            {
                names.Add(f.Name);
            }
            return names;
        }

        // アセットバンドルマネージャを初期化
        // ダウンロードしてくる
        public Coroutine InitializeAssetBundleManager()
        {
            // Returns the Coroutine so callers can yield on it until the manifest is loaded or the
            // scene is reset.
            return StartCoroutine(CoInitializeAssetBundleManager());
        }

        IEnumerator CoInitializeAssetBundleManager()
        {
            // Initialize AssetBundleManifest which loads the AssetBundleManifest object.
            var platformFolderForAssetBundles = GetPlatformFolderForAssetBundles(Application.platform);
            // The base URL is set before Initialize so the manifest download uses it.
            var relativePath = GetRelativePath();
            AssetBundleManager.Instance.BaseDownloadingURL = relativePath;
            var SingleManifestName = SystemSetting.Instance.SingleManifestName;

            // With no configured name the platform folder is used, which is null on any platform
            // other than Android, iPhone or Windows player.
            if (string.IsNullOrEmpty(SingleManifestName))
            {
                SingleManifestName = platformFolderForAssetBundles;
            }

            // Polls each frame until Unity's cache is both ready and enabled.
            while (!Caching.ready || !Caching.enabled)
            {
                yield return null;
            }

            // False on the first pass; set to true once the user has chosen to retry.
            bool doRetry = false;

            while (true)
            {
                AssetBundleLoadManifestOperation request = AssetBundleManager.Instance.Initialize(SingleManifestName, doRetry);

                if (request != null)
                {
                    // Assetbundleマネージャ初期化待ち
                    yield return StartCoroutine(request);
                }

                // Errors are read as "code:message": "404:Not Found" gives code 404 and text "Not
                // Found", while "timeout" fails the integer parse and gives 210000 with the whole
                // text.
                if (request.DownloadingError() != null)
                {
                    // 指定のソースからダウンロード出来なかった場合はここに入る
                    bool isRetry = false;
                    String error = request.DownloadingError();
                    String[] errors = error.Split(':');
                    int resultCode;
                    string errorText;
                    if (error.Length > 1 && int.TryParse(errors[0], out resultCode))
                    {
                        errorText = error.Substring(error.IndexOf(':') + 1);
                    }
                    else
                    {
                        resultCode = 210000;
                        errorText = error;
                    }
                    PrefsManager.Instance.SaveHttpError(resultCode, errorText);
                    // Waits for the dialog, whose callback sets isRetry from the user's choice.
                    yield return SystemDialogManager.Instance.ShowRetryDialog(resultCode, ret => isRetry = ret);
                    if (isRetry)
                    {
                        // The stored error is cleared before looping, so the next pass does not
                        // see the old error.
                        AssetBundleManager.ClearDownloadError();
                        doRetry = true;
                        continue;
                    }
                    else
                    {
                        // コールドスタートを実行
                        SceneManager.ResetScene(ScenePattern.Login);
                    }
                }
                // Reached after a clean load or after the login scene reset; the loop repeats only
                // through continue.
                yield break;
            }
        }

        public string GetRelativePath()
        {
            var mode = SystemSetting.Instance.LoadAssetMode;

            if (mode == SystemSetting.LoadAssetModeType.LocalAssetBundle)
            {
                if (!string.IsNullOrEmpty(SystemSetting.Instance.AssetBundleLocalDir))
                {
                    if (Application.isMobilePlatform || Application.isConsolePlatform)
                    {
                        return SystemSetting.Instance.AssetBundleLocalDir;
                    }
                    else
                    {
                        return "file://" + SystemSetting.Instance.AssetBundleLocalDir;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(SystemSetting.Instance.AssetBundleDomain))
                {
                    return SystemSetting.Instance.AssetBundleDomain;
                }
            }

            if (Application.isEditor)
            {
                // Use the build output folder directly.
                return "file://" + System.Environment.CurrentDirectory.Replace("\\", "/");
            }
            if (Application.isWebPlayer)
            {
                return Path.GetDirectoryName(Application.absoluteURL).Replace("\\", "/") + "/StreamingAssets";
            }
            // For standalone player.
            else if (Application.isMobilePlatform || Application.isConsolePlatform)
            {
                return Application.streamingAssetsPath;
            }
            else // For standalone player.
            {
                return "file://" + Application.streamingAssetsPath;
            }
        }

        /// <summary>
        /// Returns null for any platform other than these three, including the editor.
        /// </summary>
        static string GetPlatformFolderForAssetBundles(RuntimePlatform platform)
        {
            if (platform == RuntimePlatform.Android)
            {
                return "Android";
            }
            else if (platform == RuntimePlatform.IPhonePlayer)
            {
                return "iOS";
            }
            else if (platform == RuntimePlatform.WindowsPlayer)
            {
                return "Windows";
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The TextAsset overloads encrypt or decrypt the asset's bytes through the shared crypto
        /// tool.
        /// </summary>
        public byte[] Encrypt(TextAsset baseData)
        {
            return cryptoTool.Encrypt(baseData);
        }

        public byte[] Decrypt(TextAsset baseData)
        {
            return cryptoTool.Decrypt(baseData);
        }

        public byte[] Encrypt(byte[] sourceBytes)
        {
            return cryptoTool.Encrypt(sourceBytes);
        }

        public byte[] Decrypt(byte[] sourceBytes)
        {
            return cryptoTool.Decrypt(sourceBytes);
        }
    }
}
