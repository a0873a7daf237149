using System.Collections.Generic;
using Common.DataAccess.Entities;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Sequence positions and error code saved at shutdown, read back at startup to resume.
    /// </summary>
    public interface IShutdownStateRepository
    {
        bool HasShutdownState();
        string GetStartupSequence();
        IList<ShutdownState> FindNestedSequences();
        void SaveShutdownState(string sequence, int nextIndex = -1, int currentIndex = 0, int depth = -1, int errorCode = 0, long maintDbRecordId = 0, bool isTopLevel = false);
        void ClearAllShutdownStates();
        void SetError(int errorCode);
        int GetError();
        void ClearError();
    }
}
