/*
 * Position of a drawn element as X and Y, plus a list of its connection configurations.
 */
using System.Collections.Generic;

namespace Common.Business.Interfaces.Configuration.Operation
{
    public interface IDrawingPrimitiveConfiguration
    {
        double X { get; set; }
        double Y { get; set; }

        List<IConnectionConfiguration> ConnectionConfigurations { get; set; }
    }
}
