using Common.Services.Interfaces.Errors;

namespace Common.DataAccess.Interfaces
{
    /// <summary>
    /// Creates the repositories of the back end and the parameter databases.
    /// </summary>
    public interface IRepositoryFactory
    {
        ICycloneRepository CreateCycloneRepository(IErrorHandler errorHandler);
        IParameterRepository CreateParameterRepository(IErrorHandler errorHandler);
    }
}
