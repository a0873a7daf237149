namespace Jaldetia.Common.Utilities.Interfaces
{
    /// <summary>An object that must be initialized after it has been built.</summary>
    public interface IInitializable
    {
        bool IsInitialized { get; }

        void Initialize();

        void Uninitialize();
    }
}
