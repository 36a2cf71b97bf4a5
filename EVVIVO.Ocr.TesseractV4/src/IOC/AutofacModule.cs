using Autofac;
using EVVIVO.Pas.Ocr.Contracts;

namespace EVVIVO.Ocr.TesseractV4.IOC
{
    /// <summary>
    /// Autofac Module that registers the IOCR implementation interface with Autofac bindings. To ensure proper registration, the project should be set as a project reference.
    /// </summary>
	public class AutofacModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<TesseractOcrV4>()
                   .AsImplementedInterfaces();
        }
    }
}
