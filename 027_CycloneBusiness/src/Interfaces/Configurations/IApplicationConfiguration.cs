/*
 * Declares the settable starting directories for JSON and Tcl files.
 */
namespace Cyclone.Business.Interfaces.Configurations
{
	public interface IApplicationConfiguration
	{
		string JsonInitialDirectory { get; set; }
		string TclInitialDirectory { get; set; }
	}
}
