using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

namespace Capture.Core.Data.Contracts.Access
{
	public interface IExecutor : IDisposable
	{
        SqlConnection conn { get; set; }
        SqlCommand cmd { get; set; }

	    int RetryCount { get; set; }
        int ExecuteNonQuery(bool hasLogged = false, Stopwatch sw = null, DateTime? outageStart = null);
		int ExecuteNonQuery(int retriesLeft);
		object ExecuteScalar(bool hasLogged = false, Stopwatch sw = null, DateTime? outageStart = null);
		object ExecuteScalar(int retriesLeft);
		SqlDataReader ExecuteReader(bool hasLogged = false, Stopwatch sw = null, DateTime? outageStart = null);
		SqlDataReader ExecuteReader(int retriesLeft);
        void AddParameter(string parameterName, object value);
        void AddParameter(string parameterName, object value, SqlDbType type);
        void AddParameter(string parameterName, object value, SqlDbType type, string typeName);

        new void Dispose();
	}
}
