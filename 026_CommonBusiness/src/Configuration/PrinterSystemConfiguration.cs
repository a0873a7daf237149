/*
 * Looks up the local host name through DNS once, at construction, and exposes an IPv4 address as
 * PrinterIP, which stays empty if none is found.
 */
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using System.Net;
using System.Net.Sockets;

namespace Common.Business.Configuration
{
    public class PrinterSystemConfiguration : IPrinterSystemData
    {
        private string _printerIP;

        public PrinterSystemConfiguration()
        {
            _printerIP = string.Empty;
            GetUpdatedPrinterIp();
        }
        
        public string PrinterIP => _printerIP;

        private void GetUpdatedPrinterIp()
        {
            IPHostEntry host;
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                // Each IPv4 match overwrites the field, so with several addresses the last one
                // listed wins.
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                    _printerIP = ip.ToString();
            }
        }
    }
}
