// Stands in for the Salesforce Marketing Cloud SDK's entry (com.salesforce.marketingcloud.MarketingCloudSdk and its
// InitializationStatus), which the first commit's binding (Com.Salesforce.Marketingcloud) lacks. Plain: the SDK is ready at once, its inbox is
// PushInbox, region messaging only keeps its switches, and the device registration keeps what the app commits.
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

        /// <summary>The device registration: what the app's editor commits is kept here, in memory.</summary>
        sealed class RegistrationManagerStandIn : Java.Lang.Object, IRegistrationManager
        {
            public IDictionary<string, string> Attributes { get; } = new Dictionary<string, string>();
            public string ContactKey { get; set; }
            public string DeviceId => null;
            public string SignedString { get; set; }
            public string SystemToken => null;
            public ICollection<string> Tags { get; } = new List<string>();

            public IRegistrationManagerEditor Edit() => new EditorStandIn(this);

            public void RegisterForRegistrationEvents(IRegistrationManagerRegistrationEventListener p0) { }
            public void UnregisterForRegistrationEvents(IRegistrationManagerRegistrationEventListener p0) { }
        }

        /// <summary>Collects changes to the registration and applies them on Commit.</summary>
        sealed class EditorStandIn : Java.Lang.Object, IRegistrationManagerEditor
        {
            readonly RegistrationManagerStandIn registration;
            readonly List<Action> changes = new List<Action>();

            public EditorStandIn(RegistrationManagerStandIn registration) => this.registration = registration;

            IRegistrationManagerEditor Change(Action change)
            {
                changes.Add(change);
                return this;
            }

            public IRegistrationManagerEditor AddTag(string p0) => Change(() => registration.Tags.Add(p0));
            public IRegistrationManagerEditor AddTags(Java.Lang.IIterable p0) => this;
            public IRegistrationManagerEditor AddTags(params string[] p0) => Change(() => { foreach (var tag in p0) registration.Tags.Add(tag); });
            public IRegistrationManagerEditor ClearAttribute(string p0) => Change(() => registration.Attributes.Remove(p0));
            public IRegistrationManagerEditor ClearAttributes(Java.Lang.IIterable p0) => this;
            public IRegistrationManagerEditor ClearAttributes(params string[] p0) => Change(() => { foreach (var key in p0) registration.Attributes.Remove(key); });
            public IRegistrationManagerEditor ClearTags() => Change(() => registration.Tags.Clear());
            public IRegistrationManagerEditor RemoveTag(string p0) => Change(() => registration.Tags.Remove(p0));
            public IRegistrationManagerEditor RemoveTags(Java.Lang.IIterable p0) => this;
            public IRegistrationManagerEditor RemoveTags(params string[] p0) => Change(() => { foreach (var tag in p0) registration.Tags.Remove(tag); });
            public IRegistrationManagerEditor SetAttribute(string p0, string p1) => Change(() => registration.Attributes[p0] = p1);
            public IRegistrationManagerEditor SetContactKey(string p0) => Change(() => registration.ContactKey = p0);
            public IRegistrationManagerEditor SetSignedString(string p0) => Change(() => registration.SignedString = p0);

            public bool Commit()
            {
                changes.ForEach(change => change());
                changes.Clear();
                return true;
            }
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
