/*
 * Builds the JSON envelopes used for resource/action/method messages and serializes a JObject to
 * ASCII bytes for sending. The request and response builders write the same resource, action,
 * method and async fields; responses also carry an error code, plus async_id only when async is
 * true.
 */
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Helpers;

namespace Common.Hardware;

public static class JObjectExtensions
{
    public static byte[] ToBytes(this JObject jObject)
    {
        var payload = Newtonsoft.Json.JsonConvert.SerializeObject(jObject);

        // ASCII encoding turns any non-ASCII character in the serialized text into a question
        // mark.
        return System.Text.Encoding.ASCII.GetBytes(payload);
    }
}

public static class JsonUtilities
{
    public static JObject CreateJsonResponseObject(string resource, string action, JsonMethod method, bool async,
        int asyncId, uint error, JObject response)
    {
        var responseJson = new JObject();
        responseJson["resource"] = resource;
        responseJson["action"] = action;
        responseJson["method"] = method.ToDescription();
        responseJson["async"] = async;
        if (async)
        {
            responseJson["async_id"] = asyncId;
        }
        responseJson["error"] = error;
        // A null response leaves the key out rather than writing a JSON null; the request builder
        // treats a null request the same way.
        if (response != null) responseJson["response"] = response;
        return responseJson;
    }
    public static JObject CreateJsonResquestObject(string resource, string action, JsonMethod method, bool async, JObject request)
    {
        var requestJson = new JObject();
        requestJson["resource"] = resource;
        requestJson["action"] = action;
        requestJson["method"] = method.ToDescription();
        requestJson["async"] = async;
        if (request != null) requestJson["request"] = request;
        return requestJson;
    }
}
