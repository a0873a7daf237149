/*
 * Declares raising alert codes, clearing them one at a time or as a set, acknowledging them, and
 * querying whether an indication is active.
 */
using System.Collections.Generic;

namespace Common.Business.Interfaces.Managers;

public interface IAlertIndicationManager
{
    void Raise(uint alertCode);
    void Clear(uint alertCode);
    void Clear(IEnumerable<uint> alertCodes);
    void Acknowledge();
    bool IsIndicate();
}
