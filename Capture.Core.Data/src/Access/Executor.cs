/*
 * Wraps one MySQL connection and one command so callers can add parameters and run the command,
 * optionally riding out short database outages. The connection is opened in the constructor. When
 * tolerance is switched on in the application settings, opening the connection and the Execute
 * methods with default arguments catch a MySqlException whose error number is in the tolerated
 * list, sleep, and call themselves again, logging the first error and, after the eventual success,
 * how long the outage lasted. The int overloads instead retry a fixed number of times without
 * sleeping. The three settings are read once and cached in static fields shared by every instance.
 */
namespace Capture.Core.Data.Access
{
   using Capture.Core.Data.Contracts.Access;
   using System;
   using System.Collections;
   using System.Configuration;
   using System.Data;
   using MySqlConnector;
   using System.Diagnostics;
   using System.Linq;
   using System.Threading;

    /// <summary>
    /// This class is NOT thread safe.
    /// </summary>
    public class Executor : IExecutor
    {
        /// <summary>
        /// Null means the setting has not been read yet; after the first read the value is cached
        /// for the process, so later changes to the setting are not seen.
        /// </summary>
        static bool? _enableSQLTolerance = null;
        private bool EnableSQLTolerance
        {
            get
            {
                if (!_enableSQLTolerance.HasValue)
                {
                    if (ConfigurationManager.AppSettings["EnableSQLTolerance"] != null)
                    {
                        // bool.Parse accepts only true or false in any letter case, so any other
                        // text throws here, and that happens only when the first exception reaches
                        // CatchSleepContinue.
                        _enableSQLTolerance = bool.Parse(ConfigurationManager.AppSettings["EnableSQLTolerance"]);
                    }
                    else
                    {
                        _enableSQLTolerance = false;
                    }
                }
                return _enableSQLTolerance.Value;
            }
        }

        // The MySQL error numbers of an outage that a retry may outlive: the server gone or unreachable, a deadlock, a lock-wait timeout.
        static readonly int[] DefaultToleratedErrors = { (int)MySqlErrorCode.UnableToConnectToHost, (int)MySqlErrorCode.LockDeadlock, (int)MySqlErrorCode.LockWaitTimeout };

        static Hashtable _sQLToleranceServerityList = null;
        /// <summary>
        /// Maps each tolerated MySQL error number to itself, so ContainsKey works as a set lookup.
        /// </summary>
        private Hashtable SQLToleranceServerityList
        {
            get
            {
                if (_sQLToleranceServerityList == null)
                {
                    if (ConfigurationManager.AppSettings["SQLToleranceServerityList"] != null)
                    {
                        _sQLToleranceServerityList = new Hashtable();
                        // The setting is a semicolon-separated list of integers; for example
                        // "10;20" gives keys 10 and 20. An empty entry, such as one left by a
                        // trailing semicolon, fails int.Parse, and a repeated number makes
                        // Hashtable.Add throw.
                        foreach (string n in ConfigurationManager.AppSettings["SQLToleranceServerityList"].Split(';').ToArray())
                        {
                            _sQLToleranceServerityList.Add(int.Parse(n), int.Parse(n));
                        }
                    }
                    else
                    {
                        // Without the setting, the three default error numbers above are used.
                        _sQLToleranceServerityList = new Hashtable();
                        foreach (int n in DefaultToleratedErrors)
                        {
                            _sQLToleranceServerityList.Add(n, n);
                        }
                    }
                }
                return _sQLToleranceServerityList;
            }
        }

        /// <summary>
        /// -1 marks the value as not yet read; without the setting the delay is 1000 ms.
        /// </summary>
        static int _sQLToleranceSleepMilliseconds = -1;
        private int SQLToleranceSleepMilliseconds
        {
            get
            {
                if (_sQLToleranceSleepMilliseconds == -1)
                {
                    if (ConfigurationManager.AppSettings["SQLToleranceSleepMilliseconds"] != null)
                    {
                        _sQLToleranceSleepMilliseconds = int.Parse(ConfigurationManager.AppSettings["SQLToleranceSleepMilliseconds"]);
                    }
                    else
                    {
                        _sQLToleranceSleepMilliseconds = 1000;
                    }
                }
                return _sQLToleranceSleepMilliseconds;
            }
        }

        /// <summary>
        /// Returns true only after sleeping, and only when tolerance is enabled, the exception is a
        /// MySqlException and its error code is in the tolerated list; every other case returns
        /// false so the caller rethrows.
        /// </summary>
        private bool CatchSleepContinue(Exception e)
        {
            if (EnableSQLTolerance)
            {
                MySqlException sqlEx = e as MySqlException;
                if (sqlEx != null)
                {
                    if (SQLToleranceServerityList.ContainsKey((int)sqlEx.ErrorCode))
                    {
                        Thread.Sleep(SQLToleranceSleepMilliseconds);
                        return true;
                    }
                    
                    return false;
                }
            }
            return false;
        }

        string productname = "AlvaDor";
        public Executor(string connectionString)
            : this(connectionString, "")
        {

        }

        /// <summary>
        /// The connection is opened here, so every constructed Executor holds an open connection
        /// until Dispose.
        /// </summary>
        public Executor(string connectionString, string command)
        {
            if (string.IsNullOrWhiteSpace(connectionString))
            {                
                throw new ArgumentException("The Connection String is not valid or you did not provide a valid Cluster.");
            }
            this.conn = new MySqlConnection(connectionString);
            OpenConn(conn);
            this.cmd = new MySqlCommand(command, this.conn);
            // A command without a space is taken as a stored procedure name: "GetBatch" runs as a
            // procedure, while "SELECT 1" keeps the default text type. The empty command from the
            // one-argument constructor also has no space and is marked as a procedure.
            if (!command.Contains(" "))
            {
                this.cmd.CommandType = CommandType.StoredProcedure;
            }
        }

        /// <summary>
        /// Retries by recursion while CatchSleepContinue allows it. hasLogged limits the error
        /// entry to one per outage, and sw and outageStart are created on the first failure and
        /// carried through each retry. For example, two failures with the default 1000 ms delay
        /// followed by a success write one error entry and one warning reporting about 2000 ms or
        /// more.
        /// </summary>
        private void OpenConn(MySqlConnection conn, bool hasLogged = false, Stopwatch sw = null, DateTime? outageStart = null)
        {
                try
                {
                    conn.Open();

                    if (sw != null)
                    {
                        sw.Stop();
                        EventLog.WriteEntry(productname, string.Format("SQL Outage lasted {0} milliseconds, started {1} UTC", sw.ElapsedMilliseconds, outageStart), EventLogEntryType.Warning, 10001);
                    }
                }
                catch (Exception e)
                {
                    if (CatchSleepContinue(e))
                    {

                        if (!hasLogged)
                        {
                            EventLog.WriteEntry(productname, string.Format("SQL Error {0}", e), EventLogEntryType.Error, 10000);
                            hasLogged = true;
                        }
                        if (sw == null)
                        {
                            sw = Stopwatch.StartNew();
                            outageStart = DateTime.UtcNow;
                        }
                        // Each retry adds a stack frame, and retries continue for as long as each
                        // failure is tolerated.
                        OpenConn(conn, hasLogged, sw, outageStart);
                    }
                    else
                    {
                        // throw; rethrows the rejected exception with its original stack trace.
                        throw;
                    }
                }
        }

        public MySqlConnection conn { get; set; }
        public MySqlCommand cmd { get; set; }
        public int RetryCount { get; set; }

        /// <summary>
        /// Uses the same tolerance scheme as OpenConn, applied to running the command on the
        /// already open connection; callers leave the three arguments at their defaults, and the
        /// recursion fills them in.
        /// </summary>
        public int ExecuteNonQuery(bool hasLogged = false, Stopwatch sw = null, DateTime? outageStart = null)
        {
            var res = 0;
            try
            {
                res = cmd.ExecuteNonQuery();

                if (sw != null)
                {
                    sw.Stop();
                    EventLog.WriteEntry(productname, string.Format("SQL Outage lasted {0} milliseconds, started {1} UTC", sw.ElapsedMilliseconds, outageStart), EventLogEntryType.Warning, 10001);
                }

                return res;
            }
            catch (Exception e)
            {
                if (CatchSleepContinue(e))
                {
                    if (!hasLogged)
                    {
                        EventLog.WriteEntry(productname, string.Format("SQL Error {0}", e), EventLogEntryType.Error, 10000);
                        hasLogged = true;
                    }
                    if (sw == null)
                    {
                        sw = Stopwatch.StartNew();
                        outageStart = DateTime.UtcNow;
                    }
                    return ExecuteNonQuery(hasLogged, sw, outageStart);
                }
                throw;
            }
        }
        /// <summary>
        /// Makes up to retriesLeft + 1 attempts with no delay: with 2, attempts run with 2, 1 and 0
        /// left, and the failure at 0 is rethrown. Any exception type is retried here, not only
        /// tolerated MySQL errors.
        /// </summary>
        public int ExecuteNonQuery(int retriesLeft)
        {
            try
            {
                return cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (retriesLeft-- > 0)
                {
                    //failed connection may result in a closed connection.
                    //opening an opened connection may result in an exception.
                    if (conn.State == System.Data.ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    return ExecuteNonQuery(retriesLeft);
                }
                else
                    throw;
            }
        }

        public object ExecuteScalar(bool hasLogged = false, Stopwatch sw = null, DateTime? outageStart = null)
        {
            try
            {
                var res = cmd.ExecuteScalar();

                if (sw != null)
                {
                    sw.Stop();
                    EventLog.WriteEntry(productname, string.Format("SQL Outage lasted {0} milliseconds, started {1} UTC", sw.ElapsedMilliseconds, outageStart), EventLogEntryType.Warning, 10001);
                }

                return res;
            }
            catch (Exception e)
            {
                if (CatchSleepContinue(e))
                {
                    if (!hasLogged)
                    {
                        EventLog.WriteEntry(productname, string.Format("SQL Error {0}", e), EventLogEntryType.Error, 10000);
                        hasLogged = true;
                    }
                    if (sw == null)
                    {
                        sw = Stopwatch.StartNew();
                        outageStart = DateTime.UtcNow;
                    }
                    return ExecuteScalar(hasLogged, sw, outageStart);
                }
                throw;
            }
        }

        /// <summary>
        /// Uses the same fixed-count retry as ExecuteNonQuery(int), returning the first column of
        /// the first row.
        /// </summary>
        public object ExecuteScalar(int retriesLeft)
        {
            try
            {
                return cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                if (retriesLeft-- > 0)
                {
                    //failed connection may result in a closed connection.
                    //opening an opened connection may result in an exception.
                    if (conn.State == System.Data.ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    return ExecuteScalar(retriesLeft);
                }
                else
                    throw;
            }
        }

        /// <summary>
        /// The returned reader runs on this executor's connection, so it must be read and closed
        /// before Dispose, and the command cannot run again on the connection while the reader is
        /// open.
        /// </summary>
        public MySqlDataReader ExecuteReader(bool hasLogged = false, Stopwatch sw = null, DateTime? outageStart = null)
        {
            try
            {
                var res = cmd.ExecuteReader();

                if (sw != null)
                {
                    sw.Stop();
                    EventLog.WriteEntry(productname, string.Format("SQL Outage lasted {0} milliseconds, started {1} UTC", sw.ElapsedMilliseconds, outageStart), EventLogEntryType.Warning, 10001);
                }
                return res;
            }
            catch (Exception e)
            {
                if (CatchSleepContinue(e))
                {
                    if (!hasLogged)
                    {
                        EventLog.WriteEntry(productname, string.Format("SQL Error {0}", e), EventLogEntryType.Error, 10000);
                        hasLogged = true;
                    }
                    if (sw == null)
                    {
                        sw = Stopwatch.StartNew();
                        outageStart = DateTime.UtcNow;
                    }
                    return ExecuteReader(hasLogged, sw, outageStart);
                }
                throw;
            }
        }

        public MySqlDataReader ExecuteReader(int retriesLeft)
        {
            try
            {
                return cmd.ExecuteReader();
            }
            catch (Exception ex)
            {
                if (retriesLeft-- > 0)
                {
                    //failed connection may result in a closed connection.
                    //opening an opened connection may result in an exception.
                    if (conn.State == System.Data.ConnectionState.Closed)
                    {
                        conn.Open();
                    }
                    return ExecuteReader(retriesLeft);
                }
                else
                    throw;
            }
        }

        public void AddParameter(string parameterName, object value)
        {
            // The parameter's database type is inferred from the value.
            cmd.Parameters.Add(new MySqlParameter(parameterName, value));
        }

        /// <summary>
        /// The type is set explicitly, which matters when value is null or DBNull and no type can
        /// be inferred from it.
        /// </summary>
        public void AddParameter(string parameterName, object value, MySqlDbType type)
        {
            MySqlParameter sp = new MySqlParameter(parameterName, type);
            sp.Value = value;
            cmd.Parameters.Add(sp);
        }

        /// <summary>
        /// A table of rows goes as one JSON text parameter; MySQL has no named table types, so typeName only documents the rows' shape.
        /// </summary>
        public void AddParameter(string parameterName, object value, MySqlDbType type, string typeName)
        {
            MySqlParameter sp = new MySqlParameter(parameterName, type);
            sp.Value = value;
            cmd.Parameters.Add(sp);
        }


        /// <summary>
        /// Any exception from disposing is swallowed, so Dispose does not throw.
        /// </summary>
        public void Dispose()
        {
            try
            {
                cmd.Dispose();
                conn.Dispose();

            }
            catch (Exception e)
            {

            }
        }
    }
}
