using System;

namespace Common.Business.Interfaces.Operations;

public interface ISharedOperationData
{
    /// <summary>
    /// Clear all entries for all sequences that match "be all shared".
    /// </summary>
    public void Clear();

    /// <summary>
    /// Returns false when the entry cannot be set; addToFindSection also makes it reachable through
    /// TryFind.
    /// </summary>
    public bool TrySet(string source, ISharedData data, bool addToFindSection = false);

    public ISharedData TryGet(string source);

    /// <summary>
    /// Looks up shared data by the type it holds rather than by key.
    /// </summary>
    public ISharedData TryFind(Type dataType);

    /// <summary>
    /// Builds the key from sequence name and primitive alias.
    /// </summary>
    public string GenerateKey(string sequenceName, string primitiveAlias);
}
