using System;
using System.IO;
using System.Threading;
using EVVIVO.IPC.Contracts;

namespace EVVIVO.IPC.Host.Tests
{
    public enum TestAction { Echo, Throw, DieOnce, Hang }

    public class TestWork : IWorkerRequest
    {
        public string Text { get; set; }
        public TestAction Action { get; set; }
        public string MarkerFile { get; set; }
    }

    public class TestWorkResponse : IWorkerResponse
    {
        public string Text { get; set; }
    }

    public class TestWorkProgress : IWorkerProgressResponse
    {
        public int Percent { get; set; }
    }

    // The worker that the tests' IPCHost loads (from this assembly) into its worker processes.
    public class TestWorker : WorkerContractBase<TestWork, TestWorkResponse, TestWorkProgress>
    {
        public override TestWorkResponse DoWork(TestWork work, IIpcLogger ipcLogger, IProgessNotifier<TestWorkProgress> progress)
        {
            switch (work.Action)
            {
                case TestAction.Throw:
                    throw new InvalidOperationException("cannot read " + work.Text);
                case TestAction.DieOnce:
                    if (!File.Exists(work.MarkerFile))
                    {
                        File.WriteAllText(work.MarkerFile, "");
                        Environment.Exit(1);
                    }
                    break;
                case TestAction.Hang:
                    Thread.Sleep(Timeout.Infinite);
                    break;
            }
            progress.Notify(new TestWorkProgress { Percent = 50 });
            return new TestWorkResponse { Text = work.Text.ToUpperInvariant() };
        }

        public override void OnHostExit()
        {
        }
    }
}
