using System.Runtime.Serialization;

namespace Common.Data.Helpers.Resins
{
    /// <summary>
    /// A model material.
    /// </summary>
    [DataContract]
    public class MaterialResin
    {
    }
}
