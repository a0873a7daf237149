/*
 * Runs a background loop that repeatedly waits on IHidDevice input reads and pushes each completed
 * result into a producer-consumer queue, whose consumer action raises DataAvailable.
 * StartReadingData creates a fresh CancellationTokenSource and starts the loop on a task.
 * StopReadingData and Dispose set a stop flag, cancel the token and block until that task ends.
 * IsReadingData is cleared both by the loop's finally block and by the stop path, and each change
 * raises a property notification.
 */
namespace Jaldetia.Devices.Hid;

using Common;
using Common.Interfaces;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Jaldetia.Common.Utilities.ProducerConsumer;
using Interfaces;
using System;
using System.Threading;
using System.Threading.Tasks;

/// <seealso cref="Jaldetia.Common.Utilities.MVVM.DisposableModelBase" />
/// <seealso cref="Jaldetia.Devices.Common.Interfaces.IDeviceDataReader" />
public class HidDeviceDataReader : DisposableModelBase, IDeviceDataReader
{
    private readonly IHidDevice _hidDevice;
    /// <summary>
    /// Created with queueSize 1 and DispatchData as consumer, so DataAvailable is raised by the
    /// queue's consumer action rather than directly by ReadReports.
    /// </summary>
    private IProducerConsumerQueue<DeviceData> _dataQueue;
    private bool _isReadingData;
    /// <summary>
    /// Checked once per loop pass; cancelling the token is what interrupts a read that is still
    /// waiting.
    /// </summary>
    private bool _stopReadingData;
    private Task? _readingTask;
    /// <summary>
    /// Replaced on every start and disposed on stop.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource = null!;

    /// <exception cref="System.ArgumentNullException">hidDevice</exception>
    /// <exception cref="System.ArgumentNullException">queueFactory</exception>
    public HidDeviceDataReader(
        IHidDevice hidDevice,
        IProducerConsumerQueueFactory queueFactory)
    {
        if (hidDevice == null)
            throw new ArgumentNullException(nameof(hidDevice));
        if (queueFactory == null)
            throw new ArgumentNullException(nameof(queueFactory));
        _hidDevice = hidDevice;
        _dataQueue = queueFactory.CreateProducerConsumerQueue<DeviceData>(
            queueSize: 1,
            consumerAction: DispatchData);
    }

    public event EventHandler<DataEventArgs> DataAvailable;

    public bool IsReadingData
    {
        get
        {
            return _isReadingData;
        }

        private set
        {
            if (value == _isReadingData)
                return;

            _isReadingData = value;
            NotifyPropertyChanged(nameof(IsReadingData));
        }
    }

    public void StartReadingData()
    {
        ThrowOnDisposed();

        // With no connected device this returns silently and IsReadingData stays false.
        if (!_hidDevice.IsConnected)
            return;

        if (IsReadingData)
            return;

        _stopReadingData = false;
        // Set before the task starts so a second call returns at the check above instead of
        // starting another loop.
        IsReadingData = true;
        // Kept in a local so the lambda uses this run's token even if the field is later replaced.
        var cancellationTokenSource = new CancellationTokenSource();
        _cancellationTokenSource = cancellationTokenSource;
        // Because the token is also passed to StartNew, a cancel before the task is scheduled ends
        // it as Canceled without running ReadReports.
        _readingTask = Task.Factory.StartNew(() => ReadReports(cancellationTokenSource.Token), cancellationTokenSource.Token);
    }

    public void StopReadingData()
    {
        ThrowOnDisposed();
        StopReadingReports();
    }

    private void ReadReports(CancellationToken token)
    {
        Logger.Log(LogLevel.Debug, $"{nameof(HidDeviceDataReader)}:{nameof(ReadReports)} - started");

        try
        {
            while (!_stopReadingData)
            {
                var readTask = _hidDevice.ReadInputReport(token);

                try
                {
                    // Waiting with the token lets a stop request interrupt a read that never
                    // completes.
                    readTask.Wait(token);
                }
                catch (OperationCanceledException)
                {
                    // Ignore this exception - it just means the read was cancelled.
                }
                catch (AggregateException)
                {
                    // The read faulted or was cancelled; its status is handled below.
                }

                if (token.IsCancellationRequested)
                {
                    Logger.Log(LogLevel.Debug, $"{nameof(HidDeviceDataReader)}:{nameof(ReadReports)} - cancel requested");
                    // Throwing with the same token given to StartNew makes the task end as
                    // Canceled, which StopReadingReports absorbs.
                    token.ThrowIfCancellationRequested();
                }

                // Only completed reads are queued; canceled or faulted reads are dropped and the
                // loop reads again. A HidDevice read while disconnected still completes here,
                // yielding DeviceData with Status Canceled and an empty payload.
                switch (readTask.Status)
                {
                    case TaskStatus.RanToCompletion:
                        _dataQueue.Enqueue(readTask.Result);
                        break;

                    case TaskStatus.Canceled:
                        break;

                    case TaskStatus.Faulted:
                        break;
                }
            }
        }
        finally
        {
            // Runs however the loop ends, including when the cancellation exception propagates.
            IsReadingData = false;
            Logger.Log(LogLevel.Debug, $"{nameof(HidDeviceDataReader)}:{nameof(ReadReports)} - complete");
        }
    }

    private void StopReadingReports()
    {
        if (!IsReadingData)
        {
            return;
        }

        // Set before cancelling so the loop does not start another read after the wait returns.
        _stopReadingData = true;

        try
        {
            _cancellationTokenSource.Cancel();
            // Waiting without the token blocks until the task ends; a cancelled task throws,
            // which the catch blocks absorb.
            _readingTask?.Wait();
        }
        catch (OperationCanceledException)
        {
        }
        catch (AggregateException)
        {
        }

        // Needed here because a task cancelled before it ran never reaches the finally block in
        // ReadReports.
        IsReadingData = false;
        // Disposed only after the wait, once the task has finished with its token.
        _cancellationTokenSource.Dispose();
        _readingTask = null;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Stops the loop first so ReadReports can no longer enqueue into the queue being
            // disposed.
            StopReadingReports();

            if (_dataQueue != null)
            {
                _dataQueue.Dispose();
                _dataQueue = null;
            }
        }
        base.Dispose(disposing);
    }

    private void DispatchData(DeviceData data)
    {
        // Each dequeued DeviceData becomes a new DataEventArgs; its Status is not passed on.
        DataAvailable?.Invoke(this, new DataEventArgs(data));
    }
}
