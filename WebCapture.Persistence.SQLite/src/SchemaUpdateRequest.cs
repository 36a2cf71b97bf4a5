/*
 * Describes one schema change (column name, SQL type, kind of change and version), passed in lists
 * to SQLiteUtility.CreateSQLiteDatabase.
 */
using System;

namespace WebCapture.Persistence.SQLite
{
    public class SchemaUpdateRequest
    {
        public SchemaUpdateType Type { get; set; }
        public string ColumnName { get; set; }
        public string ColumnDataType { get; set; }
        public int Version { get; set; }
    }
}
