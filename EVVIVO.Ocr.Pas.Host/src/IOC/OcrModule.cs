/*
 * Registers a default logger and configuration, then an OcrManager singleton that is built on
 * first resolve with its pipes and worker supervision already started, and stopped through
 * OnRelease when the container releases it. PreserveExistingDefaults lets any ILogger or
 * IOcrConfig registered earlier take precedence over these defaults.
 */
using Autofac;
using EVVIVO.Logging.Contracts;
using EVVIVO.Pas.Ocr.Contracts;
using System;
using System.IO;
using System.Reflection;

namespace EVVIVO.Ocr.Pas.Host.IOC
{
    public class OcrModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<TestLogger>().AsImplementedInterfaces().PreserveExistingDefaults();

            // Unless another IOcrConfig is registered first, the constructor defaults apply: one
            // worker, the directory of this assembly as install path, and an empty name.
            builder.RegisterType<OcrConfig>().AsImplementedInterfaces().PreserveExistingDefaults();
            builder.Register((ctx) =>
            {
                var logger = ctx.Resolve<ILogger>();
                var config = ctx.Resolve<IOcrConfig>();
                OcrManager manager = new OcrManager(logger, config);
                manager.StartWorkers();
                return manager;
            }).OnRelease((a) => {
                a.Stop();
            }).AsImplementedInterfaces().SingleInstance();
            base.Load(builder);
        }

        /// <summary>
        /// Turns the assembly's CodeBase URI into a local file path and returns its directory.
        /// </summary>
        public static string GetDirectoryPath(Assembly assembly)
        {
            return Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath);
        }
    }
}
