/*
 * One check that reports whether an operation name is a valid maintenance sequence.
 */
using System;
namespace Common.Services.Interfaces
{
    public interface IMaintenanceValidation
    {
        Boolean IsValidMaintenanceSequence(String operationName);
    }
}
