/*
 * Bridges iOS in-app purchases. BuyProduct stores one pending callback and asks Binding to buy,
 * and Binding's replies arrive as message strings at OnDelegateHandler, which maps each one to a
 * handler that reports a result. Every handler except OnPurchasing clears the callback after
 * invoking it, so Purchasing can be reported several times before one final Purchase, Cancel or
 * Error. On success the transaction id, product id and receipt are fetched from Binding and passed
 * on. RetryBuyProduct does the same lookup directly and answers its own callback without storing
 * it.
 */
using System;
using UnityEngine;
using Zentenix.Define;
using IAP = Zentenix.Define.IAP;

// IAP iOS版
public class IAPiOSBehaviour : MonoBehaviour {

    /// <summary>
    /// Used only by BuyProduct; RetryBuyProduct never reads or sets it.
    /// </summary>
    private Action<IAP.Result, string, string, string> buyProductCallback;

    private void OnDelegateHandler(string message)
    {
        Debug.Log("OnDelegateHandler : " + message);
        // Only PaymentTransactionPurchased, PaymentTransactionCancelled and
        // PaymentTransactionPurchasing lead to other results; every other message, unknown ones
        // included, ends as Error.
        switch (message) {
            case "DidFailWithError": // 通信障害によるリクエスト失敗
                OnPurchaseFailure();
                break;
            case "ProductsRequestCompleted": // リクエスト成功
                OnPurchaseFailure();
                break;
            case "ProductsRequestInvalid": // 無効なプロダクトID
                OnPurchaseFailure();
                break;
            case "PaymentTransactionPurchasing": // 購入処理中
                OnPurchasing();
                break;
            case "PaymentTransactionPurchased": // 購入処理の完了
                OnPurchaseFinishSuccess();
                break;
            case "PaymentTransactionFailed": // 購入処理の失敗
                OnPurchaseFailure();
                break;
            case "PaymentTransactionCancelled": // 購入処理のキャンセル
                OnPurchaseCancel();
                break;
            case "PaymentTransactionRestored": // 購入済み商品に対してのリクエスト
                OnPurchaseFailure();
                break;
            default:
                Debug.LogError("unknown message : " + message + ".");
                OnPurchaseFailure();
                break;
        }
    }

    // 購入処理の初期化
    public void CreateInAppPurchase() 
    {
        Binding.Instance.CreateInAppPurchase(gameObject.name);
    }

    // 準備が完了しているかどうか
    public bool IsReady
    {
        get{ return Binding.Instance.CanMakePayments();}
    }

    // 購入処理の再開
    public void RetryBuyProduct(Action<IAP.Result, string, string, string> callback)
    {
        string transactionId = Binding.Instance.GetPurchasedTransaction();
        // A null or empty id means no purchased transaction is waiting, and that is reported as
        // None rather than Error.
        if (!string.IsNullOrEmpty(transactionId))
        {
            string productId = Binding.Instance.GetProductIdentifier(transactionId);
            string receipt = Binding.Instance.GetTransactionReceipt(transactionId);
            Debug.Log("transactionId = " + transactionId);
            Debug.Log("productId = " + productId);
            Debug.Log("receipt = " + receipt);
            if (callback != null)
            {
                callback(IAP.Result.Purchase, transactionId, productId, receipt);
            }
            Debug.Log("RetryBuyProduct success.");
        }
        else
        {
            Debug.Log("RetryBuyProduct not found transactionId.");
            if (callback != null)
            {
                callback(IAP.Result.None, string.Empty, string.Empty, string.Empty);
            }
        }
    }

    // 購入処理
    public void BuyProduct(string productId, Action<IAP.Result, string, string, string> callback)
    {
        buyProductCallback = callback;
        Binding.Instance.BuyProduct(productId);
    }

    // 購入完了
    public void BoughtProduct(string transactionId)
    {
        Binding.Instance.FinishTransaction(transactionId);
    }

    // コールバック
    // 購入処理の失敗
    private void OnPurchaseFailure()
    {
        if (buyProductCallback != null)
        {
            buyProductCallback(IAP.Result.Error, string.Empty, string.Empty, string.Empty);
            buyProductCallback = null;
        }
    }

    // 購入処理中
    private void OnPurchasing()
    {
        if (buyProductCallback != null)
        {
            // The callback is not cleared here, so a later purchased, cancelled or failure message
            // still reaches it.
            buyProductCallback(IAP.Result.Purchasing, string.Empty, string.Empty, string.Empty);
        }
    }

    // 購入のキャンセル
    private void OnPurchaseCancel()
    {
        if (buyProductCallback != null)
        {
            buyProductCallback(IAP.Result.Cancel, string.Empty, string.Empty, string.Empty);
            buyProductCallback = null;
        }
    }

    // 購入処理の完了
    private void OnPurchaseFinishSuccess()
    {
        Debug.Log("OnPurchaseFinishSuccess.");
        //  プロダクトID、レシート取得
        string transactionId = Binding.Instance.GetPurchasedTransaction();
        string productId = Binding.Instance.GetProductIdentifier(transactionId);
        string receipt = Binding.Instance.GetTransactionReceipt(transactionId);

        Debug.Log("transactionId = " + transactionId);
        Debug.Log("productId = " + productId);
        Debug.Log("receipt = " + receipt);

        //  プロダクトID、レシート（Base64エンコード済み）を渡す
        if (buyProductCallback != null)
        {
            // Unlike the Android handler, this fills in the transaction and product ids and passes
            // the receipt exactly as Binding returns it.
            buyProductCallback(IAP.Result.Purchase, transactionId, productId, receipt);
            buyProductCallback = null;
        }
    }
}
