#region


#endregion

namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     The process that we will use to record our in-app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        ///     Gets the Base64-Encoded RSA public key that we will use to verify signatures.
        /// </summary>
        /// <value>The public key (or null if not supported).</value>
        string AndroidPublicKey { get; }

        /// <summary>
        ///     This operation is called with the result of a completed product purchase.
        /// </summary>
        /// <remarks>You must call FinishPurchase() when you are done handling the result.</remarks>
        /// <param name="result">
        ///     The result of a completed product purchase. This object must be passed to FinishPurchase() when
        ///     you are done handling the result.
        /// </param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        ///     This operation is called to determine if a purchase is vaild.  Under Google Play you would verify this against
        ///     the published list of SKUs.
        /// </summary>
        /// <param name="sku">The sku or product id.</param>
        /// <returns><c>true</c> if valid purchase; otherwise, <c>false</c>.</returns>
        bool IsValidPurchase(string sku);
    }
}
