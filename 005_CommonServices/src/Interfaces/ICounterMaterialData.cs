using System;

namespace Common.Services.Interfaces
{
    /// <summary>
    /// Binds a material id and counter name to that counter's threshold data.
    /// </summary>
    public interface ICounterMaterialData
    {
        Int32 MaterialId { get; set; }
        String CounterName { get; set; }
        ICounterData CounterData { get; set; }
    }
}
