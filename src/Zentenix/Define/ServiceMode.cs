namespace Zentenix.Define
{
    /// <summary>
    /// サービス状態 (バージョンAPIの service_mode)。
    /// DEFAULT 以外は払い戻し期間 (SystemSetting.isRefundingTerm)、SUSPENDED はサービス停止。
    /// </summary>
    public enum ServiceMode
    {
        /// <summary>通常運営.</summary>
        DEFAULT = 0,

        /// <summary>サービス停止.</summary>
        SUSPENDED = 2,
    }
}
