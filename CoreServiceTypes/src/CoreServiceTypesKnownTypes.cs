using System;
using System.Collections.Generic;
using CoreServiceTypes.Common;

namespace CoreServiceTypes
{
    public static class CoreServiceTypesKnownTypes
    {
        /// <summary>
        /// The types of this assembly that the command requests and results carry.
        /// </summary>
        public static IEnumerable<Type> GetKnownTypes()
        {
            return new[] { typeof(CommandName), typeof(OperationResult), typeof(OperationResultMessage), typeof(OperationResultState) };
        }
    }
}
