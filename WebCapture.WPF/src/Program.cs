/*
 * The desktop client's start: builds the container from the one configuration, the stores, the services,
 * OCR and the host's own parts, starts the web-socket host and runs the Windows Forms message loop.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using Autofac;
using EVVIVO.Ocr.Pas.Host.IOC;
using ScreenShot;
using WebCapture.Contracts;
using WebCapture.Host;
using WebCapture.Persistence.SQLite.IOC;
using WebCapture.Security;
using WebCapture.Services.IOC;

namespace WebCapture.WPF
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var configuration = new WebCaptureConfiguration();

            var builder = new ContainerBuilder();
            builder.RegisterInstance(configuration).AsImplementedInterfaces();
            builder.RegisterModule<PersistenceModule>();
            builder.RegisterModule(new ServicesModule(configuration));
            builder.RegisterModule<OcrModule>();

            builder.RegisterType<ConsoleLogger>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterInstance(new WindowsFormsUserInterface()).AsImplementedInterfaces();
            builder.RegisterType<WebSocketHost>().WithParameter("port", int.Parse(ConfigurationManager.AppSettings["Port"]))
                .AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<TokenStore>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<SqliteSettingStore>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<FileConvertImporter>().AsImplementedInterfaces();
            builder.RegisterType<PdfFileExporter>().AsImplementedInterfaces();
            builder.RegisterType<X11ScreenShot>().AsImplementedInterfaces();
            builder.RegisterType<ScanWorkerImageCapturer>().AsImplementedInterfaces();

            using (var container = builder.Build())
            {
                container.Resolve<ICommandProcessor>();
                container.Resolve<IHostCommunication>().Start();
                Console.WriteLine("Listening on port " + ConfigurationManager.AppSettings["Port"]);
                Application.Run();
            }
        }
    }
}
