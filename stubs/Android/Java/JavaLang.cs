// Stands in for Mono.Android's Java.Lang types (Object, Class, Throwable/Exception, Math, boxed values).
// There is no Java VM here: a peer made from .NET has no Java handle (Handle is IntPtr.Zero).
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    /// <summary>Base of every Java peer. Made from .NET it has no Java object behind it.</summary>
    public partial class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        public Object() { }

        public Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }

        public IntPtr Handle { get; private set; }

        public JniObjectReference PeerReference => new JniObjectReference(Handle);

        public virtual JniPeerMembers JniPeerMembers => null;

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { Handle = value; }

        /// <summary>Finds the managed peer of a Java handle; with no Java VM only IntPtr.Zero occurs, which gives null.</summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => (T)GetObject(handle, transfer, typeof(T));

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => (T)GetObject(handle, transfer, typeof(T));

        public static IJavaObject GetObject(IntPtr handle, JniHandleOwnership transfer, Type type = null)
        {
            if (handle == IntPtr.Zero)
                return null;
            // Only a zero handle is handled here; Mono.Android instead looks up or creates the
            // managed peer for any other handle.
            throw new NotSupportedException("No Java VM: handle 0x" + handle.ToString("x") + " has no managed peer.");
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty in this stub, so disposing releases nothing; in Mono.Android it releases the
        /// peer's JNI reference.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }

        public virtual int JavaHashCode() => GetHashCode();

        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(long value) => new Long(value);
        public static implicit operator Object(bool value) => new Boolean(value);
        public static implicit operator Object(double value) => new Double(value);
        public static explicit operator string(Object value) => value?.ToString();
    }

    /// <summary>Wraps a .NET value as a Java object.</summary>
    public abstract class Boxed<T> : Object
    {
        protected Boxed(T value) { Value = value; }
        public T Value { get; }
        /// <summary>
        /// Formats with .NET rules, so the text can differ from Java's toString: a Double of 1
        /// gives "1" rather than "1.0", and a Boolean gives "True" rather than "true".
        /// </summary>
        public override string ToString() => Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Boxed<T> b && EqualityComparer<T>.Default.Equals(b.Value, Value);
        public override int GetHashCode() => EqualityComparer<T>.Default.GetHashCode(Value);
    }

    public sealed class String : Boxed<string>, ICharSequence
    {
        public String(string value) : base(value) { }
        public override string ToString() => Value;
        public int Length() => Value.Length;
    }

    public sealed class Integer : Boxed<int>
    {
        public Integer(int value) : base(value) { }
        public int IntValue() => Value;
    }

    public sealed class Long : Boxed<long>
    {
        public Long(long value) : base(value) { }
        public long LongValue() => Value;
    }

    public sealed class Boolean : Boxed<bool>
    {
        public Boolean(bool value) : base(value) { }
        public bool BooleanValue() => Value;
    }

    public sealed class Double : Boxed<double>
    {
        public Double(double value) : base(value) { }
        public double DoubleValue() => Value;
    }

    public interface ICharSequence : IJavaObject { }

    public interface IIterable : IJavaObject { }

    public interface IRunnable : IJavaObject { void Run(); }

    public interface ICloneable : IJavaObject { }

    public interface IComparable : IJavaObject { int CompareTo(Object o); }

    public abstract class Enum : Object
    {
        protected Enum() { }
        protected Enum(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    /// <summary>java.lang.Class: here it names a .NET type.</summary>
    public sealed class Class : Object
    {
        Class(Type type) { Type = type; }

        public Type Type { get; }

        /// <summary>
        /// Gives the .NET full name, not a Java class name as java.lang.Class.getName would.
        /// </summary>
        public string Name => Type?.FullName;

        public static Class FromType(Type type) => new Class(type);

        public override string ToString() => "class " + Name;
        public override bool Equals(object obj) => obj is Class c && c.Type == Type;
        public override int GetHashCode() => Type?.GetHashCode() ?? 0;
    }

    /// <summary>java.lang.Throwable, a .NET exception as in Xamarin.Android.</summary>
    public class Throwable : System.Exception, IJavaObject, IJavaPeerable
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
        public Throwable(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }

        public IntPtr Handle { get; private set; }
        public JniObjectReference PeerReference => new JniObjectReference(Handle);
        public virtual JniPeerMembers JniPeerMembers => null;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { Handle = value; }
        public void Dispose() { }

        public virtual void PrintStackTrace() => Console.Error.WriteLine(ToString());
        public virtual string LocalizedMessage => Message;
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, System.Exception inner) : base(message, inner) { }
        public Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
        public RuntimeException(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    public static class Math
    {
        /// <summary>Java rounding: half up.</summary>
        public static int Round(float a) => (int)System.Math.Floor(a + 0.5f);
        /// <summary>
        /// Differs from Java's Math.round at the edges: 0.49999999999999994 plus 0.5 rounds to 1.0
        /// in double, giving 1 where Java gives 0, and NaN or out-of-range input gets no Java-style
        /// clamping here.
        /// </summary>
        public static long Round(double a) => (long)System.Math.Floor(a + 0.5d);
    }
}

namespace Java.Lang.Annotation
{
    public interface IAnnotation : Android.Runtime.IJavaObject
    {
        Java.Lang.Class AnnotationType();
    }
}

namespace Java.Lang.Reflect
{
    /// <summary>java.lang.reflect.Method (only its name is used).</summary>
    public sealed class Method : Java.Lang.Object { }
}
