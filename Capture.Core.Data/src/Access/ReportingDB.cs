/*
 * Supplies the reporting database connection string, built on first read from values stored under
 * a key in the local machine's registry; a value assigned through the setter is used instead of
 * the registry.
 */
namespace Capture.Core.Data.Access
{
    using Capture.Core.Data.Contracts.Configuration;
    using Microsoft.Win32;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;
   
    public class ReportingDB : Sql, Contracts.Access.IReportingDB
    {
        private string _reportingDbConnectionString = null;
        public string ReportingDbConnectionString
        {
            get
            {
                if (_reportingDbConnectionString == null)
                {
                    try
                    {
                        // The reporting database server and name are read from the server's registry.
                        RegistryKey reportingDB = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ALVADOR\CAPTURE SERVER\REPORTINGDB");
                        if (reportingDB == null)
                            throw new Exception($"Registry key {@"SOFTWARE\ALVADOR\CAPTURE SERVER\REPORTINGDB"} not found.");
                        string database, server;
                        object user, pass;
                        using (reportingDB)
                        {
                            // DbName and Server are required: if either is missing, ToString
                            // throws, and the catch below turns that into a trace line.
                            database = reportingDB.GetValue("DbName").ToString();
                            server = reportingDB.GetValue("Server").ToString();
                            user = reportingDB.GetValue("User");
                            pass = reportingDB.GetValue("Password");
                        }

                        StringBuilder builder = new StringBuilder();
                        builder.Append("Data Source=");
                        builder.Append(server);
                        builder.Append(";Initial Catalog=");
                        builder.Append(database);
                        // Without both user and password, the string asks for Windows integrated
                        // security; with both, they are written in as SQL credentials. For
                        // example, server s and database d with no user give Data Source=s;Initial
                        // Catalog=d;Integrated Security=SSPI followed by the application name.
                        if (user == null || pass == null)
                        {
                            builder.Append(";Integrated Security=SSPI");
                        }
                        else
                        {
                            builder.Append(";User=");
                            builder.Append(user);
                            builder.Append(";Password=");
                            builder.Append(pass);
                        }
                        builder.Append(";Application Name=Alvador");

                        this._reportingDbConnectionString = builder.ToString();
                    }
                    catch (Exception e)
                    {
                        // On any failure the field stays null, so the getter returns null and
                        // reads the registry again on the next access.
                        Trace.WriteLine("Failed to retrieve registry values for AlvaDor SQL connection string." + Environment.NewLine + e);
                    }
                }
                return this._reportingDbConnectionString;
            }
            set
            {
                _reportingDbConnectionString = value;
            }
        }

        public ReportingDB() { }
       
    }
}
