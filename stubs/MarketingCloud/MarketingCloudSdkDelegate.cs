// Stands in for MarketingCloudSdkDelegate, the app-side WhenReadyListener that MainActivity passes to
// MarketingCloudSdk.RequestSdk and that no file of the first commit declares (MainActivity names it unqualified).
using System;
using Com.Salesforce.Marketingcloud;

/// <summary>Runs OnReady with the SDK once it is ready.</summary>
public class MarketingCloudSdkDelegate : Java.Lang.Object, MarketingCloudSdk.IWhenReadyListener
{
    public Action<MarketingCloudSdk> OnReady { get; set; }

    public void Ready(MarketingCloudSdk sdk) => OnReady?.Invoke(sdk);
}
