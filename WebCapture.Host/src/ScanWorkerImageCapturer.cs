/*
 * Lists TWAIN scanners and scans through the scan worker (032), a process of its own that lies beside this
 * assembly. Each call starts the worker, sends it one ScanCommand on the pipe KLScanCommandPipe and serves the
 * pipe KLScanResponsePipe, to which the worker connects once for each ScanResponse, until a response says
 * Finished or the worker ends. The worker writes each page to <ScanDirectory>/<new guid><CaptureFilenameExtension>,
 * which is the image store's file of that guid; a page that replaces pagesToReplace[i] is stored under that page's
 * guid instead. The pipes' names are fixed, so one call runs at a time. The worker's output goes to the log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;
using EVVIVO.Logging.Contracts;
using EVVIVO.ScanHost.Contracts;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using EVVIVO.ScanWorker;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using WebCapture.Contracts;
using WebCapture.Contracts.Config;
using WebCapture.Contracts.Image;
using WebCapture.Services;

namespace WebCapture.Host
{
    public class ScanWorkerImageCapturer : IImageCapturer, IScannerInformationProvider
    {
        private const int CommandPipeTimeoutMilliseconds = 30000;
        private const int WorkerExitTimeoutMilliseconds = 10000;
        private static readonly object OneWorkerAtATime = new object();

        private readonly IWebCaptureConfiguration _configuration;
        private readonly IImageStore _imageStore;
        private readonly ILogger _logger;

        public ScanWorkerImageCapturer(IWebCaptureConfiguration configuration, IImageStore imageStore, ILogger logger)
        {
            _configuration = configuration;
            _imageStore = imageStore;
            _logger = logger;
        }

        public string Type => "TWAIN";

        public List<ScannerInformation> GetAvailableScanners()
        {
            var scanners = new List<ScannerInformation>();
            RunWorker(ScanCommand.GetScannerList(), response => scanners.AddRange(response.Scanners ?? new List<ScannerInformation>()));
            return scanners;
        }

        public void Begin(Action<IFileImage, bool, bool> onImageFileAvailables, Action onComplete, Action<List<string>> onMessage, string scannerId, string scannerName, ScanSettings scanSettings, List<Guid> pagesToReplace)
        {
            var scanner = new ScannerInformation { ScannerType = Type, ScannerId = scannerId, ScannerName = scannerName };
            var pagesScanned = 0;
            try
            {
                RunWorker(ScanCommand.BeginScan(scanner, scanSettings, _configuration.ScanDirectory, _configuration.CaptureFilenameExtension), response =>
                {
                    if (response.FileName != null)
                    {
                        var wasRescan = pagesToReplace != null && pagesScanned < pagesToReplace.Count;
                        IFileImage page = new FileImage(Guid.Parse(Path.GetFileNameWithoutExtension(response.FileName)), response.FileName);
                        if (wasRescan)
                        {
                            page = _imageStore.Store(new StreamImage(pagesToReplace[pagesScanned], File.OpenRead(response.FileName)), true);
                            File.Delete(response.FileName);
                        }
                        pagesScanned++;
                        onImageFileAvailables(page, response.WasCompressed, wasRescan);
                    }
                    else if (response.Messages != null)
                    {
                        onMessage(response.Messages);
                    }
                });
            }
            finally
            {
                onComplete();
            }
        }

        private void RunWorker(ScanCommand command, Action<ScanResponse> onResponse)
        {
            lock (OneWorkerAtATime)
            {
                var worker = Path.Combine(Path.GetDirectoryName(typeof(ScanWorkerImageCapturer).Assembly.Location), ScanWorker.PROCESS_NAME + ".exe");
                var onMono = System.Type.GetType("Mono.Runtime") != null;
                var startInfo = new ProcessStartInfo(onMono ? "mono" : worker, onMono ? "\"" + worker + "\"" : "")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true
                };
                var finished = false;
                using (var responsePipe = new NamedPipeServerStream(ScanResponse.PIPE_NAME, PipeDirection.In, 1, PipeTransmissionMode.Byte))
                using (var process = Process.Start(startInfo))
                {
                    // The worker's output ends when the worker does (Mono's Process can take a running worker for ended). A worker
                    // that ended without a last response gets one sent for it, behind the responses that it sent itself.
                    var ended = new TaskCompletionSource<bool>();
                    process.OutputDataReceived += (sender, e) =>
                    {
                        if (e.Data != null)
                        {
                            _logger.Debug(e.Data);
                            return;
                        }
                        if (!finished)
                            SendFinished();
                        ended.TrySetResult(true);
                    };
                    process.BeginOutputReadLine();
                    try
                    {
                        using (var commandPipe = new NamedPipeClientStream(".", ScanCommand.PIPE_NAME, PipeDirection.Out))
                        {
                            commandPipe.Connect(CommandPipeTimeoutMilliseconds);
                            ScanWorker.Serialize(command, commandPipe);
                        }
                        ScanResponse response;
                        do
                        {
                            responsePipe.WaitForConnection();
                            response = new JsonSerializer().Deserialize<ScanResponse>(new BsonReader(responsePipe) { CloseInput = false });
                            responsePipe.Disconnect();
                            onResponse(response);
                        } while (!response.Finished);
                        finished = true;
                    }
                    finally
                    {
                        if (!ended.Task.Wait(WorkerExitTimeoutMilliseconds))
                            process.Kill();
                    }
                }
            }
        }

        private static void SendFinished()
        {
            try
            {
                using (var responseClient = new NamedPipeClientStream(".", ScanResponse.PIPE_NAME, PipeDirection.Out))
                {
                    responseClient.Connect(1000);
                    ScanWorker.Serialize(ScanResponse.ScanFinished(), responseClient);
                }
            }
            catch (TimeoutException)
            {
                // the responses were read to the end already
            }
        }
    }
}
