using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Message holds the load failure text for OnAdFailedToLoad handlers.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }

        // Creates a new instance of the AdFailedToLoadEventArgs.
        public AdFailedToLoadEventArgs()
        {
        }
    }
}
