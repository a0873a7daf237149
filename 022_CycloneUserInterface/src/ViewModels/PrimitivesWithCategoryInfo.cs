/*
 * Holds an operation primitive together with the category, name and description kept alongside it.
 */
using Common.Business.Operations;

namespace Cyclone.UserInterface.ViewModels
{
  public class PrimitivesWithCategoryInfo
  {
    public string Category { get; set; }
    public OperationPrimitive Primitive { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
  }
}
