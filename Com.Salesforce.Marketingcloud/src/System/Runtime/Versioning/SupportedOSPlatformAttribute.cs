/*
 * Declares an internal SupportedOSPlatformAttribute in System.Runtime.Versioning for this
 * assembly's own use.
 */
using System.Runtime.Versioning;

namespace System.Runtime.Versioning
{
    /// <summary>
    /// Because of Conditional, uses of this attribute are dropped from the built assembly unless a
    /// symbol named NEVER is defined.
    /// </summary>
    [global::System.Diagnostics.Conditional("NEVER")]
    [global::System.AttributeUsage(global::System.AttributeTargets.Assembly | global::System.AttributeTargets.Class | global::System.AttributeTargets.Constructor | global::System.AttributeTargets.Event | global::System.AttributeTargets.Method | global::System.AttributeTargets.Module | global::System.AttributeTargets.Property | global::System.AttributeTargets.Struct, AllowMultiple = true, Inherited = false)]
    internal sealed class SupportedOSPlatformAttribute : global::System.Attribute
    {
        public SupportedOSPlatformAttribute(string platformName)
        { }
    }
}
