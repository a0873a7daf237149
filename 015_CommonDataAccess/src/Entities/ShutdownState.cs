/*
 * Holds a sequence name with its current and next index, depth and top-level flag, a maintenance
 * record id and an error code, which is 0 by default.
 */
using Common.DataAccess.Entities;

namespace Common.DataAccess.Entities;

public class ShutdownState : Entity
{
    public ShutdownState()
    {
        this.Error = 0;  // assume no error code for default
    }
    public bool HasState { get; set; }
    
    public string Sequence { get; set; }
    public int NextIndex { get; set; }
    public int CurrentIndex { get; set; }
    public int Depth { get; set; }
    public long MaintDbRecordId { get; set; }
    public int Error { get; set; }
    public bool IsTopLevel { get; set; }
}
