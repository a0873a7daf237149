/*
 * Wraps a WCF ServiceHost around the injected printer service object. It opens the host on start
 * and closes it on stop. The constructor builds the host and attaches four event handlers. The
 * Opened handler sets _isOpen, and the Faulted handler reads that flag to decide whether to
 * rebuild. On a fault the host is aborted and its handlers are detached; only if it had reached
 * Opened is a fresh host built for the same printer service, rewired and opened again.
 * StopJobManager reports failure as false, while StartJobManager lets errors from Open reach its
 * caller.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading;
using Common.LoggerWrapper;
using Common.Shared;
using JobManager.Logic.Interfaces;

namespace JobManager.Service
{
    public class JobManagerService : IJobManagerService
    {
        /// <summary>
        /// Not readonly because the Faulted handler replaces it with a new host, and every other
        /// handler then reads the new one through this field.
        /// </summary>
        private ServiceHost _jobManagerServiceHost;
        private readonly IPrinterService _printerService;
        private readonly ICommonLoggerWrapper _logger;
        /// <summary>
        /// Becomes true only when the current host raises Opened. It is reset to false before a
        /// rebuilt host is opened.
        /// </summary>
        private bool _isOpen;

        public JobManagerService(IPrinterService printerService,  ICommonLoggerWrapper logger)
        {
            _isOpen = false;
            _printerService = printerService;
            _logger = logger;
            // Passing an object instead of a type makes WCF host this one printer service instance
            // for every call.
            _jobManagerServiceHost = new ServiceHost(_printerService);
            _jobManagerServiceHost.Faulted += JobManagerServiceHostFaulted;
            _jobManagerServiceHost.Closing += JobManagerServiceHostClosing;
            _jobManagerServiceHost.Opening += JobManagerServiceHostOpening;
            _jobManagerServiceHost.Opened += JobManagerServiceHostOpened;
        }

        private void JobManagerServiceHostClosing(object sender, EventArgs e)
        {
            _logger.Debug("Job manager service host is closing...");
        }

        private void JobManagerServiceHostFaulted(object sender, EventArgs e)
        {
            // in this case we need to re activate the host
            try
            {
                _logger.Debug("Job manager service host entered into faulted state, trying to restart it.");
                _logger.Debug("Aborting...");
                _jobManagerServiceHost.Abort();
                // Detaching from the aborted host stops its later events from running handlers
                // that now act on the replacement host in the field.
                _jobManagerServiceHost.Faulted -= JobManagerServiceHostFaulted;
                _jobManagerServiceHost.Closing -= JobManagerServiceHostClosing;
                _jobManagerServiceHost.Opening -= JobManagerServiceHostOpening;
                _jobManagerServiceHost.Opened -= JobManagerServiceHostOpened;

                // A host that faulted before it ever opened is aborted but not rebuilt.
                if (_isOpen)
                {
                    // The existing comment gives the reason for this fixed 250 ms pause between
                    // abort and recreation.
                    Thread.Sleep(250); // Give time to kill
                    _logger.Debug("Creating...");
                    _jobManagerServiceHost = new ServiceHost(_printerService);
                    _jobManagerServiceHost.Faulted += JobManagerServiceHostFaulted;
                    _jobManagerServiceHost.Closing += JobManagerServiceHostClosing;
                    _jobManagerServiceHost.Opening += JobManagerServiceHostOpening;
                    _jobManagerServiceHost.Opened += JobManagerServiceHostOpened;
                    // Keeps the flag false until the new host raises its own Opened event.
                    _isOpen = false;
                    // If this Open throws, the catch below logs it as fatal and the new host stays
                    // unopened.
                    StartJobManagerServiceHost();
                }
            }
            catch (Exception ex)
            {
                _logger.Fatal(ex);
            }
        }

        // _jobManagerServiceHost Opening WCF Event
        private void JobManagerServiceHostOpening(object sender, EventArgs e)
        {
            _logger.Debug("Job manager service host is opening...");
            // Expects at least one base address and at least two configured endpoints. Index 1 is
            // logged as the metadata address and index 0 as the API address.
            _logger.Debug("Server listening at: {0}", _jobManagerServiceHost.BaseAddresses[0].AbsoluteUri);
            _logger.Debug("To get metadata call: {0}", _jobManagerServiceHost.Description.Endpoints[1].Address.Uri.AbsoluteUri);
            _logger.Debug("To call API call: {0}", _jobManagerServiceHost.Description.Endpoints[0].Address.Uri.AbsoluteUri);
        }

        // _jobManagerServiceHost Opened WCF Event
        private void JobManagerServiceHostOpened(object sender, EventArgs e)
        {
            _isOpen = true;
        }

        public void StartJobManager()
        {
            _logger.StampStart();
            Process.GetCurrentProcess().SetAffinityWithEmbedded(_logger, isPortable: false);
            StartJobManagerServiceHost();
            _logger.StampEnd();
        }

        /// <summary>
        /// Returns true only when Close completed without throwing. Any exception is logged as
        /// fatal instead of propagating.
        /// </summary>
        public bool StopJobManager()
        {
            _logger.StampStart();
            var isSuccess = false;

            try
            {
                StopJobManagerServiceHost();
                isSuccess = true;
            }
            catch (Exception ex)
            {
                _logger.Fatal(ex);
            }

            _logger.StampEnd();
            return isSuccess;
        }

        private void StartJobManagerServiceHost()
        {
            // Open raises Opening and then Opened on success. Exceptions are not caught here and
            // propagate through StartJobManager.
            _jobManagerServiceHost.Open();
            _logger.Debug("Job manager service host has been started.");
        }

        private void StopJobManagerServiceHost()
        {
            _jobManagerServiceHost.Close();
            _logger.Debug("Job manager service host has been Stopped.");
        }
    }
}
