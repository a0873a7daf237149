namespace Cyclone.UserInterface.Interfaces.Operations;

using System;

/// <summary>
/// Marks an in-job maintenance sequence, which repeats at an interval during a job.
/// </summary>
public interface IInJobMaintenanceSequenceViewModel
{
    /// <summary>
    /// Gets or sets the interval between two runs of the sequence.
    /// </summary>
    TimeSpan Interval { get; set; }
}

/// <summary>
/// Marks a pre-print sequence.
/// </summary>
public interface IPrePrintSequenceViewModel
{
}

/// <summary>
/// Marks a post-print sequence.
/// </summary>
public interface IPostPrintSequenceViewModel
{
}

/// <summary>
/// Marks a shutdown sequence.
/// </summary>
public interface IShutdownSequenceViewModel
{
}

/// <summary>
/// Marks a startup sequence.
/// </summary>
public interface IStartupSequenceViewModel
{
}

/// <summary>
/// Marks a ready-to-print sequence.
/// </summary>
public interface IReadyToPrintSequenceViewModel
{
}

/// <summary>
/// Marks a wizard sequence.
/// </summary>
public interface IWizardSequenceViewModel
{
}

/// <summary>
/// Marks a service sequence.
/// </summary>
public interface IServiceSequenceViewModel
{
}

/// <summary>
/// Marks a built-in test sequence.
/// </summary>
public interface IBitSequenceViewModel
{
}
