/*
 * Declares a one-method callback interface that IRegistrationManager.RegisterForRegistrationEvents
 * and UnregisterForRegistrationEvents accept, with Java calls routed through
 * IRegistrationManagerRegistrationEventListenerInvoker.
 */
using Android.Runtime;

namespace Com.Salesforce.Marketingcloud.Registration
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.registration']/interface[@name='RegistrationManager.RegistrationEventListener']"
	[Register ("com/salesforce/marketingcloud/registration/RegistrationManager$RegistrationEventListener", "", "Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerRegistrationEventListenerInvoker")]
	public partial interface IRegistrationManagerRegistrationEventListener : global::Android.Runtime.IJavaObject
	{

		/// <summary>
		/// The Java side passes a com.salesforce.marketingcloud.registration.Registration object,
		/// bound as the managed Registration type, and expects no return value.
		/// </summary>
		[Register ("onRegistrationReceived", "(Lcom/salesforce/marketingcloud/registration/Registration;)V", "GetOnRegistrationReceived_Lcom_salesforce_marketingcloud_registration_Registration_Handler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerRegistrationEventListenerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void OnRegistrationReceived (global::Com.Salesforce.Marketingcloud.Registration.Registration p0);

	}
}
