/*
 * Declares a Java annotation interface, deriving from IAnnotation, with a single member that
 * returns a string and is routed through IJsonNameInvoker.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang.Reflect;
using Java.Lang.Annotation;

namespace IO.Sethclark.Auto.Value.Json
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='io.sethclark.auto.value.json']/interface[@name='JsonName']"
	[Register ("io/sethclark/auto/value/json/JsonName", "", "IO.Sethclark.Auto.Value.Json.IJsonNameInvoker")]
	public partial interface IJsonName : global::Java.Lang.Annotation.IAnnotation
	{
		/// <summary>
		/// This takes no arguments and returns a Java String as a C# string, the same as
		/// IDefaultValue.A.
		/// </summary>
		[Register ("a", "()Ljava/lang/String;", "GetAHandler:IO.Sethclark.Auto.Value.Json.IJsonNameInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		string A ();
	}
}
