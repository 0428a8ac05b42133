/*
 * Implements the BindingPlugin calls for Android by forwarding billing, clipboard and permission
 * requests to three Java objects built once in the constructor. Each forwarding method checks its
 * Java object for null and then invokes a Java method by name, so a renamed Java method fails only
 * at run time. Members with empty bodies or an empty-string result do nothing on this platform,
 * and callers receive "" rather than null.
 */
using UnityEngine;

public class BindingAndroid : BindingPlugin
{
    /// <summary>
    /// 課金検証を行うJavaInterface
    /// </summary>
    private AndroidJavaObject billing;
    /// <summary>
    /// ClipboardのJavaInterface
    /// </summary>
    private AndroidJavaObject clipbordUtils;
    /// <summary>
    /// Permission確認
    /// </summary>
    private AndroidJavaObject permission;

    /// <summary>
    /// Creates the Java-side objects from fully qualified class names; these fields are assigned
    /// nowhere else, so the null checks below only guard what this constructor produced.
    /// </summary>
    public BindingAndroid()
    {
        this.billing = new AndroidJavaObject("com.dorbetor.unity.android.tools.billing.BillingManager");
        this.clipbordUtils = new AndroidJavaObject("com.dorbetor.unity.android.tools.util.ClipboardUtils");
        this.permission = new AndroidJavaObject("com.dorbetor.unity.android.tools.util.PermissionUtils");
        Debug.Log("BindingAndroid Initialized.");
    }

    public override void Initialize()
    {
    }

    public override void StartTitle()
    {
    }

    public override void CreateInAppPurchase(string delegator)
    {
        if (this.billing != null)
        {
            this.billing.Call("CreateInAppPurchase", delegator);
        }
    }

    public override void ClearProductsIdentifier()
    {
    }

    public override void AddProductsIdentifier(string productsId)
    {
    }

    public override void RequestProductsInfo()
    {
    }

    public override string GetProductInfoPrice(string productsId)
    {
        return string.Empty;
    }

    public override string GetProductInfoTitle(string productsId)
    {
        return string.Empty;
    }

    public override void BuyProduct(string productId)
    {
        if (this.billing != null)
        {
            // BuyProduct maps to the Java method StartPurchase, not to a method of the same name.
            this.billing.Call("StartPurchase", productId);
        }
    }

    public override bool CanMakePayments()
    {
        if (this.billing != null)
        {
            return this.billing.Call<bool>("CanMakePayments");
        }
        return false;
    }

    public override string GetPurchasedTransaction()
    {
        return string.Empty;
    }

    public override string GetProductIdentifier(string transactionId)
    {
        return string.Empty;
    }

    public override string GetTransactionReceipt(string transactionId)
    {
        return string.Empty;
    }

    public override void FinishTransaction(string transactionId)
    {
    }
    
    public override void ResetPaymentQueueDelegate()
    {
    }

    public override void CheckQueryInventory()
    {
        if (this.billing != null)
        {
            this.billing.Call("QueryInventory");
        }
    }

    public override void CopyClipboard(string str)
    {
        if (this.clipbordUtils != null)
        {
            // Clipboard method names are lower camel case, unlike the billing calls; the string
            // must match the Java method exactly.
            this.clipbordUtils.Call("copyClipboard", str);
        }
    }

    public override void GetClipboard()
    {
        if (this.clipbordUtils != null)
        {
            // Returns nothing to C#, so the clipboard text is not handed back through this call.
            this.clipbordUtils.Call("getClipboard");
        }
    }

    public override bool CheckAndRequestRequiredPermissions()
    {
        if (this.permission != null)
        {
            // Invoked as a static Java method through the instance object; with no permission
            // object the method reports true, so callers proceed as if permissions were granted.
            return this.permission.CallStatic<bool>("checkAndRequestRequiredPermissions");
        }
        return true;
    }
}
