/*
 * Base for configuration objects that persist themselves through an IManagementDB: AddToDB,
 * UpdateInDB and RemoveFromDB each hand the object to AlterObject with an action. TableName,
 * SqlAutoIncrement and Parameters expose, by reflection on the runtime type, the ManagementClass
 * attribute values and every property marked ManagementProperty. ManagementDb is not a data
 * member, so it must be set again after deserialization, before any of the three calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Capture.Core.Data.Contracts.Access;

namespace Capture.Core.Data.Contracts.Management
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(ManagementObject<int>))]
    [KnownType(typeof(ManagementObject<Guid>))]
    public class ManagementObject<IDType> : IManagementObject<IDType>
    {
        public IManagementDB ManagementDb { get; set; }

        [DataMember, ManagementProperty(ManagementPropertyType.SQLIdentity)]
        public IDType ID { get; set; }

        public IDType AddToDB()
        {
            try
            {
                // Example: an int-keyed object with ID 0 gets ID 42 if the insert returns 42. A
                // returned default such as 0 or Guid.Empty leaves the existing ID, so an ID
                // assigned by the caller survives.
                var newID = ManagementDb.AlterObject(this, ManagementAction.Insert);
                if (!newID.Equals(default(IDType)))
                {
                    ID = newID;
                }
            }
            catch (Exception exc)
            {
                // Failures whose message mentions MachineName_ServiceName are replaced by a fixed
                // message, and all others are rethrown with their stack trace.
                if (exc.Message.IndexOf("MachineName_ServiceName") > -1)
                {
                    throw new Exception("A service of that name already exists for that machine, or servicename was not specified.");
                }
                throw;
            }
            return ID;
        }

        public void UpdateInDB()
        {
            ManagementDb.AlterObject(this, ManagementAction.Update);
        }

        public void RemoveFromDB()
        {
            ManagementDb.AlterObject(this, ManagementAction.Delete);
        }

        public T Cast<T>(object o)
        {
            // A plain cast: for value types the boxed value must already be the exact type, so a
            // boxed long for an int property throws InvalidCastException.
            return (T)o;
        }

        public void SetProperty(string propertyName, object value)
        {
            if (value == null) return;
            // Builds Cast<T> for the property's type. An unknown propertyName makes GetProperty
            // return null and the call throws, and cast errors arrive wrapped in
            // TargetInvocationException. A null value has already returned early, so this cannot
            // clear a property.
            var method = GetType().GetMethod("Cast").MakeGenericMethod(GetType().GetProperty(propertyName).PropertyType);
            var v = method.Invoke(this, new[] { value });
            GetType().GetProperty(propertyName).SetValue(this, v);
        }

        public string ObjectType
        {
            get
            {
                return GetType().Name;
            }
        }

        public string TableName
        {
            get
            {
                // Reads the attribute with inherit set to false, so ManagementClass must sit on
                // the runtime class itself; without it, indexing [0] throws.
                return ((ManagementClass)GetType().GetCustomAttributes(typeof(ManagementClass), false)[0]).SQLTableName;
            }
        }

        public bool SqlAutoIncrement
        {
            get
            {
                return ((ManagementClass)GetType().GetCustomAttributes(typeof(ManagementClass), false)[0]).SqlAutoIncrement;
            }
        }

        public ManagementParameter[] Parameters
        {
            get
            {
                var list = new List<ManagementParameter>();
                // The non-public flag lets marked non-public properties count as well; ID is among
                // the results because it carries the marker.
                var props = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                foreach (var prop in props)
                {
                    if (prop.GetCustomAttributes(typeof(ManagementProperty), false).Any())
                    {
                        // Each entry holds the value at the time of access, under the property
                        // name and with the marker's Type; the array is rebuilt on every access.
                        list.Add(new ManagementParameter(prop.Name, prop.GetValue(this), prop.GetCustomAttributes<ManagementProperty>(false).First().Type));
                    }
                }
                return list.ToArray();
            }
        }
    }
}
