namespace Cyclone.UserInterface.Interfaces.Primitives;

using System.Threading.Tasks;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business;
using Cyclone.UserInterface.Interfaces.Operations;

/// <summary>
/// Interface for providing a primitive viewmodel that can be saved into a sequence or run by hand.
/// </summary>
public interface IPrimitiveViewModel : IOperationViewModel
{
    IOperationConfiguration CreateConfiguration(int id = 1, int nextId = -1);

    Task<OperationResult> Run();
}
