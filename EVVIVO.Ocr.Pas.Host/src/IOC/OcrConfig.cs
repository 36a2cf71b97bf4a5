using System;
using System.IO;
using System.Reflection;

namespace EVVIVO.Ocr.Pas.Host.IOC
{
    public class OcrConfig : IOcrConfig
    {
        /// <summary>
        /// OCR engine config parameter
        /// </summary>
        /// <param name="numWorkers">Default: 1</param>
        /// <param name="installPath">folder of the worker exe; Default: the folder of this assembly</param>
        /// <param name="name"></param>
        public OcrConfig(int numWorkers = 1, string installPath = "", string name = "") {
            this.NumWorkers = numWorkers;
            this.InstallPath = string.IsNullOrEmpty(installPath) ? GetDirectoryPath(typeof(OcrConfig).Assembly) : installPath;
            this.Name = name;
        }
        public int NumWorkers { get; set; }
        public string InstallPath { get; set; }
        public string Name { get; set; }

        public static string GetDirectoryPath(Assembly assembly)
        {
            return Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath);
        }
    }
}
