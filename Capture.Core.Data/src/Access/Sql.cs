/*
 * Serves as the base class for the database access classes: it holds one connection string and
 * hands out Executor objects built on it. The string is either assigned by a subclass or through
 * the setter, built from a cache database description by Connect, or built on first read from the
 * application settings. The configuration properties read the application settings on each access
 * and are not tied to the stored connection string.
 */
namespace Capture.Core.Data.Access
{
    using System.Configuration;
    using Capture.Core.Data.Configuration;
    using Capture.Core.Data.Contracts.Access;
    using Capture.Core.Data.Contracts.Configuration;
    using Capture.Core.Utility;
    using System.Runtime.Serialization;

    [DataContract(IsReference = true)]
    [KnownType(typeof(Sql))]
    public abstract class Sql : ISql
    {
        /// <summary>
        /// Reads the connection pieces from the application settings. The password counts as
        /// encrypted unless PasswordUnencrypted parses as true, so a missing or blank value or
        /// "false" gives true, "true" gives false, and text that is not a boolean makes bool.Parse
        /// throw.
        /// </summary>
        public static string GetCoreConnectionString()
        {
            string Server = ConfigurationManager.AppSettings["Server"];
            string Instance = ConfigurationManager.AppSettings["Instance"];
            string Database = ConfigurationManager.AppSettings["Database"];
            string Port = ConfigurationManager.AppSettings["Port"];
            string User = ConfigurationManager.AppSettings["User"];
            string Password = ConfigurationManager.AppSettings["Password"];
            string PostPend = ConfigurationManager.AppSettings["ConnectionPostfix"];
            string PasswordUnencrypted = ConfigurationManager.AppSettings["PasswordUnencrypted"];
            bool encrypted = string.IsNullOrWhiteSpace(PasswordUnencrypted) || !bool.Parse(PasswordUnencrypted);
            return Capture.Core.Utility.Database.BuildConnection(Server, Instance, Database, Port, User, Password, PostPend, encrypted);
        }

        /// <summary>
        /// Serialized as the first data member; while the field is null, the string is built from
        /// the application settings and then kept for later reads.
        /// </summary>
        [DataMember(Order = 0)]
        public string ConnectionString
        {
            get
            {
                if (_connectionString == null)
                {
                    _connectionString = GetCoreConnectionString();
                }
                return _connectionString;
            }
            set
            {
                _connectionString = value;
            }
        }
        
        public string Server
        {
            get
            {
                return ConfigurationManager.AppSettings["Server"];
            }
        }

        public string Database
        {
            get
            {
                return ConfigurationManager.AppSettings["Database"];
            }
        }

        public string Instance
        {
            get
            {
                return ConfigurationManager.AppSettings["Instance"];
            }
        }

        public string Port
        {
            get
            {
                return ConfigurationManager.AppSettings["Port"];
            }
        }

        public string UserName
        {
            get
            {
                return ConfigurationManager.AppSettings["User"];
            }
        }

        /// <summary>
        /// Returns the stored setting as is when PasswordUnencrypted is true; otherwise it returns
        /// the result of passing the setting to the decryption helper.
        /// </summary>
        public string Password
        {
            get
            {
                string Password = ConfigurationManager.AppSettings["Password"];
                if (PasswordUnencrypted)
                {
                    return Password;
                }
                else
                {
                    return AlvaDor.Encryption.Encryptor.DecryptKey(Password);
                }
            }
        }

        public string PostPend
        {
            get
            {
                return ConfigurationManager.AppSettings["ConnectionPostfix"];
            }
        }

        public bool PasswordUnencrypted
        {
            get
            {
                string PasswordUnencrypted = ConfigurationManager.AppSettings["PasswordUnencrypted"];
                return (!string.IsNullOrWhiteSpace(PasswordUnencrypted) && bool.Parse(PasswordUnencrypted));
            }
        }

        /// <summary>
        /// Sets the CacheDatabase configuration by building the connection string.
        /// </summary>
        /// <param name="cacheDatabase">The cache database configuration.</param>
        public void Connect(ICacheDatabase cacheDatabase)
        {
            // The cache database's password is always passed as encrypted, whatever
            // PasswordUnencrypted says, and the result replaces any string set earlier.
            _connectionString = Capture.Core.Utility.Database.BuildConnection(cacheDatabase.Server, cacheDatabase.Instance, cacheDatabase.Name, cacheDatabase.Port, cacheDatabase.UserName, cacheDatabase.Password, cacheDatabase.DbPostPend, true);
        }

        /// <summary>
        /// Get an executor with the given clusters connection string.
        /// </summary>
        public IExecutor GetExecutor()
        {
            // Each call makes a new Executor, which opens its own connection at once, so every
            // result must be disposed.
            return new Executor(ConnectionString);
        }

        /// <summary>
        /// Get an executor with the given clusters connection string with a specified command.
        /// </summary>
        /// <param name="command">The command to preload into the executor.</param>
        public IExecutor GetExecutor(string command)
        {
            return new Executor(ConnectionString, command);
        }

        /// <summary>
        /// Protected so that subclass constructors, such as CacheDB's, can set it directly; null
        /// means the string has not been resolved yet.
        /// </summary>
        protected string _connectionString;
    }
}
