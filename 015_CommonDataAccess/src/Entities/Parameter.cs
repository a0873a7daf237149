namespace Common.DataAccess.Entities
{
    /// <summary>
    /// Represents a Parameter 
    /// </summary>
    public class Parameter : ParameterBase
    {
    }
}
