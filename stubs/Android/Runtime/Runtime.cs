// Stand-in for Mono.Android's Android.Runtime: handles, attributes and casts of bound objects.
using System;
using System.Linq;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    public static class Extensions
    {
        /// <summary>
        /// Mono.Android's JavaCast throws InvalidCastException for an incompatible object, but this
        /// stub's "as" gives null.
        /// </summary>
        public static T JavaCast<T>(this IJavaObject instance) where T : class, IJavaObject => instance as T;
    }

    public static class JavaObjectExtensions
    {
        /// <summary>Bound Java arrays: the stand-in keeps them as a wrapped .NET array.</summary>
        public static T[] ToArray<T>(this Java.Lang.Object value)
        {
            if (!(value is Java.Lang.JavaArray array))
            {
                return null;
            }
            return array.Items.Cast<object>()
                .Select(o => o is T t ? t : typeof(T).IsEnum ? (T)Enum.ToObject(typeof(T), Convert.ToInt32(o)) : (T)Convert.ChangeType(o, typeof(T)))
                .ToArray();
        }
    }
}
