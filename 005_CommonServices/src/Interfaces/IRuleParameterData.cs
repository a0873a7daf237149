using System;

namespace Common.Services.Interfaces
{
    /// <summary>Domination rule of one parameter.</summary>
    public interface IRuleParameterData
    {
        String ParameterName { get; set; }
        DominationRule Rule { get; set; }
    }
}
