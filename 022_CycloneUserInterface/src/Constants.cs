/*
 * Shared file extensions, plus vendor and application names, kept as fixed strings for the rest of
 * the interface.
 */
namespace Cyclone.UserInterface;

internal static class Constants
{
    public const string JsonExtension = ".json";
    public const string TclExtension = ".tcl";
    public const string VendorName = "Brisavia";
    public const string ApplicationName = "Cyclone";
}
