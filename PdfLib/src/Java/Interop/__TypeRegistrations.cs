/*
 * Registers no Java package mappings with TypeManager, since both arrays passed are empty; Lookup
 * maps a Java type name to a managed Type, or to null when none is mapped.
 */
namespace Java.Interop {

	class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			global::Java.Interop.TypeManager.RegisterPackages (
					new string[] {},
					new global::System.Converter<string, global::System.Type> [] {}
			);
		}

		static global::System.Type Lookup (string[] mappings, string javaType)
		{
			var t = global::Java.Interop.TypeManager.LookupTypeMapping (mappings, javaType);
			return t == null ? null : global::System.Type.GetType (t);
		}
	}
}
