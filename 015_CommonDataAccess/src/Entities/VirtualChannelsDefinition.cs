namespace Common.DataAccess.Entities;

/// <summary>
/// Represents a Virtual Channels Definition Tree node
/// </summary>
public class VirtualChannelsDefinition : Entity
{
    public long NodeId { get; set; }
    /// <summary>
    /// Null marks a root node of the tree.
    /// </summary>
    public long? ParentNodeId { get; set; }
    public string NodeType { get; set; }
}
