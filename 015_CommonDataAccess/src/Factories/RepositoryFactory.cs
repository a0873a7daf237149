/*
 * Builds the three repository kinds, each a new instance bound to the given error handler; nothing
 * is cached, so every call returns a separate repository.
 */
using Common.DataAccess.Interfaces;
using Common.DataAccess.Repositories;
using Common.Services.Interfaces.Errors;

namespace Common.DataAccess.Factories
{
    public class RepositoryFactory : IRepositoryFactory
    {
        public ICycloneRepository CreateCycloneRepository(IErrorHandler errorHandler) =>
            new CyloneRepository(errorHandler);

        public IParameterRepository CreateParameterRepository(IErrorHandler errorHandler) =>
            new ParameterRepository(errorHandler);
        public IDefaultParameterRepository CreateDefaultParameterRepository(IErrorHandler errorHandler) =>
            new DefaultParameterRepository(errorHandler);
    }
}
