/*
 * Keeps a running total of the last capacity values, so Average needs no re-summing. Every member
 * locks the queue.
 */
namespace Common.Utilities;

using System;
using System.Collections.Generic;


public sealed class RollingAverage
{
    private readonly Queue<double> _dataPoints;
    private double _total;
    private readonly int _capacity;

    public RollingAverage(int capacity)
    {
        if (capacity < 1)
        {
            throw new ArgumentOutOfRangeException("capacity", "capacity must be greater than 0.");
        }

        _dataPoints = new Queue<double>(capacity);
        _capacity = capacity;
    }

    public double Average
    {
        get
        {
            lock (_dataPoints)
            {
                // An empty window reports 0 instead of dividing by zero.
                if (_dataPoints.Count == 0) return 0;
                return _total / _dataPoints.Count;
            }
        }
    }

    public void Add(double value)
    {
        lock (_dataPoints)
        {
            // Once the window is full, the oldest value leaves the total. For example, with
            // capacity 3, the values 1, 2, 3 average 2. Adding 6 drops 1, giving a total of 11 and
            // an average of about 3.67.
            if (_dataPoints.Count == _capacity)
            {
                _total -= _dataPoints.Dequeue();
            }
            _dataPoints.Enqueue(value);
            _total += value;
        }
    }

    public void Clear()
    {
        lock (_dataPoints)
        {
            _dataPoints.Clear();
            _total = 0;
        }
    }
}
