/*
 * Row for one error: its code, description, priority and source, plus one string column per
 * machine state, such as Idle, Printing or Shutdown. Each state column is free text, and nothing
 * here checks its content.
 */
using Common.DataAccess.Entities;

namespace Common.DataAccess.Entities;

public class ErrorInStateRecovery : Entity
{
    public string Description { get; set; }
    public long Code { get; set; }
    /// <summary>
    /// Priority is stored as text rather than as a number.
    /// </summary>
    public string Priority { get; set; }
    public string Source { get; set; }
    public string PowerUp { get; set; }
    public string Idle { get; set; }
    public string Maintenance { get; set; }
    public string PrePrint { get; set; }
    public string Printing { get; set; }
    public string InJobMaintenance { get; set; }
    public string Pausing { get; set; }
    public string Paused { get; set; }
    public string Resuming { get; set; }
    public string PostPrint { get; set; }
    public string FirmwareUpdate { get; set; }
    public string Shutdown { get; set; }
    public string Alert { get; set; }
    public string Error { get; set; }
    public string ErrorHandler { get; set; }
    public string Transitioning { get; set; }
    public string PrepareForReady { get; set; }
    public string ReadyToPrint { get; set; }
    public string Service { get; set; }
};
