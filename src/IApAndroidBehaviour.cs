/*
 * Bridges Android in-app purchases between game code and Binding. BuyProduct or RetryBuyProduct
 * stores one pending callback, and Binding later answers through one of the public handlers below
 * that take a single string. That handler reports a result and clears the callback, so each
 * request is answered at most once. Receipts are also kept in PlayerPrefs as one '@'-joined
 * string, which GetReceipt reads back and DeleteReceipt prunes one entry at a time.
 */
using System;
using UnityEngine;
using Zentenix.Define;
using IAP = Zentenix.Define.IAP;


//Iap Android版
public class IAPAndroidBehaviour : MonoBehaviour
{
    /// <summary>
    /// Holds one pending purchase callback; a new BuyProduct or RetryBuyProduct call overwrites any
    /// earlier one that has not been answered yet.
    /// </summary>
    private Action<IAP.Result, string, string, string> buyProductCallback;


    private const string RECEIPT_PREF_KEY = "receipt";    // レシート保存用Prefキー
    private const string dummyUserIdStr = "userId";       // レシート記録用ダミーユーザーID


    public void CreateInAppPurchase()
    {
        Binding.Instance.CreateInAppPurchase(gameObject.name);
    }

    public bool IsReady
    {
        get { return Binding.Instance.CanMakePayments(); }
    }

    public void RetryBuyProduct(Action<IAP.Result, string, string, string> callback)
    {
        buyProductCallback = callback;
        // The answer to this inventory check arrives through QueryInventoryCallback, which reports
        // Purchase with empty ids and an empty receipt.
        Binding.Instance.CheckQueryInventory();
    }

    public void BuyProduct(string productId, Action<IAP.Result, string, string, string> callback)
    {
        buyProductCallback = callback;
        Binding.Instance.BuyProduct(productId);
    }

    //消費を完了させる
    public void BoughtProduct(string transactionId)
    {
        Binding.Instance.FinishTransaction(transactionId);
    }

    //Bindingからのコールバック

    public void OnPurchaseFinishedSuccessBefore(string receipt)
    {
        // Stores the receipt with the same prefix that OnPurchaseFinishedSuccess sends, so a
        // stored entry matches the string the callback receives.
        SaveReceipt( dummyUserIdStr + "," + receipt ); // Bindingから受け取ったレシートを記録しておく
    }

    public void OnPurchaseFinishedSuccess(string receipt)
    {
        if (buyProductCallback != null)
        {
            //ダミーのユーザーIDをレシートと結合して送信する
            string receiptStr = dummyUserIdStr + "," + receipt;
            buyProductCallback(IAP.Result.Purchase, string.Empty, string.Empty , receiptStr);
            // Cleared after the call so that a later handler cannot report a second result for the
            // same request.
            buyProductCallback = null;
        }
    }

    public void OnPurchaseFinishedCancel(string receipt)
    {
        if (buyProductCallback != null)
        {
            buyProductCallback(IAP.Result.Cancel, string.Empty, string.Empty, string.Empty);
            buyProductCallback = null;
        }
    }

    public void OnPurchaseFinishedFailed(string receipt)
    {
        if (buyProductCallback != null)
        {
            buyProductCallback(IAP.Result.Error, string.Empty, string.Empty, string.Empty);
            buyProductCallback = null;
        }
    }

    public void QueryInventoryCallback(string result)
    {
        if (buyProductCallback != null)
        {
            buyProductCallback(IAP.Result.Purchase, string.Empty,string.Empty, string.Empty);         
            buyProductCallback = null;
        }
    }

    //ログイン中ではない場合
    public void OnPurchaseFinishedBillingUnavailable(string receipt)
    {
        if (buyProductCallback != null)
        {
            buyProductCallback(IAP.Result.NotLogin, string.Empty, string.Empty, string.Empty);
            buyProductCallback = null;
        }
    }


    //レシートを保存する
    private void SaveReceipt(string receipt)
    {
        // Appends with '@' as the separator; for example, stored "A" plus new "B" becomes "A@B",
        // while an empty store just takes "B".
        string receiptStr = PlayerPrefs.GetString(RECEIPT_PREF_KEY, string.Empty);
        if (receiptStr == null || receiptStr.Length == 0)
        {
            PlayerPrefs.SetString(RECEIPT_PREF_KEY, receipt);
        }
        else
        {
            receiptStr += "@" + receipt;
            PlayerPrefs.SetString(RECEIPT_PREF_KEY, receiptStr);
        }
        PlayerPrefs.Save();
    }

    //保存されたレシートを取得
    public string[] GetReceipt()
    {
        string receiptStr = PlayerPrefs.GetString(RECEIPT_PREF_KEY, string.Empty);
        if (receiptStr == null || receiptStr.Length == 0)
        {
            // Returns null, not an empty array, when nothing is stored, so callers must check for
            // it.
            return null;
        }
        return receiptStr.Split('@');
    }

    //該当レシートを削除する
    public void DeleteReceipt(string receipt)
    {
        string receiptStr = PlayerPrefs.GetString(RECEIPT_PREF_KEY, string.Empty);
        if ( receiptStr == null) {
            return;
        }

        string[] strs = receiptStr.Split('@');
        string newStr = string.Empty;

        // Drops every entry equal to receipt, duplicates included, and rejoins the rest with '@';
        // for example, "A@B@A" minus "A" leaves "B".
        for (int i = 0; i < strs.Length; ++i)
        {
            if ( strs[i].Equals(receipt) ) {
                continue;
            }

            if (newStr.Length > 0)
            {
                newStr += "@";
            }
            newStr += strs[i];
        }

        if (newStr.Length > 0)
        {
            PlayerPrefs.SetString(RECEIPT_PREF_KEY, newStr);
            PlayerPrefs.Save();
        }
        else {
            // Removing the last entry deletes the key, so GetReceipt then returns null.
            PlayerPrefs.DeleteKey(RECEIPT_PREF_KEY);
            PlayerPrefs.Save();
        }
        
    }
}
