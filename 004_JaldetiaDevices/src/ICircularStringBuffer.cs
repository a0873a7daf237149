using System.Collections.Generic;

namespace Jaldetia.Devices
{
    /// <summary>
    /// A fixed-size buffer of strings that drops the oldest item when full.
    /// </summary>
    public interface ICircularStringBuffer
    {
        int NumberOfItems { get; }
        IList<string> GetItems();
        IList<string> GetRange(int index, int count);
        IList<string> GetLastNItems(int n);
        void AddItem(string item);
    }
}
