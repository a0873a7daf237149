namespace Common.DataAccess.Entities;

/// <summary>
/// Represents a SolvatoConfigurations related to the wave forms of the printer
/// </summary>
public class SolvatoConfigurations : ParameterBase
{
}
