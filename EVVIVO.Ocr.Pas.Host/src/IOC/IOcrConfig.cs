namespace EVVIVO.Ocr.Pas.Host.IOC
{
    public interface IOcrConfig
    {
        /// <summary>
        /// Number of workers
        /// </summary>
        int NumWorkers { get; set; }
        string InstallPath { get; set; }
        string Name { get; set; }

    }
}
