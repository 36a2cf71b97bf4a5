/*
 * Builds the set of types the serializer must recognise for this service. It takes every type in
 * the executing assembly that carries a KnownType attribute and joins it with the lists from
 * KnownTypeHelper and CoreServiceTypesKnownTypes. Both overloads compute the same result. The one
 * taking an ICustomAttributeProvider ignores its argument and has the static signature that
 * ServiceKnownType expects of a provider method.
 */
namespace CoreService
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Capture.Core.Data;

    public class CoreServiceKnownTypes
    {
        public static IEnumerable<Type> GetKnownTypes(ICustomAttributeProvider provider)
        {
            // replace the next three lines in all sub-typed services.
            var knownTypes = Assembly.GetExecutingAssembly().GetTypes()
                .Where(type => Attribute.IsDefined(type, typeof(System.Runtime.Serialization.KnownTypeAttribute)));
            var coreTypes = KnownTypeHelper.GetKnownTypes();
            // Union also drops duplicates, so a type supplied by more than one source appears only
            // once in the result.
            var allCore = knownTypes.Union(coreTypes);
            var remoteMessages = CoreServiceTypes.CoreServiceTypesKnownTypes.GetKnownTypes();
            return allCore.Union(remoteMessages);
        }

        public static IEnumerable<Type> GetKnownTypes()
        {
            var knownTypes = Assembly.GetExecutingAssembly().GetTypes()
                .Where(type => Attribute.IsDefined(type, typeof(System.Runtime.Serialization.KnownTypeAttribute)));
            var coreTypes = KnownTypeHelper.GetKnownTypes();
            var allCore = knownTypes.Union(coreTypes);
            var remoteMessages = CoreServiceTypes.CoreServiceTypesKnownTypes.GetKnownTypes();
            return allCore.Union(remoteMessages);
        }
    }
}
