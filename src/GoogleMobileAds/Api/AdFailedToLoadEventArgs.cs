using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    ///   Event data for OnAdFailedToLoad event.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// The constructor sets nothing, so Message is null until assigned.
        /// </summary>
        public AdFailedToLoadEventArgs()
        {
        }
        /// <summary>
        ///   Gets the message describing why ad failed to load.
        /// </summary>
        public string Message { get; set; }
    }
}
