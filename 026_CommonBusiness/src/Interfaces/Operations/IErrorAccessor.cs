/*
 * Holds the errors to raise when an operation is cancelled or exits early.
 */
using Common.Services.Errors;

namespace Common.Business.Interfaces.Operations;

public interface IErrorAccessor
{
                            
    public Error ErrorThrownOnCancel { get; set; }
    public Error ErrorThrownOnEarlyExit { get; set; }
}
