/*
 * Declares a disposable wrapper around one MySqlConnection and MySqlCommand pair. Parameters are
 * added to the command, and then one of three execute calls runs it. Each execute call has two
 * overloads: one takes logging, timing and outage-start state, the other a retriesLeft count.
 */
using System;
using System.Data;
using MySqlConnector;
using System.Diagnostics;

namespace Capture.Core.Data.Contracts.Access
{
	public interface IExecutor : IDisposable
	{
        MySqlConnection conn { get; set; }
        MySqlCommand cmd { get; set; }

	    int RetryCount { get; set; }
        int ExecuteNonQuery(bool hasLogged = false, Stopwatch sw = null, DateTime? outageStart = null);
		int ExecuteNonQuery(int retriesLeft);
		object ExecuteScalar(bool hasLogged = false, Stopwatch sw = null, DateTime? outageStart = null);
		object ExecuteScalar(int retriesLeft);
		MySqlDataReader ExecuteReader(bool hasLogged = false, Stopwatch sw = null, DateTime? outageStart = null);
		MySqlDataReader ExecuteReader(int retriesLeft);
        void AddParameter(string parameterName, object value);
        void AddParameter(string parameterName, object value, MySqlDbType type);
        void AddParameter(string parameterName, object value, MySqlDbType type, string typeName);

        /// <summary>
        /// Redeclaring Dispose with new hides IDisposable.Dispose; a single public Dispose in the
        /// implementing class satisfies both.
        /// </summary>
        new void Dispose();
	}
}
