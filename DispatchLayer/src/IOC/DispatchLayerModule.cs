using Autofac;
using DispatchLayer.Services;

namespace DispatchLayer.IOC
{
    /// <summary>
    /// Registers the dispatch layer's services; they take the DispatchLayerSession that the host registers.
    /// </summary>
    public class DispatchLayerModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<DispatchLayerLockService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<DispatchLayerBatchService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<DispatchLayerContainerService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<DispatchLayerStreamService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<DispatchLayerAuditService>().AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }
    }
}
