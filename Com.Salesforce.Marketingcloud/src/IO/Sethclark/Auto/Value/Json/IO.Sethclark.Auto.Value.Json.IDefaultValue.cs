/*
 * Declares a Java annotation interface, deriving from IAnnotation, with a single member that
 * returns a string and is routed through IDefaultValueInvoker.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang.Reflect;
using Java.Lang.Annotation;

namespace IO.Sethclark.Auto.Value.Json
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='io.sethclark.auto.value.json']/interface[@name='DefaultValue']"
	[Register ("io/sethclark/auto/value/json/DefaultValue", "", "IO.Sethclark.Auto.Value.Json.IDefaultValueInvoker")]
	public partial interface IDefaultValue : global::Java.Lang.Annotation.IAnnotation
	{

		/// <summary>
		/// The "()Ljava/lang/String;" descriptor means the call takes no arguments and returns a
		/// Java String as a C# string.
		/// </summary>
		[Register ("a", "()Ljava/lang/String;", "GetAHandler:IO.Sethclark.Auto.Value.Json.IDefaultValueInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		string A ();
	}
}
