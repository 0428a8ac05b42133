using UnityEngine;

/// <summary>
/// The native platform binding (store, clipboard, permissions) as the game calls it through
/// Binding.Instance. BindingAndroid passes the calls on to the Java plugin; this base class is the
/// binding of a platform with no native plugin: the permissions the game needs count as granted,
/// the clipboard is kept in memory, and the store refuses every purchase (it answers the purchase
/// object with OnPurchaseFinishedFailed), unless paidReceipt has been set, when it answers a bought
/// product with that receipt.
/// </summary>
public class BindingPlugin
{
    /// <summary>
    /// Name of the game object that receives the store's answers, given by CreateInAppPurchase.
    /// </summary>
    protected string purchaseDelegator;

    /// <summary>
    /// Receipt the store answers a purchase with; null (the default) means no purchase is paid.
    /// </summary>
    public string paidReceipt;

    /// <summary>
    /// Text last copied to the clipboard.
    /// </summary>
    public string clipboardText = string.Empty;

    public virtual void Initialize()
    {
    }

    public virtual void StartTitle()
    {
    }

    public virtual void CreateInAppPurchase(string delegator)
    {
        this.purchaseDelegator = delegator;
    }

    public virtual void ClearProductsIdentifier()
    {
    }

    public virtual void AddProductsIdentifier(string productsId)
    {
    }

    public virtual void RequestProductsInfo()
    {
    }

    public virtual string GetProductInfoPrice(string productsId)
    {
        return string.Empty;
    }

    public virtual string GetProductInfoTitle(string productsId)
    {
        return string.Empty;
    }

    public virtual void BuyProduct(string productId)
    {
        if (string.IsNullOrEmpty(this.paidReceipt))
        {
            this.AnswerPurchase("OnPurchaseFinishedFailed", string.Empty);
            return;
        }
        this.AnswerPurchase("OnPurchaseFinishedSuccessBefore", this.paidReceipt);
        this.AnswerPurchase("OnPurchaseFinishedSuccess", this.paidReceipt);
    }

    public virtual bool CanMakePayments()
    {
        return true;
    }

    public virtual string GetPurchasedTransaction()
    {
        return string.Empty;
    }

    public virtual string GetProductIdentifier(string transactionId)
    {
        return string.Empty;
    }

    public virtual string GetTransactionReceipt(string transactionId)
    {
        return string.Empty;
    }

    public virtual void FinishTransaction(string transactionId)
    {
    }

    public virtual void ResetPaymentQueueDelegate()
    {
    }

    /// <summary>
    /// Nothing bought is left unfinished on this platform, so a retried purchase fails too.
    /// </summary>
    public virtual void CheckQueryInventory()
    {
        this.AnswerPurchase("OnPurchaseFinishedFailed", string.Empty);
    }

    public virtual void CopyClipboard(string str)
    {
        this.clipboardText = str ?? string.Empty;
    }

    /// <summary>
    /// The native plugin answers with no reply the caller waits for; nothing is sent.
    /// </summary>
    public virtual void GetClipboard()
    {
    }

    public virtual bool CheckAndRequestRequiredPermissions()
    {
        return true;
    }

    /// <summary>
    /// Sends the store's answer to the purchase object, as the native plugin does by name.
    /// </summary>
    protected void AnswerPurchase(string method, string receipt)
    {
        if (string.IsNullOrEmpty(this.purchaseDelegator))
        {
            return;
        }
        GameObject receiver = GameObject.Find(this.purchaseDelegator);
        if (receiver != null)
        {
            receiver.SendMessage(method, receipt);
        }
    }
}
