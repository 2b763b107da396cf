// Stands in for Mono.Android's Android.Runtime bridge (IJavaObject, JNIEnv, RegisterAttribute, JniHandleOwnership,
// JValue, GeneratedEnum and friends). There is no Java VM: JNIEnv lookups answer IntPtr.Zero, string and array
// conversions work on .NET values, and calls that would run Java code throw NotSupportedException.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    /// <summary>
    /// Handles pass between these types as IntPtr values. JValue and ToLocalJniHandle read
    /// IJavaObject.Handle. The collection FromJniHandle methods wrap any non-zero handle in an
    /// empty .NET collection, while the stream and JNIEnv readers return null for a zero handle and
    /// throw for any other.
    /// </summary>
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
        DoNotRegister = 16,
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor
        | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
        public int ApiSince { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method)]
    public sealed class IntDefinitionAttribute : Attribute
    {
        public IntDefinitionAttribute(string constantMember) { ConstantMember = constantMember; }
        public string ConstantMember { get; }
        public string JniField { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class StringDefAttribute : Attribute
    {
        public string Type { get; set; }
        public string[] Fields { get; set; }
    }

    /// <summary>Marks a type bound from a Java annotation.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class AnnotationAttribute : Attribute
    {
        public AnnotationAttribute(string javaName) { JavaName = javaName; }
        public string JavaName { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
        public bool Conditional { get; set; }
    }

    /// <summary>A JNI argument value.</summary>
    public struct JValue
    {
        public readonly long Value;
        public static readonly JValue Zero = default;
        public JValue(bool value) { Value = value ? 1 : 0; }
        public JValue(sbyte value) { Value = value; }
        public JValue(char value) { Value = value; }
        public JValue(short value) { Value = value; }
        public JValue(int value) { Value = value; }
        public JValue(long value) { Value = value; }
        public JValue(float value) { Value = BitConverter.SingleToInt32Bits(value); }
        public JValue(double value) { Value = BitConverter.DoubleToInt64Bits(value); }
        public JValue(IntPtr value) { Value = (long)value; }
        public JValue(IJavaObject value) { Value = (long)(value?.Handle ?? IntPtr.Zero); }
    }

    /// <summary>
    /// JNI entry points. No Java VM: class, method and field lookups return IntPtr.Zero, Call*/Set* throw
    /// NotSupportedException, and the string/array helpers convert .NET values (a .NET string or array never
    /// gets a Java handle, so the conversions towards Java give IntPtr.Zero).
    /// </summary>
    public static unsafe class JNIEnv
    {
        static Exception NoVm(string what) => new NotSupportedException("No Java VM: JNIEnv." + what + " cannot run here.");

        /// <summary>
        /// This is always IntPtr.Zero here, unlike Xamarin.Android, where it is the current
        /// thread's JNIEnv pointer.
        /// </summary>
        public static IntPtr Handle => IntPtr.Zero;

        public static IntPtr FindClass(string classname) => IntPtr.Zero;
        public static IntPtr FindClass(Type type) => IntPtr.Zero;
        public static IntPtr GetObjectClass(IntPtr jobject) => IntPtr.Zero;
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetFieldID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static IntPtr GetStaticFieldID(IntPtr kls, string name, string signature) => IntPtr.Zero;
        public static string GetClassNameFromInstance(IntPtr jobject) => null;
        /// <summary>
        /// This is always false here, unlike Xamarin.Android, which asks JNI whether the object's
        /// class matches.
        /// </summary>
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => false;

        /// <summary>
        /// The same handle comes back here, unlike Xamarin.Android, which makes a new global
        /// reference that must be deleted later; the two Delete methods below release nothing.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr jobject) => jobject;
        public static void DeleteGlobalRef(IntPtr jobject) { }
        public static void DeleteLocalRef(IntPtr jobject) { }
        /// <summary>
        /// The peer's own handle is returned here, unlike Xamarin.Android, which returns a new
        /// local reference.
        /// </summary>
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value?.Handle ?? IntPtr.Zero;

        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters) => throw NoVm(nameof(StartCreateInstance));
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters) => throw NoVm(nameof(StartCreateInstance));
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters) => throw NoVm(nameof(FinishCreateInstance));
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters) => throw NoVm(nameof(FinishCreateInstance));
        public static IntPtr StartCreateInstance(string jniClassName, string jniCtorSignature, params JValue[] constructorParameters) => throw NoVm(nameof(StartCreateInstance));
        public static IntPtr StartCreateInstance(string jniClassName, string jniCtorSignature, JValue* constructorParameters) => throw NoVm(nameof(StartCreateInstance));
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* constructorParameters) => throw NoVm(nameof(StartCreateInstance));
        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) => throw NoVm(nameof(StartCreateInstance));
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* constructorParameters) => throw NoVm(nameof(FinishCreateInstance));
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) => throw NoVm(nameof(FinishCreateInstance));

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => throw NoVm(nameof(CallObjectMethod));
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm(nameof(CallObjectMethod));
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => throw NoVm(nameof(CallVoidMethod));
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm(nameof(CallVoidMethod));
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => throw NoVm(nameof(CallBooleanMethod));
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm(nameof(CallBooleanMethod));
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => throw NoVm(nameof(CallIntMethod));
        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm(nameof(CallIntMethod));
        public static long CallLongMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => throw NoVm(nameof(CallLongMethod));
        public static long CallLongMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm(nameof(CallLongMethod));
        public static float CallFloatMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => throw NoVm(nameof(CallFloatMethod));
        public static float CallFloatMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm(nameof(CallFloatMethod));
        public static double CallDoubleMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => throw NoVm(nameof(CallDoubleMethod));
        public static double CallDoubleMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm(nameof(CallDoubleMethod));
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => throw NoVm(nameof(CallStaticObjectMethod));
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => throw NoVm(nameof(CallStaticObjectMethod));
        public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => throw NoVm(nameof(CallStaticVoidMethod));
        public static void CallStaticVoidMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => throw NoVm(nameof(CallStaticVoidMethod));
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => throw NoVm(nameof(CallNonvirtualObjectMethod));
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => throw NoVm(nameof(CallNonvirtualObjectMethod));
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => throw NoVm(nameof(CallNonvirtualVoidMethod));
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => throw NoVm(nameof(CallNonvirtualVoidMethod));

        public static void SetField(IntPtr jobject, IntPtr jfieldID, int val) => throw NoVm(nameof(SetField));
        public static void SetField(IntPtr jobject, IntPtr jfieldID, bool val) => throw NoVm(nameof(SetField));
        public static void SetField(IntPtr jobject, IntPtr jfieldID, long val) => throw NoVm(nameof(SetField));
        public static void SetField(IntPtr jobject, IntPtr jfieldID, float val) => throw NoVm(nameof(SetField));
        public static void SetField(IntPtr jobject, IntPtr jfieldID, IntPtr val) => throw NoVm(nameof(SetField));
        public static IntPtr GetObjectField(IntPtr jobject, IntPtr jfieldID) => throw NoVm(nameof(GetObjectField));
        public static int GetIntField(IntPtr jobject, IntPtr jfieldID) => throw NoVm(nameof(GetIntField));

        /// <summary>No Java strings exist: a zero handle is null, anything else cannot be read.</summary>
        public static string GetString(IntPtr value, JniHandleOwnership transfer)
            => value == IntPtr.Zero ? null : throw NoVm(nameof(GetString));

        public static IntPtr NewString(string text) => IntPtr.Zero;
        public static IntPtr NewString(Java.Lang.ICharSequence text) => IntPtr.Zero;

        public static IntPtr NewArray<T>(T[] value) => IntPtr.Zero;
        public static IntPtr NewArray(Array value, Type elementType = null) => IntPtr.Zero;
        public static T[] GetArray<T>(IntPtr array_ptr) => array_ptr == IntPtr.Zero ? null : throw NoVm(nameof(GetArray));
        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type = null)
            => array_ptr == IntPtr.Zero ? null : throw NoVm(nameof(GetArray));
        public static void CopyArray<T>(IntPtr src, T[] dest) { if (src != IntPtr.Zero) throw NoVm(nameof(CopyArray)); }
        public static void CopyArray<T>(T[] src, IntPtr dest) { if (dest != IntPtr.Zero) throw NoVm(nameof(CopyArray)); }
        public static void CopyArray(IntPtr src, Array dest, Type elementType = null) { if (src != IntPtr.Zero) throw NoVm(nameof(CopyArray)); }
        public static void CopyArray(Array src, Type elementType, IntPtr dest) { if (dest != IntPtr.Zero) throw NoVm(nameof(CopyArray)); }
        /// <summary>
        /// This is 0 even for a non-zero handle, unlike Xamarin.Android, which reads the Java
        /// array's length.
        /// </summary>
        public static int GetArrayLength(IntPtr array_ptr) => 0;
    }

    /// <summary>Wraps a marshal delegate; with no Java VM nothing calls it, so the delegate is returned as it is.</summary>
    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    /// <summary>Member lookup cache of the generated bindings (Xamarin.Android's XAPeerMembers).</summary>
    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType, bool isInterface) : base(jniPeerTypeName, managedPeerType, isInterface) { }
    }

    public static class Extensions
    {
        /// <summary>Casts a Java peer; with no Java VM this is a .NET cast.</summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject => instance as TResult;
    }

    /// <summary>java.util.ArrayList-backed list of Xamarin.Android; here a .NET list.</summary>
    public class JavaList<T> : List<T>, IJavaObject
    {
        public JavaList() { }
        public JavaList(IEnumerable<T> items) : base(items) { }
        /// <summary>
        /// The handle is stored and the transfer is ignored, so the list starts empty, unlike
        /// Xamarin.Android, where the elements come from the Java list behind the handle; the other
        /// wrappers in this file do the same.
        /// </summary>
        public JavaList(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; }
        /// <summary>
        /// This does nothing here, unlike Xamarin.Android, where disposing releases the Java
        /// reference.
        /// </summary>
        public void Dispose() { }
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaList<T>(handle, transfer);
        /// <summary>
        /// Any list, even a non-empty one, gives IntPtr.Zero here, unlike Xamarin.Android, which
        /// copies the items into a new Java list.
        /// </summary>
        public static IntPtr ToLocalJniHandle(IList<T> items) => IntPtr.Zero;
    }

    public class JavaList : JavaList<object>
    {
        public JavaList() { }
        public JavaList(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public static new System.Collections.IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaList(handle, transfer);
        public static IntPtr ToLocalJniHandle(System.Collections.IList items) => IntPtr.Zero;
    }

    public class JavaCollection<T> : List<T>, IJavaObject
    {
        public JavaCollection() { }
        public JavaCollection(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; }
        public void Dispose() { }
        public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaCollection<T>(handle, transfer);
        public static IntPtr ToLocalJniHandle(ICollection<T> items) => IntPtr.Zero;
    }

    public class JavaSet<T> : HashSet<T>, IJavaObject
    {
        public JavaSet() { }
        public JavaSet(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; }
        public void Dispose() { }
        public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaSet<T>(handle, transfer);
        public static IntPtr ToLocalJniHandle(ICollection<T> items) => IntPtr.Zero;
    }

    public class JavaDictionary<K, V> : Dictionary<K, V>, IJavaObject
    {
        public JavaDictionary() { }
        public JavaDictionary(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; }
        public void Dispose() { }
        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : new JavaDictionary<K, V>(handle, transfer);
        public static IntPtr ToLocalJniHandle(IDictionary<K, V> items) => IntPtr.Zero;
    }

    /// <summary>java.io.InputStream seen as a .NET stream; with no Java VM only a null handle occurs.</summary>
    public static class InputStreamInvoker
    {
        public static System.IO.Stream FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
            => handle == IntPtr.Zero ? null : throw new NotSupportedException("No Java VM: no java.io.InputStream to read.");
    }

    public static class InputStreamAdapter
    {
        /// <summary>
        /// Any stream gives IntPtr.Zero here, unlike Xamarin.Android, which wraps the stream in a
        /// Java InputStream.
        /// </summary>
        public static IntPtr ToLocalJniHandle(System.IO.Stream value) => IntPtr.Zero;
    }

    public static class OutputStreamInvoker
    {
        public static System.IO.Stream FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
            => handle == IntPtr.Zero ? null : throw new NotSupportedException("No Java VM: no java.io.OutputStream to write.");
    }

    public static class OutputStreamAdapter
    {
        public static IntPtr ToLocalJniHandle(System.IO.Stream value) => IntPtr.Zero;
    }
}
