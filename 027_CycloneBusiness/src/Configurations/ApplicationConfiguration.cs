/*
 * A settable holder for two directory path strings, one for JSON files and one for Tcl files.
 */
using Cyclone.Business.Interfaces.Configurations;

namespace Cyclone.Business.Configurations
{
    public class ApplicationConfiguration : IApplicationConfiguration
    {
        public string JsonInitialDirectory { get; set; }
        public string TclInitialDirectory { get; set; }
    }
}
