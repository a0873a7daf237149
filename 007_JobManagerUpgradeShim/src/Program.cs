/*
 * Hosts one shared shim instance behind four HTTP endpoints on local port 57001, one for each
 * service interface, then blocks until a line is read from the console.
 */
using System;
using System.ServiceModel;
using JobManager.Logic.Interfaces;
using JobManager.Logic;

namespace JobManager.UpgradeShim
{
    class Program
    {
        /// <summary>
        /// Kept in a static field so the host stays referenced while Main blocks.
        /// </summary>
        private static ServiceHost jobManagerServiceHost;
        static void Main(string[] args)
        {
            // An empty name is passed on, and the shim replaces it with its default.
            var printerName = "";
            if (args.Length > 0)
            {
                printerName = args[0];
            }
            else
            {
                // The message is only a hint; startup continues with the default name.
                Console.WriteLine("Please pass the printer name as a command line argument");
            }
            // Passing an instance needs single-instance mode, which the shim declares; the same
            // value serves as both name and display name.
            jobManagerServiceHost = new ServiceHost(new PrinterServiceShim(printerName, printerName));
            jobManagerServiceHost.AddServiceEndpoint(typeof(IPrinterService), new BasicHttpBinding(), "http://localhost:57001/PrinterService");
            jobManagerServiceHost.AddServiceEndpoint(
                typeof(IPrinterQueue),
                new BasicHttpBinding(),
                "http://localhost:57001/PrinterQueue"
                );
            jobManagerServiceHost.AddServiceEndpoint(
                typeof(IPrinterData),
                new BasicHttpBinding(),
                "http://localhost:57001/PrinterData"
                );
            jobManagerServiceHost.AddServiceEndpoint(
                typeof(IPrinterConnectivity),
                new BasicHttpBinding(),
                "http://localhost:57001/PrinterConnectivity"
                );
            jobManagerServiceHost.Open();
            // Blocks until Enter is pressed; the host is never closed explicitly and stops when
            // the process exits.
            Console.ReadLine();

        }
    }
}
