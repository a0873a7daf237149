using System.Runtime.Serialization;

namespace Common.Data.Helpers.General
{
    /// <summary>
    /// A material, support or waste tank of the printer.
    /// </summary>
    [DataContract]
    public class ResinTank
    {
    }
}
