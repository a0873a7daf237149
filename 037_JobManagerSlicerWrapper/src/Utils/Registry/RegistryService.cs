using System;
using System.IO;
using System.Linq;
using Common.LoggerWrapper;
using Common.Shared.Registry;

namespace JobManager.SlicerWrapper.Utils.Registry
{
    /// <summary>
    /// The embedded root folder is C:\ and the installed printer's name, the first subkey of the maker's key.
    /// </summary>
    public class RegistryService : IRegistryService
    {
        private const string PrintersKeyPath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\WOW6432Node\\Brisavia Ltd.";
        private const string DefaultEmbeddedRootPath = "C:\\BRISAVIA_J750";

        private readonly ICommonLoggerWrapper _logger;
        private readonly IRegistryProvider _registryProvider;

        public RegistryService(ICommonLoggerWrapper logger, IRegistryProvider registryProvider)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _registryProvider = registryProvider ?? throw new ArgumentNullException(nameof(registryProvider));
        }

        public string GetEmbeddedRootDirectoryPath()
        {
            string printerName;
            try
            {
                printerName = _registryProvider.GetChildKeyNames(PrintersKeyPath)?.FirstOrDefault();
            }
            catch (RegistryKeyNotFoundException)
            {
                printerName = null;
            }

            if (string.IsNullOrEmpty(printerName))
            {
                _logger.Error($"Failed to read EM folder from registry, falling back to default '{DefaultEmbeddedRootPath}'");
                return DefaultEmbeddedRootPath;
            }

            var path = Path.Combine("C:\\", printerName);
            _logger.Info($"Embedded root folder has been read from Windows Registry: '{path}'");
            return path;
        }
    }
}
