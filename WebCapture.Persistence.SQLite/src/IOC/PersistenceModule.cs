/*
 * Registers five cache types with an Autofac container so each is built once per container and
 * handed out under every interface it implements.
 */
using Autofac;

namespace WebCapture.Persistence.SQLite.IOC
{
    public class PersistenceModule : Autofac.Module
    {
        protected override void Load(Autofac.ContainerBuilder builder)
        {
             builder.RegisterType<SettingsCache>().AsImplementedInterfaces().SingleInstance();
             builder.RegisterType<BatchCache>().AsImplementedInterfaces().SingleInstance();
             builder.RegisterType<DocumentFileCache>().AsImplementedInterfaces().SingleInstance();
             // ThumbnailCache's constructor passes its config, its logger and the name
             // "Thumbnails" to its image cache base.
             builder.RegisterType<ThumbnailCache>().AsImplementedInterfaces().SingleInstance();
             builder.RegisterType<PreviewCache>().AsImplementedInterfaces().SingleInstance();
            base.Load(builder);
        }
    }
}
