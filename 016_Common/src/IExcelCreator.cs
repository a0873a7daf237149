/*
 * Contract reporting an integer total and raising integer progress updates.
 */
using System;

namespace Common;

public interface IExcelCreator
{
    int GetTotalProgress();
    event Action<int> UpdateProgress;
}
