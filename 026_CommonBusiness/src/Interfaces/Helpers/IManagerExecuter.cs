/*
 * Declares adding manager arguments and their callback to an indexed queue, and a loop that serves
 * one queue by index.
 */
using System;
using Common.Business.ManagersArgs;

namespace Common.Business.Interfaces.Helpers;

interface IManagerExecuter
{
    void AddEventToQueue(int index, ManagerArgsBase args, Action<ManagerArgsBase> ac);
    void MainLoop(int queueIndex);
}
