using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using EVVIVO.IPC.Contracts;

namespace EVVIVO.IPC.Host
{
    /// <summary>
    /// One worker process (the launcher exe with the worker DLL) and the pipe to it.
    /// </summary>
    internal class WorkerProcess : IDisposable
    {
        private readonly Process _process;
        private readonly NamedPipeServerStream _pipe;
        private readonly StreamReader _reader;
        private readonly StreamWriter _writer;

        private WorkerProcess(Process process, NamedPipeServerStream pipe)
        {
            _process = process;
            _pipe = pipe;
            _reader = new StreamReader(pipe);
            _writer = new StreamWriter(pipe);
        }

        public static WorkerProcess Start(WorkerConfig config)
        {
            // The launchers and the worker DLL lie beside the host's assembly. WorkerBitness.ProcessDefined: the launcher
            // of the host's own bitness (under Mono, which runs both as AnyCPU, the 64-bit one on a 64-bit machine).
            var folder = Path.GetDirectoryName(typeof(WorkerProcess).Assembly.Location);
            var launcher = Path.Combine(folder, Environment.Is64BitProcess ? "EVVIVO.IPC.Worker64.exe" : "EVVIVO.IPC.Worker32.exe");
            var pipeName = config.PipeName + "." + Guid.NewGuid().ToString("N");
            var arguments = string.Format("\"{0}\" {1} \"{2}\"", pipeName, config.Mode, Path.Combine(folder, config.WorkerDll));
            var onMono = Type.GetType("Mono.Runtime") != null;

            var pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1);
            var process = new Process
            {
                StartInfo = new ProcessStartInfo(onMono ? "mono" : launcher, onMono ? "\"" + launcher + "\" " + arguments : arguments)
                {
                    UseShellExecute = false,
                    CreateNoWindow = true
                },
                EnableRaisingEvents = true
            };
            // a worker that ends breaks off any wait on its pipe
            process.Exited += (sender, e) => pipe.Dispose();
            try
            {
                process.Start();
                pipe.WaitForConnection();
            }
            catch
            {
                pipe.Dispose();
                process.Dispose();
                throw;
            }
            return new WorkerProcess(process, pipe);
        }

        /// <summary>
        /// Sends the request and returns the worker's answer (a response or an error), handing progress to onProgress on the way.
        /// Throws when the worker ends first, or takes longer than the time limit (then it is killed).
        /// </summary>
        public IpcMessage Run(WorkItem work, Action<IpcMessage> onProgress)
        {
            var timedOut = false;
            IpcMessage message = null;
            using (new Timer(state => { timedOut = true; Kill(); }, null, work.TimeLimit, Timeout.InfiniteTimeSpan))
            {
                try
                {
                    IpcMessage.Write(_writer, IpcMessageType.Request, work.Request);
                    while ((message = IpcMessage.Read(_reader)) != null && message.Type == IpcMessageType.Progress)
                    {
                        onProgress(message);
                    }
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
            if (timedOut)
                throw new TimeoutException(string.Format("The worker took longer than {0} and was stopped", work.TimeLimit));
            if (message == null)
                throw new IOException("The worker process ended before it answered");
            return message;
        }

        private void Kill()
        {
            try
            {
                if (!_process.HasExited)
                    _process.Kill();
            }
            catch (Exception e) when (e is InvalidOperationException || e is System.ComponentModel.Win32Exception)
            {
                // The process ended meanwhile.
            }
        }

        public void Dispose()
        {
            Kill();
            _pipe.Dispose();
            _process.Dispose();
        }
    }
}
