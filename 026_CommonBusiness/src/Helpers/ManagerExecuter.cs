/*
 * Runs queued actions on a fixed set of background workers, one per queue index. Work posted to
 * the same index runs one item at a time in posting order, while different indices run in
 * parallel. The constructor creates each queue with its own AutoResetEvent and starts its loop.
 * AddEventToQueue enqueues and signals, and MainLoop drains the queue and then sleeps on the
 * event. Dispose cancels the shared token that every loop checks.
 */
using System.Collections.Concurrent;
using System.Linq;
using Jaldetia.Common.Utilities.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Business.Interfaces.Helpers;
using Common.Business.ManagersArgs;

namespace Common.Business.Helpers;

internal class ManagerExecuter : IManagerExecuter
{
   private CancellationTokenSource                                                                                                          _cancellationTokenSource; 
    private ConcurrentDictionary<int, ConcurrentQueue<Tuple<ManagerArgsBase, Action<ManagerArgsBase>>>>                                      _eventQueueDic;
    private readonly ConcurrentDictionary<int, AutoResetEvent>                                                                               _newTaskWakeupDic;


    public ManagerExecuter(int numOfQueues, string registeredClassName)
    {
        Logger.Log(LogLevel.Trace,$"---------ManagerExecuter constructor, Num of queues: {numOfQueues} , Class name: {registeredClassName} --------");
        _eventQueueDic = new ConcurrentDictionary<int, ConcurrentQueue<Tuple<ManagerArgsBase, Action<ManagerArgsBase>>>>();
        _newTaskWakeupDic               =    new ConcurrentDictionary<int, AutoResetEvent>();
        _cancellationTokenSource        =    new CancellationTokenSource();
        for (int i = 0; i < numOfQueues; i++)
        {
            // Copies the loop variable so each started task captures its own index rather than the
            // shared counter.
            var queueIndex                                   =    i;
            _eventQueueDic[i]                               =    new ConcurrentQueue<Tuple<ManagerArgsBase, Action<ManagerArgsBase>>>();
            _newTaskWakeupDic[i]                            =    new AutoResetEvent(false);
            Task.Run(()                                     =>   MainLoop(queueIndex), _cancellationTokenSource.Token);
        }
    }
    /// <summary>
    /// The index must be one the constructor created, from 0 to numOfQueues-1; any other index
    /// throws from the dictionary lookup.
    /// </summary>
    public void AddEventToQueue(int index, ManagerArgsBase args, Action<ManagerArgsBase> ac)
    {
        _eventQueueDic[index].Enqueue(new Tuple<ManagerArgsBase, Action<ManagerArgsBase>>(args, ac));
        // Set follows Enqueue so a woken worker finds the item. Several Sets before the worker
        // waits collapse into one signal, which is enough because the inner loop drains the whole
        // queue.
        _newTaskWakeupDic[index].Set();
    }
    public void MainLoop(int queueIndex)
    {
        while (_cancellationTokenSource != null && !_cancellationTokenSource.IsCancellationRequested)
        {
            while (_eventQueueDic[queueIndex].Any())
            {
                Tuple<ManagerArgsBase, Action<ManagerArgsBase>> qitem;
                if (_eventQueueDic[queueIndex].TryDequeue(out qitem))
                {
                    var args                              =   qitem.Item1;
                    var action                            =   qitem.Item2;
                    // An exception from the action is logged here so this queue's loop keeps
                    // running.
                    try
                    {
                        action(args);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(LogLevel.Error, $"ManagerExecuter queue {queueIndex} action failed: {ex}");
                    }
                }
            }
            // If an item arrived after the queue looked empty, its Set has left the event
            // signaled, so this wait returns at once and the item is not stranded.
            _newTaskWakeupDic[queueIndex].WaitOne();
        }
    }
    protected void Dispose()
    {
        if (_cancellationTokenSource != null)
        {
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();
            _cancellationTokenSource = null;
        }
    }
    
}
