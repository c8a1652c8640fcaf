using System;

namespace GoogleMobileAds.Api {
    /// <summary>
    /// Event data passed to handlers when an ad fails to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs {
        /// Message specifying the reason for the error.
        public String Message { get; set; }
    }
}
