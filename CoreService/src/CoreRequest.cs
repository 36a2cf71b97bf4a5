/*
 * Defines the request messages that pair a command tag with its arguments, one class per
 * CommandName value, grouped by what they act on: monitor, cache and reporting databases, cache
 * paths, service roles and service endpoints. Each class implements ICommandRequest explicitly, so
 * its Command tag is reached only through an ICommandRequest reference, and a private field
 * initializer sets that tag when the object is constructed. Arguments are public fields that the
 * constructor fills by position with no checks, so null, empty or out-of-range values pass through
 * unchanged. [Serializable] lets field-based serializers copy every field, the private _command
 * included, so the tag travels with the arguments.
 */
namespace CoreService
{
    using System;
    using System.Runtime.Serialization;

    using Capture.Core.Data.Api;
    using Capture.Core.Data.Api.Configuration;
    using Capture.Core.Data.Contracts;

    using EVVIVO.Logging.Multicast;
    using EVVIVO.Logging.Multicast.Contracts;

    using CoreServiceTypes;

    #region CommandName

    /// <summary>
    /// A request with no arguments. It exists to carry the GetDatabaseInformation tag, so code that
    /// switches on ICommandRequest.Command can recognise it without reading any field.
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetDatabaseInformationCommandRequest))]
    public class GetDatabaseInformationCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members

        /// <summary>
        /// Because this is an explicit interface implementation, r.Command does not compile on a
        /// variable typed as this class. Cast first: ((ICommandRequest)new
        /// GetDatabaseInformationCommandRequest()).Command yields
        /// CommandName.GetDatabaseInformation.
        /// </summary>
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            // The setter overwrites the tag and changes nothing else, so after a set the tag need
            // not match the class holding it. Every request in this file behaves the same way.
            set
            {
                this._command = value;
            }
        }

        /// <summary>
        /// The initializer runs before the constructor body, so every newly built instance starts
        /// out tagged. A serializer that skips constructors and initializers instead restores
        /// whatever tag value was written out.
        /// </summary>
        private CommandName _command = CommandName.GetDatabaseInformation;

        #endregion

        /// <summary>
        /// This is the only parameterless constructor among these requests. Every other class
        /// declares just a constructor with arguments, so C# gives those classes no default
        /// constructor.
        /// </summary>
        public GetDatabaseInformationCommandRequest()
        {
        }
    }

    #endregion

    #region MonitorDb

    /// <summary>
    /// Carries a MonitorDatabase object and also the separate connection strings. The constructor
    /// takes all eight and stores them side by side, and nothing here checks that the object and
    /// the strings describe the same database.
    /// </summary>
    [Serializable]
    [KnownType(typeof(AddMonitorDatabaseCommandRequest))]
    public class AddMonitorDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.AddMonitorDatabase;

        #endregion

        #region Parameters
        
        /// <summary>
        /// Stored exactly as passed, so this may be null while the string fields below are filled,
        /// or the other way round.
        /// </summary>
        public MonitorDatabase MonitorDatabase;

        public string Database; 

        public string Server;

        public string Instance;

        /// <summary>
        /// Port is held as a string, not a number, so nothing parses or range-checks it here.
        /// "5000" and "abc" are stored alike.
        /// </summary>
        public string Port;

        public string UserName;

        /// <summary>
        /// Password is a plain string field. Like every other field in this class, it is included
        /// when the object is serialized.
        /// </summary>
        public string Password;

        public string PostPendString;
        #endregion

        /// <summary>
        /// Arguments map to fields by position. Since seven of the eight are strings, swapping two
        /// of them (for example server and instance) still compiles and is stored silently.
        /// </summary>
        public AddMonitorDatabaseCommandRequest(MonitorDatabase monitorDatabase, string database, string server, string instance, string port, string userName, string password, string postPendString)
        {
            this.MonitorDatabase = monitorDatabase;
            this.Database = database;
            this.Server = server;
            this.Instance = instance;
            this.Port = port;
            this.UserName = userName;
            this.Password = password;
            this.PostPendString = postPendString;
        }
    }

    /// <summary>
    /// Has the same connection strings as AddMonitorDatabaseCommandRequest plus DacPath, but no
    /// MonitorDatabase object. The target is therefore described only by these atomic values.
    /// </summary>
    [Serializable]
    [KnownType(typeof(NewMonitorDatabaseAtomicValuesCommandRequest))]
    public class NewMonitorDatabaseAtomicValuesCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.NewMonitorDatabaseAtomicValues;

        #endregion

        #region Parameters

        public string Database;

        public string Server;

        public string Instance;

        public string Port;

        public string UserName;

        public string Password;

        /// <summary>
        /// DacPath sits between Password and PostPendString in both the field list and the
        /// constructor, so callers passing arguments by position must supply it seventh.
        /// </summary>
        public string DacPath;

        public string PostPendString;
        #endregion

        /// <summary>
        /// Each of the eight strings is copied as given. A null argument leaves its field null, and
        /// an empty string stays empty.
        /// </summary>
        public NewMonitorDatabaseAtomicValuesCommandRequest( string database, string server, string instance, string port, string userName, string password, string dacPath, string postPendString)
        {
            this.Database = database;
            this.Server = server;
            this.Instance = instance;
            this.Port = port;
            this.UserName = userName;
            this.Password = password;
            this.DacPath = dacPath;
            this.PostPendString = postPendString;
        }
    }

    /// <summary>
    /// Unlike the Add and New requests, this one spells its credential field Username rather than
    /// UserName. Serializers key on field names, so code that copies or maps values between these
    /// requests must use the exact spelling.
    /// </summary>
    [Serializable]
    [KnownType(typeof(UpdateMonitorDatabaseCommandRequest))]
    public class UpdateMonitorDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.UpdateMonitorDatabase;

        #endregion

        #region Parameters

        public string Database;

        public string Server;

        public string Instance;

        public string Port;

        public string Username;

        public string Password;

        public string PostPendString;
        #endregion

        /// <summary>
        /// Takes seven arguments in field order. It has no DacPath and no MonitorDatabase, so the
        /// database is named only through these strings.
        /// </summary>
        public UpdateMonitorDatabaseCommandRequest(string database, string server, string instance, string port, string username, string password, string postPendString)
        {
            this.Database = database;
            this.Server = server;
            this.Instance = instance;
            this.Port = port;
            this.Username = username;
            this.Password = password;
            this.PostPendString = postPendString;
        }
    }

    /// <summary>
    /// Lookup request with three name strings and an optional numeric Id.
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetMonitorDatabaseCommandRequest))]
    public class GetMonitorDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.GetMonitorDatabase;

        #endregion

        #region Parameters

        public string Database;

        public string Server;

        public string Instance;

        /// <summary>
        /// Nullable, so a caller who knows only the names passes null. For example, new
        /// GetMonitorDatabaseCommandRequest(null, null, null, 5) carries Id 5 and three null
        /// strings, while passing all nulls carries no value at all.
        /// </summary>
        public Int32? Id;

        #endregion

        public GetMonitorDatabaseCommandRequest(string database, string server, string instance, Int32? id)
        {
            this.Database = database;
            this.Server = server;
            this.Instance = instance;
            this.Id = id;
        }
    }

    /// <summary>
    /// Wraps an existing MonitorDatabase together with a PostPendString. Unlike the Add request, no
    /// separate connection strings travel with it.
    /// </summary>
    [Serializable]
    [KnownType(typeof(SetMonitorDatabaseCommandRequest))]
    public class SetMonitorDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.SetMonitorDatabase;

        #endregion

        #region Parameters

        public MonitorDatabase MonitorDatabase;

        public string PostPendString;

        #endregion

        /// <summary>
        /// Takes only the object and the string. A null monitorDatabase is stored as null without
        /// complaint.
        /// </summary>
        public SetMonitorDatabaseCommandRequest(MonitorDatabase monitorDatabase, string postPendString)
        {
            this.MonitorDatabase = monitorDatabase;
            this.PostPendString = postPendString;
        }
    }

    /// <summary>
    /// Carries only the MonitorDatabase to act on, with no PostPendString and no credentials.
    /// </summary>
    [Serializable]
    [KnownType(typeof(RemoveMonitorDatabaseCommandRequest))]
    public class RemoveMonitorDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.RemoveMonitorDatabase;

        #endregion

        #region Parameters

        public MonitorDatabase MonitorDatabase;

        #endregion

        public RemoveMonitorDatabaseCommandRequest(MonitorDatabase monitorDatabase)
        {
            this.MonitorDatabase = monitorDatabase;
        }
    }

    #endregion

    #region CacheDb

    /// <summary>
    /// Cache counterpart of AddMonitorDatabaseCommandRequest. It has the same eight-argument shape,
    /// with a CacheDatabase in place of the MonitorDatabase.
    /// </summary>
    [Serializable]
    [KnownType(typeof(AddCacheDatabaseCommandRequest))]
    public class AddCacheDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.AddCacheDatabase;

        #endregion

        #region Parameters
        public CacheDatabase CacheDatabase;

        public string Database;

        public string Server;

        public string Instance;

        public string Port;

        public string UserName;

        /// <summary>
        /// Stored as a plain string like the monitor variant. No hashing or transformation happens
        /// at construction.
        /// </summary>
        public string Password;

        public string PostPendString;
        #endregion

        /// <summary>
        /// Parameter order matches AddMonitorDatabaseCommandRequest position for position, so a
        /// call to one can be switched to the other by changing only the first argument's type.
        /// </summary>
        public AddCacheDatabaseCommandRequest(CacheDatabase cacheDatabase, string database, string server, string instance, string port, string userName, string password, string postPendString)
        {
            this.CacheDatabase = cacheDatabase;
            this.Database = database;
            this.Server = server;
            this.Instance = instance;
            this.Port = port;
            this.UserName = userName;
            this.Password = password;
            this.PostPendString = postPendString;
        }
    }

    /// <summary>
    /// Cache counterpart of NewMonitorDatabaseAtomicValuesCommandRequest, with the same field order
    /// and DacPath seventh. Only the Command tag tells the two apart after construction.
    /// </summary>
    [Serializable]
    [KnownType(typeof(NewCacheDatabaseAtomicValuesCommandRequest))]
    public class NewCacheDatabaseAtomicValuesCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.NewCacheDatabaseAtomicValues;

        #endregion

        #region Parameters

        public string Database;

        public string Server;

        public string Instance;

        public string Port;

        public string UserName;

        public string Password;

        public string DacPath;

        public string PostPendString;
        #endregion

        public NewCacheDatabaseAtomicValuesCommandRequest(string database, string server, string instance, string port, string userName, string password, string dacPath, string postPendString)
        {
            this.Database = database;
            this.Server = server;
            this.Instance = instance;
            this.Port = port;
            this.UserName = userName;
            this.Password = password;
            this.DacPath = dacPath;
            this.PostPendString = postPendString;
        }
    }

    /// <summary>
    /// Uses the Username spelling, like the other Update requests. A mapping copied from
    /// AddCacheDatabaseCommandRequest.UserName must switch spelling here.
    /// </summary>
    [Serializable]
    [KnownType(typeof(UpdateCacheDatabaseCommandRequest))]
    public class UpdateCacheDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.UpdateCacheDatabase;

        #endregion

        #region Parameters

        public string Database;

        public string Server;

        public string Instance;

        public string Port;

        public string Username;

        public string Password;

        public string PostPendString;
        #endregion

        public UpdateCacheDatabaseCommandRequest(string database, string server, string instance, string port, string username, string password, string postPendString)
        {
            this.Database = database;
            this.Server = server;
            this.Instance = instance;
            this.Port = port;
            this.Username = username;
            this.Password = password;
            this.PostPendString = postPendString;
        }
    }

    /// <summary>
    /// Cache lookup with the same shape as the monitor lookup: three optional strings and an Int32?
    /// Id whose null means no id is carried.
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetCacheDatabaseCommandRequest))]
    public class GetCacheDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.GetCacheDatabase;

        #endregion

        #region Parameters

        public string Database;

        public string Server;

        public string Instance;

        public Int32? Id;

        #endregion

        public GetCacheDatabaseCommandRequest(string database, string server, string instance, Int32? id)
        {
            this.Database = database;
            this.Server = server;
            this.Instance = instance;
            this.Id = id;
        }
    }

    /// <summary>
    /// Unlike the Set requests for monitor and reporting databases, this one carries no
    /// PostPendString, only the CacheDatabase.
    /// </summary>
    [Serializable]
    [KnownType(typeof(SetCacheDatabaseCommandRequest))]
    public class SetCacheDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.SetCacheDatabase;

        #endregion

        #region Parameters

        public CacheDatabase CacheDatabase;
        #endregion

        /// <summary>
        /// A single assignment. Whatever is passed, null included, becomes the only payload of this
        /// request.
        /// </summary>
        public SetCacheDatabaseCommandRequest(CacheDatabase cacheDatabase)
        {
            this.CacheDatabase = cacheDatabase;
        }
    }

    /// <summary>
    /// Carries only the CacheDatabase to remove.
    /// </summary>
    [Serializable]
    [KnownType(typeof(RemoveCacheDatabaseCommandRequest))]
    public class RemoveCacheDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.RemoveCacheDatabase;

        #endregion

        #region Parameters

        public CacheDatabase CacheDatabase;

        #endregion

        public RemoveCacheDatabaseCommandRequest(CacheDatabase cacheDatabase)
        {
            this.CacheDatabase = cacheDatabase;
        }
    }

    /// <summary>
    /// Has the same single-field shape as RemoveCacheDatabaseCommandRequest. Because their fields
    /// are identical, the two requests are told apart only by their Command tag.
    /// </summary>
    [Serializable]
    [KnownType(typeof(ResetCacheDatabaseCommandRequest))]
    public class ResetCacheDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.ResetCacheDatabase;

        #endregion

        #region Parameters

        public CacheDatabase CacheDatabase;

        #endregion

        public ResetCacheDatabaseCommandRequest(CacheDatabase cacheDatabase)
        {
            this.CacheDatabase = cacheDatabase;
        }
    }


    #endregion

    #region CachePath

    /// <summary>
    /// Adds a cache path with credentials passed as UserName and Password strings. The
    /// CredentialObject variant below has the same first six fields and drops these two.
    /// </summary>
    [Serializable]
    [KnownType(typeof(AddCachePathExplicitCredentialsCommandRequest))]
    public class AddCachePathExplicitCredentialsCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.AddCachePathExplicitCredentials;

        #endregion

        #region Parameters
        public string Name;
        
        public string Location;

        /// <summary>
        /// Held as an opaque string. The constructor neither parses nor validates it.
        /// </summary>
        public string DateTimeCode;

        /// <summary>
        /// A plain bool, so it can never be absent. It defaults to false only when a serializer
        /// builds the object without running the constructor and the value was not written.
        /// </summary>
        public bool AutoCreate;

        /// <summary>
        /// A non-nullable Int32, so a caller cannot leave it out. Any integer, including zero or a
        /// negative one, is stored as given.
        /// </summary>
        public Int32 Weight;

        public string TempDirectory;
        
        public string UserName;

        public string Password;
        #endregion

        /// <summary>
        /// Positions one to six match the CredentialObject constructor exactly, with userName and
        /// password appended at the end.
        /// </summary>
        public AddCachePathExplicitCredentialsCommandRequest(string name, string location, string dateTimeCode, bool autoCreate, Int32 weight, string tempDirectory, string userName, string password)
        {
            this.Name = name;
            this.Location = location;
            this.DateTimeCode = dateTimeCode;
            this.AutoCreate = autoCreate;
            this.Weight = weight;
            this.TempDirectory = tempDirectory;
            this.UserName = userName;
            this.Password = password;
        }
    }

    /// <summary>
    /// Same first six fields as AddCachePathExplicitCredentialsCommandRequest, minus the
    /// credentials. The request carries no user name or password of its own.
    /// </summary>
    [Serializable]
    [KnownType(typeof(AddCachePathCredentialObjectCommandRequest))]
    public class AddCachePathCredentialObjectCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.AddCachePathCredentialObject;

        #endregion

        #region Parameters
        public string Name;
        
        public string Location;

        public string DateTimeCode;

        public bool AutoCreate;

        public Int32 Weight;

        public string TempDirectory;
        
        #endregion

        /// <summary>
        /// Six arguments. A weight of 0 and autoCreate false are stored like any other values.
        /// </summary>
        public AddCachePathCredentialObjectCommandRequest(string name, string location, string dateTimeCode, bool autoCreate, Int32 weight, string tempDirectory)
        {
            this.Name = name;
            this.Location = location;
            this.DateTimeCode = dateTimeCode;
            this.AutoCreate = autoCreate;
            this.Weight = weight;
            this.TempDirectory = tempDirectory;
        }
    }

    /// <summary>
    /// Cache path lookup carrying a name, a location, a DateFoldering string and a nullable Id. Any
    /// of these may be null.
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetCachePathCommandRequest))]
    public class GetCachePathCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.GetCachePath;

        #endregion

        #region Parameters

        public string Name;

        /// <summary>
        /// Id is declared second among the fields but is the last constructor parameter. Positional
        /// calls follow the constructor order: (name, location, dateFoldering, id).
        /// </summary>
        public Int32? Id;

        public string Location;

        public string DateFoldering;

        #endregion

        public GetCachePathCommandRequest(string name, string location, string dateFoldering, Int32? id)
        {
            this.Name = name;
            this.Location = location;
            this.DateFoldering = dateFoldering;
            this.Id = id;
            
        }
    }

    /// <summary>
    /// Carries a CachePath object plus a separate Weight and Name. These are stored alongside the
    /// CachePath rather than inside it, so the request can hold two independent sets of values.
    /// </summary>
    [Serializable]
    [KnownType(typeof(SetCachePathCommandRequest))]
    public class SetCachePathCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.SetCachePath;

        #endregion

        #region Parameters

        public CachePath CachePath;

        /// <summary>
        /// A non-nullable Int32 again, so a set request always carries some weight. Zero is what a
        /// caller gets by passing 0 explicitly.
        /// </summary>
        public Int32 Weight;

        public string Name;
        #endregion

        /// <summary>
        /// Argument order is (cachePath, weight, name), which differs from the Add requests where
        /// name comes first.
        /// </summary>
        public SetCachePathCommandRequest(CachePath cachePath, Int32 weight, string name)
        {
            this.CachePath = cachePath;
            this.Weight = weight;
            this.Name = name;
        }
    }

    /// <summary>
    /// Carries only the CachePath to remove.
    /// </summary>
    [Serializable]
    [KnownType(typeof(RemoveCachePathCommandRequest))]
    public class RemoveCachePathCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.RemoveCachePath;

        #endregion

        #region Parameters

        public CachePath CachePath;

        #endregion

        public RemoveCachePathCommandRequest(CachePath cachePath)
        {
            this.CachePath = cachePath;
        }
    }

    #endregion

    #region ReportingDb

    /// <summary>
    /// Reporting counterpart of AddMonitorDatabaseCommandRequest, with a ReportingDatabase object
    /// and the same seven strings in the same order.
    /// </summary>
    [Serializable]
    [KnownType(typeof(AddReportingDatabaseCommandRequest))]
    public class AddReportingDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.AddReportingDatabase;

        #endregion

        #region Parameters
        
        public ReportingDatabase ReportingDatabase;

        public string Database;

        public string Server;

        public string Instance;

        public string Port;

        public string UserName;

        public string Password;

        public string PostPendString;
        #endregion

       

        /// <summary>
        /// Eight arguments stored by position. Passing a null reportingDatabase together with
        /// filled strings is accepted.
        /// </summary>
        public AddReportingDatabaseCommandRequest(ReportingDatabase reportingDatabase, string database, string server, string instance, string port, string userName, string password, string postPendString)
        {
            this.ReportingDatabase = reportingDatabase;
            this.Database = database;
            this.Server = server;
            this.Instance = instance;
            this.Port = port;
            this.UserName = userName;
            this.Password = password;
            this.PostPendString = postPendString;
        }
    }

    /// <summary>
    /// Reporting counterpart of the New...AtomicValues requests. It has no ReportingDatabase
    /// object, and DacPath is the seventh argument.
    /// </summary>
    [Serializable]
    [KnownType(typeof(NewReportingDatabaseAtomicValuesCommandRequest))]
    public class NewReportingDatabaseAtomicValuesCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.NewReportingDatabaseAtomicValues;

        #endregion

        #region Parameters

        public string Database;

        public string Server;

        public string Instance;

        public string Port;

        public string UserName;

        public string Password;

        public string DacPath;

        public string PostPendString;
        #endregion

        public NewReportingDatabaseAtomicValuesCommandRequest(string database, string server, string instance, string port, string userName, string password, string dacPath, string postPendString)
        {
            this.Database = database;
            this.Server = server;
            this.Instance = instance;
            this.Port = port;
            this.UserName = userName;
            this.Password = password;
            this.DacPath = dacPath;
            this.PostPendString = postPendString;
        }
    }

    /// <summary>
    /// Uses the Username spelling, matching the monitor and cache Update requests rather than the
    /// Add requests.
    /// </summary>
    [Serializable]
    [KnownType(typeof(UpdateReportingDatabaseCommandRequest))]
    public class UpdateReportingDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.UpdateReportingDatabase;

        #endregion

        #region Parameters

        public string Database;

        public string Server;

        public string Instance;

        public string Port;

        public string Username;

        public string Password;

        public string PostPendString;
        #endregion

        public UpdateReportingDatabaseCommandRequest(string database, string server, string instance, string port, string username, string password, string postPendString)
        {
            this.Database = database;
            this.Server = server;
            this.Instance = instance;
            this.Port = port;
            this.Username = username;
            this.Password = password;
            this.PostPendString = postPendString;
        }
    }

    /// <summary>
    /// Reporting lookup with three optional strings and an Int32? Id.
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetReportingDatabaseCommandRequest))]
    public class GetReportingDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.GetReportingDatabase;

        #endregion

        #region Parameters

        public string Database;

        public string Server;

        public string Instance;

        public Int32? Id;

        #endregion

        public GetReportingDatabaseCommandRequest(string database, string server, string instance, Int32? id)
        {
            this.Database = database;
            this.Server = server;
            this.Instance = instance;
            this.Id = id;
        }
    }

    /// <summary>
    /// Like SetMonitorDatabaseCommandRequest, this one carries a PostPendString next to the
    /// database object, unlike the cache Set request.
    /// </summary>
    [Serializable]
    [KnownType(typeof(SetReportingDatabaseCommandRequest))]
    public class SetReportingDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.SetReportingDatabase;

        #endregion

        #region Parameters

        public ReportingDatabase ReportingDatabase;

        public string PostPendString;

        #endregion

        public SetReportingDatabaseCommandRequest(ReportingDatabase reportingDatabase, string postPendString)
        {
            this.ReportingDatabase = reportingDatabase;
            this.PostPendString = postPendString;
        }
    }

    /// <summary>
    /// Carries only the ReportingDatabase to remove.
    /// </summary>
    [Serializable]
    [KnownType(typeof(RemoveReportingDatabaseCommandRequest))]
    public class RemoveReportingDatabaseCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.RemoveReportingDatabase;

        #endregion

        #region Parameters

        public ReportingDatabase ReportingDatabase;

        #endregion

        public RemoveReportingDatabaseCommandRequest(ReportingDatabase reportingDatabase)
        {
            this.ReportingDatabase = reportingDatabase;
        }
    }

    #endregion

    #region ServiceRoles

    /// <summary>
    /// Each of the three defaults is an Int32?, so null means the request carries no value for that
    /// default, while 0 is a real value.
    /// </summary>
    [Serializable]
    [KnownType(typeof(AddRoleCommandRequest))]
    public class AddRoleCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.AddRole;

        #endregion

        #region Parameters

        public Int32? DefaultWorkflowThreads;

        public Int32? DefaultPollingInterval;

        public string Name;

        public Int32? DefaultJobThreads;

        #endregion

        /// <summary>
        /// Parameter order is workflow threads, polling interval, name, job threads, so the two
        /// thread counts are not adjacent. Since the first, second and fourth are all Int32?,
        /// swapping any two of them compiles silently.
        /// </summary>
        public AddRoleCommandRequest(Int32? defaultWorkflowThreads, Int32? defaultPollingInterval, string name, Int32? defaultJobThreads)
        {
            this.DefaultWorkflowThreads = defaultWorkflowThreads;
            this.DefaultPollingInterval = defaultPollingInterval;
            this.Name = name;
            this.DefaultJobThreads = defaultJobThreads;
        }
    }

    /// <summary>
    /// Role lookup. Its Id is a Guid?, not the Int32? used by the database, cache path and endpoint
    /// lookups.
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetRoleCommandRequest))]
    public class GetRoleCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.GetRole;

        #endregion

        #region Parameters

        public Guid? Id;

        public string Name;
        
        #endregion

        /// <summary>
        /// Either argument may be null. new GetRoleCommandRequest(null, "x") carries only a name,
        /// and passing (null, null) carries neither.
        /// </summary>
        public GetRoleCommandRequest(Guid? id, string name)
        {
            this.Id = id;
            this.Name = name;
        }
    }

    /// <summary>
    /// Carries a whole Role object and no separate name or id fields.
    /// </summary>
    [Serializable]
    [KnownType(typeof(SetRoleCommandRequest))]
    public class SetRoleCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.SetRole;

        #endregion

        #region Parameters

        /// <summary>
        /// Fully qualified, so the field resolves to the Role in
        /// Capture.Core.Data.Api.Configuration whatever other imported namespaces contain.
        /// </summary>
        public Capture.Core.Data.Api.Configuration.Role Role;

        #endregion

        public SetRoleCommandRequest(Capture.Core.Data.Api.Configuration.Role role)
        {
            this.Role = role;
        }
    }

    /// <summary>
    /// Carries only the Role to remove, typed the same fully qualified way as in
    /// SetRoleCommandRequest.
    /// </summary>
    [Serializable]
    [KnownType(typeof(RemoveRoleCommandRequest))]
    public class RemoveRoleCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.RemoveRole;

        #endregion

        #region Parameters

        public Capture.Core.Data.Api.Configuration.Role Role;

        #endregion

        public RemoveRoleCommandRequest(Capture.Core.Data.Api.Configuration.Role role)
        {
            this.Role = role;
        }
    }

    #endregion

    #region ServiceEndpoints

    /// <summary>
    /// Adds an endpoint from an existing ServiceEndpoint object plus a TempDirectory string.
    /// </summary>
    [Serializable]
    [KnownType(typeof(AddServiceEndpointEndpointCommandRequest))]
    public class AddServiceEndpointEndpointCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.AddServiceEndpointEndpoint;

        #endregion

        #region Parameters

        public ServiceEndpoint Endpoint;

        public string TempDirectory;
        
        #endregion

        public AddServiceEndpointEndpointCommandRequest(ServiceEndpoint endpoint, string tempDirectory)
        {
            this.Endpoint = endpoint;
            this.TempDirectory = tempDirectory;
        }
    }

    /// <summary>
    /// Adds an endpoint described only by machine and service names, with a TempDirectory. No
    /// ServiceEndpoint object is involved.
    /// </summary>
    [Serializable]
    [KnownType(typeof(AddServiceEndpointExplicitCommandRequest))]
    public class AddServiceEndpointExplicitCommandRequest : ICommandRequest
    {
      
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.AddServiceEndpointExplicit;

        #endregion

        #region Parameters

        public string MachineName;

        public string ServiceName;

        public string TempDirectory;
        
        #endregion

        /// <summary>
        /// Order is (machineName, serviceName, tempDirectory). All three are strings, so transposed
        /// arguments are not caught.
        /// </summary>
        public AddServiceEndpointExplicitCommandRequest(string machineName, string serviceName, string tempDirectory)
        {
            this.MachineName = machineName;
            this.ServiceName = serviceName;
            this.TempDirectory = tempDirectory;
        }
    }

    /// <summary>
    /// Install request. Its constructor takes serviceName before machineName, the reverse of
    /// AddServiceEndpointExplicitCommandRequest and the Specific start and stop requests, and both
    /// are strings.
    /// </summary>
    [Serializable]
    [KnownType(typeof(InstallServiceEndpointCommandRequest))]
    public class InstallServiceEndpointCommandRequest : ICommandRequest
    {
      
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.InstallServiceEndpoint;

        #endregion

        #region Parameters

        public string ServiceName;

        public string MachineName;
        
        /// <summary>
        /// An Int32, unlike the string Port fields in the database requests. Nothing range-checks
        /// it, so 0 or 70000 is stored as given.
        /// </summary>
        public Int32 AgentPort;
        
        public string TempDirectory;
        
        /// <summary>
        /// Named LogonUsername and LogonPassword rather than UserName and Password, so code keyed
        /// on field names must use these names for this request.
        /// </summary>
        public string LogonUsername;
        
        public string LogonPassword;
       #endregion
        
        /// <summary>
        /// Six arguments. The only non-string is agentPort, third in the list.
        /// </summary>
        public InstallServiceEndpointCommandRequest (string serviceName, string machineName, Int32 agentPort, string tempDirectory, string logonUsername, string logonPassword)
        {
            this.ServiceName = serviceName;
            this.MachineName = machineName;
            this.AgentPort = agentPort;
            this.TempDirectory = tempDirectory;
            this.LogonUsername = logonUsername;
            this.LogonPassword = logonPassword;
        }
    }

    /// <summary>
    /// Uninstalls the given ServiceEndpoint using the UserName and Password carried alongside it.
    /// </summary>
    [Serializable]
    [KnownType(typeof(UninstallServiceEndpointExplicitCredentialsCommandRequest))]
    public class UninstallServiceEndpointExplicitCredentialsCommandRequest : ICommandRequest
    {
      
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.UninstallServiceEndpointExplicitCredentials;

        #endregion

        #region Parameters

        public ServiceEndpoint Endpoint;

        public string UserName;
        
        public string Password;        
        #endregion

        public UninstallServiceEndpointExplicitCredentialsCommandRequest(ServiceEndpoint endpoint, string userName, string password)
        {
            this.Endpoint = endpoint;
            this.UserName = userName;
            this.Password = password;
        }
    }

    /// <summary>
    /// Uninstalls with the endpoint object alone. It carries no credential fields, which
    /// distinguishes it from the explicit-credentials variant.
    /// </summary>
    [Serializable]
    [KnownType(typeof(UninstallServiceEndpointCredentialObjectCommandRequest))]
    public class UninstallServiceEndpointCredentialObjectCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.UninstallServiceEndpointCredentialObject;

        #endregion

        #region Parameters

        public ServiceEndpoint Endpoint;
        
        #endregion

        public UninstallServiceEndpointCredentialObjectCommandRequest(ServiceEndpoint endpoint)
        {
            this.Endpoint = endpoint;
        }
    }

    /// <summary>
    /// Endpoint lookup. The nullable Id comes first in both the fields and the constructor,
    /// followed by machine and service names.
    /// </summary>
    [Serializable]
    [KnownType(typeof(GetServiceEndpointCommandRequest))]
    public class GetServiceEndpointCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.GetServiceEndpoint;

        #endregion

        #region Parameters

        public Int32? Id;

        public string MachineName;

        public string ServiceName;
        #endregion

        public GetServiceEndpointCommandRequest(Int32? id, string machineName, string serviceName)
        {
            this.Id = id;
            this.MachineName = machineName;
            this.ServiceName = serviceName;
        }
    }

    /// <summary>
    /// Carries a single ServiceEndpoint. A null endpoint is stored as is.
    /// </summary>
    [Serializable]
    [KnownType(typeof(SetServiceEndpointCommandRequest))]
    public class SetServiceEndpointCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.SetServiceEndpoint;

        #endregion

        #region Parameters

        public ServiceEndpoint Endpoint;
        #endregion

        public SetServiceEndpointCommandRequest(ServiceEndpoint endpoint)
        {
            this.Endpoint = endpoint;
        }
    }

    #endregion

    /// <summary>
    /// Starts the given ServiceEndpoint with no credentials in the request.
    /// </summary>
    [Serializable]
    [KnownType(typeof(StartServiceEndpointEndpointSetCommandRequest))]
    public class StartServiceEndpointEndpointSetCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.StartServiceEndpointEndpointSet;

        #endregion

        #region Parameters

        public ServiceEndpoint Endpoint;
 
        #endregion

        public StartServiceEndpointEndpointSetCommandRequest(ServiceEndpoint endpoint)
        {
            this.Endpoint = endpoint;
        }
    }

    /// <summary>
    /// Start request carrying the ServiceEndpoint plus explicit UserName and Password. Its field
    /// layout is the same as the Uninstall and Stop explicit-credentials requests.
    /// </summary>
    [Serializable]
    [KnownType(typeof(StartServiceEndpointEndpointExplicitCredentialsCommandRequest))]
    public class StartServiceEndpointEndpointExplicitCredentialsCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.StartServiceEndpointEndpointExplicitCredentials;

        #endregion

        #region Parameters

        public ServiceEndpoint Endpoint;

        public string UserName;
        
        public string Password;        
        #endregion

        public StartServiceEndpointEndpointExplicitCredentialsCommandRequest(ServiceEndpoint endpoint, string userName, string password)
        {
            this.Endpoint = endpoint;
            this.UserName = userName;
            this.Password = password;
        }
    }

    /// <summary>
    /// Start request that names the endpoint by machine and service rather than by object.
    /// Credentials come first in the constructor: (userName, password, machineName, serviceName).
    /// </summary>
    [Serializable]
    [KnownType(typeof(StartServiceEndpointSpecificExplicitCredentialsCommandRequest))]
    public class StartServiceEndpointSpecificExplicitCredentialsCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.StartServiceEndpointSpecificExplicitCredentials;

        #endregion

        #region Parameters

        public string UserName;
        
        public string Password;        

        public string MachineName;

        public string ServiceName;

        #endregion

        /// <summary>
        /// All four parameters are strings, so putting machineName first, as the Specific endpoint
        /// request below does, compiles and stores the values in the wrong fields.
        /// </summary>
        public StartServiceEndpointSpecificExplicitCredentialsCommandRequest(string userName, string password, string machineName, string serviceName)
        {
            this.UserName = userName;
            this.Password = password;
            this.MachineName = machineName;
            this.ServiceName = serviceName;
        }
    }

    /// <summary>
    /// Names the endpoint by machine and service only, in the order (machineName, serviceName),
    /// with no credentials.
    /// </summary>
    [Serializable]
    [KnownType(typeof(StartServiceEndpointSpecificEndpointCommandRequest))]
    public class StartServiceEndpointSpecificEndpointCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.StartServiceEndpointSpecificEndpoint;

        #endregion

        #region Parameters

        public string MachineName;

        public string ServiceName;

        #endregion

        public StartServiceEndpointSpecificEndpointCommandRequest(string machineName, string serviceName)
        {
            this.MachineName = machineName;
            this.ServiceName = serviceName;
        }
    }

    /// <summary>
    /// Stop counterpart of StartServiceEndpointEndpointSetCommandRequest, with the endpoint object
    /// only.
    /// </summary>
    [Serializable]
    [KnownType(typeof(StopServiceEndpointEndpointSetCommandRequest))]
    public class StopServiceEndpointEndpointSetCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.StopServiceEndpointEndpointSet;

        #endregion

        #region Parameters

        public ServiceEndpoint Endpoint;

        #endregion

        public StopServiceEndpointEndpointSetCommandRequest(ServiceEndpoint endpoint)
        {
            this.Endpoint = endpoint;
        }
    }

    /// <summary>
    /// Stop counterpart of the Start explicit-credentials request, with the same three fields and
    /// the same constructor order.
    /// </summary>
    [Serializable]
    [KnownType(typeof(StopServiceEndpointEndpointExplicitCredentialsCommandRequest))]
    public class StopServiceEndpointEndpointExplicitCredentialsCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.StopServiceEndpointEndpointExplicitCredentials;

        #endregion

        #region Parameters

        public ServiceEndpoint Endpoint;

        public string UserName;
        
        public string Password;        
        #endregion

        public StopServiceEndpointEndpointExplicitCredentialsCommandRequest(ServiceEndpoint endpoint, string userName, string password)
        {
            this.Endpoint = endpoint;
            this.UserName = userName;
            this.Password = password;
        }
    }

    /// <summary>
    /// Stop counterpart of StartServiceEndpointSpecificExplicitCredentialsCommandRequest.
    /// Credentials again come before machine and service names.
    /// </summary>
    [Serializable]
    [KnownType(typeof(StopServiceEndpointSpecificExplicitCredentialsCommandRequest))]
    public class StopServiceEndpointSpecificExplicitCredentialsCommandRequest : ICommandRequest
    {
        #region ICommandRequest Members
        CommandName ICommandRequest.Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
            }
        }

        private CommandName _command = CommandName.StopServiceEndpointSpecificExplicitCredentials;

        #endregion

        #region Parameters

        public string UserName;
        
        public string Password;        

        public string MachineName;

        public string ServiceName;

        #endregion

        /// <summary>
        /// Stores the four strings by position with no checks. Null or empty credentials are
        /// carried unchanged.
        /// </summary>
        public StopServiceEndpointSpecificExplicitCredentialsCommandRequest(string userName, string password, string machineName, string serviceName)
        {
            this.UserName = userName;
            this.Password = password;
            this.MachineName = machineName;
            this.ServiceName = serviceName;
        }
    }
    
}
