using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Capture.Core.Data
{
    public static class KnownTypeHelper
    {
        public static IEnumerable<Type> GetKnownTypes()
        {
            return Assembly.GetExecutingAssembly().GetTypes()
                .Where(type => Attribute.IsDefined(type, typeof(KnownTypeAttribute)) && !type.ContainsGenericParameters);
        }
    }
}
