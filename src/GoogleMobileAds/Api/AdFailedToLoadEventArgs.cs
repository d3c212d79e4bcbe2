/*
 * Carries the error message for a failed ad load in an event.
 */
namespace GoogleMobileAds.Api
{
    using System;
using UnityEngine;

public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
