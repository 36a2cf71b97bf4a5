/*
 * Autofac module that wires up the capture services: shared service singletons, a registration for
 * each typed command handler, the DispatchLayer module, a logger provider bridge, a named
 * reader-writer locker and a single DispatchLayerSession. The configuration passed to the
 * constructor is kept only to locate the session's storage folder. The session lambda resolves
 * ILoggerProvider and INamedReaderWriterLocker, and the locker lambda also resolves
 * ILoggerProvider. Lambda bodies run when a component is first resolved, not when Load runs.
 */
using System.IO;
using Autofac;
using EVVIVO.Logging.Contracts;
using EVVIVO.Logging.Multicast.MsSQLiteProvider;
using Microsoft.Extensions.Logging;

using DispatchLayer;
using DispatchLayer.Contracts.Services;
using DispatchLayer.Contracts;
using DispatchLayer.IOC;

using CYRIRIO.SystemsLayer;

using WebCapture.Contracts.Config;
using WebCapture.Services.Domain;
using WebCapture.Services.Handlers;

using ILogger = EVVIVO.Logging.Contracts.ILogger;
using ILoggerFactory = EVVIVO.Logging.Contracts.ILoggerFactory;
using ILoggerProvider = Microsoft.Extensions.Logging.ILoggerProvider;

namespace WebCapture.Services.IOC
{
    public class ServicesModule : Autofac.Module
    {
        /// <summary>
        /// This value is read when the session is first resolved, not at registration.
        /// </summary>
        private IWebCaptureConfiguration _Configuration;

        public ServicesModule(IWebCaptureConfiguration config)
        {
            _Configuration = config;
        }

        protected override void Load(Autofac.ContainerBuilder builder)
        {
            // SingleInstance makes the container hand every consumer the same object for the
            // container's lifetime.
            builder.RegisterType<ImageTransformationProcessor>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<CommandProcessor>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<FileImageCache>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<BatchProcessor>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<BatchLockingService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<BatchReleaseService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<MTOMServiceFactory>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<BatchUploadProcessor>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<IntranetMTOMUploadMethod>().AsSelf().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<UploadAppUploadMethod>().AsSelf().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<BarcodeDetector>().AsImplementedInterfaces().SingleInstance();
            // Without SingleInstance, Autofac's default gives each resolution a new
            // ScanProfileProcessor.
            builder.RegisterType<ScanProfileProcessor>().AsImplementedInterfaces();
            builder.RegisterType<ScreenShotService>().AsImplementedInterfaces().SingleInstance();
            // A second NamedReaderWriterLocker registration follows further down; in Autofac the
            // later registration becomes the default for the services both of them expose.
            builder.RegisterType<NamedReaderWriterLocker>().AsImplementedInterfaces().SingleInstance();

            //Command Handler registrations
            // IMPORT
            builder.RegisterType<ImportScanTypedCommandHandler>().AsImplementedInterfaces();

            // IMAGE
            builder.RegisterType<GetImagePreviewTypedCommandHandler>().AsImplementedInterfaces();
            // Handler registrations without SingleInstance yield a new handler for each
            // resolution, with its dependencies supplied through its constructor.
            builder.RegisterType<GetImageThumbnailTypedCommandHandler>().AsImplementedInterfaces();

            // BATCH
            builder.RegisterType<GetWorkingBatchTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<SyncBatchTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<ImageDeleteTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<ImageReorderTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<ImageRotateTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<SetDocumentMetadataTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<AddBatchTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<GetAllBatchesTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<GetBatchesUploadProgressTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<RequestApplicationVersionTypedCommandHandler>().AsImplementedInterfaces();

            // DOCUMENT
            builder.RegisterType<SplitDocumentTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<DocumentDeleteTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<CopyDocumentTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<ImageCopyTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<AddDocumentTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<ImportFileTypedCommandHandler>().AsImplementedInterfaces();

            // SCAN
            builder.RegisterType<GetAvailableScannersTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<GetScannerSettingsTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<SetScannerSettingsTypedCommandHandler>().AsImplementedInterfaces();

            //WCF SERVICE
            builder.RegisterType<ReleaseBatchTypedCommandHandler>().AsImplementedInterfaces().SingleInstance();
            // Unlike ReleaseBatchTypedCommandHandler just above, which is shared, this handler and
            // the ones after it are created per resolution.
            builder.RegisterType<OpenBatchTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<DeleteBatchTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<StopBatchTypedCommandHandler>().AsImplementedInterfaces();

            // UTILITY
            builder.RegisterType<OcrRegionTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<SnipRegionTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<ImagesDeleteTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<MoveImagesTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<GetBarcodeDetectionsTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<SetBarcodeDetectionsTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<GetSeparationSettingsTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<SetSeparationSettingsTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<GetPopulationSettingsTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<SetPopulationSettingsTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<GetPageRemovalSettingsTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<SetPageRemovalSettingsTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<GetWindowsTypedCommandHandler>().AsImplementedInterfaces();
            // Autofac fills this handler's IFileImporter[] constructor parameter with every
            // registered IFileImporter, and the handler then picks the first one that supports
            // .png.
            builder.RegisterType<CaptureScreenShotTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<ExportDocumentTypedCommandHandler>().AsImplementedInterfaces();
            builder.RegisterType<OpenExportedDocumentTypedCommandHandler>().AsImplementedInterfaces();

            // The registrations of DispatchLayerModule are added to this same builder.
            builder.RegisterModule<DispatchLayerModule>();

            //logger
            builder.Register<MsLoggerProviderInterop>((c, p) =>
            {
                // An ILogger already in the container is preferred; otherwise one is created from
                // ILoggerFactory under the ServicesModule type. Either way the bridge is built
                // with LogLevel.Warning.
                if (c.IsRegistered<ILogger>())
                {
                    return new MsLoggerProviderInterop(LogLevel.Warning, c.Resolve<ILogger>());
                }
                else
                {
                    var logger = c.Resolve<ILoggerFactory>().Create(typeof(ServicesModule));
                    return new MsLoggerProviderInterop(LogLevel.Warning, logger);
                }
            }).AsSelf().AsImplementedInterfaces().SingleInstance();

            builder.Register<NamedReaderWriterLocker>((c, p) =>
            {
                // The locker's logger comes from the resolved ILoggerProvider under the name
                // ServicesModule.
                return new NamedReaderWriterLocker(c.Resolve<ILoggerProvider>().CreateLogger(typeof(ServicesModule).Name), null);
            }).AsSelf().AsImplementedInterfaces().SingleInstance();

            builder.Register<DispatchLayerSession>((c, p) =>
            {
                // Because this registration is SingleInstance, _getSession runs once, on first
                // resolution, and that one session is shared by every consumer.
                return _getSession(c.Resolve<ILoggerProvider>(), c.Resolve<INamedReaderWriterLocker>());
            }).AsSelf().AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }

        /// <summary>
        /// Builds the session over a PortableBatches folder under the configured base storage
        /// directory and makes sure the folder exists first.
        /// </summary>
        private DispatchLayerSession _getSession(ILoggerProvider lp, INamedReaderWriterLocker nrwl)
        {
            string pathFromBase = "PortableBatches";
            // For example, a base directory of D:\Capture yields D:\Capture\PortableBatches.
            string theStorageDirectory = Path.Combine(_Configuration.BaseStorageDirectory, pathFromBase);

            if (!Directory.Exists(theStorageDirectory))
            {
                // CreateDirectory also creates any missing parent folders of the base directory.
                Directory.CreateDirectory(theStorageDirectory);
            }

            // CacheLocation points the session at the folder that was just made sure to exist, and
            // the session is not set up as a batch service host.
            IDispatchLayerSettings theSettings = new ScanDispatchLayerSettings()
            {
                IsBatchServiceHost = false,
                CacheLocation = theStorageDirectory
            };

            IDispatchLayerEventRouter eventRouter = null;
            IBatchStorageService batchProcessor = null;
            // The event router and the batch storage service reach the session constructor as
            // null.
            return new DispatchLayerSession(theSettings, eventRouter, lp, nrwl, batchProcessor);
        }
    }
}
