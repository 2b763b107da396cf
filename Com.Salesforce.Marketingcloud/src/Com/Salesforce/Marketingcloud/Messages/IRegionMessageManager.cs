using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Com.Salesforce.Marketingcloud.Messages
{
	/// <summary>
	/// An interface to define behaviour to interact with Region messages
	/// </summary>
    [Register("com/salesforce/marketingcloud/messages/RegionMessageManager", "", "Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerInvoker")]
    public interface IRegionMessageManager : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// Returns whether geofence messaging is enabled or not.
        /// </summary>
        bool IsGeofenceMessagingEnabled {
            // Register attributes here sit on the getter, not the property, because the Java
            // method isGeofenceMessagingEnabled maps to the accessor; moving it to the property
            // would leave the getter unbound.
            [Register("isGeofenceMessagingEnabled", "()Z", "GetIsGeofenceMessagingEnabledHandler:Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
            get;
        }


        /// <summary>
        /// Returns whether proximity messaging is enabled or not.
        /// </summary>
        bool IsProximityMessagingEnabled {
            // The JNI signature "()Z" must match the Java return type exactly; a mismatch is only
            // detected when the method is resolved at run time, not at build time.
            [Register("isProximityMessagingEnabled", "()Z", "GetIsProximityMessagingEnabledHandler:Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
            get;
        }


        /// <summary>
        /// Disable geofence messaging (including Region MIA).
        /// Deregisters the application with Google Play Services and unregisters our internal geofence listener.
        /// 
        /// This will have cascadingly negative effects on a lot of things including:
        /// In-app messages (Location and Automation)
        /// Location tracked on subsequent app opens (until {@link #EnableGeofenceMessaging() is called again})
        /// Geofence messages and the Geofence Message Listener will be disabled until {@link #EnableGeofenceMessaging()}
        /// Region geofence and region transition events will no longer fire (no events, no analytics)
        /// </summary>
        [Register("disableGeofenceMessaging", "()V", "GetDisableGeofenceMessagingHandler:Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
        void DisableGeofenceMessaging();


        /// <summary>
        /// Disable proximity messaging (including Region MIA).
        /// 
        /// This will have cascadingly negative effects on a lot of things including:
        /// In-app messages (Location and Automation)
        /// Location tracked on subsequent app opens (until {@link #enableProximityMessaging()} is called.
        /// Proximity beacon messages and the Proximity Message Listener will be disabled until {@link #enableProximityMessaging()}
        /// Region beaconNearby and beaconRInge events will no longer fire (no events, no analytics)
        /// </summary>
        [Register("disableProximityMessaging", "()V", "GetDisableProximityMessagingHandler:Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
        void DisableProximityMessaging();


        /// <summary>
        /// Enable geofence messaging (including Region MIA).
        /// Registers the application with Google Play Services and registers our internal geofence listener.
        /// </summary>
        [Register("enableGeofenceMessaging", "()Z", "GetEnableGeofenceMessagingHandler:Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
        bool EnableGeofenceMessaging();


        /// <summary>
        /// Enable proximity messaging (including Region MIA).
        /// </summary>
        [Register("enableProximityMessaging", "()Z", "GetEnableProximityMessagingHandler:Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
        bool EnableProximityMessaging();


        /// <summary>
        /// Registers a listener for geofences. 
        /// 
        /// Only one listener can be set at a time.  
        /// 
        /// Calls to this method will override the current listener.Passing in null has the same effect as calling {@link #unregisterRegionMessageResponseListener()}
        /// </summary>
        [Register("registerGeofenceMessageResponseListener", "(Lcom/salesforce/marketingcloud/messages/RegionMessageManager$GeofenceMessageResponseListener;)V", "GetRegisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_Handler:Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
        void RegisterGeofenceMessageResponseListener(IRegionMessageManagerGeofenceMessageResponseListener p0);


        /// <summary>
        /// Registers a listener for proximities. 
        /// 
        /// Only one listener can be set at a time.  
        /// 
        /// Calls to this method will override the current listener.Passing in null has the same effect as calling {@link #unregisterRegionMessageResponseListener()}
        /// </summary>
        [Register("registerProximityMessageResponseListener", "(Lcom/salesforce/marketingcloud/messages/RegionMessageManager$ProximityMessageResponseListener;)V", "GetRegisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_Handler:Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
        void RegisterProximityMessageResponseListener(IRegionMessageManagerProximityMessageResponseListener p0);


        /// <summary>
        /// Registers a listener for region transition events. 
        /// 
        /// Only one listener can be set at a time.  
        /// 
        /// Calls to this method will override the current listener.Passing in null has the same effect as calling {@link #unregisterRegionMessageResponseListener()}
        /// </summary>
        [Register("registerRegionTransitionEventListener", "(Lcom/salesforce/marketingcloud/messages/RegionMessageManager$RegionTransitionEventListener;)V", "GetRegisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_Handler:Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
        void RegisterRegionTransitionEventListener(IRegionMessageManagerRegionTransitionEventListener p0);

        /// <summary>
        /// Unregisters a listener for geofences.
        /// 
        /// This will only remove the existing listener if it is the same instance.
        /// </summary>
        [Register("unregisterGeofenceMessageResponseListener", "(Lcom/salesforce/marketingcloud/messages/RegionMessageManager$GeofenceMessageResponseListener;)V", "GetUnregisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_Handler:Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
        void UnregisterGeofenceMessageResponseListener(IRegionMessageManagerGeofenceMessageResponseListener p0);


        /// <summary>
        /// Unregisters a listener for proximities.
        /// 
        /// This will only remove the existing listener if it is the same instance.
        /// </summary>
        [Register("unregisterProximityMessageResponseListener", "(Lcom/salesforce/marketingcloud/messages/RegionMessageManager$ProximityMessageResponseListener;)V", "GetUnregisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_Handler:Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
        void UnregisterProximityMessageResponseListener(IRegionMessageManagerProximityMessageResponseListener p0);


        /// <summary>
        /// Unregisters a listener for region transition events.
        /// 
        /// This will only remove the existing listener if it is the same instance.
        /// </summary>
        [Register("unregisterRegionTransitionEventListener", "(Lcom/salesforce/marketingcloud/messages/RegionMessageManager$RegionTransitionEventListener;)V", "GetUnregisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_Handler:Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
        void UnregisterRegionTransitionEventListener(IRegionMessageManagerRegionTransitionEventListener p0);
	}

	/// <summary>
	/// Listener for incoming geofence messages.
	/// </summary>
    [Register("com/salesforce/marketingcloud/messages/RegionMessageManager$GeofenceMessageResponseListener", "", "Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerGeofenceMessageResponseListenerInvoker")]
    public interface IRegionMessageManagerGeofenceMessageResponseListener : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// Called when a geofence event occurs that has a matching message delivered from MobilePush
		/// This includes both dwell and single-transition.
		/// </summary>
		[Register("onGeofenceMessageResponse", "(Lcom/salesforce/marketingcloud/messages/geofence/GeofenceMessageResponse;)V", "GetOnGeofenceMessageResponse_Lcom_salesforce_marketingcloud_messages_geofence_GeofenceMessageResponse_Handler:Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerGeofenceMessageResponseListenerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void OnGeofenceMessageResponse(global::Com.Salesforce.Marketingcloud.Messages.Geofence.GeofenceMessageResponse p0);
	}

	/// <summary>
	/// Listener for incoming proximity messages.
	/// </summary>
    [Register("com/salesforce/marketingcloud/messages/RegionMessageManager$ProximityMessageResponseListener", "", "Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerProximityMessageResponseListenerInvoker")]
    public interface IRegionMessageManagerProximityMessageResponseListener : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// Called when a beacon event occurs that has a matching message delivered from MobilePush.
		/// This includes both BeaconNearby and BeaconInRange transitions.
		/// </summary>
		[Register("onProximityMessageResponse", "(Lcom/salesforce/marketingcloud/messages/proximity/ProximityMessageResponse;)V", "GetOnProximityMessageResponse_Lcom_salesforce_marketingcloud_messages_proximity_ProximityMessageResponse_Handler:Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerProximityMessageResponseListenerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void OnProximityMessageResponse(global::Com.Salesforce.Marketingcloud.Messages.Proximity.ProximityMessageResponse p0);
	}

	/// <summary>
	/// Listener for incoming region transition events.
	/// </summary>
    [Register("com/salesforce/marketingcloud/messages/RegionMessageManager$RegionTransitionEventListener", "", "Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerRegionTransitionEventListenerInvoker")]
    public interface IRegionMessageManagerRegionTransitionEventListener : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// Called when an event occurs.
		/// </summary>
		[Register("onTransitionEvent", "(ILcom/salesforce/marketingcloud/messages/Region;)V", "GetOnTransitionEvent_ILcom_salesforce_marketingcloud_messages_Region_Handler:Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerRegionTransitionEventListenerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void OnTransitionEvent(int p0, global::Com.Salesforce.Marketingcloud.Messages.Region p1);
	}
}
