/*
 * Keeps data shared between operations in a dictionary keyed by a source string. Each entry
 * records the data's runtime type, insert time and whether type lookup may return it. TrySet
 * overwrites any entry under the same key, TryGet reads by key, and TryFind picks the newest
 * flagged entry of an exact type. Lookups that miss return an empty SharedData wrapper instead of
 * null.
 */
namespace Common.Business.Interfaces.Operations;

using Common.Business.Operations;

using Jaldetia.Common.Utilities.Logging;

using System;
using System.Collections.Generic;
using System.Linq;

public class SharedOperationData : ISharedOperationData
{
    private readonly IDictionary<string, OperationDataUnit> _sharedDataContainer;

    public SharedOperationData()
    {
        this._sharedDataContainer = new Dictionary<string, OperationDataUnit>();
    }

    public void Clear()
    {
        this._sharedDataContainer.Clear();
    }

    public bool TrySet(string source, ISharedData data, bool addToFindSection = false)
    {
        // Any exception, such as data or data.Data being null when GetType is reached, returns
        // false before the container is touched.
        try
        {
            var unit = new OperationDataUnit
            {
                DataType = data.Data.GetType(),
                TimeStamp = DateTime.Now,
                Data = data,
                CanFind = addToFindSection,
            };

            this._sharedDataContainer[key: source] = unit;
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    public ISharedData TryGet(string source)
    {
        if (this._sharedDataContainer.ContainsKey(key: source))
        {
            return this._sharedDataContainer[key: source].Data;
        }

        return new SharedData(null);
    }

    public ISharedData TryFind(Type dataType)
    {
        // Matching uses type equality, so an entry holding a derived type is not found when its
        // base type is requested.
        var target = this._sharedDataContainer
            .Where(predicate: pair => pair.Value.DataType == dataType && pair.Value.CanFind)
            .OrderByDescending(keySelector: pairValue => pairValue.Value.TimeStamp)
            .FirstOrDefault();

        Logger.Log(logLevel: LogLevel.Trace, message: $"SharedDataOperation: TryFind - _sharedDataContainer.Count: {this._sharedDataContainer.Count}");

        // FirstOrDefault on no match yields a default pair whose Key is null, which is how a miss
        // is detected.
        return target.Key == null
            ? new SharedData(null)
            : target.Value.Data;
    }

    /// <summary>
    /// For sequence "Print" and alias "Heat" this gives "Print:Heat".
    /// </summary>
    public string GenerateKey(string sequenceName, string primitiveAlias)
    {
        return sequenceName + ":" + primitiveAlias;
    }

    private struct OperationDataUnit
    {
        public Type DataType { get; set; }

        public DateTime TimeStamp { get; set; }

        public ISharedData Data { get; set; }

        public bool CanFind { get; set; }
    }
}
