using Newtonsoft.Json.Linq;

namespace Common.Hardware
{
    /// <summary>
    /// The travels of one print request, each a JSON object with its id and positions.
    /// </summary>
    public class TravelList : JArray
    {
    }
}
