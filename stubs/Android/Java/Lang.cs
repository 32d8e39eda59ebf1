// Stand-in for Mono.Android's Java.Lang: plain .NET objects in place of Java peers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Java.Lang
{
    public class Object : Android.Runtime.IJavaObject
    {
        public Object() { }
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }
        /// <summary>
        /// The handle is always zero and Dispose does nothing here, unlike Mono.Android, where a
        /// live peer has a JNI reference that Dispose releases.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;
        public virtual void Dispose() { }
        public static implicit operator Object(string value) => value == null ? null : new String(value);

        /// <summary>Boxed Java numbers convert as Mono.Android's do: fractions are truncated.</summary>
        public static explicit operator int(Object value) => (int)ToDouble(value);
        public static explicit operator long(Object value) => (long)ToDouble(value);
        public static explicit operator double(Object value) => ToDouble(value);
        public static explicit operator float(Object value) => (float)ToDouble(value);

        private static double ToDouble(Object value)
        {
            switch (value)
            {
                case Integer i: return i.IntValue();
                case Long l: return l.LongValue();
                case Float f: return f.FloatValue();
                case Double d: return d.Value;
                default: throw new InvalidCastException("not a number: " + value);
            }
        }
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    /// <summary>What Android throws when a call needs a permission the app was not granted.</summary>
    public class SecurityException : RuntimeException
    {
        public SecurityException() { }
        public SecurityException(string message) : base(message) { }
    }

    public class String : Object, ICharSequence
    {
        private readonly string value;
        public String(string value) { this.value = value ?? ""; }
        public override string ToString() => value;
        public int Length() => value.Length;
        public override bool Equals(object obj) => obj is String s && s.value == value;
        public override int GetHashCode() => value.GetHashCode();
        public static implicit operator string(String s) => s?.value;
    }

    public interface ICharSequence : Android.Runtime.IJavaObject { }

    /// <summary>
    /// Integer, Long, Float, Double and Boolean here do not override Equals, so two boxes holding
    /// the same number are unequal, unlike Mono.Android, where Equals defers to Java's equals,
    /// which compares the values.
    /// </summary>
    public class Integer : Object
    {
        private readonly int value;
        public Integer(int value) { this.value = value; }
        public int IntValue() => value;
        public long LongValue() => value;
        public override string ToString() => value.ToString();
    }

    public class Long : Object
    {
        private readonly long value;
        public Long(long value) { this.value = value; }
        public long LongValue() => value;
        public int IntValue() => (int)value;
        public override string ToString() => value.ToString();
    }

    public class Float : Object
    {
        private readonly float value;
        public Float(float value) { this.value = value; }
        public float FloatValue() => value;
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public class Boolean : Object
    {
        private readonly bool value;
        public Boolean(bool value) { this.value = value; }
        public override string ToString() => value ? "true" : "false";
    }

    /// <summary>A Java array as the stand-in hands it out (camera characteristics and the like).</summary>
    public class JavaArray : Object
    {
        public IList Items { get; }
        public JavaArray(IEnumerable items) { Items = items.Cast<object>().ToList(); }
    }

    public static class JavaSystem
    {
        /// <summary>The VM's properties, from the device file's "javaProperties"; the kernel version is this machine's.</summary>
        public static string GetProperty(string key) =>
            (string)(Android.Runtime.HostDevice.Token("javaProperties") as Newtonsoft.Json.Linq.JObject)?[key] ?? (key == "os.version" ? Environment.OSVersion.Version.ToString() : null);
    }

    public class Runtime : Object
    {
        private static readonly Runtime instance = new Runtime();
        public static Runtime GetRuntime() => instance;
        public long MaxMemory() => Android.Runtime.HostDevice.Get<long>("memory.vmMax", GC.GetGCMemoryInfo().TotalAvailableMemoryBytes);
    }
}

namespace Java.Lang
{
    public class Double : Object
    {
        private readonly double value;
        public Double(double value) { this.value = value; }
        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        internal double Value => value;
    }
}

namespace Java.Lang
{
    public class Thread : Object
    {
        private Thread(long id) { Id = id; }
        public long Id { get; }
        public static Thread CurrentThread() => new Thread(System.Environment.CurrentManagedThreadId);
    }
}
