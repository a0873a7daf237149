/*
 * Configures data sharing between primitives: read or write direction, the source primitive, the
 * expected read and write types, and whether the data is required.
 */
namespace Common.Business.Interfaces.Operations;

public interface IDataSharingPrimitive
{
    #region //VariableAttributes

    public bool Write { get; set; }
    public string SourceSequencePrimitive { get; set; }
    public Type ReadType { get; set; }
    public Type WriteType { get; set; }
    public bool MustGetData { get; set; }

    #endregion
}
