namespace Common.Business.Interfaces.Operations;

/// <summary>
/// Identifies the fill step of the default primitive settings.
/// </summary>
public interface IFill
{
}
