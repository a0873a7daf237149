using System;

namespace Common.Services.Interfaces
{
    /// <summary>Print job as reported to clients.</summary>
    public interface IPrintJob
    {
        UInt32 JobId { get; }
        String Owner { get; }
        PrintJobStatus Status { get; }
    }
}
