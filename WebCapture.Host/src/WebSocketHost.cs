/*
 * The link to the browser page: a web-socket server on this machine. A page connects with its origin and
 * a security token (the query parameter "token"); the connection is refused unless 013's TokenAuthUtility
 * accepts both. Each text message is one command in JSON; its Command and InstanceId fields route it to
 * the command processor, and events for that InstanceId go back on the connection it last came from. An
 * image goes back as an ImageTransmittedEvent text message followed at once by the image bytes.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using EVVIVO.Logging.Contracts;
using Newtonsoft.Json;
using WebCapture.Contracts;
using WebCapture.Contracts.Commands;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;
using WebCapture.Security;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace WebCapture.Host
{
    public class WebSocketHost : IHostCommunication
    {
        private readonly int _port;
        private readonly IWebCaptureConfiguration _configuration;
        private readonly Lazy<ICommandProcessor> _commandProcessor;
        private readonly ITokenStore _tokenStore;
        private readonly ISettingStore _settingStore;
        private readonly ILogger _logger;
        private readonly ConcurrentDictionary<Guid, string> _sessionOfInstance = new ConcurrentDictionary<Guid, string>();
        private WebSocketServer _server;

        public WebSocketHost(int port, IWebCaptureConfiguration configuration, Lazy<ICommandProcessor> commandProcessor, ITokenStore tokenStore,
            ISettingStore settingStore, ILogger logger)
        {
            _port = port;
            _configuration = configuration;
            _commandProcessor = commandProcessor;
            _tokenStore = tokenStore;
            _settingStore = settingStore;
            _logger = logger;
        }

        public void Start()
        {
            _server = new WebSocketServer(IPAddress.Loopback, _port, _configuration.UseSSL);
            if (_configuration.UseSSL)
            {
                _server.SslConfiguration.ServerCertificate = new X509Certificate2(_configuration.OverrideCertificatePath, _configuration.OverrideCertificatePass);
            }
            _server.AddWebSocketService("/", () => new Connection(this));
            _server.Start();
        }

        public void Stop()
        {
            _server?.Stop();
        }

        public void SendEvent(IEvent ev, Guid instanceId)
        {
            ev.InstanceId = instanceId;
            Send(instanceId, session => session.Context.WebSocket.Send(JsonConvert.SerializeObject(ev)));
        }

        public void SendImage(IImage img, ImageTransmittedQuality qual, string BatchName, Guid documentId, uint pageOrder, Guid instanceId, bool CloseStream = true)
        {
            var stream = img.GetStream();
            try
            {
                var bytes = new byte[stream.Length];
                stream.Position = 0;
                stream.Read(bytes, 0, bytes.Length);
                stream.Position = 0;

                var header = new ImageTransmittedEvent
                {
                    InstanceId = instanceId,
                    BatchName = BatchName,
                    DocumentId = documentId,
                    ImageId = img.ImageUUID,
                    Quality = qual,
                    PageOrder = pageOrder
                };
                Send(instanceId, session =>
                {
                    session.Context.WebSocket.Send(JsonConvert.SerializeObject(header));
                    session.Context.WebSocket.Send(bytes);
                });
            }
            finally
            {
                if (CloseStream)
                {
                    stream.Dispose();
                }
            }
        }

        private void Send(Guid instanceId, Action<IWebSocketSession> send)
        {
            IWebSocketSession session;
            if (!_sessionOfInstance.TryGetValue(instanceId, out var sessionId) || !_server.WebSocketServices["/"].Sessions.TryGetSession(sessionId, out session))
            {
                _logger.Warning("No page is connected for instance " + instanceId);
                return;
            }

            // An image is two messages in a row, so one connection sends one message group at a time.
            lock (session)
            {
                send(session);
            }
        }

        private class Connection : WebSocketBehavior
        {
            private readonly WebSocketHost _host;

            public Connection(WebSocketHost host)
            {
                _host = host;
            }

            protected override void OnOpen()
            {
                bool accepted;
                try
                {
                    accepted = TokenAuthUtility.AuthToken(Context.Origin, Context.QueryString["token"], _host._tokenStore, _host._logger, _host._settingStore);
                }
                catch (Exception e)
                {
                    _host._logger.Critical("Web socket connection rejected: its token could not be read.", e);
                    accepted = false;
                }

                if (!accepted)
                {
                    Context.WebSocket.Close(CloseStatusCode.PolicyViolation, "Connection refused");
                }
            }

            protected override void OnMessage(MessageEventArgs e)
            {
                try
                {
                    var command = JsonConvert.DeserializeObject<CommandBase>(e.Data);
                    _host._sessionOfInstance[command.InstanceId] = ID;
                    _host._commandProcessor.Value.ProcessCommand(command.Command, e.Data);
                }
                catch (Exception ex)
                {
                    _host._logger.Error("A message from the page could not be read: " + e.Data, ex);
                }
            }
        }
    }
}
