using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using EVVIVO.IPC.Contracts;

namespace EVVIVO.IPC.WorkerBase
{
    public static class WorkerBuilder
    {
        private const int ConnectTimeoutMilliseconds = 30000;

        /// <summary>
        /// Runs a worker process. args: the host's pipe name, the IPC mode (only NamedPipe exists) and the worker DLL's path.
        /// Loads the DLL's WorkerContractBase subclass and serves the host's requests until the host goes.
        /// </summary>
        public static void BuildAndStartWorker(string[] args)
        {
            var workerType = Assembly.LoadFrom(args[2]).GetTypes().First(t => !t.IsAbstract && GetContract(t) != null);
            var contract = GetContract(workerType);
            var types = contract.GetGenericArguments();
            var doWork = contract.GetMethod("DoWork");
            var worker = Activator.CreateInstance(workerType);

            using (var pipe = new NamedPipeClientStream(".", args[0], PipeDirection.InOut))
            {
                pipe.Connect(ConnectTimeoutMilliseconds);
                var reader = new StreamReader(pipe);
                var writer = new StreamWriter(pipe);
                var channel = Activator.CreateInstance(typeof(WorkerChannel<>).MakeGenericType(types[2]), writer);
                try
                {
                    IpcMessage message;
                    while ((message = IpcMessage.Read(reader)) != null)
                    {
                        IpcMessageType type;
                        object body;
                        try
                        {
                            body = doWork.Invoke(worker, new[] { message.Body.ToObject(types[0]), channel, channel });
                            type = IpcMessageType.Response;
                        }
                        catch (Exception ex)
                        {
                            body = ex is TargetInvocationException ? ex.InnerException : ex;
                            type = IpcMessageType.Error;
                        }
                        lock (writer)
                        {
                            IpcMessage.Write(writer, type, body);
                        }
                    }
                }
                catch (IOException)
                {
                    // the host has gone
                }
            }
            contract.GetMethod("OnHostExit").Invoke(worker, null);
        }

        private static Type GetContract(Type type)
        {
            for (var t = type.BaseType; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(WorkerContractBase<,,>))
                    return t;
            }
            return null;
        }
    }
}
