/*
 * Holds the settings for a WebSocket dispatch connection as one object that implements four
 * settings interfaces. It gives defaults for the endpoint, the client identity and auth header
 * names, caching, and request timing.
 */
using Batch.MAH.Domain;
using DispatchLayer.Contracts;
using MCF.Communication.Contracts.Exchange;
using MCF.Communication.Pipeline.NetCoreWebSocket;
using System;

namespace WebCapture.Services.Domain
{
	public class ScanDispatchLayerSettings : IDispatchLayerSettings, IWebSocketPipelineSettings, IRequesterSettings, IConnectionStringManagerSettings
	{
		public Guid DispatchLayerIdentifier { get; set; } = Guid.NewGuid();
		public bool IsBatchServiceHost { get; set; }
		public int Port { get; set; } = 7214;
		public string Path { get; set; } = "/batch_service_ws";
		public string Host { get; set; } = "localhost";
		public string Scheme { get; set; } = "ws://";
		public string Server => $"{Scheme}{Host}:{Port}";

		public Guid? ClientIdentity { get; set; } = Guid.NewGuid();
		public string ClientIdKey { get; set; } = "x-client-guid";
		public string AuthKey { get; set; } = "x-auth-token";
		public string CacheLocation { get; set; }

		public int PurgeCacheFileAfterInactiveMinutes { get; set; } = -1;

		public string AuthorityLocation { get; set; }
		/// <summary>
		/// Two minutes expressed in milliseconds, which is 120000.
		/// </summary>
		public int WaitForResponseTimeoutMS { get; set; } = (int)TimeSpan.FromMinutes(2).TotalMilliseconds;
		public long LogIfRequestTakesLongerThanS { get; set; } = 30L;
		
		public string ConnectionStringEncryptionKey { get; }
	}
}
