// Stands in for the Salesforce Marketing Cloud SDK's entry (com.salesforce.marketingcloud.MarketingCloudSdk and its
// InitializationStatus), which the first commit's binding (005) lacks. Plain: the SDK is ready at once, its inbox is
// PushInbox, region messaging only keeps its switches, and no device registration happens.
using System;
using System.Collections.Generic;
using Android.Runtime;
using Com.Salesforce.Marketingcloud.Messages;
using Com.Salesforce.Marketingcloud.Messages.Inbox;
using Com.Salesforce.Marketingcloud.Registration;

namespace Com.Salesforce.Marketingcloud
{
    /// <summary>The SDK instance handed to RequestSdk callers.</summary>
    public sealed class MarketingCloudSdk : Java.Lang.Object
    {
        MarketingCloudSdk() { }

        /// <summary>The one SDK instance.</summary>
        public static MarketingCloudSdk Instance { get; } = new MarketingCloudSdk();

        /// <summary>Hands the SDK to the listener; here the SDK is always ready, so at once.</summary>
        public static void RequestSdk(IWhenReadyListener listener) => listener?.Ready(Instance);

        public IInboxMessageManager InboxMessageManager { get; } = new SELLEZO.Stubs.MarketingCloud.PushInboxMessageManager();

        public IRegionMessageManager RegionMessageManager { get; } = new RegionMessageManagerStandIn();

        public IRegistrationManager RegistrationManager { get; } = new RegistrationManagerStandIn();

        public InitializationStatus InitializationStatus { get; } = new InitializationStatus();

        /// <summary>Called once the SDK is ready (MarketingCloudSdk.WhenReadyListener).</summary>
        public interface IWhenReadyListener : IJavaObject
        {
            void Ready(MarketingCloudSdk sdk);
        }

        /// <summary>Region messaging: keeps its switches and listeners; no geofence or beacon is ever entered here.</summary>
        sealed class RegionMessageManagerStandIn : Java.Lang.Object, IRegionMessageManager
        {
            readonly HashSet<object> listeners = new HashSet<object>();

            public bool IsGeofenceMessagingEnabled { get; private set; }
            public bool IsProximityMessagingEnabled { get; private set; }

            public bool EnableGeofenceMessaging() => IsGeofenceMessagingEnabled = true;
            public bool EnableProximityMessaging() => IsProximityMessagingEnabled = true;
            public void DisableGeofenceMessaging() => IsGeofenceMessagingEnabled = false;
            public void DisableProximityMessaging() => IsProximityMessagingEnabled = false;

            public void RegisterGeofenceMessageResponseListener(IRegionMessageManagerGeofenceMessageResponseListener p0) => listeners.Add(p0);
            public void RegisterProximityMessageResponseListener(IRegionMessageManagerProximityMessageResponseListener p0) => listeners.Add(p0);
            public void RegisterRegionTransitionEventListener(IRegionMessageManagerRegionTransitionEventListener p0) => listeners.Add(p0);
            public void UnregisterGeofenceMessageResponseListener(IRegionMessageManagerGeofenceMessageResponseListener p0) => listeners.Remove(p0);
            public void UnregisterProximityMessageResponseListener(IRegionMessageManagerProximityMessageResponseListener p0) => listeners.Remove(p0);
            public void UnregisterRegionTransitionEventListener(IRegionMessageManagerRegionTransitionEventListener p0) => listeners.Remove(p0);
        }

        /// <summary>The device registration: nothing registers the device here, so its values stay unset.</summary>
        sealed class RegistrationManagerStandIn : Java.Lang.Object, IRegistrationManager
        {
            public IDictionary<string, string> Attributes { get; } = new Dictionary<string, string>();
            public string ContactKey => null;
            public string DeviceId => null;
            public string SignedString => null;
            public string SystemToken => null;
            public ICollection<string> Tags { get; } = new List<string>();

            /// <summary>The app never edits its registration; the stand-in has no editor.</summary>
            public IRegistrationManagerEditor Edit() => throw new NotSupportedException("The Marketing Cloud stand-in has no registration editor.");

            public void RegisterForRegistrationEvents(IRegistrationManagerRegistrationEventListener p0) { }
            public void UnregisterForRegistrationEvents(IRegistrationManagerRegistrationEventListener p0) { }
        }
    }

    /// <summary>How the SDK's start went: here Play services are as the host reports them and locations work.</summary>
    public sealed class InitializationStatus : Java.Lang.Object
    {
        readonly int playServicesStatus =
            Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Android.App.Application.Context);

        public bool LocationsError() => false;

        public int PlayServicesStatus() => playServicesStatus;

        public string PlayServicesMessage() => Android.Gms.Common.GoogleApiAvailability.Instance.GetErrorString(playServicesStatus);
    }
}
