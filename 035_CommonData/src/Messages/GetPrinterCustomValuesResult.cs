using System.ServiceModel;

namespace Common.Data.Messages
{
    /// <summary>
    /// Answer of GetPrinterCustomValues.
    /// </summary>
    [MessageContract]
    public class GetPrinterCustomValuesResult
    {
    }
}
