using System.Runtime.Serialization;

namespace Common.Data.Helpers.Resins
{
    /// <summary>
    /// A support material.
    /// </summary>
    [DataContract]
    public class SupportResin
    {
    }
}
