/*
 * Maps the program's known types to short XML type names under one fixed namespace when
 * serializing data contracts, and maps those names back when reading; any other type or name goes
 * to the default resolver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Capture.Core.Data.Serialization
{
  using System.Runtime.Serialization;

  public class CoreDataContractResolver : DataContractResolver
  {
    List<Type> knownTypes = KnownTypeHelper.GetKnownTypes().ToList();
    const string ResolverNamespace = "http://coreservicehackery";
    public override bool TryResolveType(Type type, Type declaredType, DataContractResolver knownTypeResolver, out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
    {
      // Generic types go to the default resolver, because their CLR names contain angle brackets,
      // which XML names cannot hold.
      if (knownTypes.Contains(type) && !type.Name.Contains("<"))
      {
        var xmlDictionary = new XmlDictionary();
        typeName = xmlDictionary.Add(type.Name);
        typeNamespace = xmlDictionary.Add(ResolverNamespace);
        return true;
      }
      return knownTypeResolver.TryResolveType(type, declaredType, null, out typeName, out typeNamespace);
    }

    public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
    {
      if (typeNamespace == CoreDataContractResolver.ResolverNamespace)
      {
        // Matching is by simple name only, so two known types that share a name make
        // SingleOrDefault throw.
        Type type = knownTypes.SingleOrDefault(t => t.Name == typeName);
        if (type != null)
        {
          return type;
        }
      }
      return knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null);
    }
  }
}
