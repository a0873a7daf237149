/*
 * Pairs a DataItemIds identifier with its changed value as an object; both are fixed at
 * construction and handlers cast the value themselves.
 */
using System;
using static MTConnectCycloneAdapter.MTConnectCommon;

namespace Common.Business
{
    public class PathExecutionDataChangedEventArgs : EventArgs
    {
        public PathExecutionDataChangedEventArgs(DataItemIds dataItem, object changedData)
        {
            DataItem = dataItem;
            ChangedData = changedData;
        }

        public DataItemIds DataItem { get; private set; }
        public object ChangedData { get; private set; }
    }
}
