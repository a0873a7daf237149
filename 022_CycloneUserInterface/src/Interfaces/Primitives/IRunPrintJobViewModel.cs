namespace Cyclone.UserInterface.Interfaces.Primitives;

/// <summary>
/// Interface for providing a print job step viewmodel that is told the name of its sequence.
/// </summary>
public interface IRunPrintJobViewModel : IPrimitiveViewModel
{
    string SequenceName { get; set; }
}
