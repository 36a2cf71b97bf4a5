using System;

namespace Capture.Core.Data.Contracts.Management {
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class ManagementClass : Attribute {
        public string SQLTableName;
        public bool SqlAutoIncrement; //The assumption is that it is just one field.  If there are more than one that are AutoIncrement, it's pretty ambiguous which one would be retrieved. 

        public ManagementClass(string sqlTableName, bool sqlAutoIncrement) {
            SQLTableName = sqlTableName;
            SqlAutoIncrement = sqlAutoIncrement;
        }
    }
}
