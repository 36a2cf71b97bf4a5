using System;
using System.Linq;
using System.ServiceModel;
using System.Threading;

namespace CoreService.Host
{
    /// <summary>
    /// The back end's start (it was hosted by IIS): opens the core service, its upload service and the two 4.x shims on the
    /// addresses, bindings and settings of the App.config, and runs until stopped.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var hosts = new[] { typeof(CoreService), typeof(CoreServiceMTOM), typeof(Shim.Capture4xShimBatchService), typeof(Shim.Capture4xShimMTOM) }
                .Select(service => new ServiceHost(service)).ToList();
            foreach (var host in hosts)
            {
                foreach (var endpoint in host.Description.Endpoints)
                {
                    MonoKnownTypes.ApplyTo(endpoint);
                }
                host.Open();
                foreach (var endpoint in host.Description.Endpoints)
                {
                    Console.WriteLine("Listening on " + endpoint.Address.Uri + " (" + endpoint.Contract.Name + ")");
                }
            }

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            hosts.ForEach(host => host.Close());
        }
    }
}
