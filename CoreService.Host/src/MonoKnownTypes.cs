using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using System.Xml;

namespace CoreService.Host
{
    /// <summary>
    /// Mono's WCF gathers each operation's known types but never hands them to the serializer of a synchronous operation, so
    /// an interface-typed list such as ProcessCommands' commands cannot be read or written. Under Mono each operation of the
    /// endpoint gets a serializer that is given its known types; a client endpoint needs the same before its channel is made.
    /// </summary>
    public static class MonoKnownTypes
    {
        public static void ApplyTo(ServiceEndpoint endpoint)
        {
            if (Type.GetType("Mono.Runtime") == null)
            {
                return;
            }
            foreach (var operation in endpoint.Contract.Operations)
            {
                var behavior = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
                operation.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                operation.Behaviors.Add(new KnownTypesBehavior(operation)
                {
                    MaxItemsInObjectGraph = behavior == null ? int.MaxValue : behavior.MaxItemsInObjectGraph
                });
            }
        }

        private class KnownTypesBehavior : DataContractSerializerOperationBehavior
        {
            private readonly OperationDescription _operation;

            public KnownTypesBehavior(OperationDescription operation)
                : base(operation)
            {
                _operation = operation;
            }

            public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
            {
                return new DataContractSerializer(type, name, ns, knownTypes.Concat(_operation.KnownTypes), MaxItemsInObjectGraph, IgnoreExtensionDataObject, false, DataContractSurrogate);
            }

            public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
            {
                return new DataContractSerializer(type, name, ns, knownTypes.Concat(_operation.KnownTypes), MaxItemsInObjectGraph, IgnoreExtensionDataObject, false, DataContractSurrogate);
            }
        }
    }
}
