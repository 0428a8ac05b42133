/*
 * Holds the account identity for the app: a unique key from the platform utility, a campaign code
 * read once at construction, the account type, and a customer code kept in PrefsManager. The
 * constructor fetches the key, or generates one if none is returned, unless the type is None.
 * CustomerCode decrypts the stored value on first read and encrypts it on write, both with the
 * current Key. The Key is the AES password and is also embedded in the plain text, so a value
 * stored under another Key reads back as null. With an empty Key, only codes matching the 4-4-4
 * digit pattern are stored and read, as plain text.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Linq;
using com.dorbetor.Service;
using com.dorbetor.Security.Cryptography;
using com.dorbetor.Unity.Utility;

namespace Zentenix
{
    /// <summary>
    /// アカウント情報を管理するクラスです。
    /// </summary>
    public class AccountInfo
    {
        /// <summary>
        /// 顧客コードのパターンです。
        /// </summary>
        private const string CustomerCodePattern = @"^[0-9]{4}-[0-9]{4}-[0-9]{4}$";

        /// <summary>
        /// 顧客コードのフォーマットバージョンの列挙型です。
        /// </summary>
        private enum CustomerCodeFormatVersions : int
        {
            /// <summary>
            /// バージョン1
            /// </summary>
            Version1 = 1,
            /// <summary>
            /// 現在のバージョン
            /// </summary>
            Current = Version1
        }

        /// <summary>
        /// 顧客コードです。
        /// </summary>
        private string _customerCode;

        /// <summary>
        /// プラットフォーム共通の処理を提供するオブジェクトです。
        /// </summary>
        private ICommonPlatformUtility platformUtility;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="platformUtility">プラットフォーム共通の処理を提供するオブジェクト</param>
        public AccountInfo(ICommonPlatformUtility platformUtility)
        {
            this.platformUtility = platformUtility;

            Key = string.Empty;
            // The campaign code is deleted from its store right after being read, so this instance
            // consumes it and the next reader does not find it there.
            Code = CampaignCodeHelper.GetCampaignCode();

            CampaignCodeHelper.DeleteCampaignCode();

            KeyGenerated = false;

            // Type is taken from AppInfo once here; assigning Type later does not fetch a key,
            // although GenerateKey checks the current value.
            Type = AppInfo.AccountType;

            switch (Type)
            {
            case AccountTypes.None:
                // With AccountTypes.None, Key stays empty and KeyGenerated false, so customer
                // codes take the plain-text path in EncryptCustomerCode and DecryptCustomerCode.
                CCLog.Trace("Creating account as AccountTypes.None");
                break;

            default:
                {
                    string key;
                    var generated = this.GetKey(out key);
                    // The exception escapes the constructor, so no instance is produced;
                    // InitializeAcountInfo in ApplicationCore catches and logs it.
                    if (string.IsNullOrEmpty(key)) { throw new SystemException("Get or generate key failed."); }
                    Key = key;
                    // True only when GetKey had to create a new identifier because
                    // GetUniqueIdentifier returned a null or empty one.
                    KeyGenerated = generated;
                }
                break;
            }

            // Set last, so it is reached only when every step above finished without throwing.
            Initialized = true;
        }

        /// <summary>
        /// アカウント情報が初期化されたかどうかを参照または設定します。
        /// </summary>
        public bool Initialized
        {
            get;
            private set;
        }

        /// <summary>
        /// 種別名を参照または設定します。
        /// </summary>
        public AccountTypes Type
        {
            get;
            set;
        }

        /// <summary>
        /// ユニークキーを参照します。
        /// </summary>
        public string Key
        {
            get;
            private set;
        }

        /// <summary>
        /// キャンペーンコードを参照または設定します。
        /// </summary>
        public string Code
        {
            get;
            set;
        }

        /// <summary>
        /// キーを生成したかどうかを参照します。
        /// </summary>
        public bool KeyGenerated
        {
            get;
            private set;
        }

        /// <summary>
        /// 顧客コードを参照します。
        /// </summary>
        public string CustomerCode
        {
            get
            {
                // The assert flags any use of the customer code from a server build.
                CCLog.Assert(!PredefinedNetworkParameter.IsServerBuild());

                // The decrypted value is cached after the first read. If PrefsManager is not
                // found, or decryption yields null, the field stays null and the next read tries
                // again.
                if (_customerCode == null)
                {
                    var pm = MonoBehaviourSingleton<PrefsManager>.Instance;
                    if (pm != null)
                    {
                        _customerCode = this.DecryptCustomerCode(pm.CustomerCode);
                    }
                }
                return _customerCode;
            }
            set
            {
                CCLog.Assert(!PredefinedNetworkParameter.IsServerBuild());

                // Assigning the same value does nothing, so nothing is re-encrypted and
                // KeyGenerated is not reset.
                if (value != _customerCode)
                {
                    var pm = MonoBehaviourSingleton<PrefsManager>.Instance;
                    if (pm != null)
                    {
                        // The value is encrypted with the current Key before it is persisted; a
                        // null or empty value is stored as null. KeyGenerated is cleared only on
                        // this path, when PrefsManager was available.
                        pm.CustomerCode = this.EncryptCustomerCode(value);
                        KeyGenerated = false;
                    }
                    // The cache is updated even when PrefsManager is missing, so reads in this
                    // session return the new value although nothing was persisted.
                    _customerCode = value;
                }
            }
        }

        /// <summary>
        /// キーを生成します。
        /// </summary>
        /// <returns>キーを生成できたかどうか</returns>
        public bool GenerateKey()
        {
            switch (Type)
            {
            case AccountTypes.None:
                return false;

            default:
                // The customer code already stored in PrefsManager is not re-encrypted here;
                // DecryptCustomerCode only returns it while Key equals the key it was encrypted
                // with.
                Key = platformUtility.GenerateUniqueIdentifier();
                KeyGenerated = true;
                return true;
            }
        }

        /// <summary>
        /// キーを取得します。
        /// </summary>
        /// <param name="key">取得したキー</param>
        /// <returns>キーを生成したかどうか</returns>
        private bool GetKey(out string key)
        {
            // A failed lookup is logged as fatal, but execution continues; only whether the key is
            // null or empty decides if a new one is generated.
            if (!this.platformUtility.GetUniqueIdentifier(out key))
            {
                CCLog.Fatal("Failed to get unique identifier.");
            }

            if (string.IsNullOrEmpty(key))
            {
                key = platformUtility.GenerateUniqueIdentifier();
                // Returning true tells the constructor the key was newly generated rather than
                // returned by GetUniqueIdentifier.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 顧客コードをフォーマットした文字列に変換します。
        /// </summary>
        /// <param name="password">パスワード</param>
        /// <param name="customerCode">顧客コード</param>
        /// <returns>フォーマットした文字列</returns>
        private string FormatCustomerCode(string password, string customerCode)
        {
            // The result is three tab-separated fields: version, password and code. For Current =
            // 1, password "k" and code "1234-5678-9012" it is 1<TAB>k<TAB>1234-5678-9012. A tab
            // inside the password or the code adds fields, and UnformatCustomerCode then rejects
            // the text.
            var items = new string[]{
                ((int)CustomerCodeFormatVersions.Current).ToString(),
                password,
                customerCode
            };

            return string.Join("\t", items);
        }

        /// <summary>
        /// フォーマットした顧客コードを標準の顧客コードに戻します。
        /// </summary>
        /// <param name="password">パスワード</param>
        /// <param name="formattedCustomerCode">フォーマットした顧客コード</param>
        /// <returns>標準の顧客コード</returns>
        private string UnformatCustomerCode(string password, string formattedCustomerCode)
        {
            var items = formattedCustomerCode.Split(new char[]{'\t'});

            int version;
            // Text with fewer than two fields, or with a first field that is not a number, is
            // rejected and yields null.
            if (items.Length >= 2 && int.TryParse(items[0], out version))
            {
                var ver = (CustomerCodeFormatVersions)version;
                switch (ver)
                {
                case CustomerCodeFormatVersions.Version1:
                    // Version 1 needs exactly three fields, and the embedded password must equal
                    // the current Key. This rejects text decrypted under a different key. Example:
                    // 1<TAB>k<TAB>1234-5678-9012 with password "k" returns "1234-5678-9012"; with
                    // any other password it returns null.
                    if (items.Length == 3 && items[1] == password)
                    {
                        return items[2];
                    }
                    break;

                // Unknown version numbers fall through to null.
                default:
                    break;
                }
            }
            else
            {
                //バージョンがないのは認識できないフォーマット
            }

            return null;
        }

        /// <summary>
        /// 顧客コードを暗号化します。
        /// </summary>
        /// <param name="customerCode">顧客コード</param>
        /// <returns>暗号化した顧客コード</returns>
        private string EncryptCustomerCode(string customerCode)
        {
            var password = Key;
            // Null or empty input gives null, which the setter stores as the persisted value.
            if (string.IsNullOrEmpty(customerCode))
            {
                return null;
            }
            else if (string.IsNullOrEmpty(password))
            {
                // Without a Key there is no encryption: the code is kept as plain text only if it
                // matches CustomerCodePattern; otherwise null is returned and stored.
                if (Regex.IsMatch(customerCode, CustomerCodePattern))
                {
                    return customerCode;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                try
                {
                    using (var result = new MemoryStream())
                    {
                        var text = this.FormatCustomerCode(password, customerCode);
                        using (var source = new MemoryStream(Encoding.UTF8.GetBytes(text)))
                        {
                            // The formatted text is AES-encrypted with the Key as password and
                            // returned as Base64, the form DecryptCustomerCode expects.
                            AesEncryptor.Encrypt(source, password, result);
                            return Convert.ToBase64String(result.ToArray());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is logged and becomes a null result rather than an exception.
                    CCLog.Error(ex.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// 暗号化した顧客コードを復号します。
        /// </summary>
        /// <param name="encryptedCustomerCode">暗号化した顧客コード</param>
        /// <returns>顧客コード</returns>
        private string DecryptCustomerCode(string encryptedCustomerCode)
        {
            var password = Key;
            if (string.IsNullOrEmpty(encryptedCustomerCode))
            {
                return null;
            }
            else if (string.IsNullOrEmpty(password))
            {
                // This mirrors the encryption path. With no Key, stored text is accepted only if
                // it already looks like a customer code. Base64 ciphertext written while a Key
                // existed never contains a hyphen, so it is rejected here.
                if (Regex.IsMatch(encryptedCustomerCode, CustomerCodePattern))
                {
                    return encryptedCustomerCode;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                try
                {
                    using (var result = new MemoryStream())
                    {
                        // Invalid Base64 or a decryption error is caught below and yields null;
                        // text that decrypts but fails UnformatCustomerCode's checks also yields
                        // null.
                        var data = Convert.FromBase64String(encryptedCustomerCode);
                        using (var source = new MemoryStream(data))
                        {
                            AesEncryptor.Decrypt(source, password, result);
                            var text = Encoding.UTF8.GetString(result.ToArray());
                            return this.UnformatCustomerCode(password, text);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CCLog.Error(ex.ToString());
                }
            }
            return null;
        }
    }
}
