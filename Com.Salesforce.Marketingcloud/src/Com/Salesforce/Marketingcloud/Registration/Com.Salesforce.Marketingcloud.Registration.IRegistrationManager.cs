/*
 * Exposes a Java registration manager to C#, with read-only getters for identifiers, attributes
 * and tags. Changes are not made here; they go through the editor that Edit returns. A
 * register/unregister pair takes the event listener declared alongside, and every call is routed
 * through IRegistrationManagerInvoker using the JNI signature in its Register attribute.
 */
using Android.Runtime;

namespace Com.Salesforce.Marketingcloud.Registration
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.registration']/interface[@name='RegistrationManager']"
	[Register ("com/salesforce/marketingcloud/registration/RegistrationManager", "", "Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerInvoker")]
	public partial interface IRegistrationManager : global::Android.Runtime.IJavaObject
	{

		/// <summary>
		/// The Java getter returns a java.util.Map, which arrives as IDictionary&lt;string,
		/// string&gt;. Use the editor's SetAttribute and ClearAttribute calls to change attributes
		/// rather than this dictionary.
		/// </summary>
		global::System.Collections.Generic.IDictionary<string, string> Attributes {
			[Register ("getAttributes", "()Ljava/util/Map;", "GetGetAttributesHandler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")] get;
		}

		/// <summary>
		/// This is a read-only string getter. The matching setter lives on the editor as
		/// SetContactKey.
		/// </summary>
		string ContactKey {
			[Register ("getContactKey", "()Ljava/lang/String;", "GetGetContactKeyHandler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")] get;
		}

		/// <summary>
		/// This is a read-only string getter, and the editor has no setter for it.
		/// </summary>
		string DeviceId {
			[Register ("getDeviceId", "()Ljava/lang/String;", "GetGetDeviceIdHandler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")] get;
		}

		/// <summary>
		/// This is the only way from this interface to change registration data. Chain calls on the
		/// returned editor and finish with its Commit.
		/// </summary>
		[Register ("edit", "()Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;", "GetEditHandler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor Edit ();

		/// <summary>
		/// This is read-only here; the editor sets it through SetSignedString.
		/// </summary>
		string SignedString {
			[Register ("getSignedString", "()Ljava/lang/String;", "GetGetSignedStringHandler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")] get;
		}

		/// <summary>
		/// This is a read-only string getter with no matching setter on the editor.
		/// </summary>
		string SystemToken {
			[Register ("getSystemToken", "()Ljava/lang/String;", "GetGetSystemTokenHandler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")] get;
		}

		/// <summary>
		/// The Java getter returns a java.util.Set, surfaced as ICollection&lt;string&gt;, so the
		/// managed type itself does not promise uniqueness or order. Add and remove tags through
		/// the editor.
		/// </summary>
		global::System.Collections.Generic.ICollection<string> Tags {
			[Register ("getTags", "()Ljava/util/Set;", "GetGetTagsHandler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")] get;
		}

		/// <summary>
		/// This takes the listener whose OnRegistrationReceived gets a Registration object. It is
		/// paired with UnregisterForRegistrationEvents below.
		/// </summary>
		[Register ("registerForRegistrationEvents", "(Lcom/salesforce/marketingcloud/registration/RegistrationManager$RegistrationEventListener;)V", "GetRegisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_Handler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void RegisterForRegistrationEvents (global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerRegistrationEventListener p0);

		/// <summary>
		/// This takes the same listener type as RegisterForRegistrationEvents and returns void.
		/// </summary>
		[Register ("unregisterForRegistrationEvents", "(Lcom/salesforce/marketingcloud/registration/RegistrationManager$RegistrationEventListener;)V", "GetUnregisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_Handler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void UnregisterForRegistrationEvents (global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerRegistrationEventListener p0);

	}
}
