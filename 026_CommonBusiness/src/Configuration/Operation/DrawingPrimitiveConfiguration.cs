/*
 * Plain settable position (X, Y) and list of connections for a drawn node; the list stays null
 * until a caller assigns it.
 */
using System.Collections.Generic;
using Common.Business.Interfaces.Configuration.Operation;

namespace Common.Business.Configuration.Operation
{
    public class DrawingPrimitiveConfiguration : IDrawingPrimitiveConfiguration
    {
        #region IDrawingPrimitiveConfiguration Members

        public double X { get; set; }
        public double Y { get; set; }
        public List<IConnectionConfiguration> ConnectionConfigurations { get; set; }

        #endregion
    }
}
