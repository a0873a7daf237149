/*
 * Wraps a single object, set once at construction, behind the ISharedData interface.
 */
using Common.Business.Interfaces.Operations;

namespace Common.Business.Operations
{
    public class SharedData : ISharedData
    {
        public object Data { get; }

        public SharedData(object data)
        {
            Data = data;
        }
    }
}
