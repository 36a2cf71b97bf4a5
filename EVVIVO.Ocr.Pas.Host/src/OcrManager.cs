/*
 * Runs OCR work in separate worker processes and exchanges items with them over two named pipes
 * whose names end in Name. StartWorkers opens an outbound "work" pipe server and an inbound
 * "response" pipe server, then starts a background thread that keeps the configured number of
 * child workers running. For each connection on the work pipe, one item is taken from WorkQueue
 * and written as BSON; for each connection on the response pipe, one BSON OcrResponse is read and
 * passed to WorkQueue.CompletedWork. Each connection callback disposes its server and opens a new
 * one while _running is true. Stop clears _running and connects dummy clients so pending waits
 * finish without reopening.
 */
using EVVIVO.Logging.Contracts;
using EVVIVO.Ocr.Pas.Host.IOC;
using EVVIVO.Ocr.Pas.Worker;
using EVVIVO.Pas.Ocr.Contracts;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using Bson = Newtonsoft.Json.Bson;

namespace EVVIVO.Ocr.Pas.Host
{
    /// <summary>
    /// Pairs a work item with the callback that should receive its response.
    /// </summary>
    internal class OcrContract
    {
        public OcrWork Work;
        public Action<OcrResponse> Callback;
        public OcrContract(OcrWork work, Action<OcrResponse> callback)
        {
            this.Work = work;
            this.Callback = callback;
        }
    }


    public class OcrManager : IOcrManager
    {
        private const int DEFAULT_PROC_COUNT = 1;
        private int workerCount;
        const bool DEBUG = false;
        ILogger _logger;
        public string Name;

        public WorkQueue WorkQueue = new WorkQueue();
        /// <summary>
        /// Starts true, and StartWorkers sets it again, so a manager can be started after Stop; the
        /// pipe callbacks and the keep-alive loop read it to decide whether to continue.
        /// </summary>
        bool _running = true;
        public string InstallationPath = "";

        public OcrManager(ILogger logger, IOcrConfig ocrConfig)
        {
            _logger = logger;
            this.workerCount = ocrConfig.NumWorkers;
            this.InstallationPath = ocrConfig.InstallPath;
            this.Name = ocrConfig.Name;
        }
        /// <summary>
        /// Checks worker process (number of processes count) and fills to correct count var
        /// </summary>
        private void keepAliveWorkers()
        {
            (new Thread(() =>
            {
                // The loop runs on a background thread, so it does not keep the host process alive
                // on exit.
                try
                {
                    while (_running)
                    {
                        try
                        {
                            var procCount = getCurrentWorkers();
                            // Only shortfalls are filled: with workerCount 3 and one live child,
                            // two workers start; a negative count (more children than configured)
                            // starts none and stops none.
                            var missingCount = workerCount - procCount.Length;
                            for (int i = 0; i < missingCount; i++)
                            {
                                _logger.Info("Starting OCR worker at {0}/{1}.exe", InstallationPath, "EVVIVO.Ocr.Pas.Worker");
                                CreateNewProcess(InstallationPath, "EVVIVO.Ocr.Pas.Worker.exe", Name);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors, including the one getCurrentWorkers throws when a parent
                            // cannot be read, skip only this round; the next check follows after
                            // the sleep.
                            _logger.Verbose(ex.ToString());
                        }
                        // Polls once per second, so a crashed worker is replaced within about a
                        // second and the loop ends about a second after _running turns false.
                        Thread.Sleep(1000);
                    }
                }
                catch (ThreadAbortException)
                {
                    // Cancels a thread abort so it ends the loop quietly instead of propagating.
                    Thread.ResetAbort();
                }
            })
            { IsBackground = true }).Start();
        }

        /// <summary>
        /// Returns only workers whose parent is this process, so workers started by other hosts are
        /// not counted.
        /// </summary>
        Process[] getCurrentWorkers()
        {
            Process currentProcess = Process.GetCurrentProcess();
            return ProcessExtensions.GetProcessesByExeName("EVVIVO.Ocr.Pas.Worker")
                .Where(x => {
                    using (var parent = x.Parent())
                    {
                        // One unreadable parent throws out of the whole query, so the count for
                        // that round is abandoned instead of underestimated.
                        if (parent == null) {
                            throw new ObjectDisposedException("Unable to verify parent process.");
                        }
                        return parent.Id==currentProcess.Id;
                    }
                })
                .ToArray();

        }


        /// <summary>
        /// begins async pipe
        /// </summary>
        private void openWorkRequestPipeAsync()
        {

            if (_running)
            {
                try
                {
                    // One server instance per pipe means only one worker can be connected at a
                    // time; the others wait until the callback creates the next instance. Buffers
                    // are 255 bytes each way.
                    NamedPipeServerStream pipeServer =
                        new NamedPipeServerStream("OcrWorkPipe" + Name, PipeDirection.Out, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 255, 255);

                    // The callback runs on a thread-pool thread once a worker connects.
                    pipeServer.BeginWaitForConnection(new AsyncCallback(ProcessWorkerRequest), pipeServer);
                }
                catch (System.Exception ex)
                {
                    _logger.Warning(ex.Message);
                }
            }
        }
        private void openResponsePipeAsync()
        {
            if (_running)
            {
                NamedPipeServerStream pipeServer =
                                    new NamedPipeServerStream("OcrResponsePipe" + Name, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 255, 255);
                pipeServer.BeginWaitForConnection(new AsyncCallback(ProcessWorkerResponse), pipeServer);
            }
        }
        private void ProcessWorkerRequest(IAsyncResult iar)
        {
            NamedPipeServerStream pipeServer = (NamedPipeServerStream)iar.AsyncState;
            // This also completes when unlockListenerThreads connects during shutdown.
            pipeServer.EndWaitForConnection(iar);
            try
            {
                OcrWork work = this.WorkQueue.RequestWork();
                // When the queue returns null, nothing is written and the pipe is disposed, so the
                // worker sees the connection close without data.
                if (work != null)//always respond to worker to keep pipe fluid and for complient worker exit
                {
                    _logger.Debug("Manager sending work");
                    Serialize(work, pipeServer);
                }
            }
            catch (Exception ex)
            {
                _logger.Critical(ex.ToString());
            }
            finally
            {
                // The server is disposed and recreated for each connection instead of being reused
                // after the client leaves.
                pipeServer.Dispose();
                if (_running)
                {
                    try
                    {
                        pipeServer = new NamedPipeServerStream("OcrWorkPipe" + Name, PipeDirection.Out, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 255, 255);
                        pipeServer.BeginWaitForConnection(new AsyncCallback(ProcessWorkerRequest), pipeServer);
                    }
                    catch (System.Exception ex)
                    {
                        _logger.Critical(ex.ToString());
                    }
                }
            }
        }
        private void ProcessWorkerResponse(IAsyncResult iar)
        {
            NamedPipeServerStream pipeServer = (NamedPipeServerStream)iar.AsyncState;
            pipeServer.EndWaitForConnection(iar);

            try
            {
                // Reads exactly one response per connection; a malformed payload is logged and
                // that response is lost.
                OcrResponse response = Deserialize<OcrResponse>(pipeServer);
                this.WorkQueue.CompletedWork(response);
                _logger.Debug("Manager recieved work");
            }
            catch (Exception ex)
            {
                _logger.Critical(ex.Message);
            }
            finally
            {
                pipeServer.Dispose();
                if (_running)
                {
                    pipeServer = new NamedPipeServerStream("OcrResponsePipe" + Name, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 255, 255);
                    pipeServer.BeginWaitForConnection(new AsyncCallback(ProcessWorkerResponse), pipeServer);
                }

            }
        }

        /// <summary>
        /// spawns a new background process
        /// </summary>
        /// <param name="exe"></param>
        /// <param name="args"></param>
        private void CreateNewProcess(string installedDirectory, string exe, string args)
        {
            var exeName = Path.GetFileNameWithoutExtension(exe);//remove extenstio to get proc name

            ProcessStartInfo procInfo = new ProcessStartInfo();
            procInfo.FileName = Path.Combine(installedDirectory, exe);
            // The worker receives Name as its only argument.
            procInfo.Arguments = args;
            procInfo.WorkingDirectory = installedDirectory;
            // Standard output is read asynchronously; each line is logged at Debug, and the null
            // that marks end of stream is skipped.
            procInfo.RedirectStandardOutput = true;
            procInfo.RedirectStandardError = true;
            procInfo.CreateNoWindow = true;
            procInfo.UseShellExecute = false;

            var proc = Process.Start(procInfo);
            proc.OutputDataReceived += (sender, arg) => {
                if (arg.Data!=null) {
                    this._logger.Debug(arg.Data);
                }
            };
            proc.BeginOutputReadLine();
        }

        public void AddToOcrQueue(Image image, Action<OcrResponse> callback)
        {
            this.WorkQueue.AddWork(new OcrWork(image), callback);
        }

        public void AddToOcrQueue(OcrWork work, Action<OcrResponse> callback)
        {
            this.WorkQueue.AddWork(work, callback);
        }

        public void StartWorkers()
        {
            // Both pipe servers must exist before workers start, so new workers can connect
            // immediately.
            _running = true;
            this.openWorkRequestPipeAsync();
            this.openResponsePipeAsync();
            this.keepAliveWorkers();
        }

        /// <summary>
        /// Connects a short-lived client to each pipe, each attempt limited to 100 ms, so that a
        /// pending BeginWaitForConnection completes and its callback sees _running false and stops
        /// reopening. Failures are ignored because there may be no listener left.
        /// </summary>
        void unlockListenerThreads() {
            try
            {
                using (var cs=new NamedPipeClientStream(".", "OcrWorkPipe" + Name, PipeDirection.In, PipeOptions.Asynchronous, System.Security.Principal.TokenImpersonationLevel.Identification)) {
                    cs.Connect(timeout:100);
                }
            }
            catch { }
            try
            {
                using (var cs = new NamedPipeClientStream(".", "OcrResponsePipe" + Name, PipeDirection.Out, PipeOptions.Asynchronous, System.Security.Principal.TokenImpersonationLevel.Identification)) {
                    cs.Connect(timeout:100);
                }
            }
            catch { }
        }

        public void Stop()
        {
            // The queue is paused before the listeners are released; running workers are not
            // terminated here.
            this.WorkQueue.Pause();
            this._running = false;
            unlockListenerThreads();
        }
        public void ForceKillWorkers() {
            // Unlike getCurrentWorkers, this kills every process of the worker executable,
            // whichever host started it.
            _running = false;
            foreach (var process in ProcessExtensions.GetProcessesByExeName("EVVIVO.Ocr.Pas.Worker")) {
                process.Kill();
            }
            unlockListenerThreads();
        }

        public static void Serialize(object value, Stream s)
        {
            JsonSerializer serializer = new JsonSerializer();
            // Writes a single BSON document to the pipe stream.
            using (Bson.BsonWriter writer = new Bson.BsonWriter(s))
            {
                serializer.Serialize(writer, value);
            }
        }

        public static T Deserialize<T>(Stream s)
        {
            // Reads a single BSON document from the stream as T.
            using (Bson.BsonReader reader = new Bson.BsonReader(s)) {
                JsonSerializer serializer = new JsonSerializer();
                return serializer.Deserialize<T>(reader);
            }
        }
    }
}
