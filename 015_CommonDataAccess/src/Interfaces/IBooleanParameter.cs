/*
 * A parameter with a bool Value from IBooleanCoreValue plus a bool default.
 */
using Common.Services.Interfaces;
using Common.Services;

namespace Common.DataAccess.Interfaces
{
    public interface IBooleanParameter : IParameter, IBooleanCoreValue
    {
        bool DefaultValue { get; set; }
    }
}
