namespace com.dorbetor.Unity.Utility {

using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using com.dorbetor.Security.Cryptography;

/// <summary>
/// Android プラットフォーム依存機能クラス.
/// Java の AndroidUtil、Cryptography 及び Unity の Application、SystemInfo クラスを使用する.
/// </summary>
public class AndroidUtility : ICommonPlatformUtility {
    #region " パブリックプロパティ "

    /// <summary>
    /// インスタンスを取得する.
    /// </summary>
    /// <value>
    /// インスタンス
    /// </value>
    public static AndroidUtility Instance { get; private set; }

    /// <summary>
    /// OS バージョンを取得する.
    /// </summary>
    /// <value>
    /// OS バージョン
    /// </value>
    public string OsVersion { get; private set; }

    /// <summary>
    /// 所属カルチャ情報を取得する.
    /// </summary>
    /// <value>
    /// 所属カルチャ情報
    /// </value>
    public CultureInfo Culture { get; private set; }

    /// <summary>
    /// 所属タイムゾーン情報を取得する.
    /// </summary>
    /// <value>
    /// 所属タイムゾーン情報
    /// </value>
    public TimeZone TimeZone { get; private set; }

    public string DeviceToken { get; private set; }

    /// <summary>
    /// ユニーク識別子格納用ファイル名を取得する.
    /// Initialize メソッドが未実行である場合は null を返す.
    /// </summary>
    /// <value>
    /// ユニーク識別子格納用のファイル名
    /// </value>
    public string UuidFileName {
        // Only the last path segment of the value given to Initialize is returned.
        get { return (!string.IsNullOrEmpty(this.relativeUuidFilePath))
                ? Path.GetFileName(this.relativeUuidFilePath) : null; }
    }

    /// <summary>
    /// ユニーク識別子格納用ファイルパスを取得する.
    /// Initialize メソッドが未実行である場合は null を返す.
    /// </summary>
    /// <value>
    /// ユニーク識別子格納用のファイルパス
    /// </value>
    public string UuidFilePath { get; private set; }

    /// <summary>
    /// リムーバブルストレージ上のユニーク識別子格納用ファイルパスを取得する.
    /// Initialize メソッドが未実行である場合は null を返す.
    /// データはアプリケーション停止後も保持される。
    /// </summary>
    /// <value>
    /// リムーバブルストレージ上のユニーク識別子格納用のファイルパス
    /// </value>
    public string ExternalUuidFilePath {
        // Layout is <external root>/<bundle id>/<relative uuid path>. It needs Initialize to have
        // set relativeUuidFilePath.
        get { return this.IsExternalStorageReadable ? Path.Combine(Path.Combine(
                    this.ExternalStoragePath, Application.bundleIdentifier), this.relativeUuidFilePath) : null;
        }
    }

    /// <summary>
    /// Android 端末の ID を取得する.
    /// </summary>
    /// <value>
    /// Android 端末の ID
    /// </value>
    public string DeviceId { get; private set; }

    /// <summary>
    /// 外部ストレージ上のルートパスを取得する.
    /// </summary>
    /// <value>
    /// 外部ストレージ上のルートパス
    /// </value>
    public string ExternalStoragePath {
        get { return this.plugin.CallStatic<string>("getExternalStoragePath", null); }
    }

    /// <summary>
    /// 外部ストレージが書き込み可能か.
    /// </summary>
    /// <value>
    /// true : 書き込み可能 / false : 書き込み不可
    /// </value>
    public bool IsExternalStorageWritable {
        get { return this.plugin.CallStatic<bool>("isExternalStorageWritable"); }
    }

    /// <summary>
    /// 外部ストレージが読み込み可能か.
    /// </summary>
    /// <value>
    /// true : 読み込み可能 / false : 読み込み不可
    /// </value>
    public bool IsExternalStorageReadable {
        get { return this.plugin.CallStatic<bool>("isExternalStorageReadable"); }
    }

    #endregion

    #region " パブリックメソッド "

    /// <summary>
    /// ユニーク識別子を取得する.
    /// </summary>
    /// <param name="uid">
    /// ユニーク識別子
    /// </param>
    /// <returns>
    /// true : 取得成功 / false : 取得失敗
    /// </returns>
    public bool GetUniqueIdentifier(out string uid) {
        uid = null;

        string uuid;
        if (!this.LoadUuid(out uuid)) {
            return false;
        }

        // ユニーク識別子ファイルが存在しない場合は成功扱いとする
        if (string.IsNullOrEmpty(uuid)) {
            return true;
        }

        // ユニーク識別子が不正である場合は、失敗扱いとする
        try {
            // Parsing through Guid rejects malformed text and normalises the stored value to
            // lowercase "D" format, e.g. "xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx".
            uid = new Guid(uuid).ToString();
        } catch (Exception) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// ユニーク識別子を生成し、ユニーク識別子格納ファイルに上書きする.
    /// Initialize メソッド実行後でなければ失敗する.
    /// </summary>
    /// <returns>
    /// ユニーク識別子。null は失敗.
    /// </returns>
    public string GenerateUniqueIdentifier() {
        string uuid = System.Guid.NewGuid().ToString();
        return this.SaveUuid(uuid) ? uuid : null;
    }

    /// <summary>
    /// UniqueIdentifierを削除する.
    /// </summary>
    /// <returns>
    /// true :成功  false :失敗
    /// </returns>
    public bool DeleteUniqueIdentifier() {
        return this.DeleteUuidFile();
    }

    /// <summary>
    /// デバイストークンの取得が成功しているか確認する.
    /// </summary>
    /// <returns>
    /// true :成功済み  false :未実行内偶は失敗
    /// </returns>
    public bool IsAvailableDeviceToken() {
        return this.plugin.CallStatic<bool>("isAvailableDeviceToken");
    }

    /// <summary>
    /// デバイストークンを取得する.
    /// </summary>
    /// <returns>
    /// デバイストークンを返す.nullの場合は未取得
    /// </returns>
    public string GetDeviceToken() {
        this.DeviceToken = this.GetRegistrationId();
        return this.DeviceToken;
    }

    /// <summary>
    /// アプリケーションURLスキームを取得する.
    /// </summary>
    /// <returns>URLスキーム名称.</returns>
    public string GetUrlScheme() {
        return this.plugin.CallStatic<string>("getUrlScheme", this.activity);
    }

    /// <summary>
    /// ネイティブが管轄しているBGM音量を取得する
    /// </summary>
    /// <returns>
    /// 0.0~1.0
    /// </returns>
    public float GetSoundVolume() {
        return this.plugin.CallStatic<float>("getSoundVolume", this.activity);
    }

    public void CaptureScreenshot(string path) {
    }

    /// <summary>
    /// ユニーク識別子格納用ファイル名を設定する.
    /// AndroidUtility オブジェクトの使用を開始する前に 1 回実行する.
    /// </summary>
    public void Initialize(string uuidFilePath) {
        this.relativeUuidFilePath = uuidFilePath;
        // Must run before any uuid load, save or delete. Until then UuidFilePath is null and those
        // calls fail.
        this.UuidFilePath = Path.Combine(Application.persistentDataPath, uuidFilePath);
    }

    public void SetOpenAccountSetting() {
        this.plugin.CallStatic<string>("setOpenAccount", this.activity);
    }

    #endregion

    #region " プライベートクラス "

    private enum UuidFileFormatVersions {
        Version1 = 1,
        Current = UuidFileFormatVersions.Version1,
    }

    #endregion

    #region " プライベートコンストラクタ "

    /// <summary>
    /// Created once per app domain on first access to the type. The constructor queries Java for
    /// the device id and token at that point.
    /// </summary>
    static AndroidUtility() {
        Instance = new AndroidUtility();
    }

    private AndroidUtility() {
        // 外部ライブラリを読み込む
        try {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            this.activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            this.plugin = new AndroidJavaClass(AndroidUtility.PluginClassFullName);
        } catch (Exception) {
        }

        // 各プロパティを設定する
        this.OsVersion = this.GetOsVersion();
        this.Culture = CultureInfo.CurrentCulture;
        this.TimeZone = TimeZone.CurrentTimeZone;
        // Caches the token in DeviceToken. It may still be null if registration has not finished,
        // so GetDeviceToken re-reads it.
        this.GetDeviceToken();
        this.DeviceId = this.GetDeviceId();
    }

    #endregion

    #region " プライベート定数 "

    private const string PluginClassFullName = "com.dorbetor.unity.android.tools.AndroidUtil";

    #endregion

    #region " プライベートフィールド "

    private string relativeUuidFilePath;
    private AndroidJavaClass plugin;
    private AndroidJavaObject activity;

    #endregion

    #region " プライベートメソッド "

    /// <summary>
    /// OS バージョンを取得する.
    /// </summary>
    /// <returns>
    /// OS バージョン
    /// </returns>
    private string GetOsVersion() {
        // Takes the third space-separated word of SystemInfo.operatingSystem. An empty string is
        // returned when there are fewer than three words.
        string[] os = SystemInfo.operatingSystem.Split(' ');
        if (os.Length >= 3) {
            return os[2];
        }
        return string.Empty;
    }

    /// <summary>
    /// ユニーク識別子格納ファイルに記録する形式にフォーマットする.
    /// </summary>
    /// <returns>
    /// フォーマットされたユニーク識別子
    /// </returns>
    /// <param name='password'>
    /// ユニーク識別子の保存に使用するパスワード
    /// </param>
    /// <param name='uuid'>
    /// ユニーク識別子
    /// </param>
    private string FormatUuid(string password, string uuid) {
        // Plaintext layout is "version\tpassword\tuuid", e.g. "1\t<deviceId>\t<guid>". Keeping the
        // password inside lets the reader confirm the right key decrypted the file.
        return string.Join("\t", new string[] { ((int)UuidFileFormatVersions.Current).ToString(), password, uuid });
    }

    /// <summary>
    /// ユニーク識別子格納ファイルに記録された形式から、ユニーク識別子を取得する.
    /// </summary>
    /// <returns>
    /// ユニーク識別子
    /// </returns>
    /// <param name='password'>
    /// ユニーク識別子の保存に使用するパスワード.
    /// </param>
    /// <param name='formattedUuid'>
    /// フォーマットされたユニーク識別子
    /// </param>
    private string UnformatUuid(string password, string formattedUuid) {
        // 0x09 is the tab used by FormatUuid. A tab inside the device id would shift the fields
        // and fail the Length == 3 check.
        string[] fields = formattedUuid.Split((char)0x09);
        int versionNumber;
        if (fields.Length >= 2 && int.TryParse(fields[0], out versionNumber)) {
            // Any integer casts into the enum. Values other than Version1 fall to the default
            // branch and yield null.
            var formatVersion = (UuidFileFormatVersions)versionNumber;
            switch (formatVersion) {
            case UuidFileFormatVersions.Version1:
                if (fields.Length == 3) {
                    if (fields[1] == password) {
                        return fields[2];
                    }
                }
                break;
            default:
                // 不明なフォーマットバージョンは未サポート
                break;
            }
        }
        return null;
    }

    /// <summary>
    /// Uniqueの識別子をファイルに保存する
    /// </summary>
    /// <returns>
    /// true : 保存成功 / false : 保存失敗
    /// </returns>
    private bool SaveUuid(string uuid) {
        // ファイルパスを作成
        string filePath = this.UuidFilePath;
        // The external copy is only attempted when storage is writable. Otherwise only the
        // internal file is written.
        string  externalFilePath = this.IsExternalStorageWritable ? this.ExternalUuidFilePath : null;

        //ディレクトリを作成
        Directory.CreateDirectory(Path.GetDirectoryName(filePath));
        if(externalFilePath != null){
            Directory.CreateDirectory(Path.GetDirectoryName(externalFilePath)); 
        }

        bool ret = false;
        try {
            string password = this.DeviceId;
            // FileMode.Create truncates an existing file, so a new uuid replaces the old one.
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write)) {
                using (MemoryStream srcStream = new MemoryStream(Encoding.UTF8.GetBytes(this.FormatUuid(password, uuid)))) {
                    AesEncryptor.Encrypt(srcStream, 
                                         password, fileStream, AesEncryptor.KeySizes.Key128, CipherMode.CBC, PaddingMode.PKCS7);
                    // Success is set before the external copy, so a failed copy still returns true
                    // with only the internal file saved.
                    ret = true;
                    if (externalFilePath != null) {
                        // リフレッシュでユニークが消えないように、リムーバブルストレージに複製を残しておく
                        File.Copy(filePath, externalFilePath, true);
                    }
                }
            }
        } catch (Exception) {
            //失敗
        }
        return ret;
    }

    /// <summary>
    /// ユニーク識別子格納ファイルを読み込んで、ユニーク識別子を取得する.
    /// </summary>
    /// <returns>
    /// true : 処理成功 / false : 処理失敗
    /// </returns>
    /// <param name='uuid'>
    /// ユニーク識別子を格納する文字列
    /// </param>
    private bool LoadUuid(out string uuid) {
        uuid = null;
        string uuidFilePath = this.UuidFilePath;
        string externalUuidFilePath = this.ExternalUuidFilePath;
        
        try {
            // A missing internal file is restored from the external copy, and an existing one is
            // copied out to external storage. Both copies stay in step, so the uuid survives when
            // the app's internal data is cleared.
            var filePath = uuidFilePath;
            if (!File.Exists(filePath)) {
                var externalPath = externalUuidFilePath; 
                if (externalPath == null || !File.Exists(externalPath)) {
                    // uid未登録
                    return true;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(filePath)); 
                // Copy does not overwrite here, because the internal file was just checked to be
                // absent.
                File.Copy(externalPath, filePath);
            } else {
                if (externalUuidFilePath != null && this.IsExternalStorageWritable) {
                    Directory.CreateDirectory(Path.GetDirectoryName(externalUuidFilePath));
                    File.Copy(filePath, externalUuidFilePath, true);
                }
            }
        } catch (Exception) {
        }
        

        try {
            using (MemoryStream dstStream = new MemoryStream()) {
                using (FileStream fileStream = new FileStream(uuidFilePath, FileMode.Open, FileAccess.Read)) {
                    string password = this.DeviceId;
                    AesEncryptor.Decrypt(fileStream, password, dstStream,
                                         AesEncryptor.KeySizes.Key128, CipherMode.CBC, PaddingMode.PKCS7);
                    uuid = this.UnformatUuid(password, Encoding.UTF8.GetString(dstStream.ToArray()));
                    // An empty or null result means decryption gave an unrecognised format or a
                    // password mismatch, and that counts as failure. Only the early return above
                    // reports "not registered" as success.
                    return !string.IsNullOrEmpty(uuid);
                }
            }
        } catch (Exception) {
        }
        return false;
    }

    /// <summary>
    /// ユニーク識別子格納ファイルを削除する
    /// </summary>
    /// <returns>
    /// true : 削除成功/false : 削除失敗
    /// </returns>
    private bool DeleteUuidFile() {
        bool ret = true;
        // ExternalUuidFilePath is null when storage is unreadable. FileInfo then throws, and the
        // result is false even if the internal file was deleted.
        string[] paths = { this.UuidFilePath, this.ExternalUuidFilePath };
        foreach(var filePath in paths) {
            try {
                // Deleting a file that does not exist does not throw, so an already-absent file
                // counts as success.
                var fileInfo = new FileInfo(filePath);
                fileInfo.Delete();
            } catch (Exception) {
                ret = false;
            }
        }
        return ret;        
    }

    /// <summary>
    /// Android 端末 ID を取得する.
    /// AndroidManifest.xml に「android.permission.READ_PHONE_STATE」権限が必要.
    /// </summary>
    /// <returns>
    /// Android 端末 ID
    /// </returns>
    private string GetDeviceId() {
        string deviceId = null;

        if (this.plugin != null && this.activity != null) {
            deviceId = this.plugin.CallStatic<string>("getDeviceId", this.activity);
        }

        // Falls back to the user-visible device name when the plugin is missing or returns empty.
        // That changes the encryption password for stored uuids.
        return !string.IsNullOrEmpty(deviceId) ? deviceId : SystemInfo.deviceName;
    }
    /// <summary>
    /// レジストレーションIDを取得する
    /// </summary>
    /// <returns>
    /// レジストレーションID
    /// </returns>
    private string GetRegistrationId() {
        if (this.plugin != null && this.activity != null) {
            return this.plugin.CallStatic<string>("getGcmRegistrationId", this.activity);
        }
        return null;
    }
    #endregion
}

} // namespace com.dorbetor.Unity.Utility
