/*
 * Declares a Java generic interface whose type parameter T is recorded only in the
 * JavaTypeParameters attribute. Because of that, C# sees T as Java.Lang.Object in both members,
 * and callers must cast values themselves.
 */
using Android.Runtime;
using Java.Interop;

namespace IO.Sethclark.Auto.Value.Json
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='io.sethclark.auto.value.json']/interface[@name='JsonTypeAdapter']"
	[Register ("io/sethclark/auto/value/json/JsonTypeAdapter", "", "IO.Sethclark.Auto.Value.Json.IJsonTypeAdapterInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public partial interface IJsonTypeAdapter : global::Android.Runtime.IJavaObject
	{
		// The descriptor takes a JSONObject, a String and an Object and returns void. The Object
		// parameter is where the Java T appears as Java.Lang.Object.
		[Register ("a", "(Lorg/json/JSONObject;Ljava/lang/String;Ljava/lang/Object;)V", "GetA_Lorg_json_JSONObject_Ljava_lang_String_Ljava_lang_Object_Handler:IO.Sethclark.Auto.Value.Json.IJsonTypeAdapterInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void A (global::Org.Json.JSONObject p0, string p1, global::Java.Lang.Object p2);
		// The descriptor takes a JSONObject and a String and returns an Object, so the result
		// comes back as Java.Lang.Object and needs a cast to the expected type.
		[Register ("b", "(Lorg/json/JSONObject;Ljava/lang/String;)Ljava/lang/Object;", "GetB_Lorg_json_JSONObject_Ljava_lang_String_Handler:IO.Sethclark.Auto.Value.Json.IJsonTypeAdapterInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Java.Lang.Object B (global::Org.Json.JSONObject p0, string p1);
	}
}
