/*
 * Loads parameters from the file at the given path through a single method.
 */
namespace Cyclone.UserInterface.Interfaces
{
    public interface IParametersLoaderViewModel
    {
        void LoadParameters(string filePath);
    }
}
