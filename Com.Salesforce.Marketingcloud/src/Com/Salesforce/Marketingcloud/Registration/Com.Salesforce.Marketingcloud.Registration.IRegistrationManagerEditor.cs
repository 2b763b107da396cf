/*
 * Exposes a Java builder-style editor for registration data. Each mutating call returns an
 * IRegistrationManagerEditor, so calls chain, and the chain ends in Commit, which returns a Java
 * boolean as bool. Tag and attribute calls come in single, Java Iterable and string-array forms,
 * and every call is routed through IRegistrationManagerEditorInvoker.
 */
using Android.Runtime;

namespace Com.Salesforce.Marketingcloud.Registration
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.registration']/interface[@name='RegistrationManager.Editor']"
	[Register ("com/salesforce/marketingcloud/registration/RegistrationManager$Editor", "", "Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditorInvoker")]
	public partial interface IRegistrationManagerEditor : global::Android.Runtime.IJavaObject
	{

		/// <summary>
		/// This adds one tag. For several tags, use the AddTags overloads below.
		/// </summary>
		[Register ("addTag", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;", "GetAddTag_Ljava_lang_String_Handler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditorInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor AddTag (string p0);

		/// <summary>
		/// This takes a Java Iterable rather than a .NET collection. Calling AddTags(null) is
		/// ambiguous between this overload and the string[] one and won't compile without a cast.
		/// </summary>
		[Register ("addTags", "(Ljava/lang/Iterable;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;", "GetAddTags_Ljava_lang_Iterable_Handler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditorInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor AddTags (global::Java.Lang.IIterable p0);

		/// <summary>
		/// The "[Ljava/lang/String;" descriptor is a Java String array, bound here as params. For
		/// example, AddTags("a", "b") passes a two-element array, and AddTags() with no arguments
		/// passes an empty array.
		/// </summary>
		[Register ("addTags", "([Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;", "GetAddTags_arrayLjava_lang_String_Handler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditorInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor AddTags (params string[] p0);

		/// <summary>
		/// This is the single-name form of ClearAttributes, registered with the
		/// "(Ljava/lang/String;)" descriptor.
		/// </summary>
		[Register ("clearAttribute", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;", "GetClearAttribute_Ljava_lang_String_Handler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditorInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor ClearAttribute (string p0);

		/// <summary>
		/// This is the Iterable form. As with AddTags, a bare null is ambiguous against the params
		/// string[] overload.
		/// </summary>
		[Register ("clearAttributes", "(Ljava/lang/Iterable;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;", "GetClearAttributes_Ljava_lang_Iterable_Handler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditorInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor ClearAttributes (global::Java.Lang.IIterable p0);

		/// <summary>
		/// This is the params form. ClearAttributes() with no arguments sends an empty String array
		/// to Java.
		/// </summary>
		[Register ("clearAttributes", "([Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;", "GetClearAttributes_arrayLjava_lang_String_Handler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditorInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor ClearAttributes (params string[] p0);

		/// <summary>
		/// This takes no arguments and still returns the editor, so it can sit mid-chain, for
		/// example ClearTags().AddTag(x).
		/// </summary>
		[Register ("clearTags", "()Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;", "GetClearTagsHandler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditorInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor ClearTags ();

		/// <summary>
		/// This is the only call in the editor that does not return the editor, so it ends a chain.
		/// The "()Z" descriptor means the result is a Java boolean, which arrives as a C# bool.
		/// </summary>
		[Register ("commit", "()Z", "GetCommitHandler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditorInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		bool Commit ();

		/// <summary>
		/// This is the single-tag counterpart of the RemoveTags overloads.
		/// </summary>
		[Register ("removeTag", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;", "GetRemoveTag_Ljava_lang_String_Handler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditorInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor RemoveTag (string p0);

		/// <summary>
		/// This is the Iterable form. A bare null is ambiguous against the params string[]
		/// overload.
		/// </summary>
		[Register ("removeTags", "(Ljava/lang/Iterable;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;", "GetRemoveTags_Ljava_lang_Iterable_Handler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditorInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor RemoveTags (global::Java.Lang.IIterable p0);

		/// <summary>
		/// This is the params form. RemoveTags() with no arguments sends an empty String array.
		/// </summary>
		[Register ("removeTags", "([Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;", "GetRemoveTags_arrayLjava_lang_String_Handler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditorInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor RemoveTags (params string[] p0);

		/// <summary>
		/// The descriptor takes two java.lang.String parameters in the order p0 then p1, so
		/// swapping the arguments still compiles.
		/// </summary>
		[Register ("setAttribute", "(Ljava/lang/String;Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;", "GetSetAttribute_Ljava_lang_String_Ljava_lang_String_Handler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditorInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor SetAttribute (string p0, string p1);

		/// <summary>
		/// This takes one java.lang.String and returns the editor for chaining. The value can be
		/// read back later through IRegistrationManager.ContactKey.
		/// </summary>
		[Register ("setContactKey", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;", "GetSetContactKey_Ljava_lang_String_Handler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditorInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor SetContactKey (string p0);

		/// <summary>
		/// This takes one string and returns the editor. The value can be read back through
		/// IRegistrationManager.SignedString.
		/// </summary>
		[Register ("setSignedString", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;", "GetSetSignedString_Ljava_lang_String_Handler:Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditorInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor SetSignedString (string p0);

	}
}
