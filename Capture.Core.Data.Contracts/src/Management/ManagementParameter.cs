/*
 * Carries one persisted property for IManagementDB: its name in Key, its current value and its
 * marker type, as ManagementObject.Parameters fills it.
 */
namespace Capture.Core.Data.Contracts.Management
{
    public class ManagementParameter
    {
        public string Key;
        public object Value;
        public ManagementPropertyType Type;

        public ManagementParameter() { }

        public ManagementParameter(string key, object value, ManagementPropertyType type)
        {
            Key = key;
            Value = value;
            Type = type;
        }
    }
}
