/*
 * Event data for a failed ad load, carrying a settable text message.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs()
        {
        }

        public string Message
        {
            get;
            set;
        }
    }
}
