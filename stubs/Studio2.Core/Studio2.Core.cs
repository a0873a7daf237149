// Stands in for Studio2.Core (the slicer SDK's core library): only the path model type that the printer names.
namespace Studio2.Core.Data.Model.Paths
{
    /// <summary>
    /// A print path of the slicer's data model.
    /// </summary>
    public class Path
    {
    }
}
