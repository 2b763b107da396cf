/*
 * Declares a Java annotation interface, deriving from IAnnotation, whose single member returns a
 * Java Class and is routed through IJsonAdapterInvoker.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang.Reflect;
using Java.Lang.Annotation;

namespace IO.Sethclark.Auto.Value.Json
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='io.sethclark.auto.value.json']/interface[@name='JsonAdapter']"
	[Register ("io/sethclark/auto/value/json/JsonAdapter", "", "IO.Sethclark.Auto.Value.Json.IJsonAdapterInvoker")]
	public partial interface IJsonAdapter : global::Java.Lang.Annotation.IAnnotation
	{

		/// <summary>
		/// The result is a Java.Lang.Class rather than a System.Type, so any use from C# works with
		/// the Java class object.
		/// </summary>
		[Register ("a", "()Ljava/lang/Class;", "GetAHandler:IO.Sethclark.Auto.Value.Json.IJsonAdapterInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Java.Lang.Class A ();
	}
}
