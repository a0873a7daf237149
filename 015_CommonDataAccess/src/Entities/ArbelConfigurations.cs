/*
 * Adds no members to ParameterBase, so it has exactly a single-value parameter's shape.
 */
using Common.Services;

namespace Common.DataAccess.Entities
{
    public class ArbelConfigurations : ParameterBase
    {
    }
}
