/*
 * Stand-in for the back end's upload web API, which is a server outside this repository.
 */
using System;
using System.Configuration;

namespace UploadApp
{
    public static class Program
    {
        public static void Main()
        {
            using (var server = new UploadServer(int.Parse(ConfigurationManager.AppSettings["Port"]), ConfigurationManager.AppSettings["Folder"]))
            {
                server.Start();
                Console.WriteLine("Upload stand-in listening on port " + ConfigurationManager.AppSettings["Port"]);
                Console.ReadLine();
            }
        }
    }
}
