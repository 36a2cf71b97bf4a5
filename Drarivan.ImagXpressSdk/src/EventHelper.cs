using System;
using System.Reflection;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Drops the event handlers an SDK object holds, so that on disposal no subscriber keeps the
    /// object alive or is kept alive by it.
    /// </summary>
    internal static class EventHelper
    {
        /// <summary>
        /// Clears every delegate field, declared by the SDK's own classes of target, whose delegate has
        /// the event handler form (object sender, EventArgs e); callbacks registered with the worker
        /// have other forms and stay.
        /// </summary>
        internal static void RemoveAllEventHandlers(object target)
        {
            const BindingFlags fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = target.GetType(); type != null && type.Assembly == typeof(EventHelper).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(fields))
                {
                    if (IsEventHandler(field.FieldType))
                        field.SetValue(target, null);
                }
            }
        }

        private static bool IsEventHandler(Type type)
        {
            if (!typeof(Delegate).IsAssignableFrom(type) || type == typeof(Delegate) || type == typeof(MulticastDelegate))
                return false;
            ParameterInfo[] parameters = type.GetMethod("Invoke").GetParameters();
            return parameters.Length == 2 && parameters[0].ParameterType == typeof(object)
                && typeof(EventArgs).IsAssignableFrom(parameters[1].ParameterType);
        }
    }
}
