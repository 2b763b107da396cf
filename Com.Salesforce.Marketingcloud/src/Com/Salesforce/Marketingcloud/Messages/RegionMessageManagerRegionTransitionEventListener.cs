/*
 * Exposes the two transition codes of the Java region transition listener as C# constants, 1 for
 * entered and 2 for exited, mirroring the Java fields named in the Register attributes. The Consts
 * class is marked obsolete with the error flag set, so any use of it fails to compile and points
 * to RegionMessageManagerRegionTransitionEventListener instead.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;

namespace Com.Salesforce.Marketingcloud.Messages
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.messages']/interface[@name='RegionMessageManager.RegionTransitionEventListener']"
	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/messages/RegionMessageManager$RegionTransitionEventListener", DoNotGenerateAcw=true)]
	[global::System.ObsoleteAttribute ("Use the 'RegionMessageManagerRegionTransitionEventListener' type. This type will be removed in a future release.", true)]
	public abstract class RegionMessageManagerRegionTransitionEventListenerConsts : global::Com.Salesforce.Marketingcloud.Messages.RegionMessageManagerRegionTransitionEventListener {

		/// <summary>
		/// A private constructor on an abstract class means no instance or outside subclass can be
		/// created; the type only serves as a name.
		/// </summary>
		private RegionMessageManagerRegionTransitionEventListenerConsts ()
		{
		}
	}

	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/messages/RegionMessageManager$RegionTransitionEventListener", DoNotGenerateAcw=true)]
	public abstract class RegionMessageManagerRegionTransitionEventListener : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.salesforce.marketingcloud.messages']/interface[@name='RegionMessageManager.RegionTransitionEventListener']/field[@name='TRANSITION_ENTERED']"
		[Register ("TRANSITION_ENTERED")]
		public const int TransitionEntered = (int)1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.salesforce.marketingcloud.messages']/interface[@name='RegionMessageManager.RegionTransitionEventListener']/field[@name='TRANSITION_EXITED']"
		[Register ("TRANSITION_EXITED")]
		public const int TransitionExited = (int)2;
		/// <summary>
		/// An internal constructor limits subclasses to this assembly, so outside code can only
		/// read the constants.
		/// </summary>
		internal RegionMessageManagerRegionTransitionEventListener ()
		{
		}
	}
}
