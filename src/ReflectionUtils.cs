/*
 * Invokes public members by name on an object or type known only at run time and casts the result
 * to T. A wrong result type fails with InvalidCastException.
 */
using System;
using System.Reflection;

namespace CytaTro.KeePass
{
    /// <summary>
    /// Calls into an assembly that is only known at run time.
    /// </summary>
    static class ReflectionUtils
    {
        internal static T CallMethod<T>(Type type, string name, object[] arguments)
        {
            return (T)type.InvokeMember(name, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, arguments);
        }

        internal static T CallMethod<T>(object target, string name, object[] arguments)
        {
            return (T)target.GetType().InvokeMember(name, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, target, arguments);
        }

        internal static T GetPropertyValueOfObject<T>(object target, string name)
        {
            // GetProperty gives null for a name the type lacks, so a wrong name ends in
            // NullReferenceException.
            return (T)target.GetType().GetProperty(name).GetValue(target, null);
        }
    }
}
