// Stands in for Java.Interop (JniPeerMembers and its member groups, JniObjectReference, JniArgumentValue, IJavaPeerable,
// ExportAttribute, EventHelper, TypeManager). No Java VM: member lookups succeed lazily, invoking Java code throws
// NotSupportedException, and peers made from .NET have a null reference.
using System;
using Android.Runtime;

namespace Java.Interop
{
    /// <summary>
    /// Bindings reach Java through the four member groups of JniPeerMembers, which share their
    /// parent so the NotSupportedException message can name the Java type, while EventHelper keeps
    /// one listener object per event behind a WeakReference that it creates on the first add and
    /// disposes once the empty check finds no handlers left.
    /// </summary>
    public interface IJavaPeerable : IDisposable
    {
        JniObjectReference PeerReference { get; }
        JniPeerMembers JniPeerMembers { get; }
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
        public bool IsValid => Handle != IntPtr.Zero;
    }

    /// <summary>One JNI call argument (blittable, so bindings can stackalloc it).</summary>
    public struct JniArgumentValue
    {
        readonly long value;
        public JniArgumentValue(bool value) { this.value = value ? 1 : 0; }
        public JniArgumentValue(sbyte value) { this.value = value; }
        public JniArgumentValue(char value) { this.value = value; }
        public JniArgumentValue(short value) { this.value = value; }
        public JniArgumentValue(int value) { this.value = value; }
        public JniArgumentValue(long value) { this.value = value; }
        public JniArgumentValue(float value) { this.value = BitConverter.SingleToInt32Bits(value); }
        public JniArgumentValue(double value) { this.value = BitConverter.DoubleToInt64Bits(value); }
        public JniArgumentValue(IntPtr value) { this.value = (long)value; }
        public JniArgumentValue(JniObjectReference value) { this.value = (long)value.Handle; }
        public JniArgumentValue(IJavaPeerable value) { this.value = (long)(value?.PeerReference.Handle ?? IntPtr.Zero); }
    }

    public sealed class JniType
    {
        internal JniType(string name) { Name = name; }
        public string Name { get; }
        /// <summary>No Java VM: the class reference is null.</summary>
        public JniObjectReference PeerReference => default;
    }

    /// <summary>Per-class member cache of a binding. Lookups need no VM; invoking does and throws.</summary>
    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType) : this(jniPeerTypeName, managedPeerType, false) { }

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType, bool isInterface)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
            InstanceFields = new JniInstanceFields(this);
            StaticFields = new JniStaticFields(this);
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticFields StaticFields { get; }

        internal Exception NoVm(string member) =>
            new NotSupportedException($"No Java VM: cannot call {JniPeerTypeName}.{member}.");

        public sealed unsafe class JniInstanceMethods
        {
            readonly JniPeerMembers members;
            internal JniInstanceMethods(JniPeerMembers members) { this.members = members; }

            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => throw members.NoVm("<init>" + constructorSignature);
            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm("<init>" + constructorSignature);

            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public double InvokeVirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);

            public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public long InvokeAbstractInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public float InvokeAbstractSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public double InvokeAbstractDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);

            public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
        }

        public sealed unsafe class JniStaticMethods
        {
            readonly JniPeerMembers members;
            internal JniStaticMethods(JniPeerMembers members) { this.members = members; }

            public void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public int InvokeInt32Method(string encodedMember, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public long InvokeInt64Method(string encodedMember, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
            public double InvokeDoubleMethod(string encodedMember, JniArgumentValue* parameters) => throw members.NoVm(encodedMember);
        }

        public sealed class JniInstanceFields
        {
            readonly JniPeerMembers members;
            internal JniInstanceFields(JniPeerMembers members) { this.members = members; }

            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => throw members.NoVm(encodedMember);
            public int GetInt32Value(string encodedMember, IJavaPeerable self) => throw members.NoVm(encodedMember);
            public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => throw members.NoVm(encodedMember);
            public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) => throw members.NoVm(encodedMember);
            public void SetValue(string encodedMember, IJavaPeerable self, int value) => throw members.NoVm(encodedMember);
            public void SetValue(string encodedMember, IJavaPeerable self, bool value) => throw members.NoVm(encodedMember);
        }

        public sealed class JniStaticFields
        {
            readonly JniPeerMembers members;
            internal JniStaticFields(JniPeerMembers members) { this.members = members; }

            public JniObjectReference GetObjectValue(string encodedMember) => throw members.NoVm(encodedMember);
            public bool GetBooleanValue(string encodedMember) => throw members.NoVm(encodedMember);
            public int GetInt32Value(string encodedMember) => throw members.NoVm(encodedMember);
        }
    }

    /// <summary>Marks a method to be exported to Java under a name (Mono.Android.Export).</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { Name = name; }
        public string Name { get; }
        public Type[] Throws { get; set; }
    }

    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class JavaTypeParametersAttribute : Attribute
    {
        public JavaTypeParametersAttribute(string[] typeParameters) { TypeParameters = typeParameters; }
        public string[] TypeParameters { get; }
    }

    /// <summary>Adds and removes the Java listener behind a .NET event; here the listener is kept in a .NET field.</summary>
    public static class EventHelper
    {
        public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor,
            Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
            where TImplementor : Java.Lang.Object, TInterface
        {
            TImplementor impl = null;
            if (implementor == null || (impl = implementor.Target as TImplementor) == null)
            {
                impl = creator();
                implementor = new WeakReference(impl, true);
                setListener(impl);
            }
            add(impl);
        }

        public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor,
            Func<TImplementor, bool> empty, Action<TInterface> unsetListener, Action<TImplementor> remove)
            where TImplementor : Java.Lang.Object, TInterface
        {
            var impl = implementor?.Target as TImplementor;
            if (impl == null)
                return;
            remove(impl);
            if (empty(impl))
            {
                unsetListener(impl);
                implementor = null;
                impl.Dispose();
            }
        }
    }

    /// <summary>Java-name to .NET type mapping of the bindings; no Java VM asks for it here.</summary>
    public static class TypeManager
    {
        /// <summary>
        /// The body is empty, so package lookups are not registered here, unlike Xamarin.Android,
        /// which keeps them for later type resolution.
        /// </summary>
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups) { }
        /// <summary>
        /// This stub always returns null and ignores the mappings array, unlike Xamarin.Android,
        /// which searches the mappings for the Java type name.
        /// </summary>
        public static string LookupTypeMapping(string[] mappings, string javaType) => null;
    }
}
