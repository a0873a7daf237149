namespace Cyclone.UserInterface.Interfaces.Models;

/// <summary>
/// Marks the model of a startup sequence.
/// </summary>
public interface IStartupSequenceModel : IOperationSequenceModel
{
}

/// <summary>
/// Marks the model of a shutdown sequence.
/// </summary>
public interface IShutdownSequenceModel : IOperationSequenceModel
{
}

/// <summary>
/// Marks the model of a pre-print sequence.
/// </summary>
public interface IPrePrintSequenceModel : IOperationSequenceModel
{
}

/// <summary>
/// Marks the model of a post-print sequence.
/// </summary>
public interface IPostPrintSequenceModel : IOperationSequenceModel
{
}

/// <summary>
/// Marks the model of a wizard sequence.
/// </summary>
public interface IWizardSequenceModel : IOperationSequenceModel
{
}
