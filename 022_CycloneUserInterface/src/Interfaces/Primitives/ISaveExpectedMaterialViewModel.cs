namespace Cyclone.UserInterface.Interfaces.Primitives;

/// <summary>
/// Interface for providing a save expected material viewmodel.
/// </summary>
public interface ISaveExpectedMaterialViewModel : IPrimitiveViewModel
{
    bool UseErrorModuleId { get; set; }

    bool SetCleansersInAllExpectedMaterials { get; set; }
}
