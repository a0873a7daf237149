/*
 * JSON request methods with upper-case text in Description attributes; lower-case get is an alias
 * of Get.
 */
using System.ComponentModel;

namespace Common.Hardware
{
    public enum JsonMethod
    {
        [Description("GET")]
        Get,

        [Description("POST")]
        Post,

        [Description("ASYNC")]
        Async,

        [Description("GET")]
        get = Get,
    }
}
