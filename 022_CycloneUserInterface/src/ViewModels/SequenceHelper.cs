/*
 * Pairs an operation sequence view model with its ordered child helpers, forming a tree whose root
 * adds a name.
 */
using System.Linq;
using Cyclone.UserInterface.Interfaces.Operations;

namespace Cyclone.UserInterface.ViewModels
{
  public class SequenceHelper
  {
    public IOperationSequenceViewModel ViewModel { get; set; }
    public IOrderedEnumerable<SequenceHelper> Children { get; set; }
  }
  public class RootSequenceHelper : SequenceHelper
  {
    public string Name { get; set; }
  }
}
